/*
 * Wraps native SmartGlass plugin objects in managed classes that each hold a native pointer in
 * m_Self and pass it to static plugin entry points on every property read or call. Device and
 * surface wrappers create child wrappers and fetch strings on demand and keep them in fields.
 * Disposable wrappers free the native object once, through Dispose or the finalizer, and then zero
 * the pointer. Async calls build an op object whose handle travels through native code and comes
 * back to a static thunk, which completes the op. Static singleton classes register native event
 * callbacks and pass each event to static multicast events; SmartGlassManager.Create initializes
 * the plugin and then builds those singletons.
 */
namespace SmartGlass {
  /// <summary>
  /// Holds a native pointer but has no Dispose or finalizer, so it never frees that object itself;
  /// each property asks the plugin again with m_Self and keeps nothing in managed fields.
  /// </summary>
  public class SmartGlassAuxStreamReadStatsWrapper : UnityAOT.IWrappedObject {
    /// <summary>
    /// Set through the pointer constructor or SetNativePtr and zero after the default constructor;
    /// the getters pass it to the plugin as it is.
    /// </summary>
    private System.IntPtr m_Self;

    /// <summary>
    /// Read fresh on each access, so two reads in a row can differ while data arrives; it is
    /// 32-bit, while the running received total below is 64-bit.
    /// </summary>
    public uint AvailableBytes {
      get { 
        return SmartGlassAuxStreamReadStatsWrapperPlugin.SmartGlassAuxStreamReadStatsWrapper_AvailableBytes(m_Self); 
      }
    }

    public ulong ReceivedBytes {
      get { 
        return SmartGlassAuxStreamReadStatsWrapperPlugin.SmartGlassAuxStreamReadStatsWrapper_ReceivedBytes(m_Self); 
      }
    }

    public SmartGlassAuxStreamReadStatsWrapper(System.IntPtr self) {
      SetNativePtr(self);
    }

    /// <summary>
    /// Leaves the wrapper empty; SetNativePtr must be called before the properties give meaningful
    /// values.
    /// </summary>
    public SmartGlassAuxStreamReadStatsWrapper() {
      m_Self = System.IntPtr.Zero;
    }

    /// <summary>
    /// Overwrites the pointer and does not free or release the previous one.
    /// </summary>
    public void SetNativePtr(System.IntPtr self) {
      m_Self = self;
    }

    public System.IntPtr GetNativePtr() {
      return m_Self;
    }
  }

  /// <summary>
  /// Write-side counterpart of the read stats wrapper, built the same way: no ownership and no
  /// caching, and each property is a live plugin query on m_Self.
  /// </summary>
  public class SmartGlassAuxStreamWriteStatsWrapper : UnityAOT.IWrappedObject {
    private System.IntPtr m_Self;

    /// <summary>
    /// 32-bit and re-queried on every read; SentBytes below is the 64-bit total.
    /// </summary>
    public uint QueuedBytes {
      get { 
        return SmartGlassAuxStreamWriteStatsWrapperPlugin.SmartGlassAuxStreamWriteStatsWrapper_QueuedBytes(m_Self); 
      }
    }

    public ulong SentBytes {
      get { 
        return SmartGlassAuxStreamWriteStatsWrapperPlugin.SmartGlassAuxStreamWriteStatsWrapper_SentBytes(m_Self); 
      }
    }

    public SmartGlassAuxStreamWriteStatsWrapper(System.IntPtr self) {
      SetNativePtr(self);
    }

    public SmartGlassAuxStreamWriteStatsWrapper() {
      m_Self = System.IntPtr.Zero;
    }

    public void SetNativePtr(System.IntPtr self) {
      m_Self = self;
    }

    public System.IntPtr GetNativePtr() {
      return m_Self;
    }
  }

  /// <summary>
  /// Owns a native device: Dispose or the finalizer frees it through SmartGlassDevice_Dispose.
  /// Child surfaces, the stream and the strings are fetched once and kept for the wrapper's
  /// lifetime.
  /// </summary>
  public class SmartGlassDevice : UnityAOT.IWrappedObject, System.IDisposable {
    private System.IntPtr m_Self;

    /// <summary>
    /// Each of these stays null until its first successful fetch; once set, later reads return the
    /// stored object and never ask the plugin again.
    /// </summary>
    private SmartGlassAuxiliaryStream m_AuxiliaryStream;
    private string m_DisplayName;
    private SmartGlassHtmlSurface m_HtmlSurface;
    private string m_Id;
    private SmartGlassTextEntrySurface m_TextEntrySurface;

    public SmartGlassAuxiliaryStream AuxiliaryStream {
      get {
        // If the plugin returns a zero pointer the field stays null and null is returned, so the
        // next read tries the plugin again instead of remembering the failure.
        if (m_AuxiliaryStream == null) {
          System.IntPtr res = SmartGlassDevicePlugin.SmartGlassDevice_AuxiliaryStream(m_Self);
          if(res != System.IntPtr.Zero) {
            m_AuxiliaryStream = new SmartGlassAuxiliaryStream(res);
          }
        }

        return m_AuxiliaryStream;
      }
    }

    public string DisplayName {
      get { 
        // The field is passed by reference together with a delegate that calls the plugin, so the
        // helper can keep the result in m_DisplayName; UserXuid below passes no field and is
        // fetched on every call.
        return UnityPlugin.Utils.MarshalCachedString(ref m_DisplayName, delegate() {
            return SmartGlassDevicePlugin.SmartGlassDevice_DisplayName(m_Self);
          }); 
      }
    }

    /// <summary>
    /// Same lazy pattern as AuxiliaryStream: a zero result is not stored, and a non-zero one
    /// becomes the HtmlSurface for all later reads.
    /// </summary>
    public SmartGlassHtmlSurface HtmlSurface {
      get {
        if (m_HtmlSurface == null) {
          System.IntPtr res = SmartGlassDevicePlugin.SmartGlassDevice_HtmlSurface(m_Self);
          if(res != System.IntPtr.Zero) {
            m_HtmlSurface = new SmartGlassHtmlSurface(res);
          }
        }

        return m_HtmlSurface;
      }
    }

    /// <summary>
    /// Kept in m_Id through the same helper as DisplayName.
    /// </summary>
    public string Id {
      get { 
        return UnityPlugin.Utils.MarshalCachedString(ref m_Id, delegate() {
            return SmartGlassDevicePlugin.SmartGlassDevice_Id(m_Self);
          }); 
      }
    }

    /// <summary>
    /// Fetched on first non-zero result and then reused; a zero result returns null and is retried
    /// next time.
    /// </summary>
    public SmartGlassTextEntrySurface TextEntrySurface {
      get {
        if (m_TextEntrySurface == null) {
          System.IntPtr res = SmartGlassDevicePlugin.SmartGlassDevice_TextEntrySurface(m_Self);
          if(res != System.IntPtr.Zero) {
            m_TextEntrySurface = new SmartGlassTextEntrySurface(res);
          }
        }

        return m_TextEntrySurface;
      }
    }

    /// <summary>
    /// Not stored: each call asks the plugin again.
    /// </summary>
    public int UserId() {
      return SmartGlassDevicePlugin.SmartGlassDevice_UserId(m_Self);
    }

    public string UserXuid() {
      // Uses MarshalString with no backing field, so the string is marshalled afresh on every
      // call.
      return UnityPlugin.Utils.MarshalString(delegate() {
          return SmartGlassDevicePlugin.SmartGlassDevice_UserXuid(m_Self);
        }); 
    }

    /// <summary>
    /// Horizontal and vertical DPI are separate plugin calls, each made on every request with no
    /// caching.
    /// </summary>
    public uint GetDpiX() {
      return SmartGlassDevicePlugin.SmartGlassDevice_GetDpiX(m_Self);
    }

    public uint GetDpiY() {
      return SmartGlassDevicePlugin.SmartGlassDevice_GetDpiY(m_Self);
    }

    /// <summary>
    /// Creates an op holding the caller's callback, then hands the plugin the static
    /// ObjectFindAllAsyncThunk plus the op's handle as user data; Validate receives the plugin's
    /// immediate return value, and the thunk later uses the handle to find this op again.
    /// </summary>
    public static UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection> FindAllAsync(UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection>.GetObjectAsyncCallback callback) {
      UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection> op = new UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection>(callback);
      return op.Validate(SmartGlassDevicePlugin.SmartGlassDevice_FindAllAsync(ObjectFindAllAsyncThunk, op.GetHandle()));
    }

    /// <summary>
    /// Same flow as FindAllAsync, but the id string is passed to the plugin and completion goes
    /// through ObjectCreateFromIdAsyncThunk.
    /// </summary>
    public static UnityAOT.GetObjectAsyncOp<SmartGlassDevice> CreateFromIdAsync(string id, UnityAOT.GetObjectAsyncOp<SmartGlassDevice>.GetObjectAsyncCallback callback) {
      UnityAOT.GetObjectAsyncOp<SmartGlassDevice> op = new UnityAOT.GetObjectAsyncOp<SmartGlassDevice>(callback);
      return op.Validate(SmartGlassDevicePlugin.SmartGlassDevice_CreateFromIdAsync(id, ObjectCreateFromIdAsyncThunk, op.GetHandle()));
    }

    /// <summary>
    /// The native call gets the pointer of the device argument, not this instance's m_Self; a null
    /// device becomes a zero pointer. The callback and userData go straight to the plugin without
    /// an op object, so no thunk or handle is involved.
    /// </summary>
    public bool SetActiveSurfaceAsync(SmartGlassDevice device, System.IntPtr surface, UnityAOT.GenericActionCallback callback, System.IntPtr userData) {
      return SmartGlassDevicePlugin.SmartGlassDevice_SetActiveSurfaceAsync(device == null ? System.IntPtr.Zero : device.GetNativePtr(), surface, callback, userData);
    }

    /// <summary>
    /// Takes over the given pointer; this wrapper will pass it to SmartGlassDevice_Dispose when
    /// disposed or finalized.
    /// </summary>
    public SmartGlassDevice(System.IntPtr self) {
      SetNativePtr(self);
    }

    public SmartGlassDevice() {
      m_Self = System.IntPtr.Zero;
    }

    public void SetNativePtr(System.IntPtr self) {
      m_Self = self;
    }

    public System.IntPtr GetNativePtr() {
      return m_Self;
    }

    /// <summary>
    /// Frees the native device if Dispose was never called.
    /// </summary>
    ~SmartGlassDevice() {
      Dispose();
    }

    /// <summary>
    /// The zero check makes repeated calls do nothing: the first call frees the device, zeroes
    /// m_Self and suppresses finalization, so the finalizer cannot free it a second time.
    /// </summary>
    public void Dispose() {
      if (m_Self != System.IntPtr.Zero) {
        SmartGlassDevicePlugin.SmartGlassDevice_Dispose(m_Self);
        m_Self = System.IntPtr.Zero;
        System.GC.SuppressFinalize(this);
      }
    }

    /// <summary>
    /// Static method marked with the callback attribute so it can be handed to native code as an
    /// ObjectResultCallback; the plugin calls it when FindAllAsync finishes.
    /// </summary>
    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void ObjectFindAllAsyncThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // userData is the handle from op.GetHandle in FindAllAsync, and GetMyObject maps it back
        // to that op; a null result means nothing is completed or freed.
        UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection> op = (UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection>)UnityAOT.AsyncOp<UnityAOT.GetObjectAsyncOp<SmartGlassDeviceCollection>>.GetMyObject(userData);
        if(op != null) {
          // Complete receives the native status and the result pointer and runs first; FreeHandle
          // then releases the handle that linked native code to the op.
          op.Complete(result, lresult);
          op.FreeHandle();
        }
      }
      catch(System.Exception ex) {
        // Any exception, whether from the cast, the op or the user's callback, is caught and
        // logged here, so none leaves this method and reaches the native code that called it.
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }

    /// <summary>
    /// Completion path for CreateFromIdAsync, matched to it by the thunk passed in that call.
    /// </summary>
    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void ObjectCreateFromIdAsyncThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // Looks up the op that CreateFromIdAsync registered; if the handle maps to nothing, the
        // result is dropped.
        UnityAOT.GetObjectAsyncOp<SmartGlassDevice> op = (UnityAOT.GetObjectAsyncOp<SmartGlassDevice>)UnityAOT.AsyncOp<UnityAOT.GetObjectAsyncOp<SmartGlassDevice>>.GetMyObject(userData);
        if(op != null) {
          op.Complete(result, lresult);
          op.FreeHandle();
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }
  }

  /// <summary>
  /// Owns a native collection of devices, freed once through Dispose or the finalizer; items come
  /// out as new SmartGlassDevice wrappers.
  /// </summary>
  public class SmartGlassDeviceCollection : UnityAOT.IWrappedObject, System.IDisposable {
    private System.IntPtr m_Self;

    /// <summary>
    /// Queried from the plugin on every read.
    /// </summary>
    public uint Size {
      get { 
        return SmartGlassDeviceCollectionPlugin.SmartGlassDeviceCollection_Size(m_Self); 
      }
    }

    /// <summary>
    /// Builds a new wrapper on every call, so two calls with the same index give two separate
    /// objects, and each will call SmartGlassDevice_Dispose on its pointer when disposed or
    /// finalized. A zero result from the plugin becomes null. idx is not range-checked here and
    /// goes to the plugin as it is.
    /// </summary>
    public SmartGlassDevice GetAt(uint idx) {
      System.IntPtr res = SmartGlassDeviceCollectionPlugin.SmartGlassDeviceCollection_GetAt(m_Self, idx);
      if(res == System.IntPtr.Zero) {
        return null;
      }
      return new SmartGlassDevice(res);
    }

    public SmartGlassDeviceCollection(System.IntPtr self) {
      SetNativePtr(self);
    }

    public SmartGlassDeviceCollection() {
      m_Self = System.IntPtr.Zero;
    }

    public void SetNativePtr(System.IntPtr self) {
      m_Self = self;
    }

    public System.IntPtr GetNativePtr() {
      return m_Self;
    }

    ~SmartGlassDeviceCollection() {
      Dispose();
    }

    /// <summary>
    /// Same once-only release as SmartGlassDevice.Dispose: zero check, plugin dispose, zero the
    /// pointer, suppress finalization.
    /// </summary>
    public void Dispose() {
      if (m_Self != System.IntPtr.Zero) {
        SmartGlassDeviceCollectionPlugin.SmartGlassDeviceCollection_Dispose(m_Self);
        m_Self = System.IntPtr.Zero;
        System.GC.SuppressFinalize(this);
      }
    }
  }

  /// <summary>
  /// Process-wide hub for device added and removed events: one instance, built by Create, registers
  /// two native callbacks, and the static thunks raise the static events below.
  /// </summary>
  public class SmartGlassExports : System.IDisposable {
    /// <summary>
    /// The single registered instance; null before Create and after Destroy.
    /// </summary>
    private static SmartGlassExports gInstance;
    /// <summary>
    /// Tokens returned by the native register calls; Dispose passes them back to unregister the
    /// same callbacks.
    /// </summary>
    private long m_DeviceAddedHandle;
    private long m_DeviceRemovedHandle;
    public delegate void OnDeviceAddedDelegate(SmartGlassDevice payload);
    public delegate void OnDeviceRemovedDelegate(SmartGlassDevice payload);

    /// <summary>
    /// Static backing delegate, so subscribers need no instance; handlers only run while a
    /// registered instance exists and native code calls the thunk.
    /// </summary>
    private static OnDeviceAddedDelegate m_OnDeviceAdded;
    /// <summary>
    /// Custom accessors that swap the delegate without a lock: read the current value, combine, and
    /// CompareExchange it in. If another thread changed the field in between, the returned value
    /// differs from the one read and the loop tries again. For example, A reads D1, B stores D2,
    /// and A's exchange returns D2, so A combines onto D2.
    /// </summary>
    public static event OnDeviceAddedDelegate OnDeviceAdded {
      add {
        OnDeviceAddedDelegate initialValue;
        OnDeviceAddedDelegate computedValue = m_OnDeviceAdded;
        do {
          initialValue = computedValue;
          OnDeviceAddedDelegate newValue = (OnDeviceAddedDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnDeviceAdded, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      // Same compare-and-swap loop with Delegate.Remove; removing a handler that is not subscribed
      // leaves the delegate as it was, and removing the last one leaves null.
      remove {
        OnDeviceAddedDelegate initialValue;
        OnDeviceAddedDelegate computedValue = m_OnDeviceAdded;
        do {
          initialValue = computedValue;
          OnDeviceAddedDelegate newValue = (OnDeviceAddedDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnDeviceAdded, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    private static OnDeviceRemovedDelegate m_OnDeviceRemoved;
    /// <summary>
    /// Same lock-free add and remove scheme as OnDeviceAdded, applied to m_OnDeviceRemoved.
    /// </summary>
    public static event OnDeviceRemovedDelegate OnDeviceRemoved {
      add {
        OnDeviceRemovedDelegate initialValue;
        OnDeviceRemovedDelegate computedValue = m_OnDeviceRemoved;
        do {
          initialValue = computedValue;
          OnDeviceRemovedDelegate newValue = (OnDeviceRemovedDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnDeviceRemoved, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      remove {
        OnDeviceRemovedDelegate initialValue;
        OnDeviceRemovedDelegate computedValue = m_OnDeviceRemoved;
        do {
          initialValue = computedValue;
          OnDeviceRemovedDelegate newValue = (OnDeviceRemovedDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnDeviceRemoved, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    /// <summary>
    /// Registers both static thunks with zero user data; the thunks read only static events, so
    /// they need no per-instance context from native code.
    /// </summary>
    public SmartGlassExports() {
      m_DeviceAddedHandle = SmartGlassExportsPlugin.SmartGlassExports_RegisterForDeviceAdded(EventDeviceAddedThunk, System.IntPtr.Zero);
      m_DeviceRemovedHandle = SmartGlassExportsPlugin.SmartGlassExports_RegisterForDeviceRemoved(EventDeviceRemovedThunk, System.IntPtr.Zero);
    }

    /// <summary>
    /// Unregisters both callbacks with the stored tokens; Destroy clears gInstance after calling
    /// this, so a later Create registers afresh.
    /// </summary>
    public void Dispose() {
      UnRegisterForDeviceAdded(m_DeviceAddedHandle);
      UnRegisterForDeviceRemoved(m_DeviceRemovedHandle);
    }

    /// <summary>
    /// Static, so a token can be unregistered without the instance; returns whatever the plugin
    /// reports.
    /// </summary>
    public static bool UnRegisterForDeviceAdded(long eventHandler) {
      return SmartGlassExportsPlugin.SmartGlassExports_UnRegisterForDeviceAdded(eventHandler);
    }

    public static bool UnRegisterForDeviceRemoved(long eventHandler) {
      return SmartGlassExportsPlugin.SmartGlassExports_UnRegisterForDeviceRemoved(eventHandler);
    }

    /// <summary>
    /// Builds the instance only when none exists, so calling it again does not register the
    /// callbacks a second time.
    /// </summary>
    public static void Create() {
      if (gInstance == null) {
        gInstance = new SmartGlassExports();
      }
    }

    /// <summary>
    /// Unregisters and drops the instance; it does nothing when Create has not run or Destroy has
    /// already run.
    /// </summary>
    public static void Destroy() {
      if (gInstance != null) {
        gInstance.Dispose();
        gInstance = null;
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventDeviceAddedThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // Wraps the native pointer in a new SmartGlassDevice, which then owns it and frees it on
        // Dispose or finalization; a zero pointer is delivered to handlers as null.
        SmartGlass.SmartGlassDevice param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassDevice (lresult);
        if(m_OnDeviceAdded != null) {
          // Runs every subscribed handler in order; an exception from one stops the rest and is
          // logged by the catch below.
          m_OnDeviceAdded( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventDeviceRemovedThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // Removal events get a fresh wrapper too, not the object handed out when the device was
        // added.
        SmartGlass.SmartGlassDevice param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassDevice (lresult);
        if(m_OnDeviceRemoved != null) {
          m_OnDeviceRemoved( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }
  }

  /// <summary>
  /// Owns a native HTML surface: the Id string and the Sensors wrapper are fetched on demand and
  /// kept, Visible is read live, and messages go through the static SubmitMessageAsync.
  /// </summary>
  public class SmartGlassHtmlSurface : UnityAOT.IWrappedObject, System.IDisposable {
    private System.IntPtr m_Self;

    private string m_Id;
    private SmartGlassSensors m_Sensors;

    public string Id {
      get { 
        return UnityPlugin.Utils.MarshalCachedString(ref m_Id, delegate() {
            return SmartGlassHtmlSurfacePlugin.SmartGlassHtmlSurface_Id(m_Self);
          }); 
      }
    }

    /// <summary>
    /// Lazy like the device's children: a zero pointer leaves m_Sensors null and is retried on the
    /// next read.
    /// </summary>
    public SmartGlassSensors Sensors {
      get {
        if (m_Sensors == null) {
          System.IntPtr res = SmartGlassHtmlSurfacePlugin.SmartGlassHtmlSurface_Sensors(m_Self);
          if(res != System.IntPtr.Zero) {
            m_Sensors = new SmartGlassSensors(res);
          }
        }

        return m_Sensors;
      }
    }

    public bool Visible {
      get { 
        // Only a plugin result of exactly 1 counts as visible; 0, 2 or any other value gives
        // false.
        return SmartGlassHtmlSurfacePlugin.SmartGlassHtmlSurface_Visible(m_Self) == 1; 
      }
    }

    /// <summary>
    /// Static, with the surface passed in; a null surface becomes a zero pointer. The op gets the
    /// caller's callback and the exception logger, and completion goes through the shared
    /// ActionAsyncOp.GenericActionThunk instead of a thunk of this class.
    /// </summary>
    public static UnityAOT.ActionAsyncOp SubmitMessageAsync(SmartGlassHtmlSurface surface, string message, UnityAOT.ActionAsyncOp.ActionAsyncCallback callback) {
      UnityAOT.ActionAsyncOp op = new UnityAOT.ActionAsyncOp(callback, UnityPlugin.SmartGlassLog.LogCallbackException);
      return op.Validate(SmartGlassHtmlSurfacePlugin.SmartGlassHtmlSurface_SubmitMessageAsync(surface == null ? System.IntPtr.Zero : surface.GetNativePtr(), message, UnityAOT.ActionAsyncOp.GenericActionThunk, op.GetHandle()));
    }

    public SmartGlassHtmlSurface(System.IntPtr self) {
      SetNativePtr(self);
    }

    public SmartGlassHtmlSurface() {
      m_Self = System.IntPtr.Zero;
    }

    public void SetNativePtr(System.IntPtr self) {
      m_Self = self;
    }

    public System.IntPtr GetNativePtr() {
      return m_Self;
    }

    ~SmartGlassHtmlSurface() {
      Dispose();
    }

    /// <summary>
    /// Frees the native surface once, zeroes the pointer and then suppresses finalization, so later
    /// calls and the finalizer do nothing.
    /// </summary>
    public void Dispose() {
      if (m_Self != System.IntPtr.Zero) {
        SmartGlassHtmlSurfacePlugin.SmartGlassHtmlSurface_Dispose(m_Self);
        m_Self = System.IntPtr.Zero;
        System.GC.SuppressFinalize(this);
      }
    }
  }

  /// <summary>
  /// Singleton that registers four native surface callbacks, for an incoming message and for
  /// pointer move, press and release, and passes each to a static event with a freshly built
  /// payload wrapper.
  /// </summary>
  public class SmartGlassHtmlSurfaceCallbacks : System.IDisposable {
    private static SmartGlassHtmlSurfaceCallbacks gInstance;
    /// <summary>
    /// One registration token per native callback, kept for Dispose to unregister.
    /// </summary>
    private long m_MessageReceivedHandle;
    private long m_PointerMovedHandle;
    private long m_PointerPressedHandle;
    private long m_PointerReleasedHandle;
    public delegate void OnSmartGlassMessageReceivedCallbackDelegate(SmartGlassMessageReceivedEventArgs payload);
    public delegate void OnPointerMovedCallbackDelegate(SmartGlassPointingPointWrapper payload);
    public delegate void OnPointerPressedCallbackDelegate(SmartGlassPointingPointWrapper payload);
    public delegate void OnPointerReleasedCallbackDelegate(SmartGlassPointingPointWrapper payload);

    private static OnSmartGlassMessageReceivedCallbackDelegate m_OnSmartGlassMessageReceivedCallback;
    /// <summary>
    /// Same compare-and-swap subscription loop as in SmartGlassExports; it retries until no other
    /// thread changed the field between the read and the swap.
    /// </summary>
    public static event OnSmartGlassMessageReceivedCallbackDelegate OnSmartGlassMessageReceivedCallback {
      add {
        OnSmartGlassMessageReceivedCallbackDelegate initialValue;
        OnSmartGlassMessageReceivedCallbackDelegate computedValue = m_OnSmartGlassMessageReceivedCallback;
        do {
          initialValue = computedValue;
          OnSmartGlassMessageReceivedCallbackDelegate newValue = (OnSmartGlassMessageReceivedCallbackDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnSmartGlassMessageReceivedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      remove {
        OnSmartGlassMessageReceivedCallbackDelegate initialValue;
        OnSmartGlassMessageReceivedCallbackDelegate computedValue = m_OnSmartGlassMessageReceivedCallback;
        do {
          initialValue = computedValue;
          OnSmartGlassMessageReceivedCallbackDelegate newValue = (OnSmartGlassMessageReceivedCallbackDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnSmartGlassMessageReceivedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    private static OnPointerMovedCallbackDelegate m_OnPointerMovedCallback;
    /// <summary>
    /// Pointer move handlers; add and remove use the same retry loop over m_OnPointerMovedCallback.
    /// </summary>
    public static event OnPointerMovedCallbackDelegate OnPointerMovedCallback {
      add {
        OnPointerMovedCallbackDelegate initialValue;
        OnPointerMovedCallbackDelegate computedValue = m_OnPointerMovedCallback;
        do {
          initialValue = computedValue;
          OnPointerMovedCallbackDelegate newValue = (OnPointerMovedCallbackDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerMovedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      remove {
        OnPointerMovedCallbackDelegate initialValue;
        OnPointerMovedCallbackDelegate computedValue = m_OnPointerMovedCallback;
        do {
          initialValue = computedValue;
          OnPointerMovedCallbackDelegate newValue = (OnPointerMovedCallbackDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerMovedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    private static OnPointerPressedCallbackDelegate m_OnPointerPressedCallback;
    /// <summary>
    /// Pointer press handlers, kept in m_OnPointerPressedCallback with the same lock-free update.
    /// </summary>
    public static event OnPointerPressedCallbackDelegate OnPointerPressedCallback {
      add {
        OnPointerPressedCallbackDelegate initialValue;
        OnPointerPressedCallbackDelegate computedValue = m_OnPointerPressedCallback;
        do {
          initialValue = computedValue;
          OnPointerPressedCallbackDelegate newValue = (OnPointerPressedCallbackDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerPressedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      remove {
        OnPointerPressedCallbackDelegate initialValue;
        OnPointerPressedCallbackDelegate computedValue = m_OnPointerPressedCallback;
        do {
          initialValue = computedValue;
          OnPointerPressedCallbackDelegate newValue = (OnPointerPressedCallbackDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerPressedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    private static OnPointerReleasedCallbackDelegate m_OnPointerReleasedCallback;
    /// <summary>
    /// Pointer release handlers, kept in m_OnPointerReleasedCallback with the same lock-free
    /// update.
    /// </summary>
    public static event OnPointerReleasedCallbackDelegate OnPointerReleasedCallback {
      add {
        OnPointerReleasedCallbackDelegate initialValue;
        OnPointerReleasedCallbackDelegate computedValue = m_OnPointerReleasedCallback;
        do {
          initialValue = computedValue;
          OnPointerReleasedCallbackDelegate newValue = (OnPointerReleasedCallbackDelegate)System.Delegate.Combine(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerReleasedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
      remove {
        OnPointerReleasedCallbackDelegate initialValue;
        OnPointerReleasedCallbackDelegate computedValue = m_OnPointerReleasedCallback;
        do {
          initialValue = computedValue;
          OnPointerReleasedCallbackDelegate newValue = (OnPointerReleasedCallbackDelegate)System.Delegate.Remove(initialValue, value);
          computedValue = System.Threading.Interlocked.CompareExchange(ref m_OnPointerReleasedCallback, newValue, initialValue);
        }while(computedValue != initialValue);
      }
    }

    /// <summary>
    /// Registers all four thunks with zero user data and keeps each returned token in its matching
    /// field.
    /// </summary>
    public SmartGlassHtmlSurfaceCallbacks() {
      m_MessageReceivedHandle = SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_RegisterForSmartGlassMessageReceivedCallback(EventSmartGlassMessageReceivedCallbackThunk, System.IntPtr.Zero);
      m_PointerMovedHandle = SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_RegisterForPointerMovedCallback(EventPointerMovedCallbackThunk, System.IntPtr.Zero);
      m_PointerPressedHandle = SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_RegisterForPointerPressedCallback(EventPointerPressedCallbackThunk, System.IntPtr.Zero);
      m_PointerReleasedHandle = SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_RegisterForPointerReleasedCallback(EventPointerReleasedCallbackThunk, System.IntPtr.Zero);
    }

    /// <summary>
    /// Unregisters the same four callbacks using the tokens stored by the constructor.
    /// </summary>
    public void Dispose() {
      UnRegisterForSmartGlassMessageReceivedCallback(m_MessageReceivedHandle);
      UnRegisterForPointerMovedCallback(m_PointerMovedHandle);
      UnRegisterForPointerPressedCallback(m_PointerPressedHandle);
      UnRegisterForPointerReleasedCallback(m_PointerReleasedHandle);
    }

    public static bool UnRegisterForSmartGlassMessageReceivedCallback(long eventHandler) {
      return SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_UnRegisterForSmartGlassMessageReceivedCallback(eventHandler);
    }

    public static bool UnRegisterForPointerMovedCallback(long eventHandler) {
      return SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerMovedCallback(eventHandler);
    }

    public static bool UnRegisterForPointerPressedCallback(long eventHandler) {
      return SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerPressedCallback(eventHandler);
    }

    public static bool UnRegisterForPointerReleasedCallback(long eventHandler) {
      return SmartGlassHtmlSurfaceCallbacksPlugin.SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerReleasedCallback(eventHandler);
    }

    /// <summary>
    /// Creates and registers only when no instance exists, so repeated calls add no duplicate
    /// native registrations.
    /// </summary>
    public static void Create() {
      if (gInstance == null) {
        gInstance = new SmartGlassHtmlSurfaceCallbacks();
      }
    }

    /// <summary>
    /// Unregisters and clears the instance when one exists; otherwise it does nothing.
    /// </summary>
    public static void Destroy() {
      if (gInstance != null) {
        gInstance.Dispose();
        gInstance = null;
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventSmartGlassMessageReceivedCallbackThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // A zero pointer gives handlers null; otherwise each event builds a new event-args wrapper
        // around the native pointer.
        SmartGlass.SmartGlassMessageReceivedEventArgs param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassMessageReceivedEventArgs (lresult);
        if(m_OnSmartGlassMessageReceivedCallback != null) {
          m_OnSmartGlassMessageReceivedCallback( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventPointerMovedCallbackThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        // Pointer events all wrap their payload as SmartGlassPointingPointWrapper, with null for a
        // zero pointer.
        SmartGlass.SmartGlassPointingPointWrapper param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassPointingPointWrapper (lresult);
        if(m_OnPointerMovedCallback != null) {
          m_OnPointerMovedCallback( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventPointerPressedCallbackThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        SmartGlass.SmartGlassPointingPointWrapper param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassPointingPointWrapper (lresult);
        if(m_OnPointerPressedCallback != null) {
          m_OnPointerPressedCallback( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }

    [UnityAOT.MonoPInvokeCallback(typeof(UnityAOT.ObjectResultCallback))]
    public static void EventPointerReleasedCallbackThunk(uint result, System.IntPtr lresult, System.IntPtr userData) {
      try {
        SmartGlass.SmartGlassPointingPointWrapper param0 = lresult == System.IntPtr.Zero ? null : new SmartGlass.SmartGlassPointingPointWrapper (lresult);
        if(m_OnPointerReleasedCallback != null) {
          m_OnPointerReleasedCallback( param0 );
        }
      }
      catch(System.Exception ex) {
        UnityPlugin.SmartGlassLog.LogCallbackException(UnityPlugin.Utils.FormatException(ex));
      }
    }
  }

  /// <summary>
  /// Entry point for startup: initializes the common plugin and then brings up each callback
  /// singleton.
  /// </summary>
  public class SmartGlassManager : System.IDisposable {
    public static void Create() {
      // Runs before any singleton is created, so the plugin is initialized before its register
      // functions are called.
      CommonPlugin.InitializePlugin(0);
      // The singletons' Create calls check for an existing instance, so calling Manager.Create
      // again does not register these callbacks twice.
      SmartGlass.SmartGlassExports.Create();
      SmartGlass.SmartGlassHtmlSurfaceCallbacks.Create();
      SmartGlass.SmartGlassAuxiliaryStreamCallbacks.Create();
      SmartGlass.SmartGlassTextEntrySurfaceCallbacks.Create();
    }

    /// <summary>
    /// Passes through the common plugin's own readiness flag.
    /// </summary>
    public static bool AmFullyInitialized() {
      return CommonPlugin.AmFullyInitialized();
    }

    /// <summary>
    /// Empty: the singletons are torn down only through their own Destroy methods, not here.
    /// </summary>
    public void Dispose() {
    }
  }
}

namespace UnityPlugin {
  /// <summary>
  /// Native logging sink that every thunk and the async ops use to report exceptions caught in
  /// callbacks.
  /// </summary>
  internal class SmartGlassLog {
    /// <summary>
    /// Binds to the LogCallbackException export of the SmartGlass native library, and the message
    /// is marshalled as a null-terminated UTF-16 string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("SmartGlass",EntryPoint="LogCallbackException")]
    public static extern void LogCallbackException([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string message);
  }
}
