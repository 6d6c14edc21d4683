/*
 * Wraps a native gyrometer handle. GetDefault wraps the default sensor pointer, and the interval
 * properties and GetCurrentReading forward the handle to the plugin. Dispose releases the handle
 * and zeroes it, so repeated calls are harmless. Each reading is a separate GyrometerReading with
 * its own handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class Gyrometer : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return GyrometerPlugin.Gyrometer_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                GyrometerPlugin.Gyrometer_SetReportInterval(m_Self, value);
            }
            get {
                uint result = GyrometerPlugin.Gyrometer_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// A zero pointer becomes null; each non-null result is a new wrapper for the caller to
        /// dispose.
        /// </summary>
        public GyrometerReading GetCurrentReading() {
            IntPtr result = GyrometerPlugin.Gyrometer_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new GyrometerReading(result);
        }
        public static Gyrometer GetDefault() {
            IntPtr result = GyrometerPlugin.Gyrometer_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new Gyrometer(result);
        }
        public Gyrometer(IntPtr self) {
            this.SetNativePtr(self);
        }
        public Gyrometer() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~Gyrometer() {
            Dispose();
        }
        /// <summary>
        /// GC.SuppressFinalize is not called, so the finalizer still runs later and finds the
        /// handle already zero.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                GyrometerPlugin.Gyrometer_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
