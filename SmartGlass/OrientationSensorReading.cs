/*
 * Represents one native orientation sample. Only its timestamp is exposed, read through the
 * cached-date helper. Dispose or the finalizer releases the native handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class OrientationSensorReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Cache field passed by reference to MarshalCachedDateTime.
        /// </summary>
        private DateTime m_Timestamp;
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return OrientationSensorReadingPlugin.OrientationSensorReading_Timestamp(m_Self);
                });
            }
        }
        public OrientationSensorReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public OrientationSensorReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~OrientationSensorReading() {
            Dispose();
        }
        /// <summary>
        /// The handle is zeroed so the finalizer, which is not suppressed, does nothing when it
        /// runs later.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                OrientationSensorReadingPlugin.OrientationSensorReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
