/*
 * Handles custom events by name: it can check for illegal events, receive an event, report whether
 * it subscribes to one, and register or unregister itself.
 */
using UnityEngine;

public interface ICustomEventReceiver {
	void CheckForIllegalCustomEvents();
	void ReceiveEvent ( string customEventName );
	bool SubscribesToEvent ( string customEventName );
	void RegisterReceiver ();
	void UnregisterReceiver ();
}
