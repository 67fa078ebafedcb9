/*
 * Shows a TeeChart chart and fills it with series read from delimited text files. In interactive
 * mode the Add Trace menu asks for a file, and a ConfigureTrace dialog asks for its settings. In
 * automated mode Form1_Shown sets the axis limits and title, then feeds each command-line
 * SeriesDetail through the same menu handler via the shared seriesToPlot field. The handler builds
 * a line or points series and reads the file row by row, skipping leading rows and parsing X as a
 * number, a timestamp or a row counter; rows that fail to parse are dropped. After loading,
 * automated mode can save a JPEG and close the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Steema.TeeChart.Editors;
using Steema.TeeChart.Styles;
using Steema.TeeChart;

namespace DataPlotter
{
    public class Form1 : Form
    {
        /// <summary>
        /// True when command-line arguments were given; the file and configuration dialogs are then
        /// skipped and series come from autoPlotSeries.
        /// </summary>
        bool automated;
        bool closeOnComplete;
        string imageFile;

        /// <summary>
        /// Axis limits from the command line; when both max and min of an axis are 0, Form1_Shown
        /// leaves that axis on automatic scaling.
        /// </summary>
        double rightMin;
        double rightMax;
        double leftMin;
        double leftMax;

        string title;

        SeriesDetail[] autoPlotSeries;
        /// <summary>
        /// Fixed culture with user overrides disabled, so numbers and timestamps in data files
        /// parse the same way whatever the machine's regional settings are.
        /// </summary>
        readonly static System.IFormatProvider culture = new System.Globalization.CultureInfo("en-NZ", false);

        /// <summary>
        /// The series AddTraceToolStripMenuItemClick plots; Form1_Shown sets it before each
        /// automated call, and in interactive mode it comes from the ConfigureTrace dialog.
        /// </summary>
        SeriesDetail seriesToPlot;

        /// <summary>
        /// Owns mainChartEditor, which is created with it, so Dispose releases the editor along
        /// with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem addTraceToolStripMenuItem;
        private TChart mainChart;
        private Steema.TeeChart.Editor mainChartEditor;
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Fields are stored before InitializeComponent runs. The Shown handler is attached only in
        /// automated mode, so an interactive window starts with an empty chart and relies on the
        /// Add Trace menu.
        /// </summary>
        public Form1(bool automated, string chartTitle, double lamin, double lamax, double ramin, double ramax, SeriesDetail[] autoSeries, string imageFile, bool autoClose)
        {
            this.automated = automated;
            autoPlotSeries = autoSeries;
            closeOnComplete = autoClose;
            this.imageFile = imageFile;
            rightMax = ramax;
            rightMin = ramin;
            leftMax = lamax;
            leftMin = lamin;
            title = chartTitle;
            InitializeComponent();

            if (automated)
            {
                Shown += new EventHandler(Form1_Shown);
            }

        }

        /// <summary>
        ///  called when the form is shown for the first time.
        /// </summary>
        void Form1_Shown(object sender, EventArgs e)
        {

            // Only the exact pair 0 and 0 selects autoscaling; for example, min 0 with max 100
            // fixes the left axis to 0..100.
            if (leftMax == 0 && leftMin == 0)
            {
                mainChart.Axes.Left.Automatic = true;
            }
            else
            {
                mainChart.Axes.Left.Automatic = false;
                mainChart.Axes.Left.Maximum = leftMax;
                mainChart.Axes.Left.Minimum = leftMin;
            }

            // The right axis follows the same 0/0 rule.
            if (rightMax == 0 && rightMin == 0)
            {
                mainChart.Axes.Right.Automatic = true;
            }
            else
            {
                mainChart.Axes.Right.Automatic = false;
                mainChart.Axes.Right.Maximum = rightMax;
                mainChart.Axes.Right.Minimum = rightMin;
            }

            // Replaces the placeholder header set in InitializeComponent.
            mainChart.Header.Lines = new string[] { title };

            // Each entry is copied into seriesToPlot and the menu handler is called directly, so
            // series are added to the one chart in command-line order.
            for (int t = 0; t < autoPlotSeries.Length; t++)
            {
                seriesToPlot = autoPlotSeries[t];
                AddTraceToolStripMenuItemClick(this, null);
            }

            // Export happens only after every series has been loaded, so the image contains all of
            // them.
            if (!string.IsNullOrEmpty(imageFile))
            {
                Console.WriteLine(Path.GetExtension(imageFile).ToUpper());
                // Any other extension gets .jpg appended rather than replaced, so out.png becomes
                // out.png.jpg; ToUpper makes the comparison ignore case.
                if (Path.GetExtension(imageFile).ToUpper() != ".JPG" && Path.GetExtension(imageFile).ToUpper() != ".JPEG")
                {
                    imageFile += ".jpg";
                }
                // The image is always 1920 by 1080, whatever the window size.
                mainChart.Export.Image.JPEG.Height = 1080;
                mainChart.Export.Image.JPEG.Width = 1920;
                mainChart.Export.Image.JPEG.Save(imageFile);
            }

            // Closing the main form ends Application.Run in Main, so the process exits once the
            // export is done.
            if (closeOnComplete)
            {
                Close();
            }
        }

        void MainChartDoubleClick(object sender, EventArgs e)
        {
            // Opens the TeeChart editor that InitializeComponent bound to mainChart, so the chart
            // can be restyled interactively.
            mainChartEditor.ShowModal();
        }

        /// <summary>
        /// Adds the series described by seriesToPlot to the chart. sender and e are not read, which
        /// is what lets Form1_Shown call this with null.
        /// </summary>
        void AddTraceToolStripMenuItemClick(object sender, EventArgs e)
        {
            //first get trace filename and other plotting parameters if needed.
            if (!automated)
            {
                // Cancelling either dialog returns early and leaves the chart unchanged.
                if (openFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                var frm = new ConfigureTrace(openFileDialog.FileName);
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                seriesToPlot = frm.SeriesDetails;
            }

            StreamReader datasrc;
            try
            {
                // If the file cannot be opened, a modal message box reports it and the series is
                // not added; in automated mode the box must be dismissed before the next series is
                // processed.
                datasrc = new StreamReader(seriesToPlot.Filename);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "File Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly, false);
                return;
            }
            // The finally block closes the reader even if building the series or reading rows
            // throws.
            try
            {
                Series series = null;

                // Trace becomes a FastLine with the configured pen width, and Points becomes a
                // Points series with the configured marker. Any other type leaves series null, so
                // the file is never read.
                if (seriesToPlot.Type == SeriesType.Trace)
                {
                    var line = new FastLine();
                    InitializeTChartSeries(line, seriesToPlot.Name, seriesToPlot.Colour, seriesToPlot.Axis);
                    line.LinePen.Color = seriesToPlot.Colour;
                    line.LinePen.Width = seriesToPlot.Width;
                    mainChart.Series.Add(line);
                    series = line;
                }

                if (seriesToPlot.Type == SeriesType.Points)
                {
                    var point = new Steema.TeeChart.Styles.Points();
                    InitializeTChartSeries(point, seriesToPlot.Name, seriesToPlot.Colour, seriesToPlot.Axis);
                    point.LinePen.Color = seriesToPlot.Colour;
                    point.Pointer.Style = seriesToPlot.Marker;
                    mainChart.Series.Add(point);
                    series = point;
                }

                if (series != null)
                {
                    // line counts only skipped rows, so it stops increasing once it reaches
                    // StartingRow; timeaxis supplies X for AutoNumbered data.
                    int line = 0;
                    double timeaxis = 0.0;
                    while (!datasrc.EndOfStream)
                    {
                        try
                        {
                            // StringSplitOptions.None keeps empty fields so column indices stay
                            // aligned; for example, "1,,3" splits into three fields.
                            string[] row = datasrc.ReadLine().Split(new string[] { seriesToPlot.Delimiter }, StringSplitOptions.None);


                            if (line < seriesToPlot.StartingRow)
                            {
                                line++;
                                continue;
                            }


                            switch (seriesToPlot.XFormat)
                            {
                                case XDataFormat.Numeric:
                                    // For Points, a row is plotted only when its gate column
                                    // parses to exactly 1. For Trace, the || short-circuits, so
                                    // the gate column is never read.
                                    if (seriesToPlot.Type == SeriesType.Trace || int.Parse(row[seriesToPlot.GateColumn]) == 1)
                                    {
                                        series.Add(double.Parse(row[seriesToPlot.XColumn], culture), double.Parse(row[seriesToPlot.YColumn], culture));
                                    }
                                    break;
                                case XDataFormat.Timestamp:
                                    if (seriesToPlot.Type == SeriesType.Trace || int.Parse(row[seriesToPlot.GateColumn]) == 1)
                                    {
                                        // Timestamp may consume several consecutive fields
                                        // starting at XColumn.
                                        series.Add(Timestamp(seriesToPlot.XColumn, row), double.Parse(row[seriesToPlot.YColumn], culture));
                                    }
                                    break;
                                case XDataFormat.AutoNumbered:
                                    if (seriesToPlot.Type == SeriesType.Trace || int.Parse(row[seriesToPlot.GateColumn]) == 1)
                                    {
                                        series.Add(timeaxis, double.Parse(row[seriesToPlot.YColumn], culture));
                                    }
                                    // The counter advances for every parsed row, including rows
                                    // the gate rejects, so X keeps each row's position; gates
                                    // 1,0,1 give points at X 0 and 2.
                                    timeaxis += 1;
                                    break;
                            }
                        }
                        catch
                        {
                            // Any row that fails to parse, such as a text row or one with too few
                            // fields, is dropped and reading continues; a dropped row does not
                            // advance timeaxis.
                            continue;
                        }

                    }
                }

            }
            finally
            {
                datasrc.Close();
            }


        }

        /// <summary>
        /// First tries the whole field as dd/MM/yyyy HH:mm:ss.fff. Otherwise it reads four integer
        /// fields from startIndex in tsLabels order (year, month, day, then milliseconds added to
        /// midnight); for example, startIndex 3 reads fields 3, 4, 5 and 6, and an ms value of
        /// 90000 adds 1 minute 30 seconds. Failures throw to the caller's per-row catch.
        /// </summary>
        static DateTime Timestamp(int startIndex, string[] rowArray)
        {
            ReadOnlyCollection<string> tsLabels = new ReadOnlyCollection<string>(new string[] { "Year", "Month", "Day", "ms" });
            DateTime timestamp;
            if (!DateTime.TryParseExact(rowArray[startIndex], "dd/MM/yyyy HH:mm:ss.fff", culture, System.Globalization.DateTimeStyles.AssumeLocal, out timestamp))
            {
                int yr = int.Parse(rowArray[startIndex + tsLabels.IndexOf("Year")], System.Globalization.NumberStyles.Integer, culture);
                int mo = int.Parse(rowArray[startIndex + tsLabels.IndexOf("Month")], System.Globalization.NumberStyles.Integer, culture);
                int da = int.Parse(rowArray[startIndex + tsLabels.IndexOf("Day")], System.Globalization.NumberStyles.Integer, culture);
                int ms = int.Parse(rowArray[startIndex + tsLabels.IndexOf("ms")], System.Globalization.NumberStyles.Integer, culture);
                timestamp = new DateTime(yr, mo, da).AddMilliseconds(ms);
            }
            return timestamp;
        }

        /// <summary>
        /// Applies shared mark styling, the title, the colour and the vertical axis to a new series
        /// and clears its points before it is added to the chart. The X and Y value lists get the
        /// data members X and Y, and X is marked ascending.
        /// </summary>
        static void InitializeTChartSeries(Steema.TeeChart.Styles.Series seriesToConfigure, string traceName, Color lineColor, VerticalAxis axis)
        {

            seriesToConfigure.Color = lineColor;
            seriesToConfigure.Marks.Callout.ArrowHead = ArrowHeadStyles.None;
            seriesToConfigure.Marks.Callout.ArrowHeadSize = 8;
            seriesToConfigure.Marks.Callout.Brush.Color = lineColor;
            seriesToConfigure.Marks.Callout.Distance = 0;
            seriesToConfigure.Marks.Callout.Draw3D = false;
            seriesToConfigure.Marks.Callout.Length = 10;
            seriesToConfigure.Marks.Callout.Style = Steema.TeeChart.Styles.PointerStyles.Rectangle;
            seriesToConfigure.Marks.Shadow.Visible = true;
            seriesToConfigure.Marks.Symbol.Shadow.Visible = true;
            seriesToConfigure.Title = traceName;
            seriesToConfigure.XValues.DataMember = "X";
            seriesToConfigure.XValues.Order = ValueListOrder.Ascending;
            seriesToConfigure.YValues.DataMember = "Y";
            seriesToConfigure.VertAxis = axis;
            seriesToConfigure.Clear();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so it is null only if construction
            // failed before that point.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the File &gt; Add Trace menu, the docked chart, the editor bound to the chart and
        /// the CSV open dialog. Chart DoubleClick opens the editor, and the menu item is wired to
        /// AddTraceToolStripMenuItemClick.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            menuStrip1 = new MenuStrip();
            fileToolStripMenuItem = new ToolStripMenuItem();
            addTraceToolStripMenuItem = new ToolStripMenuItem();
            mainChart = new TChart();
            mainChartEditor = new Steema.TeeChart.Editor(components);
            openFileDialog = new OpenFileDialog();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            //
            // menuStrip1
            //
            menuStrip1.Items.AddRange(new ToolStripItem[] { fileToolStripMenuItem });
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(784, 24);
            menuStrip1.TabIndex = 0;
            menuStrip1.Text = "menuStrip1";
            //
            // fileToolStripMenuItem
            //
            fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { addTraceToolStripMenuItem });
            fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            fileToolStripMenuItem.Size = new Size(37, 20);
            fileToolStripMenuItem.Text = "&File";
            //
            // addTraceToolStripMenuItem
            //
            addTraceToolStripMenuItem.Name = "addTraceToolStripMenuItem";
            addTraceToolStripMenuItem.Size = new Size(128, 22);
            addTraceToolStripMenuItem.Text = "&Add Trace";
            addTraceToolStripMenuItem.Click += new EventHandler(AddTraceToolStripMenuItemClick);
            //
            // mainChart
            //
            mainChart.Aspect.ElevationFloat = 345;
            mainChart.Aspect.RotationFloat = 345;
            mainChart.Aspect.View3D = false;
            mainChart.Axes.Bottom.Automatic = true;
            mainChart.Axes.Bottom.Grid.ZPosition = 0;
            mainChart.Axes.Depth.Automatic = true;
            mainChart.Axes.Depth.Grid.ZPosition = 0;
            mainChart.Axes.DepthTop.Automatic = true;
            mainChart.Axes.DepthTop.Grid.ZPosition = 0;
            mainChart.Axes.Left.Automatic = true;
            mainChart.Axes.Left.Grid.ZPosition = 0;
            mainChart.Axes.Right.Automatic = true;
            mainChart.Axes.Right.Grid.ZPosition = 0;
            mainChart.Axes.Top.Automatic = true;
            mainChart.Axes.Top.Grid.ZPosition = 0;
            mainChart.Cursor = Cursors.Default;
            mainChart.Dock = DockStyle.Fill;
            mainChart.Header.Lines = new string[] { "Untiltled" };
            mainChart.Legend.Shadow.Visible = true;
            mainChart.Legend.Title.Font.Bold = true;
            mainChart.Legend.Title.Pen.Visible = false;
            mainChart.Location = new Point(0, 24);
            mainChart.Name = "mainChart";
            mainChart.Size = new Size(784, 538);
            mainChart.TabIndex = 1;
            mainChart.Walls.Back.AutoHide = false;
            mainChart.Walls.Bottom.AutoHide = false;
            mainChart.Walls.Left.AutoHide = false;
            mainChart.Walls.Right.AutoHide = false;
            mainChart.DoubleClick += new EventHandler(MainChartDoubleClick);
            //
            // mainChartEditor
            //
            mainChartEditor.Chart = mainChart;
            mainChartEditor.HighLightTabs = false;
            mainChartEditor.Location = new Point(0, 0);
            mainChartEditor.Name = "mainChartEditor";
            mainChartEditor.Options = null;
            mainChartEditor.TabIndex = 0;
            //
            // openFileDialog
            //
            openFileDialog.DefaultExt = "*.csv";
            openFileDialog.FileName = "Data File";
            openFileDialog.Filter = "CSV files|*.csv|All Files|*.*";
            openFileDialog.Title = "Select Data File";
            //
            // Form1
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(784, 562);
            Controls.Add(mainChart);
            Controls.Add(menuStrip1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MainMenuStrip = menuStrip1;
            MinimumSize = new Size(800, 600);
            Name = "Form1";
            Text = "DataPlotter";
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
