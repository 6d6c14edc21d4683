// Stands in for UnityPlugin, the support library that the SmartGlass plug-in's wrappers are built on:
// how the wrappers read native strings and times and format exceptions (SmartGlassLog is the game's).
using System;
using System.Runtime.InteropServices;

namespace UnityPlugin
{
    public static class Utils
    {
        public static string FormatException(Exception ex)
        {
            return ex.ToString();
        }

        /// <summary>
        /// Reads the UTF-16 string at the pointer that getter returns; a zero pointer gives null.
        /// </summary>
        public static string MarshalString(Func<IntPtr> getter)
        {
            return Marshal.PtrToStringUni(getter());
        }

        /// <summary>
        /// Asks native code only while the cache is null.
        /// </summary>
        public static string MarshalCachedString(ref string cache, Func<IntPtr> getter)
        {
            if (cache == null)
            {
                cache = MarshalString(getter);
            }
            return cache;
        }

        /// <summary>
        /// The native time counts 100 ns ticks since 1601 (UTC). Asked only while the cache is unset.
        /// </summary>
        public static DateTime MarshalCachedDateTime(ref DateTime cache, Func<ulong> getter)
        {
            if (cache == default(DateTime))
            {
                cache = DateTime.FromFileTimeUtc((long)getter());
            }
            return cache;
        }
    }
}
