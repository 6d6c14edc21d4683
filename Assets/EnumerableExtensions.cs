using System;
using System.Collections.Generic;

/// <summary>
/// List's ForEach for every sequence, such as dictionaries and arrays.
/// </summary>
public static class EnumerableExtensions
{
    public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
    {
        foreach (var item in source)
        {
            action(item);
        }
    }
}
