/*
 * Wraps the native payload pointer passed to the OnConnect callback and reads its pad value from
 * the plugin. The class has neither Dispose nor a finalizer, so it never releases the pointer
 * itself.
 */
using System;
using UnityAOT;
namespace SmartGlass {
    public class SmartGlassAuxStreamOnConnectWrapper : IWrappedObject {
        private IntPtr m_Self;
        public int pad {
            get {
                return SmartGlassAuxStreamOnConnectWrapperPlugin.SmartGlassAuxStreamOnConnectWrapper_pad(m_Self);
            }
        }
        public SmartGlassAuxStreamOnConnectWrapper(IntPtr self) {
            this.SetNativePtr(self);
        }
        public SmartGlassAuxStreamOnConnectWrapper() {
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
