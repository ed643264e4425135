/*
 * Draws a line chart of a Graph's data points into the LayoutRoot panel, with axes, tick marks and
 * labels taken from the graph's axis markers. The constructor computes both axis ranges from the
 * markers and hooks SizeChanged. Each size change then clears the panel and rebuilds every shape
 * from the panel's current actual size. Data values and marker values go through the same
 * value-to-pixel formula inside fixed margins, so the points line up with the labelled marker
 * positions.
 */
using System.Windows;
using System.Windows.Controls;
using CarBloke.LanguageResources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Resources;

namespace CarBloke.Controls
{
    public partial class GraphControl : UserControl
    {
        /// <summary>
        /// Stays null when the constructor returns early for too few points; SizeChanged is then
        /// never hooked, so no drawing code reads it.
        /// </summary>
        private readonly Graph _graph;
        /// <summary>
        /// The four axis bounds start as NaN to mean no marker seen yet; initializeGraph replaces
        /// them with the smallest and largest marker values.
        /// </summary>
        private double _minXAxisValue = Double.NaN;
        private double _maxXAxisValue = Double.NaN;
        private double _minYAxisValue = Double.NaN;
        private double _maxYAxisValue = Double.NaN;
        private double _graphWidthValue = Double.NaN;
        private double _graphHeightValue = Double.NaN;
        /// <summary>
        /// Pixel gaps kept empty on each side: 70 left and right for the y labels, 40 top and
        /// bottom for the x labels.
        /// </summary>
        double _marginX = 70d;
        double _marginY = 40d;
        /// <summary>
        /// Full length of a large tick; it is drawn centred on the axis line, half on each side.
        /// </summary>
        double _tickLenth = 10d;

        public GraphControl(Graph graph, string xLabel)
        {
            this.InitializeComponent();

            // With fewer than four points only the message is shown; the label, ranges and size
            // handler are all skipped.
            if (graph.Data.Count < 4)
            {
                this.DataNeededTextBlock.Visibility = Visibility.Visible;
                return;
            }
            else
                this.DataNeededTextBlock.Visibility = Visibility.Collapsed;

            this.GraphLabelTextBlock.Text = xLabel;
            
            this._graph = graph;
            initializeGraph();

            this.SizeChanged += new SizeChangedEventHandler(GraphControl_SizeChanged);
        }

        /// <summary>
        /// Ranges come from the axis markers only, not from the data, so a point outside the
        /// markers' range is drawn outside the margins. With no markers the bounds and spans stay
        /// NaN.
        /// </summary>
        private void initializeGraph()
        {
            foreach (AxisMarker xAxisMarker in _graph.xAxisMarkers)
            {
                if (Double.IsNaN(_minXAxisValue))
                    _minXAxisValue = xAxisMarker.Value;
                else
                    _minXAxisValue = Math.Min(xAxisMarker.Value, _minXAxisValue);

                if (Double.IsNaN(_maxXAxisValue))
                    _maxXAxisValue = xAxisMarker.Value;
                else
                    _maxXAxisValue = Math.Max(xAxisMarker.Value, _maxXAxisValue);
            }

            foreach (AxisMarker yAxisMarker in _graph.yAxisMarkers)
            {
                if (Double.IsNaN(_minYAxisValue))
                    _minYAxisValue = yAxisMarker.Value;
                else
                    _minYAxisValue = Math.Min(yAxisMarker.Value, _minYAxisValue);

                if (Double.IsNaN(_maxYAxisValue))
                    _maxYAxisValue = yAxisMarker.Value;
                else
                    _maxYAxisValue = Math.Max(yAxisMarker.Value, _maxYAxisValue);
            }

            _graphWidthValue = _maxXAxisValue - _minXAxisValue;
            _graphHeightValue = _maxYAxisValue - _minYAxisValue;
        }

        void GraphControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Copies the control's size to the panel before drawing, because the drawing code
            // reads the panel's ActualWidth and ActualHeight.
            this.LayoutRoot.Width = this.Width;
            this.LayoutRoot.Height = this.Height;
            draw();
        }

        private void draw()
        {
            // The path is added before the axes and labels, so those later children are drawn
            // above the data line.
            clear();
            plotData();
            drawAxis();
        }

        private void clear()
        {
            this.LayoutRoot.Children.Clear();
        }

        private void drawAxis()
        {
            double width = this.LayoutRoot.ActualWidth;
            double height = this.LayoutRoot.ActualHeight;
            Line xAxis = new Line();
            xAxis.X1 = _marginX;
            xAxis.Y1 = height - _marginY;
            xAxis.X2 = width - _marginX;
            xAxis.Y2 = height - _marginY;
            xAxis.Stroke = (SolidColorBrush)Application.Current.Resources["PhoneContrastBackgroundBrush"];
            xAxis.StrokeThickness = 2;
            this.LayoutRoot.Children.Add(xAxis);

            Line yAxis = new Line();
            yAxis.X1 = _marginX;
            yAxis.Y1 = height - _marginY;
            yAxis.X2 = _marginX;
            yAxis.Y2 = _marginY;

            yAxis.StrokeThickness = 2;
            yAxis.Stroke = (SolidColorBrush)Application.Current.Resources["PhoneContrastBackgroundBrush"];
            this.LayoutRoot.Children.Add(yAxis);

            // Create all the xaxis markers
            foreach (AxisMarker xAxisMarker in _graph.xAxisMarkers)
            {
                // Example: with markers from 0 to 100 and an ActualWidth of 480, a marker at 50
                // gives ratio 0.5 and x = 0.5 * (480 - 140) + 70 = 240.
                double ratio = (xAxisMarker.Value - _minXAxisValue) / _graphWidthValue;
                double xPosition = ratio * (width - (_marginX * 2)) + _marginX;

                // Only large markers get a tick line; every marker gets a label.
                if (xAxisMarker.TickType == AxisMarker.TickTypes.Large)
                {
                    Line tick = new Line();
                    tick.X1 = xPosition;
                    tick.Y1 = height - (_marginY - _tickLenth / 2);
                    tick.X2 = xPosition;
                    tick.Y2 = height - (_marginY + _tickLenth / 2);
                    tick.StrokeThickness = 3;
                    tick.Stroke = (SolidColorBrush)Application.Current.Resources["PhoneContrastBackgroundBrush"];
                    this.LayoutRoot.Children.Add(tick);
                }

                TextBlock xLabelValue = new TextBlock();
                xLabelValue.Text = xAxisMarker.Label;
                xLabelValue.VerticalAlignment = VerticalAlignment.Bottom;
                xLabelValue.HorizontalAlignment = HorizontalAlignment.Left;
                xLabelValue.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                // The left margin puts the label's right edge at the marker position, and the
                // label sits 5 pixels above the bottom of the panel.
                xLabelValue.Margin = new Thickness(xPosition - xLabelValue.ActualWidth, 0, 0, 5);
                this.LayoutRoot.Children.Add(xLabelValue);
            }

            // Create the yaxis markers
            foreach (AxisMarker yAxisMarker in _graph.yAxisMarkers)
            {
                double ratio = (yAxisMarker.Value - _minYAxisValue) / _graphHeightValue;
                // The y axis grows upward, so the ratio is flipped: with an ActualHeight of 400,
                // ratio 0 gives 360 (the x axis line) and ratio 1 gives 40.
                double yPosition = height - (ratio * (height - (_marginY * 2)) + _marginY);

                if (yAxisMarker.TickType == AxisMarker.TickTypes.Large)
                {
                    Line tick = new Line();
                    tick.X1 = _marginX - (_tickLenth / 2);
                    tick.Y1 = yPosition;
                    tick.X2 = _marginX + (_tickLenth / 2);
                    tick.Y2 = yPosition;
                    tick.StrokeThickness = 3;
                    tick.Stroke = (SolidColorBrush)Application.Current.Resources["PhoneContrastBackgroundBrush"];
                    this.LayoutRoot.Children.Add(tick);
                }

                TextBlock yLabelValue = new TextBlock();
                yLabelValue.Text = yAxisMarker.Label;
                yLabelValue.VerticalAlignment = VerticalAlignment.Top;
                yLabelValue.HorizontalAlignment = HorizontalAlignment.Left;
                yLabelValue.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
                // Puts the label 5 pixels from the left edge with its bottom edge at the marker
                // height.
                yLabelValue.Margin = new Thickness(5, yPosition - yLabelValue.ActualHeight , 0, 0);
                this.LayoutRoot.Children.Add(yLabelValue);
            }
        }

        private void plotData()
        {
            // Plot area inside the margins; the point formulas below match the marker formulas in
            // drawAxis.
            double graphWidth = this.LayoutRoot.ActualWidth - (2 * _marginX);
            double graphHeight = this.LayoutRoot.ActualHeight - (2 * _marginY);

            Path path = new Path();            
            path.StrokeThickness = 6;
            path.StrokeEndLineCap = PenLineCap.Round;
            path.StrokeStartLineCap = PenLineCap.Round;
            path.StrokeLineJoin = PenLineJoin.Round;
            path.Stroke = (SolidColorBrush)Application.Current.Resources["PhoneAccentBrush"];

            PathGeometry pathGeometry = new PathGeometry();
            PathFigure pathFigure = new PathFigure();
            pathGeometry.Figures.Add(pathFigure);
            path.Data = pathGeometry;

            bool start = true;
            // Points are sorted by x so the single open figure runs left to right instead of
            // following the order they were added.
            foreach (OrderedPair<double, double> pt in _graph.Data.OrderBy(pt => pt.XValue))
            {
                double x = ((pt.XValue - _minXAxisValue) / _graphWidthValue) * graphWidth + _marginX;
                double y = graphHeight - ((pt.YValue - _minYAxisValue) / _graphHeightValue) * graphHeight + _marginY;
                Point p = new Point(x, y);

                // The first point only sets where the figure starts; each later point adds a
                // straight segment from the previous one.
                if (start)
                {
                    pathFigure.StartPoint = p;
                    start = false;
                }
                else
                {
                    LineSegment lineSegment = new LineSegment();
                    lineSegment.Point = p;
                    pathFigure.Segments.Add(lineSegment);
                }
            }

            this.LayoutRoot.Children.Add(path);
        }
    }

    /// <summary>
    /// Plain container the caller fills before passing it to GraphControl; the lists are returned
    /// directly, so callers add to them in place.
    /// </summary>
    public class Graph
    {
        readonly List<AxisMarker> _xAxisMarkers = new List<AxisMarker>();
        readonly List<AxisMarker> _yAxisMarkers = new List<AxisMarker>();
        readonly List<OrderedPair<double, double>> _data = new List<OrderedPair<double, double>>();

        public List<AxisMarker> xAxisMarkers { get { return _xAxisMarkers; } }
        public List<AxisMarker> yAxisMarkers { get { return _yAxisMarkers; } }

        public List<OrderedPair<double, double>> Data { get { return _data; } }
    }
}
