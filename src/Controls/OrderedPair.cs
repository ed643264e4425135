using System;

namespace CarBloke.Controls
{
    /// <summary>
    /// An ordered pair is just two given values, X and Y
    /// with the implicit understanding that the ordering is by the X-values.
    /// </summary>
    /// <typeparam name="X">X value</typeparam>
    /// <typeparam name="Y">Y value</typeparam>
    public class OrderedPair<X, Y> where X: IComparable where Y: IComparable
    {
        /// <summary>
        /// The class sorts nothing; callers keep the X ordering. Both values are fixed once
        /// constructed because the setters are private.
        /// </summary>
        public OrderedPair(X xValue, Y yValue)
        {
            XValue = xValue;
            YValue = yValue;
        }

        /// <summary>
        /// Gets the x-values.
        /// </summary>
        public X XValue { get; private set; }

        /// <summary>
        /// Gets the y-values.
        /// </summary>
        public Y YValue { get; private set; }
    }
}
