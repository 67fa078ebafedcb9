// Replaces the Steema TeeChart charting library with only the members DataPlotter uses; the chart
// is a ZedGraphControl and ZedGraph does the drawing.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Steema.TeeChart.Editors;

namespace Steema.TeeChart
{
    /// <summary>
    /// The chart control. Left is the ZedGraph Y axis, Right the Y2 axis and Bottom the X axis; the
    /// other axes and the cosmetic settings are held only.
    /// </summary>
    public class TChart : ZedGraph.ZedGraphControl
    {
        public TChart()
        {
            // The program names no axis titles, so ZedGraph's own are cleared.
            GraphPane.XAxis.Title.Text = string.Empty;
            GraphPane.YAxis.Title.Text = string.Empty;
            GraphPane.Y2Axis.Title.Text = string.Empty;
            Axes = new Axes(GraphPane);
            Header = new Header(this);
            Series = new SeriesCollection(this);
            Export = new Export(this);
        }

        public Aspect Aspect { get; } = new Aspect();
        public Axes Axes { get; }
        public Header Header { get; }
        public Legend Legend { get; } = new Legend();
        public SeriesCollection Series { get; }
        public Walls Walls { get; } = new Walls();
        public Export Export { get; }

        /// <summary>
        /// Scales are worked out once a drawing, not on every point added.
        /// </summary>
        internal void PrepareToDraw()
        {
            GraphPane.Y2Axis.IsVisible = GraphPane.CurveList.Exists(curve => curve.IsY2Axis);
            GraphPane.AxisChange();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PrepareToDraw();
            base.OnPaint(e);
        }
    }

    public class Axes
    {
        public Axes(ZedGraph.GraphPane pane)
        {
            Bottom = new Axis(pane.XAxis);
            Left = new Axis(pane.YAxis);
            Right = new Axis(pane.Y2Axis);
            Top = new Axis(null);
            Depth = new Axis(null);
            DepthTop = new Axis(null);
        }

        public Axis Bottom { get; }
        public Axis Left { get; }
        public Axis Right { get; }
        public Axis Top { get; }
        public Axis Depth { get; }
        public Axis DepthTop { get; }
    }

    /// <summary>
    /// Automatic scales the axis to its data; otherwise Minimum and Maximum fix its range.
    /// </summary>
    public class Axis
    {
        readonly ZedGraph.Axis axis;
        bool automatic = true;
        double minimum;
        double maximum;

        public Axis(ZedGraph.Axis axis)
        {
            this.axis = axis;
        }

        public Grid Grid { get; } = new Grid();
        public bool Automatic { get { return automatic; } set { automatic = value; Apply(); } }
        public double Minimum { get { return minimum; } set { minimum = value; Apply(); } }
        public double Maximum { get { return maximum; } set { maximum = value; Apply(); } }

        void Apply()
        {
            if (axis == null)
            {
                return;
            }
            axis.Scale.Min = minimum;
            axis.Scale.Max = maximum;
            axis.Scale.MinAuto = automatic;
            axis.Scale.MaxAuto = automatic;
        }
    }

    public class SeriesCollection
    {
        readonly TChart chart;

        public SeriesCollection(TChart chart)
        {
            this.chart = chart;
        }

        public void Add(Styles.Series series)
        {
            series.Chart = chart;
            chart.GraphPane.CurveList.Add(series.Curve);
            chart.Invalidate();
        }
    }

    public class Header
    {
        readonly TChart chart;
        string[] lines = new string[0];

        public Header(TChart chart)
        {
            this.chart = chart;
        }

        public string[] Lines
        {
            get { return lines; }
            set
            {
                lines = value;
                chart.GraphPane.Title.Text = string.Join("\n", value);
                chart.Invalidate();
            }
        }
    }

    public class Export
    {
        public Export(TChart chart)
        {
            Image = new ImageExport { JPEG = new JPEGFormat(chart) };
        }

        public ImageExport Image { get; }
    }

    public class ImageExport
    {
        public JPEGFormat JPEG { get; set; }
    }

    public class JPEGFormat
    {
        readonly TChart chart;

        public JPEGFormat(TChart chart)
        {
            this.chart = chart;
        }

        public int Width { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Draws the chart at Width by Height and writes it as a JPEG file.
        /// </summary>
        public void Save(string fileName)
        {
            chart.PrepareToDraw();
            using (Image image = chart.GraphPane.GetImage(Width, Height, 96F))
            {
                image.Save(fileName, ImageFormat.Jpeg);
            }
        }
    }

    /// <summary>
    /// Opens a modal dialog on the chart's settings.
    /// </summary>
    public class Editor : Component
    {
        public Editor(IContainer container)
        {
            container.Add(this);
        }

        public TChart Chart { get; set; }
        public bool HighLightTabs { get; set; }
        public Point Location { get; set; }
        public string Name { get; set; }
        public object Options { get; set; }
        public int TabIndex { get; set; }

        public void ShowModal()
        {
            using (var form = new ChartEditor(Chart))
            {
                form.ShowDialog(Chart);
            }
            Chart.Invalidate();
        }
    }

    // Settings that ZedGraph has no use for; they are held only.
    public class Aspect
    {
        public double ElevationFloat { get; set; }
        public double RotationFloat { get; set; }
        public bool View3D { get; set; }
    }

    public class Grid
    {
        public double ZPosition { get; set; }
    }

    public class Legend
    {
        public Shadow Shadow { get; } = new Shadow();
        public LegendTitle Title { get; } = new LegendTitle();
    }

    public class LegendTitle
    {
        public ChartFont Font { get; } = new ChartFont();
        public ChartPen Pen { get; } = new ChartPen();
    }

    public class ChartFont
    {
        public bool Bold { get; set; }
    }

    public class ChartPen
    {
        public bool Visible { get; set; }
    }

    public class Shadow
    {
        public bool Visible { get; set; }
    }

    public class Walls
    {
        public Wall Back { get; } = new Wall();
        public Wall Bottom { get; } = new Wall();
        public Wall Left { get; } = new Wall();
        public Wall Right { get; } = new Wall();
    }

    public class Wall
    {
        public bool AutoHide { get; set; }
    }
}
