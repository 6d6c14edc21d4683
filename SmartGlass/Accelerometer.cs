/*
 * Wraps a native accelerometer handle. GetDefault asks the plugin for the default sensor and wraps
 * the pointer it returns. The interval properties and GetCurrentReading pass that handle to plugin
 * calls. Dispose, or the finalizer, releases the handle, and a later call finds zero and skips the
 * release. Each reading comes back as a separate AccelerometerReading that holds its own native
 * handle and is disposed on its own.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class Accelerometer : IWrappedObject, IDisposable {
        /// <summary>
        /// Native handle. IntPtr.Zero means there is nothing to release; Dispose sets it back to
        /// zero after releasing.
        /// </summary>
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return AccelerometerPlugin.Accelerometer_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                AccelerometerPlugin.Accelerometer_SetReportInterval(m_Self, value);
            }
            get {
                uint result = AccelerometerPlugin.Accelerometer_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// A zero pointer from the plugin becomes null, so callers must check before reading. Every
        /// non-null result is a new wrapper that must be disposed separately from this sensor.
        /// </summary>
        public AccelerometerReading GetCurrentReading() {
            IntPtr result = AccelerometerPlugin.Accelerometer_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new AccelerometerReading(result);
        }
        public static Accelerometer GetDefault() {
            IntPtr result = AccelerometerPlugin.Accelerometer_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new Accelerometer(result);
        }
        public Accelerometer(IntPtr self) {
            this.SetNativePtr(self);
        }
        public Accelerometer() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~Accelerometer() {
            Dispose();
        }
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                AccelerometerPlugin.Accelerometer_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
            // Runs even when no handle was held, so after any explicit Dispose the finalizer is
            // skipped.
            GC.SuppressFinalize(this);
        }
    }
}
