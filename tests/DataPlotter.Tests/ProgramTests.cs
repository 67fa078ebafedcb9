/*
 * Exercises the plotter end to end. Two tests launch the built executable with command-line
 * arguments and check its exit code, console output and saved image. A third test drives the
 * ConfigureTrace dialog in-process and checks the SeriesDetail it hands back. WriteCsv gives each
 * test its own temporary input file, and RunDataPlotter starts the process, gathers its standard
 * output and waits for it to exit.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Steema.TeeChart.Styles;
using Xunit;

// Each test runs its own window, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DataPlotter.Tests
{
    public class ProgramTests
    {
        internal static string WriteCsv(params string[] lines)
        {
            // A fresh GUID name keeps files from separate tests or runs from colliding.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Runs the built program as a user would, and gives its exit code and console output.
        /// </summary>
        static Tuple<int, string> RunDataPlotter(string arguments)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataPlotter.exe");
            // Under Mono the executable is launched through the mono host, and the path is quoted
            // so spaces in it survive.
            var start = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
                : new ProcessStartInfo(exe, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start))
            {
                // Output is read asynchronously before waiting, so the child cannot block on a
                // full redirected pipe while the test waits for it to exit.
                var output = process.StandardOutput.ReadToEndAsync();
                // A hung window is killed after 60 seconds, and the assertion below then fails the
                // test instead of stalling the whole run.
                bool exited = process.WaitForExit(60000);
                if (!exited)
                {
                    process.Kill();
                }
                Assert.True(exited, "DataPlotter did not exit");
                // Result blocks until the output stream closes, which it has by the time the
                // process has exited.
                return Tuple.Create(process.ExitCode, output.Result);
            }
        }

        [Fact]
        public void AutomatedPlotSavesJpegAndCloses()
        {
            string csv = WriteCsv("Run", "gate,x,y", "1,0,1.5", "0,1,2.5", "1,2,3.5");
            string image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".jpg");

            // The arguments give the chart title and axis values, a trace (/T) and a points series
            // (/P) read from the same file, a JPEG path (/J) and /C. The program must then finish
            // by itself and return 0.
            var run = RunDataPlotter("Title 10 0 5 0 /T \"" + csv + "\" 1 2 Line L 10 2 /P \"" + csv + "\" 1 2 0 Gated R 114 1 /J \"" + image + "\" /C");

            Assert.Equal(0, run.Item1);
            Assert.Contains("Trace Added - name: Line", run.Item2);
            Assert.Contains("Points Added - name: Gated", run.Item2);
            using (Image jpeg = Image.FromFile(image))
            {
                // The saved image is expected at a fixed 1920 by 1080 size.
                Assert.Equal(new Size(1920, 1080), jpeg.Size);
            }
        }

        [Fact]
        public void WrongAxisLetterPrintsUsageGuideAndStartsNoWindow()
        {
            string csv = WriteCsv("1,2,3");

            // X is used where the other test uses the axis letters L and R.
            var run = RunDataPlotter("Title 0 0 0 0 /T \"" + csv + "\" 1 2 Line X 10 1");

            Assert.Contains("Usage:", run.Item2);
            // Carriage returns are stripped so the match holds with either CRLF or LF line
            // endings.
            Assert.Contains("Mark ID Numbers\n0\tRectangle\n1\tDiagCross", run.Item2.Replace("\r", string.Empty));
            Assert.Contains("Colour ID Numbers\n0\t" + ConfigureTrace.GetColourNames()[0], run.Item2.Replace("\r", string.Empty));
            Assert.DoesNotContain("Trace Added", run.Item2);
        }

        [Fact]
        public void ConfigureTraceOkCarriesWhatTheUserSet()
        {
            var dialog = new ConfigureTrace("data.csv");
            // ShowDialog blocks until the dialog closes, so the controls are filled from the Shown
            // handler, and clicking OK ends the modal loop.
            dialog.Shown += (sender, e) =>
            {
                // Find searches nested containers too, and indexing [0] throws if no control has
                // that name.
                Func<string, Control> find = name => dialog.Controls.Find(name, true)[0];
                find("nameTextBox").Text = "Flow";
                ((ComboBox)find("typeComboBox")).SelectedItem = SeriesType.Points;
                ((ComboBox)find("axisComboBox")).SelectedItem = VerticalAxis.Right;
                ((NumericUpDown)find("xColumnNumericUpDown")).Value = 3;
                ((NumericUpDown)find("yColumnNumericUpDown")).Value = 4;
                ((NumericUpDown)find("gateColumnNumericUpDown")).Value = 5;
                ((NumericUpDown)find("startingRowNumericUpDown")).Value = 6;
                ((ComboBox)find("xFormatComboBox")).SelectedItem = XDataFormat.AutoNumbered;
                find("delimiterTextBox").Text = ";";
                ((ComboBox)find("colourComboBox")).SelectedItem = "Red";
                ((NumericUpDown)find("widthNumericUpDown")).Value = 7;
                ((ComboBox)find("markerComboBox")).SelectedItem = PointerStyles.Rectangle;
                ((Button)find("okButton")).PerformClick();
            };

            Assert.Equal(DialogResult.OK, dialog.ShowDialog());
            SeriesDetail detail = dialog.SeriesDetails;
            Assert.Equal("data.csv", detail.Filename);
            Assert.Equal("Flow", detail.Name);
            Assert.Equal(SeriesType.Points, detail.Type);
            Assert.Equal(VerticalAxis.Right, detail.Axis);
            Assert.Equal(new[] { 3, 4, 5, 6 }, new[] { detail.XColumn, detail.YColumn, detail.GateColumn, detail.StartingRow });
            Assert.Equal(XDataFormat.AutoNumbered, detail.XFormat);
            Assert.Equal(";", detail.Delimiter);
            // The colour picked by the name "Red" must come back as Color.Red.
            Assert.Equal(Color.Red, detail.Colour);
            Assert.Equal(7, detail.Width);
            Assert.Equal(PointerStyles.Rectangle, detail.Marker);
        }
    }
}
