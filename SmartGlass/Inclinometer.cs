/*
 * Wraps a native inclinometer handle. GetDefault wraps the default sensor pointer, and the
 * interval properties and GetCurrentReading pass the handle to plugin calls. Dispose, or the
 * finalizer, releases the handle once and then zeroes it. Readings are separate
 * InclinometerReading objects that own their own handles.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class Inclinometer : IWrappedObject, IDisposable {
        /// <summary>
        /// Native handle; zero means released or never set.
        /// </summary>
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return InclinometerPlugin.Inclinometer_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                InclinometerPlugin.Inclinometer_SetReportInterval(m_Self, value);
            }
            get {
                uint result = InclinometerPlugin.Inclinometer_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// Returns null for a zero pointer; each non-null result is a fresh wrapper that the caller
        /// disposes.
        /// </summary>
        public InclinometerReading GetCurrentReading() {
            IntPtr result = InclinometerPlugin.Inclinometer_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new InclinometerReading(result);
        }
        public static Inclinometer GetDefault() {
            IntPtr result = InclinometerPlugin.Inclinometer_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new Inclinometer(result);
        }
        public Inclinometer(IntPtr self) {
            this.SetNativePtr(self);
        }
        public Inclinometer() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~Inclinometer() {
            Dispose();
        }
        /// <summary>
        /// GC.SuppressFinalize is not called, so the finalizer still runs and finds the handle
        /// zero.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                InclinometerPlugin.Inclinometer_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
