/*
 * Wraps a native orientation sensor handle. GetDefault wraps the default sensor pointer, or
 * returns null if the plugin returns zero. The interval properties and GetCurrentReading pass the
 * handle to plugin calls. Dispose releases the handle and zeroes it so it is released only once.
 * Readings are separate OrientationSensorReading objects that own their own handles.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class OrientationSensor : IWrappedObject, IDisposable {
        /// <summary>
        /// Native handle; zero once disposed.
        /// </summary>
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return OrientationSensorPlugin.OrientationSensor_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                OrientationSensorPlugin.OrientationSensor_SetReportInterval(m_Self, value);
            }
            get {
                uint result = OrientationSensorPlugin.OrientationSensor_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// Returns null when the plugin gives a zero pointer; every other call returns a new
        /// wrapper to dispose separately.
        /// </summary>
        public OrientationSensorReading GetCurrentReading() {
            IntPtr result = OrientationSensorPlugin.OrientationSensor_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new OrientationSensorReading(result);
        }
        public static OrientationSensor GetDefault() {
            IntPtr result = OrientationSensorPlugin.OrientationSensor_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new OrientationSensor(result);
        }
        public OrientationSensor(IntPtr self) {
            this.SetNativePtr(self);
        }
        public OrientationSensor() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~OrientationSensor() {
            Dispose();
        }
        /// <summary>
        /// Without GC.SuppressFinalize, the finalizer still runs after an explicit Dispose and does
        /// nothing because the handle is zero.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                OrientationSensorPlugin.OrientationSensor_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
