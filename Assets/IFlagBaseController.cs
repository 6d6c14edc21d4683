/*
 * Declares a flag base that receives, releases and respawns a flag and is told when the flag is
 * picked up. It publishes deliveries and retrievals and reports whether the flag is invulnerable
 * on it.
 */
using UniRx;
using UnityEngine;

public interface IFlagBaseController {
	IObservable<IFlagController> WhenFlagDelivered { get; }
	IObservable<IFlagController> WhenFlagRetrieved { get; }
	bool FlagInvulnerableOnThisBase { get; }
	void RespawnFlag (IFlagController flag);
	void ReceiveFlag (IFlagController flag);
	void ReleaseFlag (IFlagController flag);
	void HandleFlagPickedup ();
}
