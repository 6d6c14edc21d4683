/*
 * Wraps a native compass handle the same way as the other sensor classes. GetDefault obtains and
 * wraps the default sensor, the interval properties and GetCurrentReading forward the handle to
 * the plugin, and Dispose releases it once. Readings are returned as separate CompassReading
 * objects with their own handles.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class Compass : IWrappedObject, IDisposable {
        /// <summary>
        /// Native handle; zero once disposed or when built with the parameterless constructor.
        /// </summary>
        private IntPtr m_Self;
        public uint MinimumReportInterval {
            get {
                return CompassPlugin.Compass_MinimumReportInterval(m_Self);
            }
        }
        public uint ReportInterval {
            set {
                CompassPlugin.Compass_SetReportInterval(m_Self, value);
            }
            get {
                uint result = CompassPlugin.Compass_ReportInterval(m_Self);
                return result;
            }
        }
        /// <summary>
        /// Returns null when the plugin gives a zero pointer; otherwise returns a new reading
        /// wrapper.
        /// </summary>
        public CompassReading GetCurrentReading() {
            IntPtr result = CompassPlugin.Compass_GetCurrentReading(m_Self);
            if (result == IntPtr.Zero) {
                return null;
            }
            return new CompassReading(result);
        }
        public static Compass GetDefault() {
            IntPtr result = CompassPlugin.Compass_GetDefault();
            if (result == IntPtr.Zero) {
                return null;
            }
            return new Compass(result);
        }
        public Compass(IntPtr self) {
            this.SetNativePtr(self);
        }
        public Compass() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~Compass() {
            Dispose();
        }
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                CompassPlugin.Compass_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
            // Called even when there was no handle, so any explicit Dispose prevents the finalizer
            // from running.
            GC.SuppressFinalize(this);
        }
    }
}
