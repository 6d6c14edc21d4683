/*
 * Wraps a native auxiliary stream handle. Open, Close, Read and Write forward that handle and
 * report the plugin's results. Dispose or the finalizer releases the handle once, and Close is a
 * separate call.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class SmartGlassAuxiliaryStream : IWrappedObject, IDisposable {
        private IntPtr m_Self;
        public void Open() {
            SmartGlassAuxiliaryStreamPlugin.SmartGlassAuxiliaryStream_Open(m_Self);
        }
        public void Close() {
            SmartGlassAuxiliaryStreamPlugin.SmartGlassAuxiliaryStream_Close(m_Self);
        }
        /// <summary>
        /// data must point to at least length bytes of memory that stays valid for the call. The
        /// plugin's boolean result is returned unchanged.
        /// </summary>
        public bool Read(IntPtr data, int length) {
            bool result = SmartGlassAuxiliaryStreamPlugin.SmartGlassAuxiliaryStream_Read(m_Self, data, length);
            return result;
        }
        /// <summary>
        /// Same buffer rules as Read; data must hold length bytes to send, and the plugin's result
        /// is returned as is.
        /// </summary>
        public bool Write(IntPtr data, int length) {
            bool result = SmartGlassAuxiliaryStreamPlugin.SmartGlassAuxiliaryStream_Write(m_Self, data, length);
            return result;
        }
        public SmartGlassAuxiliaryStream(IntPtr self) {
            this.SetNativePtr(self);
        }
        public SmartGlassAuxiliaryStream() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
        ~SmartGlassAuxiliaryStream() {
            Dispose();
        }
        public void Dispose() {
            if (m_Self != IntPtr.Zero) {
                SmartGlassAuxiliaryStreamPlugin.SmartGlassAuxiliaryStream_Dispose(m_Self);
                m_Self = IntPtr.Zero;
            }
            // Runs even when no handle was held, so after any explicit Dispose the finalizer is
            // skipped.
            GC.SuppressFinalize(this);
        }
    }
}
