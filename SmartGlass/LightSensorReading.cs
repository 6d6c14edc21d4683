/*
 * Represents one native light-sensor sample. Illuminance is a single-precision value fetched from
 * the plugin on each property get. The timestamp goes through the cached-date helper, and Dispose
 * or the finalizer releases the handle.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class LightSensorReading : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        /// <summary>
        /// Cache field handed by reference to MarshalCachedDateTime.
        /// </summary>
        private DateTime m_Timestamp;
        public float IlluminanceInLux {
            get {
                return LightSensorReadingPlugin.LightSensorReading_IlluminanceInLux(m_Self);
            }
        }
        public DateTime Timestamp {
            get {
                return UnityPlugin.Utils.MarshalCachedDateTime ( ref m_Timestamp, delegate() {
                    return LightSensorReadingPlugin.LightSensorReading_Timestamp(m_Self);
                });
            }
        }
        public LightSensorReading(IntPtr self) {
            this.SetNativePtr(self);
        }
        public LightSensorReading() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~LightSensorReading() {
            Dispose();
        }
        /// <summary>
        /// The finalizer is not suppressed; it runs later and finds the handle already zero.
        /// </summary>
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                LightSensorReadingPlugin.LightSensorReading_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
        }
    }
}
