/*
 * Represents one native accelerometer sample. Each property get of the three acceleration axes
 * calls the plugin again. The timestamp goes through a shared helper that is handed a cache field.
 * The wrapper releases its handle in Dispose or in the finalizer.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class AccelerometerReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Passed by reference to MarshalCachedDateTime, together with a delegate that reads the
        /// native timestamp; it starts as default(DateTime).
        /// </summary>
        private DateTime m_Timestamp;
        public double AccelerationX {
            get {
                return AccelerometerReadingPlugin.AccelerometerReading_AccelerationX(m_Self);
            }
        }
        public double AccelerationY {
            get {
                return AccelerometerReadingPlugin.AccelerometerReading_AccelerationY(m_Self);
            }
        }
        public double AccelerationZ {
            get {
                return AccelerometerReadingPlugin.AccelerometerReading_AccelerationZ(m_Self);
            }
        }
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return AccelerometerReadingPlugin.AccelerometerReading_Timestamp(m_Self);
                });
            }
        }
        public AccelerometerReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public AccelerometerReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~AccelerometerReading() {
            Dispose();
        }
        /// <summary>
        /// GC.SuppressFinalize is not called here, so the finalizer still runs later. By then the
        /// handle is zero and nothing more happens.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                AccelerometerReadingPlugin.AccelerometerReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
