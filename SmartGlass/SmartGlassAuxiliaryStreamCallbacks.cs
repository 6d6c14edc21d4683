/*
 * Routes native auxiliary-stream notifications (connect, error, receive, send) to managed
 * handlers. Constructing an instance registers four static thunks with the plugin and keeps the
 * returned handles; Dispose unregisters them with those handles. Create and Destroy manage one
 * shared instance, so the native registrations exist only between those calls. Handlers subscribe
 * to static events whose delegate fields are updated without locks. When the plugin invokes a
 * thunk, the thunk wraps the payload pointer, calls the current handlers, and logs any exception
 * instead of letting it propagate.
 */
using UnityAOT;
using System;
using UnityPlugin;
namespace SmartGlass {
    public class SmartGlassAuxiliaryStreamCallbacks : IDisposable {
        /// <summary>
        /// Handler signature for connect notifications; payload is null when the native pointer was
        /// zero.
        /// </summary>
        public delegate void OnOnConnectCallbackDelegate(SmartGlassAuxStreamOnConnectWrapper payload);
        /// <summary>
        /// Shared instance set by Create and cleared by Destroy; while it is non-null, the four
        /// native registrations are active.
        /// </summary>
        private static SmartGlassAuxiliaryStreamCallbacks gInstance;
        /// <summary>
        /// Handle returned by the connect registration and passed back when unregistering; the
        /// other three fields do the same for their callbacks.
        /// </summary>
        private long m_OnConnectHandle;
        private long m_OnErrorHandle;
        private long m_OnReceiveHandle;
        private long m_OnSendHandle;
        /// <summary>
        /// Registers each thunk with IntPtr.Zero as user data, which the thunks ignore.
        /// Constructing a second instance outside Create registers a second set of thunks, so each
        /// notification would reach the handlers once per registration.
        /// </summary>
        public SmartGlassAuxiliaryStreamCallbacks() {
            m_OnConnectHandle = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_RegisterForOnConnectCallback(EventOnConnectCallbackThunk, IntPtr.Zero);
            m_OnErrorHandle = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_RegisterForOnErrorCallback(EventOnErrorCallbackThunk, IntPtr.Zero);
            m_OnReceiveHandle = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_RegisterForOnReceiveCallback(EventOnReceiveCallbackThunk, IntPtr.Zero);
            m_OnSendHandle = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_RegisterForOnSendCallback(EventOnSendCallbackThunk, IntPtr.Zero);
        }
        
        /// <summary>
        /// Undoes the native registrations made in the constructor.
        /// </summary>
        public void Dispose() {
            // The four results are discarded, and the stored handles stay unchanged after
            // unregistering.
            UnRegisterForOnConnectCallback(m_OnConnectHandle);
            UnRegisterForOnErrorCallback(m_OnErrorHandle);
            UnRegisterForOnReceiveCallback(m_OnReceiveHandle);
            UnRegisterForOnSendCallback(m_OnSendHandle);
        }
        
        /// <summary>
        /// Builds the shared instance only when none exists, so repeated calls keep one set of
        /// registrations. There is no locking around the check.
        /// </summary>
        public static void Create() {
            if (gInstance == null) {
                gInstance = new SmartGlassAuxiliaryStreamCallbacks();
            }
        }
        
        /// <summary>
        /// Unregisters the native callbacks and drops the instance. Handlers attached to the static
        /// events stay attached and will fire again after a later Create.
        /// </summary>
        public static void Destroy() {
            if (gInstance != null) {
                gInstance.Dispose();
                gInstance = null;
            }
        }
        /// <summary>
        /// Current combined connect handler; null when nobody is subscribed.
        /// </summary>
        private static OnOnConnectCallbackDelegate gOnConnectCallback;
        public static event OnOnConnectCallbackDelegate OnOnConnectCallback {
            add {
                OnOnConnectCallbackDelegate eventHandler;
                OnOnConnectCallbackDelegate eventSum = gOnConnectCallback;
                // Lock-free add. The loop combines the new handler with the value just read and
                // swaps it in only if the field still holds that value. For example, if the field
                // held A and another thread set A+B first, CompareExchange returns A+B, which
                // differs from A, so the loop retries and combines value with A+B.
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnConnectCallbackDelegate)Delegate.Combine(eventHandler, value);
                    eventSum = (OnOnConnectCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnConnectCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
            remove {
                OnOnConnectCallbackDelegate eventHandler;
                OnOnConnectCallbackDelegate eventSum = gOnConnectCallback;
                // Same retry loop as add, but built with Delegate.Remove. Removing a handler that
                // is not subscribed leaves the field unchanged and ends the loop on the first
                // pass.
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnConnectCallbackDelegate)Delegate.Remove(eventHandler, value);
                    eventSum = (OnOnConnectCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnConnectCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
        }
        /// <summary>
        /// Public wrapper that Dispose also uses; it returns the plugin's result for the given
        /// registration handle.
        /// </summary>
        public static bool UnRegisterForOnConnectCallback(long eventHandler) {
            bool result = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnConnectCallback(eventHandler);
            return result;
        }
        
        /// <summary>
        /// The attribute marks this static method as callable from native code under ahead-of-time
        /// compilation, with ObjectResultCallback as its signature. The result code and userData
        /// are not used.
        /// </summary>
        [MonoPInvokeCallback (typeof(ObjectResultCallback))]
        public static void EventOnConnectCallbackThunk (uint result, IntPtr lresult, IntPtr userData ) {
            try {
                // A zero pointer gives handlers null. Otherwise each notification gets a new
                // wrapper, which never releases the pointer.
                SmartGlassAuxStreamOnConnectWrapper payload = (lresult == IntPtr.Zero) ? null : new SmartGlassAuxStreamOnConnectWrapper(lresult);
                if (gOnConnectCallback != null) {
                    gOnConnectCallback(payload);
                }
            }
            catch ( Exception e ) {
                // Catching here keeps any handler exception from unwinding into the native caller;
                // the formatted exception is logged instead.
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
            }
        }
        /// <summary>
        /// Handler signature for error notifications; payload is null when the native pointer was
        /// zero.
        /// </summary>
        public delegate void OnOnErrorCallbackDelegate(SmartGlassAuxStreamOnErrorWrapper payload);
        /// <summary>
        /// Current combined error handler, updated by the same compare-and-swap loops as the
        /// connect event.
        /// </summary>
        private static OnOnErrorCallbackDelegate gOnErrorCallback;
        public static event OnOnErrorCallbackDelegate OnOnErrorCallback {
            add {
                OnOnErrorCallbackDelegate eventHandler;
                OnOnErrorCallbackDelegate eventSum = gOnErrorCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnErrorCallbackDelegate)Delegate.Combine(eventHandler, value);
                    eventSum = (OnOnErrorCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnErrorCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
            remove {
                OnOnErrorCallbackDelegate eventHandler;
                OnOnErrorCallbackDelegate eventSum = gOnErrorCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnErrorCallbackDelegate)Delegate.Remove(eventHandler, value);
                    eventSum = (OnOnErrorCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnErrorCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
        }
        public static bool UnRegisterForOnErrorCallback(long eventHandler) {
            bool result = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnErrorCallback(eventHandler);
            return result;
        }
        
        /// <summary>
        /// Same pattern as the connect thunk: wrap the pointer (or pass null), call the handlers,
        /// and log any exception.
        /// </summary>
        [MonoPInvokeCallback (typeof(ObjectResultCallback))]
        public static void EventOnErrorCallbackThunk (uint result, IntPtr lresult, IntPtr userData ) {
            try {
                SmartGlassAuxStreamOnErrorWrapper payload = (lresult == IntPtr.Zero) ? null : new SmartGlassAuxStreamOnErrorWrapper(lresult);
                if (gOnErrorCallback != null) {
                    gOnErrorCallback(payload);
                }
            }
            catch ( Exception e ) {
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
            }
        }
        /// <summary>
        /// Handler signature for receive notifications, whose payload is a read-statistics wrapper
        /// or null.
        /// </summary>
        public delegate void OnOnReceiveCallbackDelegate(SmartGlassAuxStreamReadStatsWrapper payload);
        /// <summary>
        /// Current combined receive handler; null when nobody is subscribed.
        /// </summary>
        private static OnOnReceiveCallbackDelegate gOnReceiveCallback;
        public static event OnOnReceiveCallbackDelegate OnOnReceiveCallback {
            add {
                OnOnReceiveCallbackDelegate eventHandler;
                OnOnReceiveCallbackDelegate eventSum = gOnReceiveCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnReceiveCallbackDelegate)Delegate.Combine(eventHandler, value);
                    eventSum = (OnOnReceiveCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnReceiveCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
            remove {
                OnOnReceiveCallbackDelegate eventHandler;
                OnOnReceiveCallbackDelegate eventSum = gOnReceiveCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnReceiveCallbackDelegate)Delegate.Remove(eventHandler, value);
                    eventSum = (OnOnReceiveCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnReceiveCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
        }
        public static bool UnRegisterForOnReceiveCallback(long eventHandler) {
            bool result = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnReceiveCallback(eventHandler);
            return result;
        }
        
        /// <summary>
        /// Receive thunk: wraps the pointer as read statistics, calls the handlers, and logs
        /// anything they throw.
        /// </summary>
        [MonoPInvokeCallback (typeof(ObjectResultCallback))]
        public static void EventOnReceiveCallbackThunk (uint result, IntPtr lresult, IntPtr userData ) {
            try {
                SmartGlassAuxStreamReadStatsWrapper payload = (lresult == IntPtr.Zero) ? null : new SmartGlassAuxStreamReadStatsWrapper(lresult);
                if (gOnReceiveCallback != null) {
                    gOnReceiveCallback(payload);
                }
            }
            catch ( Exception e ) {
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
            }
        }
        /// <summary>
        /// Handler signature for send notifications, whose payload is a write-statistics wrapper or
        /// null.
        /// </summary>
        public delegate void OnOnSendCallbackDelegate(SmartGlassAuxStreamWriteStatsWrapper payload);
        /// <summary>
        /// Current combined send handler, updated lock-free like the others.
        /// </summary>
        private static OnOnSendCallbackDelegate gOnSendCallback;
        public static event OnOnSendCallbackDelegate OnOnSendCallback {
            add {
                OnOnSendCallbackDelegate eventHandler;
                OnOnSendCallbackDelegate eventSum = gOnSendCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnSendCallbackDelegate)Delegate.Combine(eventHandler, value);
                    eventSum = (OnOnSendCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnSendCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
            remove {
                OnOnSendCallbackDelegate eventHandler;
                OnOnSendCallbackDelegate eventSum = gOnSendCallback;
                do {
                    eventHandler = eventSum;
                    eventSum = (OnOnSendCallbackDelegate)Delegate.Remove(eventHandler, value);
                    eventSum = (OnOnSendCallbackDelegate)System.Threading.Interlocked.CompareExchange(ref gOnSendCallback, eventSum, eventHandler);
                } while ((object)eventSum != (object)eventHandler);
            }
        }
        public static bool UnRegisterForOnSendCallback(long eventHandler) {
            bool result = SmartGlassAuxiliaryStreamCallbacksPlugin.SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnSendCallback(eventHandler);
            return result;
        }
        
        /// <summary>
        /// Send thunk: wraps the pointer as write statistics, calls the handlers, and logs
        /// exceptions rather than rethrowing them.
        /// </summary>
        [MonoPInvokeCallback (typeof(ObjectResultCallback))]
        public static void EventOnSendCallbackThunk (uint result, IntPtr lresult, IntPtr userData ) {
            try {
                SmartGlassAuxStreamWriteStatsWrapper payload = (lresult == IntPtr.Zero) ? null : new SmartGlassAuxStreamWriteStatsWrapper(lresult);
                if (gOnSendCallback != null) {
                    gOnSendCallback(payload);
                }
            }
            catch ( Exception e ) {
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
            }
        }
    }
}
