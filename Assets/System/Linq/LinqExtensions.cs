using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Linq
{
    public static class LinqExtensions
    {
        /// <summary>
        /// Execute an Action on each element of IEnumerable
        /// </summary>
        public static IEnumerable<T> ForEach<T>(this IEnumerable<T> sequence, Action<T> action)
        {
            foreach (T item in sequence)
            {
                action(item);
            }

            return sequence;
        }

        /// <summary>
        /// The sequence contains no elements
        /// </summary>
        public static bool None<TSource>(this IEnumerable<TSource> source)
        {
            // Stops at the first element rather than counting.
            return !source.Any<TSource>();
        }
    }
}
