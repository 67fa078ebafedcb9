using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Xunit;
using ZedGraph;

namespace DataPlotter.Tests
{
    /// <summary>
    /// The reading rules, through an automated Form1 given SeriesDetail values and shown, as
    /// Program starts it; the chart's curves are read once it has plotted.
    /// </summary>
    public class ReadingTests
    {
        static GraphPane Plot(double lamin, double lamax, double ramin, double ramax, params SeriesDetail[] series)
        {
            var form = new Form1(true, "Rules", lamin, lamax, ramin, ramax, series, string.Empty, false);
            GraphPane pane = null;
            form.Shown += (sender, e) =>
            {
                pane = ((ZedGraphControl)form.Controls["mainChart"]).GraphPane;
                form.Close();
            };
            Application.Run(form);
            return pane;
        }

        static SeriesDetail Detail(string file, SeriesType type, XDataFormat format, int xColumn, int yColumn)
        {
            var detail = new SeriesDetail();
            detail.InitToDefaults();
            detail.Filename = file;
            detail.Type = type;
            detail.XFormat = format;
            detail.XColumn = xColumn;
            detail.YColumn = yColumn;
            return detail;
        }

        static string Points(CurveItem curve)
        {
            return string.Join(" ", Enumerable.Range(0, curve.Points.Count).Select(i => FormattableString.Invariant($"{curve.Points[i].X}:{curve.Points[i].Y}")));
        }

        [Fact]
        public void RowsAreReadFromStartingRowWithGateAndCounterRules()
        {
            // Rows 0 and 1 are below the default StartingRow of 2; row 4 has a bad Y value.
            string csv = ProgramTests.WriteCsv("1,8,80", "1,9,90", "1,3,30.5", "0,1,10", "1,2,bad", "1,0,5");

            // Dot decimals are read the same on a machine whose locale uses comma decimals.
            CultureInfo machine = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            GraphPane pane;
            try
            {
                pane = Plot(0, 0, 0, 0,
                    Detail(csv, SeriesType.Trace, XDataFormat.Numeric, 1, 2),
                    Detail(csv, SeriesType.Points, XDataFormat.Numeric, 1, 2),
                    Detail(csv, SeriesType.Points, XDataFormat.AutoNumbered, 1, 2));
            }
            finally
            {
                CultureInfo.CurrentCulture = machine;
            }

            // The trace ignores the gate; the points keep gate 1 only; both are sorted by X.
            Assert.Equal("0:5 1:10 3:30.5", Points(pane.CurveList[0]));
            Assert.Equal("0:5 3:30.5", Points(pane.CurveList[1]));
            // The counter advances past the gated-out row but not past the bad one.
            Assert.Equal("0:30.5 2:5", Points(pane.CurveList[2]));
        }

        [Fact]
        public void TimestampsInBothFormsOnAutoscaledRightAxisBesideFixedLeftAxis()
        {
            string csv = ProgramTests.WriteCsv("level,time", "", "7,04/03/2020 01:00:00.000", "8,2020,3,4,7200000");
            SeriesDetail detail = Detail(csv, SeriesType.Trace, XDataFormat.Timestamp, 1, 0);
            detail.Axis = VerticalAxis.Right;

            GraphPane pane = Plot(-5, 5, 0, 0, detail);

            CurveItem curve = pane.CurveList[0];
            Assert.Equal(new DateTime(2020, 3, 4, 1, 0, 0).ToOADate(), curve.Points[0].X, 9);
            Assert.Equal(new DateTime(2020, 3, 4, 2, 0, 0).ToOADate(), curve.Points[1].X, 9);
            Assert.Equal(new[] { 7.0, 8.0 }, new[] { curve.Points[0].Y, curve.Points[1].Y });
            Assert.True(curve.IsY2Axis);
            Assert.False(pane.YAxis.Scale.MinAuto || pane.YAxis.Scale.MaxAuto);
            Assert.Equal(new[] { -5.0, 5.0 }, new[] { pane.YAxis.Scale.Min, pane.YAxis.Scale.Max });
            Assert.True(pane.Y2Axis.Scale.MinAuto && pane.Y2Axis.Scale.MaxAuto);
        }
    }
}
