/*
 * Wraps a native light sensor handle. GetDefault returns null when the plugin has no sensor, and
 * otherwise a wrapper around its pointer. The interval properties and GetCurrentReading forward
 * the handle, and Dispose releases it once. Each reading is a LightSensorReading that owns its own
 * native handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class LightSensor : IWrappedObject, IDisposable {
        /// <summary>
        /// Native handle; zero means nothing to release.
        /// </summary>
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return LightSensorPlugin.LightSensor_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                LightSensorPlugin.LightSensor_SetReportInterval(m_Self, value);
            }
            get {
                uint result = LightSensorPlugin.LightSensor_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// A zero pointer yields null; each non-null result is a new wrapper that must be disposed
        /// by the caller.
        /// </summary>
        public LightSensorReading GetCurrentReading() {
            IntPtr result = LightSensorPlugin.LightSensor_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new LightSensorReading(result);
        }
        public static LightSensor GetDefault() {
            IntPtr result = LightSensorPlugin.LightSensor_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new LightSensor(result);
        }
        public LightSensor(IntPtr self) {
            this.SetNativePtr(self);
        }
        public LightSensor() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~LightSensor() {
            Dispose();
        }
        /// <summary>
        /// GC.SuppressFinalize is not called, so the finalizer still runs after this and finds the
        /// handle zero.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                LightSensorPlugin.LightSensor_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
