/*
 * Represents one native gyrometer sample. Each property get of the three angular-velocity axes
 * queries the plugin, and the timestamp goes through the cached-date helper. Dispose or the
 * finalizer releases the handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class GyrometerReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Passed by reference to MarshalCachedDateTime along with a delegate that reads the native
        /// timestamp.
        /// </summary>
        private DateTime m_Timestamp;
        public double AngularVelocityX {
            get {
                return GyrometerReadingPlugin.GyrometerReading_AngularVelocityX(m_Self);
            }
        }
        public double AngularVelocityY {
            get {
                return GyrometerReadingPlugin.GyrometerReading_AngularVelocityY(m_Self);
            }
        }
        public double AngularVelocityZ {
            get {
                return GyrometerReadingPlugin.GyrometerReading_AngularVelocityZ(m_Self);
            }
        }
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return GyrometerReadingPlugin.GyrometerReading_Timestamp(m_Self);
                });
            }
        }
        public GyrometerReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public GyrometerReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~GyrometerReading() {
            Dispose();
        }
        /// <summary>
        /// The first call with a live handle releases it and suppresses finalization. A wrapper
        /// whose handle was already zero keeps its finalizer, which then calls Dispose to no
        /// effect.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                GyrometerReadingPlugin.GyrometerReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
                GC.SuppressFinalize(this);
            }
        }
    }
}
