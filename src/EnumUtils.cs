using System;
using System.Collections.Generic;
using System.Linq;

public static class EnumUtils<T> where T : Enum
{
    /// <summary>
    /// Every value, in declaration order.
    /// </summary>
    public static IEnumerable<T> Values => Enum.GetValues(typeof(T)).Cast<T>();

    public static string[] AsString() => Enum.GetNames(typeof(T));
}
