/*
 * Shows a graph of a vehicle's fuel efficiency over time. Navigation reads the vehicle ID from the
 * query string and loads the vehicle and its statistics into _stats. It then builds a Graph whose
 * x positions are date ticks and whose y positions are efficiency values, and adds a GraphControl
 * wrapping it to efficiencyGrid. Spacing between x-axis labels grows with the number of calendar
 * months the data covers. The y axis gets three labelled levels, with unlabeled padding below and
 * above.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using CarBloke.Controls;

namespace CarBloke.Pages
{
    /// <summary>
    /// The page shows the user the calculated vehicle statistics.
    /// </summary>
    public partial class VehicleStatsPage : PhoneApplicationPage
    {
        public VehicleStatsPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// OnNavigatedTo sets this before buildEfficiencyGraph reads it. It stays null on a first
        /// visit when the vehicle is not found.
        /// </summary>
        VehicleStats _stats;

        /// <summary>
        /// Called when a user navigates to the page. Access query string values to
        /// load data.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Get the vehicle id from the query string.
            string idValue = "";
            // Without a vehicleID value nothing is loaded and no graph is added. A value that is
            // not a valid Guid makes the Guid constructor throw.
            if (NavigationContext.QueryString.TryGetValue("vehicleID", out idValue))
            {
                var id = new Guid(idValue);
                var vehicle = App.LoadVehicle(id);
                if (vehicle != null)
                {
                    _stats = App.LoadVehicleStats(vehicle.ID);
                    buildEfficiencyGraph();
                }
            }
        }

        private void buildEfficiencyGraph()
        {
            var graph = new Graph();

            // HORIZONTAL AXIS MARKERS AND POINTS
            if (_stats != null && _stats.FuelEfficiency != null && _stats.FuelEfficiency.Count > 3)
            {
                // With fewer than four points every axis and data step is skipped, but an empty
                // Graph still gets a GraphControl below. The earliest and latest dates bound the x
                // axis.
                var datesInOrder = _stats.FuelEfficiency.OrderBy(dv => dv.Date);

                var calibratedStartDate = datesInOrder.First().Date;
                var calibratedEndDate = datesInOrder.Last().Date;

                // Months counts each calendar month from the first date's month to the last date's
                // month, both included. For example, a start on the 20th of one month and an end
                // on the 5th two months later gives 3. Dates within one month give 1.
                var firstMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1);
                var lastMonth = new DateTime(calibratedEndDate.Year, calibratedEndDate.Month, 1);
                int months = 1;

                while (firstMonth < lastMonth)
                {
                    months++;
                    firstMonth = firstMonth.AddMonths(1);
                }

                // When all data falls in one month, three unticked markers span day 1 to day 28.
                // The only label, month number slash year, sits at the first data date.
                if (months == 1)
                {
                    var firstHalfOfMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1);
                    var secondHalfOfMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 28);
                    graph.xAxisMarkers.Add(new AxisMarker("", firstHalfOfMonth.Ticks, AxisMarker.TickTypes.None));
                    graph.xAxisMarkers.Add(new AxisMarker(calibratedStartDate.Month.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + "/" + calibratedStartDate.Year, calibratedStartDate.Ticks, AxisMarker.TickTypes.None));
                    graph.xAxisMarkers.Add(new AxisMarker("", secondHalfOfMonth.Ticks, AxisMarker.TickTypes.None));
                }
                else if (months == 2)
                {
                    // For two months, the only labelled tick is the first day of the second month.
                    // It sits between unlabeled markers at the first and last data dates.
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedStartDate.Ticks, AxisMarker.TickTypes.None));
                    var nextMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1); nextMonth = nextMonth.AddMonths(1);
                    graph.xAxisMarkers.Add(new AxisMarker(nextMonth.Month.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + "/" + nextMonth.Year, nextMonth.Ticks, AxisMarker.TickTypes.Large));
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedEndDate.Ticks, AxisMarker.TickTypes.None));
                }
                else if (months > 2 && months < 6)
                {
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedStartDate.Ticks, AxisMarker.TickTypes.None));
                    var nextMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1); nextMonth = nextMonth.AddMonths(1);
                    // Labels start on the first day of the month after the start. The break stops
                    // them before the end date's month, so that month is never labelled. With 3
                    // months, as in the earlier example, only the middle month gets a label.
                    while (nextMonth < calibratedEndDate)
                    {
                        if (nextMonth.Year == calibratedEndDate.Year && nextMonth.Month == calibratedEndDate.Month)
                            break;
                        graph.xAxisMarkers.Add(new AxisMarker(nextMonth.Month.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + "/" + nextMonth.Year, nextMonth.Ticks, AxisMarker.TickTypes.Large));
                        nextMonth = nextMonth.AddMonths(1);
                    }
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedEndDate.Ticks, AxisMarker.TickTypes.None));
                }
                else if (months >= 6 && months < 8)
                {
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedStartDate.Ticks, AxisMarker.TickTypes.None));
                    var nextMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1); nextMonth = nextMonth.AddMonths(1);
                    while (nextMonth < calibratedEndDate)
                    {
                        if (nextMonth.Year == calibratedEndDate.Year && nextMonth.Month == calibratedEndDate.Month)
                            break;
                        graph.xAxisMarkers.Add(new AxisMarker(nextMonth.Month.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + "/" + nextMonth.Year, nextMonth.Ticks, AxisMarker.TickTypes.Large));
                        // Six or seven months are labelled every second month, starting with the
                        // month after the start.
                        nextMonth = nextMonth.AddMonths(2);
                    }
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedEndDate.Ticks, AxisMarker.TickTypes.None));
                }
                else if (months >= 8)
                {
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedStartDate.Ticks, AxisMarker.TickTypes.None));
                    var nextMonth = new DateTime(calibratedStartDate.Year, calibratedStartDate.Month, 1);
                    // Integer division rounds the step down. Example: 8 to 11 months step by 2, and
                    // 14 months by 3. With months at least 8, the step is never below 2.
                    var monthStep = months / 4;
                    // Labelling still begins one month after the start and then advances by
                    // monthStep.
                    nextMonth = nextMonth.AddMonths(1);
                    while (nextMonth < calibratedEndDate)
                    {
                        if (nextMonth.Year == calibratedEndDate.Year && nextMonth.Month == calibratedEndDate.Month)
                            break;
                        graph.xAxisMarkers.Add(new AxisMarker(nextMonth.Month.ToString("d", System.Globalization.CultureInfo.CurrentCulture) + "/" + nextMonth.Year, nextMonth.Ticks, AxisMarker.TickTypes.Large));
                        nextMonth = nextMonth.AddMonths(monthStep);
                    }
                    graph.xAxisMarkers.Add(new AxisMarker("", calibratedEndDate.Ticks, AxisMarker.TickTypes.None));
                }

                // VERTICAL AXIS MARKERS AND POINTS
                var efficienciesInOrder = _stats.FuelEfficiency.OrderBy(dv => dv.Value);
                // The y range runs from the smallest to the largest value, plus its midpoint, with
                // 35 percent of the span as padding. For example, values 10 and 20 give markers at
                // 6.5, 10, 15, 20 and 23.5. If all values are equal, the span is 0 and all five
                // markers share one value.
                var calibratedStart = efficienciesInOrder.First().Value;
                var calibratedEnd = efficienciesInOrder.Last().Value;
                var calibratedMiddle = calibratedStart + ((calibratedEnd - calibratedStart) / 2);
                var calibratedPercent35 = ((calibratedEnd - calibratedStart) * 0.35);

                // Only the label text is converted to the chosen efficiency unit. Marker positions
                // and data keep the stored kilometers-per-liter values, so with liters per 100 km
                // the label at the lowest position shows the largest number.
                var valueComparison = UnitConversions.Efficiency(calibratedStart, ApplicationSettings.Current.EfficiencyUnit).ToString("f", System.Globalization.CultureInfo.CurrentCulture);
                var valueText = UnitConversions.Efficiency(calibratedMiddle, ApplicationSettings.Current.EfficiencyUnit).ToString("f", System.Globalization.CultureInfo.CurrentCulture);
                var valueComparisonRight = UnitConversions.Efficiency(calibratedEnd, ApplicationSettings.Current.EfficiencyUnit).ToString("f", System.Globalization.CultureInfo.CurrentCulture);

                graph.yAxisMarkers.Add(new AxisMarker("", calibratedStart - calibratedPercent35, AxisMarker.TickTypes.None));
                graph.yAxisMarkers.Add(new AxisMarker(valueComparison, calibratedStart, AxisMarker.TickTypes.Large));
                graph.yAxisMarkers.Add(new AxisMarker(valueText, calibratedMiddle, AxisMarker.TickTypes.Large));
                graph.yAxisMarkers.Add(new AxisMarker(valueComparisonRight, calibratedEnd, AxisMarker.TickTypes.Large));
                graph.yAxisMarkers.Add(new AxisMarker("", calibratedEnd + calibratedPercent35, AxisMarker.TickTypes.None));

                // DATA
                foreach (var ss in _stats.FuelEfficiency)
                    graph.Data.Add(new OrderedPair<double, double>(ss.Date.Ticks, ss.Value));
            }

            // GRAPH CONTROL
            var graphControl = new GraphControl(graph, ApplicationSettings.ToString(ApplicationSettings.Current.EfficiencyUnit));
            // The control gets the efficiency unit name and stretches to fill efficiencyGrid. Each
            // call adds one more child to that grid.
            graphControl.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            graphControl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            efficiencyGrid.Children.Add(graphControl);
        }
    }
}
