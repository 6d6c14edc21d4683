/*
 * Represents one native inclinometer sample. Pitch, roll and yaw are single-precision values, and
 * each property get fetches them from the plugin again. The timestamp goes through the cached-date
 * helper. Dispose or the finalizer releases the handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class InclinometerReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Cache field passed by reference to MarshalCachedDateTime.
        /// </summary>
        private DateTime m_Timestamp;
        public float PitchDegrees {
            get {
                return InclinometerReadingPlugin.InclinometerReading_PitchDegrees(m_Self);
            }
        }
        public float RollDegrees {
            get {
                return InclinometerReadingPlugin.InclinometerReading_RollDegrees(m_Self);
            }
        }
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return InclinometerReadingPlugin.InclinometerReading_Timestamp(m_Self);
                });
            }
        }
        public float YawDegrees {
            get {
                return InclinometerReadingPlugin.InclinometerReading_YawDegrees(m_Self);
            }
        }
        public InclinometerReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public InclinometerReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~InclinometerReading() {
            Dispose();
        }
        /// <summary>
        /// Zeroing the handle makes the later finalizer call, which is not suppressed here, a
        /// no-op.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                InclinometerReadingPlugin.InclinometerReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
