using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Class full of utility functions for changing properties on UI elements.
    /// </summary>

    static class SetPropertyUtility
    {
        /// <summary>
        /// Set struct property or return without changes if they match.
        /// Returns if value was changed.
        /// </summary>

        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Exact component comparison; colours that differ only by float noise still count as
            // changed.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }

        /// <summary>
        /// Set struct property or return without changes if they match.
        /// Returns if value was changed.
        /// </summary>

        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            if (currentValue.Equals(newValue)) return false;
            currentValue = newValue;
            return true;
        }

        /// <summary>
        /// Set class property or return without changes if they match.
        /// Returns if value was changed.
        /// </summary>

        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Null and null count as equal. A null new value replacing a non-null one counts as
            // changed.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue))) return false;
            currentValue = newValue;
            return true;
        }
   }
}
