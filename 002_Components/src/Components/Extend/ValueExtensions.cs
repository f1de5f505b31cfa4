using System;
using System.Globalization;

namespace Components.Extend
{
    /// <summary>Small helpers on any value: passing it on to a function, printing a number for the player.</summary>
    public static class ValueExtensions
    {
        /// <summary>f applied to the value, so a call can read left to right.</summary>
        public static TResult Let<T, TResult>(this T value, Func<T, TResult> f) => f(value);

        /// <summary>The number in the format given (e.g. "0.#": 3 as "3", 3.25 as "3.3").</summary>
        public static string ToFriendlyString(this double value, string format) => value.ToString(format, CultureInfo.InvariantCulture);
    }
}
