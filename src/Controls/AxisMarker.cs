using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace CarBloke.Controls
{
    /// <summary>
    /// An axis marker is a label in an axis (x or y) on a graph
    /// along with a position and tick type.
    /// </summary>
    public class AxisMarker
    {
        /// <summary>
        /// Value is the marker's position in the graph's data units. The stats page passes DateTime
        /// ticks for x and raw efficiency for y.
        /// </summary>
        public AxisMarker(string label, double value, TickTypes tickType)
        {
            Label = label;
            Value = value;
            TickType = tickType;
        }

        public string Label { get; set; }

        public double Value { get; set; }

        public TickTypes TickType { get; set; }

        /// <summary>
        /// The stats page uses None for unlabelled range endpoints.
        /// </summary>
        public enum TickTypes
        {
            Large = 0,
            Small = 1,
            None = 2
        }
    }
}
