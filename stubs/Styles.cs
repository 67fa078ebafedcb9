// Replaces the Steema TeeChart charting library's series styles with only the members DataPlotter
// uses; each series is a ZedGraph LineItem.
using System;
using System.Drawing;

namespace Steema.TeeChart.Styles
{
    public enum VerticalAxis
    {
        Left,
        Right
    }

    /// <summary>
    /// The marks a Points series can draw; the ZedGraph symbol for each is in Pointer.
    /// </summary>
    public enum PointerStyles
    {
        Rectangle,
        DiagCross
    }

    public enum ValueListOrder
    {
        Ascending
    }

    public enum ArrowHeadStyles
    {
        None
    }

    /// <summary>
    /// A named set of X, Y points on the left or right axis. Points are kept sorted by X: each one
    /// is put in its place as it is added, and the chart is only marked for redrawing.
    /// </summary>
    public abstract class Series
    {
        readonly ZedGraph.PointPairList points = new ZedGraph.PointPairList();
        VerticalAxis vertAxis;

        protected Series(ZedGraph.SymbolType symbol)
        {
            Curve = new ZedGraph.LineItem(string.Empty, points, Color.Blue, symbol);
        }

        internal ZedGraph.LineItem Curve { get; }
        internal TChart Chart { get; set; }

        public Marks Marks { get; } = new Marks();
        public ValueList XValues { get; } = new ValueList();
        public ValueList YValues { get; } = new ValueList();
        public ZedGraph.Line LinePen { get { return Curve.Line; } }

        public Color Color { get { return Curve.Color; } set { Curve.Color = value; } }
        public string Title { get { return Curve.Label.Text; } set { Curve.Label.Text = value; } }

        public VerticalAxis VertAxis
        {
            get { return vertAxis; }
            set
            {
                vertAxis = value;
                Curve.IsY2Axis = value == VerticalAxis.Right;
            }
        }

        public void Clear()
        {
            points.Clear();
        }

        public void Add(double x, double y)
        {
            int index = points.Count;
            if (index > 0 && points[index - 1].X > x)
            {
                // The first point with a larger X, found by halving the range.
                int low = 0;
                while (low < index)
                {
                    int middle = (low + index) / 2;
                    if (points[middle].X > x)
                    {
                        index = middle;
                    }
                    else
                    {
                        low = middle + 1;
                    }
                }
            }
            points.Insert(index, new ZedGraph.PointPair(x, y));
            if (Chart != null)
            {
                Chart.Invalidate();
            }
        }

        /// <summary>
        /// Adds a point at a date and time, and turns the X axis into a date axis.
        /// </summary>
        public void Add(DateTime x, double y)
        {
            if (Chart != null)
            {
                Chart.GraphPane.XAxis.Type = ZedGraph.AxisType.Date;
            }
            Add(new ZedGraph.XDate(x).XLDate, y);
        }
    }

    /// <summary>
    /// Points joined by a line, with no markers.
    /// </summary>
    public class FastLine : Series
    {
        public FastLine() : base(ZedGraph.SymbolType.None)
        {
        }
    }

    /// <summary>
    /// Markers only, with no line between them.
    /// </summary>
    public class Points : Series
    {
        public Points() : base(ZedGraph.SymbolType.Square)
        {
            Curve.Line.IsVisible = false;
            Pointer = new Pointer(Curve.Symbol);
        }

        public Pointer Pointer { get; }
    }

    public class Pointer
    {
        // The ZedGraph symbol for each PointerStyles member, in the enum's order.
        static readonly ZedGraph.SymbolType[] symbols = { ZedGraph.SymbolType.Square, ZedGraph.SymbolType.XCross };
        readonly ZedGraph.Symbol symbol;
        PointerStyles style;

        public Pointer(ZedGraph.Symbol symbol)
        {
            this.symbol = symbol;
        }

        public PointerStyles Style
        {
            get { return style; }
            set
            {
                style = value;
                symbol.Type = symbols[(int)value];
            }
        }
    }

    // Settings that ZedGraph has no use for; they are held only.
    public class ValueList
    {
        public string DataMember { get; set; }
        public ValueListOrder Order { get; set; }
    }

    public class Marks
    {
        public Callout Callout { get; } = new Callout();
        public Shadow Shadow { get; } = new Shadow();
        public MarksSymbol Symbol { get; } = new MarksSymbol();
    }

    public class MarksSymbol
    {
        public Shadow Shadow { get; } = new Shadow();
    }

    public class Callout
    {
        public ArrowHeadStyles ArrowHead { get; set; }
        public int ArrowHeadSize { get; set; }
        public ChartBrush Brush { get; } = new ChartBrush();
        public int Distance { get; set; }
        public bool Draw3D { get; set; }
        public int Length { get; set; }
        public PointerStyles Style { get; set; }
    }

    public class ChartBrush
    {
        public Color Color { get; set; }
    }
}
