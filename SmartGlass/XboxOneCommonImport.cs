/*
 * Declares the managed side of a native SmartGlass library: one wrapper class that owns a native
 * message-event handle, plus static classes of P/Invoke entry points grouped by native object
 * type. Native objects travel as opaque IntPtr handles. Factory calls such as GetDefault,
 * GetCurrentReading, GetAt or the sensor and surface getters hand out a handle, property exports
 * read from it, and a matching _Dispose export releases it. Asynchronous operations and event
 * registrations pass a managed callback plus an IntPtr of user data into native code.
 * Registrations return a long token that is later given to the matching UnRegister call.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartGlass
{
  /// <summary>
  /// Holds one native message-event handle in m_Self and exposes its text through Message; the
  /// object is either empty (zero pointer) or owns a handle that Dispose releases and clears.
  /// </summary>
  public class SmartGlassMessageReceivedEventArgs : UnityAOT.IWrappedObject, IDisposable
  {
    /// <summary>
    /// Native handle; IntPtr.Zero means nothing is owned, which makes Dispose a no-op.
    /// </summary>
    IntPtr m_Self;

    /// <summary>
    /// Passed by reference to MarshalCachedString together with the native getter, so the helper
    /// can keep its converted string in this field.
    /// </summary>
    private string m_Message;
    public string Message 
    {
      get 
      { 
        // The lambda captures this rather than the current pointer value, so whenever the helper
        // invokes it, the native getter reads m_Self as it stands at that moment; the raw IntPtr
        // it returns is left to the helper to convert.
        return UnityPlugin.Utils.MarshalCachedString(ref m_Message, () => SmartGlassMessageReceivedEventArgsPlugin.SmartGlassMessageReceivedEventArgs_Message(m_Self));
      }
    }
    /// <summary>
    /// Takes ownership of an existing native handle; this object's Dispose or finalizer will later
    /// release it, so the caller should not release it separately as well.
    /// </summary>
    public SmartGlassMessageReceivedEventArgs(IntPtr self)
    {
      SetNativePtr(self);
    }

    /// <summary>
    /// Creates an empty wrapper whose handle is supplied later through SetNativePtr; until then
    /// Dispose does nothing.
    /// </summary>
    public SmartGlassMessageReceivedEventArgs()
    {
      m_Self = IntPtr.Zero;
    }

    /// <summary>
    /// Overwrites m_Self without disposing the previous value, so a handle replaced here is no
    /// longer released by this object; use it on an empty wrapper or after Dispose.
    /// </summary>
    public void SetNativePtr(IntPtr self)
    {
      m_Self = self;
    }

    /// <summary>
    /// Returns the handle without transferring ownership; it reads IntPtr.Zero once Dispose has
    /// run.
    /// </summary>
    public IntPtr GetNativePtr()
    {
      return m_Self;
    }

    /// <summary>
    /// Runs on the finalizer thread if the object is collected without an explicit Dispose, so the
    /// native release can also happen on that thread.
    /// </summary>
    ~SmartGlassMessageReceivedEventArgs()
    {
      Dispose();
    }

    public void Dispose()
    {
      // The zero check plus the reset below mean repeated Dispose calls, including the finalizer's
      // call after an explicit Dispose, reach the native release only once.
      if(m_Self != IntPtr.Zero) {
        SmartGlassMessageReceivedEventArgsPlugin.SmartGlassMessageReceivedEventArgs_Dispose(m_Self);
        // Clearing the field after release keeps a later call from passing the same stale pointer
        // to native dispose again.
        m_Self = IntPtr.Zero;
      }
  	}
  }

  /// <summary>
  /// Plugin-wide entry points that take no object handle; creationFlags is passed through unchanged
  /// and InitializePlugin's int result comes back as is.
  /// </summary>
  public class CommonPlugin
  {
    /// <summary>
    /// No EntryPoint is given on any import in this file, so each binds to the native export with
    /// exactly the C# method name. The SmartGlass library is loaded on first call, and a missing
    /// library or export surfaces then as DllNotFoundException or EntryPointNotFoundException.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern void UnitySetEventQueue(IntPtr eventQueue);
    [DllImport ("SmartGlass")]
    public static extern int InitializePlugin(uint creationFlags);
    [DllImport ("SmartGlass")]
    public static extern void UpdatePlugin();
    /// <summary>
    /// A bool return with no MarshalAs is marshalled as a 4-byte Win32 BOOL, so any non-zero native
    /// value reads as true; the same holds for every bool-returning import below.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern bool AmFullyInitialized();
  }

  /// <summary>
  /// Reads fields of a native pointing-point handle; each getter takes that handle, and the handle
  /// is released through the Dispose export.
  /// </summary>
  public class SmartGlassPointingPointWrapperPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassPointingPointWrapper_FrameId(IntPtr self);
    /// <summary>
    /// Contact state comes back as a raw int, not bool, so interpretation of the value is left to
    /// the caller.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern int SmartGlassPointingPointWrapper_IsInContact(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassPointingPointWrapper_PointerId(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float SmartGlassPointingPointWrapper_posX(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float SmartGlassPointingPointWrapper_posY(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float SmartGlassPointingPointWrapper_rawPosX(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float SmartGlassPointingPointWrapper_rawPosY(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong SmartGlassPointingPointWrapper_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassPointingPointWrapper_Dispose(IntPtr self);
  }

  /// <summary>
  /// Sensor control exports; the same six-export shape repeats for the gyrometer, inclinometer,
  /// compass, light sensor and orientation sensor classes below.
  /// </summary>
  public class AccelerometerPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint Accelerometer_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint Accelerometer_ReportInterval(IntPtr self);
    /// <summary>
    /// No check against MinimumReportInterval is made here before the uint is handed to native
    /// code.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern void Accelerometer_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void Accelerometer_Dispose(IntPtr self);
    /// <summary>
    /// Returns a reading handle meant for the AccelerometerReadingPlugin getters; readings have
    /// their own Dispose export, separate from the sensor's.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern IntPtr Accelerometer_GetCurrentReading(IntPtr self);
    /// <summary>
    /// The only export in this class with no self argument, so it is the way to get a sensor handle
    /// without going through SmartGlassSensorsPlugin.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern IntPtr Accelerometer_GetDefault();
  }

  /// <summary>
  /// Values of one accelerometer reading handle: three double axes plus a ulong timestamp, read one
  /// export call per value.
  /// </summary>
  public class AccelerometerReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern double AccelerometerReading_AccelerationX(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern double AccelerometerReading_AccelerationY(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern double AccelerometerReading_AccelerationZ(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong AccelerometerReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void AccelerometerReading_Dispose(IntPtr self);
  }

  public class GyrometerPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint Gyrometer_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint Gyrometer_ReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void Gyrometer_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void Gyrometer_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Gyrometer_GetCurrentReading(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Gyrometer_GetDefault();
  }

  public class GyrometerReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern double GyrometerReading_AngularVelocityX(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern double GyrometerReading_AngularVelocityY(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern double GyrometerReading_AngularVelocityZ(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong GyrometerReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void GyrometerReading_Dispose(IntPtr self);
  }

  public class InclinometerPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint Inclinometer_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint Inclinometer_ReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void Inclinometer_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void Inclinometer_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Inclinometer_GetCurrentReading(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Inclinometer_GetDefault();
  }

  /// <summary>
  /// Angles come back as float, unlike the double values exported for accelerometer, gyrometer and
  /// compass readings.
  /// </summary>
  public class InclinometerReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern float InclinometerReading_PitchDegrees(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float InclinometerReading_RollDegrees(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong InclinometerReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern float InclinometerReading_YawDegrees(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void InclinometerReading_Dispose(IntPtr self);
  }

  public class CompassPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint Compass_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint Compass_ReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void Compass_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void Compass_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Compass_GetCurrentReading(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr Compass_GetDefault();
  }

  public class CompassReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern double CompassReading_HeadingMagneticNorth(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong CompassReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void CompassReading_Dispose(IntPtr self);
  }

  /// <summary>
  /// SmartGlassSensorsPlugin has no light-sensor getter, so within this file LightSensor_GetDefault
  /// is the only source of this handle.
  /// </summary>
  public class LightSensorPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint LightSensor_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint LightSensor_ReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void LightSensor_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void LightSensor_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr LightSensor_GetCurrentReading(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr LightSensor_GetDefault();
  }

  public class LightSensorReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern float LightSensorReading_IlluminanceInLux(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern ulong LightSensorReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void LightSensorReading_Dispose(IntPtr self);
  }

  public class OrientationSensorPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern uint OrientationSensor_MinimumReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint OrientationSensor_ReportInterval(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void OrientationSensor_SetReportInterval(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern void OrientationSensor_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr OrientationSensor_GetCurrentReading(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr OrientationSensor_GetDefault();
  }

  /// <summary>
  /// Only a timestamp and Dispose are exported for orientation readings; no other value of the
  /// reading can be read through this class.
  /// </summary>
  public class OrientationSensorReadingPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern ulong OrientationSensorReading_Timestamp(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void OrientationSensorReading_Dispose(IntPtr self);
  }

  /// <summary>
  /// Indexed access to a native device list; GetAt takes a uint index, so loops run idx from 0
  /// while idx is less than Size, and each returned handle is read through SmartGlassDevicePlugin.
  /// </summary>
  public class SmartGlassDeviceCollectionPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassDeviceCollection_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassDeviceCollection_Size(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDeviceCollection_GetAt(IntPtr self, uint idx);
  }

  /// <summary>
  /// Device handle exports; most getters return IntPtr rather than managed values, so the caller
  /// converts them or passes them on to the surface plugin classes below.
  /// </summary>
  public class SmartGlassDevicePlugin
  {
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_AuxiliaryStream(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_DisplayName(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_HtmlSurface(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_Id(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_TextEntrySurface(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassDevice_Dispose(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern int SmartGlassDevice_UserId(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassDevice_UserXuid(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassDevice_GetDpiX(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassDevice_GetDpiY(IntPtr self);
    /// <summary>
    /// Native code may call the delegate after this returns; the caller must keep the delegate
    /// reachable until then, because the marshalled function pointer does not keep it alive.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassDevice_FindAllAsync(UnityAOT.ObjectResultCallback callback, IntPtr userData);
    /// <summary>
    /// LPWStr marshals the id as a null-terminated UTF-16 copy, overriding the default ANSI
    /// conversion of DllImport.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassDevice_CreateFromIdAsync([MarshalAs(UnmanagedType.LPWStr)] string id, UnityAOT.ObjectResultCallback callback, IntPtr userData);
    /// <summary>
    /// Takes two handles, the device and a surface, instead of a single self, plus the same
    /// callback and user-data pair as the other async calls.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassDevice_SetActiveSurfaceAsync(IntPtr device, IntPtr surface, UnityAOT.GenericActionCallback callback, IntPtr userData);
  }

  public class SmartGlassHtmlSurfacePlugin
  {
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassHtmlSurface_Id(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassHtmlSurface_Sensors(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern int SmartGlassHtmlSurface_Visible(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassHtmlSurface_Dispose(IntPtr self);
    /// <summary>
    /// The message is marshalled as UTF-16 for the call; completion is reported through the
    /// callback, with the same delegate lifetime rule as the device async exports.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassHtmlSurface_SubmitMessageAsync(IntPtr surface, [MarshalAs(UnmanagedType.LPWStr)] string message, UnityAOT.GenericActionCallback callback, IntPtr userData);
  }

  /// <summary>
  /// Native side of the SmartGlassMessageReceivedEventArgs wrapper above: its Message property
  /// calls the first export and its Dispose calls the second.
  /// </summary>
  public class SmartGlassMessageReceivedEventArgsPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassMessageReceivedEventArgs_Message(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassMessageReceivedEventArgs_Dispose(IntPtr self);
  }

  /// <summary>
  /// Event subscriptions: each Register returns a long token that the matching UnRegister takes,
  /// and the callback delegate must stay referenced while the registration is active.
  /// </summary>
  public class SmartGlassHtmlSurfaceCallbacksPlugin
  {
    /// <summary>
    /// Keep the returned token; without it this file offers no way to remove the registration.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern long SmartGlassHtmlSurfaceCallbacks_RegisterForSmartGlassMessageReceivedCallback(UnityAOT.ObjectResultCallback callback, IntPtr userData);
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassHtmlSurfaceCallbacks_UnRegisterForSmartGlassMessageReceivedCallback(long eventHandler);
    [DllImport ("SmartGlass")]
    public static extern long SmartGlassHtmlSurfaceCallbacks_RegisterForPointerMovedCallback(UnityAOT.ObjectResultCallback callback, IntPtr userData);
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerMovedCallback(long eventHandler);
    [DllImport ("SmartGlass")]
    public static extern long SmartGlassHtmlSurfaceCallbacks_RegisterForPointerPressedCallback(UnityAOT.ObjectResultCallback callback, IntPtr userData);
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerPressedCallback(long eventHandler);
    [DllImport ("SmartGlass")]
    public static extern long SmartGlassHtmlSurfaceCallbacks_RegisterForPointerReleasedCallback(UnityAOT.ObjectResultCallback callback, IntPtr userData);
    [DllImport ("SmartGlass")]
    public static extern bool SmartGlassHtmlSurfaceCallbacks_UnRegisterForPointerReleasedCallback(long eventHandler);
  }

  /// <summary>
  /// Sensor handles reached from a surface's Sensors value; each getter returns a handle for the
  /// matching sensor plugin class, and this class has no light-sensor getter.
  /// </summary>
  public class SmartGlassSensorsPlugin
  {
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassSensors_Accelerometer(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassSensors_Compass(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassSensors_Gyrometer(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassSensors_Inclinometer(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassSensors_OrientationSensor(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassSensors_Dispose(IntPtr self);
  }

  /// <summary>
  /// Text-entry surface properties as getter and setter exports; string setters marshal as UTF-16,
  /// while string-like getters return IntPtr for the caller to convert.
  /// </summary>
  public class SmartGlassTextEntrySurfacePlugin
  {
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_FlowDirection(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetFlowDirection(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string val);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_Id(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_InputScope(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetInputScope(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string val);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_Language(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetLanguage(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string val);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassTextEntrySurface_MaxLength(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetMaxLength(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassTextEntrySurface_Options(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetOptions(IntPtr self, uint val);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_Prompt(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetPrompt(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string val);
    /// <summary>
    /// Result has no setter export, unlike most other properties of this class.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern uint SmartGlassTextEntrySurface_Result(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern IntPtr SmartGlassTextEntrySurface_Text(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetText(IntPtr self, [MarshalAs(UnmanagedType.LPWStr)] string val);
    [DllImport ("SmartGlass")]
    public static extern int SmartGlassTextEntrySurface_Visible(IntPtr self);
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_Dispose(IntPtr self);
    /// <summary>
    /// Selection takes a start and a length rather than an end; both are uint, so negative values
    /// cannot be passed.
    /// </summary>
    [DllImport ("SmartGlass")]
    public static extern void SmartGlassTextEntrySurface_SetSelection(IntPtr self, uint start, uint length);
  }
}
