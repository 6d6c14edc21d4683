// Stands in for UnityAOT, the support library that the SmartGlass plug-in's wrappers are built on:
// the wrapped-object interface, the callback delegates that native code calls, and their attribute.
using System;
using System.Runtime.InteropServices;

namespace UnityAOT
{
    /// <summary>
    /// A managed wrapper of a native object, known by its native pointer.
    /// </summary>
    public interface IWrappedObject
    {
        void SetNativePtr(IntPtr self);
        IntPtr GetNativePtr();
    }

    /// <summary>
    /// Marks a static method that native code calls back. Only ahead-of-time compilation reads it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    /// <summary>
    /// An object result: lresult is the native pointer of the object, or zero.
    /// </summary>
    public delegate void ObjectResultCallback(uint result, IntPtr lresult, IntPtr userData);

    public delegate void GenericBoolCallback(uint result, [MarshalAs(UnmanagedType.I1)] bool lresult, IntPtr userData);

    /// <summary>
    /// The end of an action that gives no value.
    /// </summary>
    public delegate void GenericActionCallback(uint result, IntPtr userData);
}
