/*
 * Represents one native compass sample. Each property get of the magnetic-north heading calls the
 * plugin again, and the timestamp goes through the cached-date helper. Dispose or the finalizer
 * releases the handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class CompassReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Cache field handed by reference to MarshalCachedDateTime.
        /// </summary>
        private DateTime m_Timestamp;
        public double HeadingMagneticNorth {
            get {
                return CompassReadingPlugin.CompassReading_HeadingMagneticNorth(m_Self);
            }
        }
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return CompassReadingPlugin.CompassReading_Timestamp(m_Self);
                });
            }
        }
        public CompassReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public CompassReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~CompassReading() {
            Dispose();
        }
        /// <summary>
        /// Without GC.SuppressFinalize, the finalizer still runs after an explicit Dispose; it then
        /// sees a zero handle and does nothing.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                CompassReadingPlugin.CompassReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
