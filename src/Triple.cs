using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CarBloke
{
    /// <summary>
    /// A generic triple that contains up to three values of any generic type.
    /// </summary>
    /// <typeparam name="T">Type of the first value.</typeparam>
    /// <typeparam name="U">Type of the second value.</typeparam>
    /// <typeparam name="V">Type of the third value.</typeparam>
    public class Triple<T, U, V>
    {
        /// <summary>
        /// Leaves A, B and C at their type defaults, such as null or zero. All three stay settable
        /// afterwards.
        /// </summary>
        public Triple()
        {
        }

        public Triple(T a, U b, V c)
        {
            A = a;
            B = b;
            C = c;
        }

        public T A { get; set; }

        public U B { get; set; }

        public V C { get; set; }
    }
}
