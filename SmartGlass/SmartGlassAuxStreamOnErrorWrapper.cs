/*
 * Wraps the native payload pointer passed to the OnError callback and reads its errorCode from the
 * plugin. The class has neither Dispose nor a finalizer, so the pointer is never released here.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class SmartGlassAuxStreamOnErrorWrapper : IWrappedObject {
        private IntPtr m_Self;
        public int errorCode {
            get {
                return SmartGlassAuxStreamOnErrorWrapperPlugin.SmartGlassAuxStreamOnErrorWrapper_errorCode(m_Self);
            }
        }
        public SmartGlassAuxStreamOnErrorWrapper(IntPtr self) {
            this.SetNativePtr(self);
        }
        public SmartGlassAuxStreamOnErrorWrapper() {
            m_Self = IntPtr.Zero;
        }
        public void SetNativePtr(IntPtr self) {
            m_Self = self;
        }
        public IntPtr GetNativePtr() {
            return m_Self;
        }
    }
}
