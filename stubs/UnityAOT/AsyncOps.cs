// Stands in for UnityAOT, the support library that the SmartGlass plug-in's wrappers are built on:
// the operations that a native call completes later through a callback.
using System;
using System.Runtime.InteropServices;

namespace UnityAOT
{
    /// <summary>
    /// An operation that travels to native code as userData: GetHandle pins it in a GCHandle, and
    /// the callback finds it again with GetMyObject.
    /// </summary>
    public class AsyncOp<TOp> where TOp : AsyncOp<TOp>
    {
        GCHandle _handle;

        public IntPtr GetHandle()
        {
            if (!_handle.IsAllocated)
            {
                _handle = GCHandle.Alloc(this);
            }
            return GCHandle.ToIntPtr(_handle);
        }

        public void FreeHandle()
        {
            if (_handle.IsAllocated)
            {
                _handle.Free();
            }
        }

        public static TOp GetMyObject(IntPtr userData)
        {
            return userData == IntPtr.Zero ? null : (TOp)GCHandle.FromIntPtr(userData).Target;
        }

        /// <summary>
        /// Takes whether native code started the operation. If it did not, no callback will come:
        /// the handle is freed and the result is null.
        /// </summary>
        public TOp Validate(bool started)
        {
            if (!started)
            {
                FreeHandle();
                return null;
            }
            return (TOp)this;
        }
    }

    /// <summary>
    /// An operation whose result is a native object, handed to the callback in a new wrapper.
    /// </summary>
    public class GetObjectAsyncOp<T> : AsyncOp<GetObjectAsyncOp<T>> where T : class, IWrappedObject, new()
    {
        /// <summary>
        /// result is the native result code (0 on success); obj is null when there is no object.
        /// </summary>
        public delegate void GetObjectAsyncCallback(uint result, T obj);

        readonly GetObjectAsyncCallback _callback;

        public GetObjectAsyncOp(GetObjectAsyncCallback callback)
        {
            _callback = callback;
        }

        /// <summary>
        /// The caller frees the handle afterwards.
        /// </summary>
        public void Complete(uint result, IntPtr lresult)
        {
            T obj = null;
            if (lresult != IntPtr.Zero)
            {
                obj = new T();
                obj.SetNativePtr(lresult);
            }
            _callback(result, obj);
        }
    }

    /// <summary>
    /// An operation that gives no value. Native code ends it through GenericActionThunk.
    /// </summary>
    public class ActionAsyncOp : AsyncOp<ActionAsyncOp>
    {
        /// <summary>
        /// result is the native result code (0 on success).
        /// </summary>
        public delegate void ActionAsyncCallback(uint result);

        readonly ActionAsyncCallback _callback;
        readonly Action<string> _logException;

        public ActionAsyncOp(ActionAsyncCallback callback, Action<string> logException)
        {
            _callback = callback;
            _logException = logException;
        }

        [MonoPInvokeCallback(typeof(GenericActionCallback))]
        public static void GenericActionThunk(uint result, IntPtr userData)
        {
            ActionAsyncOp op = GetMyObject(userData);
            if (op == null)
            {
                return;
            }
            try
            {
                op._callback(result);
            }
            catch (Exception ex)
            {
                op._logException(UnityPlugin.Utils.FormatException(ex));
            }
            finally
            {
                op.FreeHandle();
            }
        }
    }
}
