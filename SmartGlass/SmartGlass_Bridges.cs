/*
 * Declares P/Invoke entry points into the native SmartGlass library, plus managed wrappers that
 * each hold one native object pointer in m_Self. Each Plugin class is only a set of static extern
 * functions. The wrapper classes forward their properties to those functions and release the
 * pointer in Dispose or, if that was never called, in the finalizer. Callback registration
 * functions return an Int64 handle that is later passed back to the matching UnRegister function.
 * SmartGlassTextEntrySurfaceCallbacks registers two static thunks with the native side per Create
 * and passes each native notification on to static managed events that persist across Destroy.
 */
namespace SmartGlass
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading;
    using UnityAOT;
    using UnityPlugin;

    /// <summary>
    /// Raw bindings for the text-entry notifications; each Register call returns an Int64 handle
    /// that identifies that registration for the matching UnRegister call.
    /// </summary>
    public class SmartGlassTextEntrySurfaceCallbacksPlugin
    {
        /// <summary>
        /// Registers a GenericBoolCallback for text changes; userData is an opaque pointer passed
        /// along with the callback.
        /// </summary>
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextChangedCallback" )]
        public static extern System.Int64 SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextChangedCallback ( GenericBoolCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextChangedCallback" )]
        public static extern System.Boolean SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextChangedCallback ( System.Int64 eventHandler );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextEntryFinishedCallback" )]
        public static extern System.Int64 SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextEntryFinishedCallback ( GenericBoolCallback callback, System.IntPtr userData );

        /// <summary>
        /// Unlike the text-changed version, unregistering the finished callback also takes a
        /// surface pointer; the managed helper below sends IntPtr.Zero when it is given no surface.
        /// </summary>
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback" )]
        public static extern System.Boolean SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback ( System.IntPtr surface, System.Int64 eventHandler );

    }

    /// <summary>
    /// Stats readers take the native stats object as self; queued bytes come back as UInt32 while
    /// sent bytes use the wider UInt64.
    /// </summary>
    public class SmartGlassAuxStreamWriteStatsWrapperPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamWriteStatsWrapper_QueuedBytes" )]
        public static extern System.UInt32 SmartGlassAuxStreamWriteStatsWrapper_QueuedBytes ( System.IntPtr self );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamWriteStatsWrapper_SentBytes" )]
        public static extern System.UInt64 SmartGlassAuxStreamWriteStatsWrapper_SentBytes ( System.IntPtr self );

    }

    /// <summary>
    /// Read-side counterpart of the write stats: available bytes as UInt32, received bytes as
    /// UInt64.
    /// </summary>
    public class SmartGlassAuxStreamReadStatsWrapperPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamReadStatsWrapper_AvailableBytes" )]
        public static extern System.UInt32 SmartGlassAuxStreamReadStatsWrapper_AvailableBytes ( System.IntPtr self );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamReadStatsWrapper_ReceivedBytes" )]
        public static extern System.UInt64 SmartGlassAuxStreamReadStatsWrapper_ReceivedBytes ( System.IntPtr self );

    }

    /// <summary>
    /// Reads the Int32 error code from the native error wrapper at self.
    /// </summary>
    public class SmartGlassAuxStreamOnErrorWrapperPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamOnErrorWrapper_errorCode" )]
        public static extern System.Int32 SmartGlassAuxStreamOnErrorWrapper_errorCode ( System.IntPtr self );

    }

    /// <summary>
    /// Reads an Int32 named pad from the native connect wrapper at self.
    /// </summary>
    public class SmartGlassAuxStreamOnConnectWrapperPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxStreamOnConnectWrapper_pad" )]
        public static extern System.Int32 SmartGlassAuxStreamOnConnectWrapper_pad ( System.IntPtr self );

    }

    /// <summary>
    /// Lifecycle and I/O for an auxiliary stream identified by its native pointer; Open, Close and
    /// Dispose return void, so no status comes back to managed code from them.
    /// </summary>
    public class SmartGlassAuxiliaryStreamPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStream_Dispose" )]
        public static extern void SmartGlassAuxiliaryStream_Dispose ( System.IntPtr self );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStream_Open" )]
        public static extern void SmartGlassAuxiliaryStream_Open ( System.IntPtr self );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStream_Close" )]
        public static extern void SmartGlassAuxiliaryStream_Close ( System.IntPtr self );

        /// <summary>
        /// data is a raw IntPtr paired with an Int32 length, so the caller must supply memory that
        /// stays valid and spans at least length bytes for the whole call; the Boolean is the
        /// native function's status.
        /// </summary>
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStream_Read" )]
        public static extern System.Boolean SmartGlassAuxiliaryStream_Read ( System.IntPtr self, System.IntPtr data, System.Int32 length );

        /// <summary>
        /// Same pointer-and-length contract as Read, with the memory supplying the bytes to write.
        /// </summary>
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStream_Write" )]
        public static extern System.Boolean SmartGlassAuxiliaryStream_Write ( System.IntPtr self, System.IntPtr data, System.Int32 length );

    }

    /// <summary>
    /// The connect, error, receive and send registrations all take an ObjectResultCallback and
    /// follow one pattern: keep the Int64 returned by Register and pass it to the UnRegister of the
    /// same event.
    /// </summary>
    public class SmartGlassAuxiliaryStreamCallbacksPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_RegisterForOnConnectCallback" )]
        public static extern System.Int64 SmartGlassAuxiliaryStreamCallbacks_RegisterForOnConnectCallback ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnConnectCallback" )]
        public static extern System.Boolean SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnConnectCallback ( System.Int64 eventHandler );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_RegisterForOnErrorCallback" )]
        public static extern System.Int64 SmartGlassAuxiliaryStreamCallbacks_RegisterForOnErrorCallback ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnErrorCallback" )]
        public static extern System.Boolean SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnErrorCallback ( System.Int64 eventHandler );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_RegisterForOnReceiveCallback" )]
        public static extern System.Int64 SmartGlassAuxiliaryStreamCallbacks_RegisterForOnReceiveCallback ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnReceiveCallback" )]
        public static extern System.Boolean SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnReceiveCallback ( System.Int64 eventHandler );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_RegisterForOnSendCallback" )]
        public static extern System.Int64 SmartGlassAuxiliaryStreamCallbacks_RegisterForOnSendCallback ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnSendCallback" )]
        public static extern System.Boolean SmartGlassAuxiliaryStreamCallbacks_UnRegisterForOnSendCallback ( System.Int64 eventHandler );

    }

    /// <summary>
    /// Device-added and device-removed notifications use the same
    /// register-then-unregister-by-handle pattern as the stream callbacks.
    /// </summary>
    public class SmartGlassExportsPlugin
    {
        [DllImport ( "SmartGlass", EntryPoint="SmartGlassExports_RegisterForDeviceAdded" )]
        public static extern System.Int64 SmartGlassExports_RegisterForDeviceAdded ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassExports_UnRegisterForDeviceAdded" )]
        public static extern System.Boolean SmartGlassExports_UnRegisterForDeviceAdded ( System.Int64 eventHandler );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassExports_RegisterForDeviceRemoved" )]
        public static extern System.Int64 SmartGlassExports_RegisterForDeviceRemoved ( ObjectResultCallback callback, System.IntPtr userData );

        [DllImport ( "SmartGlass", EntryPoint="SmartGlassExports_UnRegisterForDeviceRemoved" )]
        public static extern System.Boolean SmartGlassExports_UnRegisterForDeviceRemoved ( System.Int64 eventHandler );

    }

    /// <summary>
    /// Wraps a native pointing point; no property value is cached, so every read is a fresh native
    /// call.
    /// </summary>
    public class SmartGlassPointingPointWrapper : IWrappedObject, System.IDisposable
    {
        /// <summary>
        /// Native pointer this wrapper releases on Dispose; IntPtr.Zero means it was never set or
        /// has already been released.
        /// </summary>
        private System.IntPtr m_Self;

        public uint FrameId 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_FrameId(m_Self);
            }
        }

        public bool IsInContact 
        { 
            get
            {
                // Treats the native result as true only when it equals 1; zero and any other value
                // read as false.
                return (SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_IsInContact(m_Self) == 1);
            }
        }

        public uint PointerId 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_PointerId(m_Self);
            }
        }

        public float posX 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_posX(m_Self);
            }
        }

        public float posY 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_posY(m_Self);
            }
        }

        public float rawPosX 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_rawPosX(m_Self);
            }
        }

        public float rawPosY 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_rawPosY(m_Self);
            }
        }

        public ulong Timestamp 
        { 
            get
            {
                return SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_Timestamp(m_Self);
            }
        }

        public  SmartGlassPointingPointWrapper (System.IntPtr self)
        {
            SetNativePtr(self);
        }

        /// <summary>
        /// The default constructor leaves the wrapper empty with IntPtr.Zero, so Dispose does
        /// nothing until SetNativePtr supplies a pointer.
        /// </summary>
        public SmartGlassPointingPointWrapper () : 
                this(System.IntPtr.Zero)
        {
        }

        /// <summary>
        /// Overwrites m_Self without releasing the previous pointer; that earlier native object is
        /// no longer disposed through this wrapper.
        /// </summary>
        public void SetNativePtr(System.IntPtr self)
        {
            m_Self = self;
        }

        public System.IntPtr GetNativePtr()
        {
            return m_Self;
        }

        /// <summary>
        /// The finalizer calls Dispose so a wrapper that was never disposed still releases its
        /// native object when collected.
        /// </summary>
        ~SmartGlassPointingPointWrapper()
        {
            Dispose();
        }

        /// <summary>
        /// The Zero check makes Dispose idempotent. The first call frees the native object, clears
        /// m_Self and cancels finalization. A second call, or a later finalizer run, sees Zero and
        /// does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_Self != System.IntPtr.Zero)
            {
                SmartGlassPointingPointWrapperPlugin.SmartGlassPointingPointWrapper_Dispose(m_Self);
                // Clearing the pointer is what stops a repeated call from passing the same pointer
                // to the native dispose twice.
                m_Self = System.IntPtr.Zero;
                // SuppressFinalize is inside the check, so it runs only when a pointer was
                // actually released.
                System.GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Holds a native sensors object and hands out one managed wrapper per sensor kind, each
    /// created on first access and then reused.
    /// </summary>
    public class SmartGlassSensors : IWrappedObject, System.IDisposable
    {
        private System.IntPtr m_Self;

        /// <summary>
        /// Each cache field stays null until the native side returns a non-Zero pointer for that
        /// sensor.
        /// </summary>
        private Accelerometer m_Accelerometer;
        private Compass m_Compass;
        private Gyrometer m_Gyrometer;
        private Inclinometer m_Inclinometer;
        private OrientationSensor m_OrientationSensor;

        public Accelerometer Accelerometer 
        { 
        get
            {
                // On a cache miss the getter asks the native side. If it gets Zero, the field
                // stays null, the getter returns null, and the next read asks again. For example,
                // a first read that gets Zero returns null, and a second read that gets a pointer
                // builds the wrapper; every later read returns that same instance.
                if (m_Accelerometer == null)
                {
                    IntPtr result = SmartGlassSensorsPlugin.SmartGlassSensors_Accelerometer(m_Self);
                    if (result != IntPtr.Zero)
                    {
                            m_Accelerometer = new Accelerometer(result);
                    }
                }

                return m_Accelerometer;
            }
        }

        public Compass Compass 
        { 
        get
            {
                // Same lazy, retry-on-Zero pattern as Accelerometer.
                if (m_Compass == null)
                {
                    IntPtr result = SmartGlassSensorsPlugin.SmartGlassSensors_Compass(m_Self);
                    if (result != IntPtr.Zero)
                    {
                            m_Compass = new Compass(result);
                    }
                }

                return m_Compass;
            }
        }

        public Gyrometer Gyrometer 
        { 
        get
            {
                // Same lazy, retry-on-Zero pattern as Accelerometer.
                if (m_Gyrometer == null)
                {
                    IntPtr result = SmartGlassSensorsPlugin.SmartGlassSensors_Gyrometer(m_Self);
                    if (result != IntPtr.Zero)
                    {
                            m_Gyrometer = new Gyrometer(result);
                    }
                }

                return m_Gyrometer;
            }
        }

        public Inclinometer Inclinometer 
        { 
        get
            {
                // Same lazy, retry-on-Zero pattern as Accelerometer.
                if (m_Inclinometer == null)
                {
                    IntPtr result = SmartGlassSensorsPlugin.SmartGlassSensors_Inclinometer(m_Self);
                    if (result != IntPtr.Zero)
                    {
                            m_Inclinometer = new Inclinometer(result);
                    }
                }

                return m_Inclinometer;
            }
        }

        public OrientationSensor OrientationSensor 
        { 
        get
            {
                // Same lazy, retry-on-Zero pattern as Accelerometer.
                if (m_OrientationSensor == null)
                {
                    IntPtr result = SmartGlassSensorsPlugin.SmartGlassSensors_OrientationSensor(m_Self);
                    if (result != IntPtr.Zero)
                    {
                            m_OrientationSensor = new OrientationSensor(result);
                    }
                }

                return m_OrientationSensor;
            }
        }

        public  SmartGlassSensors (System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public SmartGlassSensors () : 
                this(System.IntPtr.Zero)
        {
        }

        public void SetNativePtr(System.IntPtr self)
        {
            m_Self = self;
        }

        public System.IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~SmartGlassSensors()
        {
            Dispose();
        }

        /// <summary>
        /// Releases only the sensors object itself; the cached sensor wrappers are not disposed or
        /// cleared here.
        /// </summary>
        public void Dispose()
        {
            if (m_Self != System.IntPtr.Zero)
            {
                SmartGlassSensorsPlugin.SmartGlassSensors_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
                System.GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Wraps a native text entry surface. String properties go through managed cache fields, while
    /// numeric, enum and bool properties are read from the native side on every access.
    /// </summary>
    public class SmartGlassTextEntrySurface : IWrappedObject, System.IDisposable
    {
        private System.IntPtr m_Self;

        /// <summary>
        /// Per-property string caches, passed by reference to Utils.MarshalCachedString in the
        /// getters and overwritten directly by the setters.
        /// </summary>
        private string m_FlowDirection;
        private string m_Id;
        private string m_InputScope;
        private string m_Language;
        private string m_Prompt;
        private string m_Text;

        public string FlowDirection 
        { 
            get
            {
                // Passes the cache field by reference with a lambda that calls the native getter;
                // the lambda is only a deferred call, so whether the native side is queried is
                // decided inside Utils.MarshalCachedString.
                return Utils.MarshalCachedString(ref m_FlowDirection, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_FlowDirection(m_Self));
            }
            set
            {
                // The cache is written before the native setter runs, so it holds the value just
                // assigned rather than anything read back from native code.
                m_FlowDirection = value;
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetFlowDirection(m_Self, m_FlowDirection);
            }
        }

        public string Id 
        { 
            get
            {
                // Id has no setter, so it can only be read from managed code.
                return Utils.MarshalCachedString(ref m_Id, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Id(m_Self));
            }
        }

        public string InputScope 
        { 
            get
            {
                return Utils.MarshalCachedString(ref m_InputScope, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_InputScope(m_Self));
            }
            set
            {
                m_InputScope = value;
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetInputScope(m_Self, m_InputScope);
            }
        }

        public string Language 
        { 
            get
            {
                return Utils.MarshalCachedString(ref m_Language, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Language(m_Self));
            }
            set
            {
                m_Language = value;
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetLanguage(m_Self, m_Language);
            }
        }

        public uint MaxLength 
        { 
            get
            {
                // MaxLength has no cache field; each get and set goes straight to the native side.
                return SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_MaxLength(m_Self);
            }
            set
            {
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetMaxLength(m_Self, value);
            }
        }

        public TextEntryOptions Options 
        { 
            get
            {
                // Options crosses the boundary as a uint and is cast in both directions, so the
                // TextEntryOptions values must match the native numbers exactly.
                return (TextEntryOptions)SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Options(m_Self);
            }
            set
            {
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetOptions(m_Self, (uint)value);
            }
        }

        public string Prompt 
        { 
            get
            {
                return Utils.MarshalCachedString(ref m_Prompt, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Prompt(m_Self));
            }
            set
            {
                m_Prompt = value;
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetPrompt(m_Self, m_Prompt);
            }
        }

        public TextEntryResult Result 
        { 
            get
            {
                // Result is read-only and comes from a plain cast of the native value, with no
                // range check.
                return (TextEntryResult)SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Result(m_Self);
            }
        }

        public string Text 
        { 
            get
            {
                return Utils.MarshalCachedString(ref m_Text, () => SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Text(m_Self));
            }
            set
            {
                // Same cache-then-native order as the other string setters.
                m_Text = value;
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetText(m_Self, m_Text);
            }
        }

        public bool Visible 
        { 
            get
            {
                // Visible is true only when the native result equals exactly 1.
                return (SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Visible(m_Self) == 1);
            }
        }

        /// <summary>
        /// The selection is described by a start and a length, not a start and an end; both are
        /// passed to the native side unchanged.
        /// </summary>
        public void SetSelection(uint start, uint length)
        {
            SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_SetSelection(m_Self, start, length);
        }

        public  SmartGlassTextEntrySurface (System.IntPtr self)
        {
            SetNativePtr(self);
        }

        public SmartGlassTextEntrySurface () : 
                this(System.IntPtr.Zero)
        {
        }

        public void SetNativePtr(System.IntPtr self)
        {
            m_Self = self;
        }

        public System.IntPtr GetNativePtr()
        {
            return m_Self;
        }

        ~SmartGlassTextEntrySurface()
        {
            Dispose();
        }

        /// <summary>
        /// Same idempotent release pattern as the other wrappers: free once, clear the pointer,
        /// cancel finalization.
        /// </summary>
        public void Dispose()
        {
            if (m_Self != System.IntPtr.Zero)
            {
                SmartGlassTextEntrySurfacePlugin.SmartGlassTextEntrySurface_Dispose(m_Self);
                m_Self = System.IntPtr.Zero;
                System.GC.SuppressFinalize(this);
            }
        }
    }

    /// <summary>
    /// Owns the two native registrations for text-entry notifications and raises them as static
    /// events; at most one live instance is kept in gInstance.
    /// </summary>
    public class SmartGlassTextEntrySurfaceCallbacks : System.IDisposable
    {
        // Callback handler delegates
        public delegate void OnSmartGlassTextEntryTextChangedCallbackDelegate( [MarshalAs (UnmanagedType.I1)] bool payload) ;
        public delegate void OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate( [MarshalAs (UnmanagedType.I1)] bool payload) ;

        /// <summary>
        /// Null before Create and after Destroy; non-null while the native registrations made by
        /// that instance are in place.
        /// </summary>
        private static SmartGlassTextEntrySurfaceCallbacks gInstance = null;
        // Event handler fields declarations
        private static OnSmartGlassTextEntryTextChangedCallbackDelegate sOnSmartGlassTextEntryTextChangedCallbackUser = null;
        /// <summary>
        /// Subscriber fields are static and separate from gInstance, so handlers added before
        /// Create, or kept across Destroy and Create, are invoked by whichever instance's thunks
        /// fire next.
        /// </summary>
        private static OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate sOnSmartGlassTextEntryTextEntryFinishedCallbackUser = null;
        /// <summary>
        /// Handles returned by the native Register calls; Dispose needs them to unregister.
        /// </summary>
        private System.Int64 m_TextChangedHandle;
        private System.Int64 m_TextEntryFinishedHandle;

        public SmartGlassTextEntrySurfaceCallbacks()
        {
            // Registers the static thunks with IntPtr.Zero as user data; the thunks ignore
            // userData and read the static subscriber fields instead.
            m_TextChangedHandle = SmartGlassTextEntrySurfaceCallbacksPlugin.SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextChangedCallback(EventSmartGlassTextEntryTextChangedCallbackThunk, System.IntPtr.Zero);
            m_TextEntryFinishedHandle = SmartGlassTextEntrySurfaceCallbacksPlugin.SmartGlassTextEntrySurfaceCallbacks_RegisterForSmartGlassTextEntryTextEntryFinishedCallback(EventSmartGlassTextEntryTextEntryFinishedCallbackThunk, System.IntPtr.Zero);
        }

        public void Dispose()
        {
            UnRegisterForSmartGlassTextEntryTextChangedCallback(m_TextChangedHandle);
            // The finished callback is unregistered with a null surface, which the helper turns
            // into IntPtr.Zero.
            UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback(null, m_TextEntryFinishedHandle);
        }

        /// <summary>
        /// Create does nothing while an instance exists, so repeated calls do not add native
        /// registrations through this path.
        /// </summary>
        public static void Create()
        {
            if (gInstance == null)
            {
                gInstance = new SmartGlassTextEntrySurfaceCallbacks();
            }
        }

        /// <summary>
        /// Destroy unregisters both handles and clears gInstance so a later Create registers fresh
        /// ones; with no instance it does nothing.
        /// </summary>
        public static void Destroy()
        {
            if (gInstance != null)
            {
                gInstance.Dispose();
                gInstance = null;
            }
        }

        /// <summary>
        /// The custom add and remove accessors update the static subscriber field without a lock.
        /// </summary>
        public static event OnSmartGlassTextEntryTextChangedCallbackDelegate OnSmartGlassTextEntryTextChangedCallback
        {
            add
            {
                OnSmartGlassTextEntryTextChangedCallbackDelegate handler;
                OnSmartGlassTextEntryTextChangedCallbackDelegate original = sOnSmartGlassTextEntryTextChangedCallbackUser;
                // Suppose the field holds A. The loop builds A+value and CompareExchange stores it
                // only if the field still equals A. If another thread set B in the meantime,
                // CompareExchange returns B and the loop retries by combining B with value. It
                // stops once the returned value equals the delegate it combined from.
                do
                {
                    handler = original;
                    OnSmartGlassTextEntryTextChangedCallbackDelegate value2 = (OnSmartGlassTextEntryTextChangedCallbackDelegate)Delegate.Combine(handler, value);
                    original = Interlocked.CompareExchange<OnSmartGlassTextEntryTextChangedCallbackDelegate>(ref sOnSmartGlassTextEntryTextChangedCallbackUser, value2, handler);
                } while (original != handler);
            }

            // Same retry loop using Delegate.Remove; removing a handler that is not subscribed
            // leaves the list unchanged, and removing the last one sets the field to null.
            remove
            {
                OnSmartGlassTextEntryTextChangedCallbackDelegate handler;
                OnSmartGlassTextEntryTextChangedCallbackDelegate original = sOnSmartGlassTextEntryTextChangedCallbackUser;
                do
                {
                    handler = original;
                    OnSmartGlassTextEntryTextChangedCallbackDelegate value2 = (OnSmartGlassTextEntryTextChangedCallbackDelegate)Delegate.Remove(handler, value);
                    original = Interlocked.CompareExchange<OnSmartGlassTextEntryTextChangedCallbackDelegate>(ref sOnSmartGlassTextEntryTextChangedCallbackUser, value2, handler);
                } while (original != handler);
            }
        }

        public static event OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate OnSmartGlassTextEntryTextEntryFinishedCallback
        {
            // Same lock-free combine loop as the text-changed event, applied to the finished
            // subscriber field.
            add
            {
                OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate handler;
                OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate original = sOnSmartGlassTextEntryTextEntryFinishedCallbackUser;
                do
                {
                    handler = original;
                    OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate value2 = (OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate)Delegate.Combine(handler, value);
                    original = Interlocked.CompareExchange<OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate>(ref sOnSmartGlassTextEntryTextEntryFinishedCallbackUser, value2, handler);
                } while (original != handler);
            }

            // Same lock-free remove loop as the text-changed event.
            remove
            {
                OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate handler;
                OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate original = sOnSmartGlassTextEntryTextEntryFinishedCallbackUser;
                do
                {
                    handler = original;
                    OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate value2 = (OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate)Delegate.Remove(handler, value);
                    original = Interlocked.CompareExchange<OnSmartGlassTextEntryTextEntryFinishedCallbackDelegate>(ref sOnSmartGlassTextEntryTextEntryFinishedCallbackUser, value2, handler);
                } while (original != handler);
            }
        }

        /// <summary>
        /// Passes the handle from the matching Register call back to the native side and returns
        /// its Boolean result.
        /// </summary>
        public static bool UnRegisterForSmartGlassTextEntryTextChangedCallback(System.Int64 eventHandler)
        {
            return SmartGlassTextEntrySurfaceCallbacksPlugin.SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextChangedCallback(eventHandler);
        }

        public static bool UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback(SmartGlassTextEntrySurface surface, System.Int64 eventHandler)
        {
            // A null surface is sent as IntPtr.Zero; otherwise the surface's current native
            // pointer is passed.
            return SmartGlassTextEntrySurfaceCallbacksPlugin.SmartGlassTextEntrySurfaceCallbacks_UnRegisterForSmartGlassTextEntryTextEntryFinishedCallback(surface != null ? surface.GetNativePtr() : IntPtr.Zero, eventHandler);
        }

        /// <summary>
        /// MonoPInvokeCallback marks this static method as callable from native code in AOT builds.
        /// Of its arguments only lresult is used, forwarded as the payload; result and userData are
        /// ignored.
        /// </summary>
        [MonoPInvokeCallback(typeof(UnityAOT.GenericBoolCallback))]
        public static void EventSmartGlassTextEntryTextChangedCallbackThunk (System.UInt32 result,  [MarshalAs (UnmanagedType.I1)] bool lresult, System.IntPtr userData )
        {
            try
            {
                bool payload = lresult;
                // With no subscribers the notification is dropped without error.
                if (sOnSmartGlassTextEntryTextChangedCallbackUser != null) 
            		sOnSmartGlassTextEntryTextChangedCallbackUser ( payload );
            }
            catch (Exception e)
            {
                // An exception from any subscriber is logged and swallowed here, so it never
                // propagates into the native caller; subscribers after the throwing one in the
                // multicast chain are not invoked for that notification.
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
                return;
            }
        }
        /// <summary>
        /// Same thunk shape as the text-changed one, forwarding lresult to the finished
        /// subscribers.
        /// </summary>
        [MonoPInvokeCallback(typeof(UnityAOT.GenericBoolCallback))]
        public static void EventSmartGlassTextEntryTextEntryFinishedCallbackThunk (System.UInt32 result,  [MarshalAs (UnmanagedType.I1)] bool lresult, System.IntPtr userData )
        {
            try
            {
                bool payload = lresult;
                if (sOnSmartGlassTextEntryTextEntryFinishedCallbackUser != null) 
            		sOnSmartGlassTextEntryTextEntryFinishedCallbackUser ( payload );
            }
            catch (Exception e)
            {
                // Same log-and-swallow handling so subscriber exceptions never reach the native
                // side.
                SmartGlassLog.LogCallbackException(Utils.FormatException(e));
                return;
            }
        }
    }
}
