/*
 * Parses the command line into a chart title, four axis limits, a list of SeriesDetail values, an
 * optional JPEG file name and an auto-close flag, then runs Form1 with them. SeriesDetail carries
 * one series' file, column, format and style settings to Form1, which reads them when plotting.
 * Positional arguments come first, and the /T, /P, /J and /C options follow in any order. Any
 * parsing error prints the usage guide and ends the program without opening a window; with no
 * arguments at all, the form opens empty for interactive use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace DataPlotter
{
    /// <summary>
    /// Settings for one plotted series, filled either by Main from a /T or /P option or by the
    /// ConfigureTrace dialog, then read by Form1. Because it is a struct, new SeriesDetail() leaves
    /// strings null and numbers zero, so callers run InitToDefaults first.
    /// </summary>
    public struct SeriesDetail
    {
        public string Filename { get; set; }
        public string Name { get; set; }
        public SeriesType Type { get; set; }
        public VerticalAxis Axis { get; set; }

        /// <summary>
        /// Zero-based field indices into each split row.
        /// </summary>
        public int XColumn { get; set; }
        public int YColumn { get; set; }
        /// <summary>
        /// Number of leading lines Form1 skips before it starts plotting.
        /// </summary>
        public int StartingRow { get; set; }
        public XDataFormat XFormat { get; set; }
        public string Delimiter { get; set; }
        /// <summary>
        /// Read only for Points series; a row is plotted when this field is 1.
        /// </summary>
        public int GateColumn { get; set; }

        public System.Drawing.Color Colour { get; set; }
        public int Width { get; set; }
        public PointerStyles Marker { get; set; }

        /// <summary>
        /// The defaults give a blue, 1-pixel line on the left axis that reads comma-separated
        /// numeric X and Y from column 1 after two skipped rows. Main overrides only what its
        /// options supply, so StartingRow, XFormat and Delimiter always keep these values for
        /// command-line series.
        /// </summary>
        public void InitToDefaults()
        {
            Filename = string.Empty;
            Name = string.Empty;
            Type = SeriesType.Trace;
            Axis = VerticalAxis.Left;
            XColumn = 1;
            YColumn = 1;
            XFormat = XDataFormat.Numeric;
            StartingRow = 2;
            Delimiter = ",";
            GateColumn = 0;
            Colour = System.Drawing.Color.Blue;
            Width = 1;
            Marker = PointerStyles.DiagCross;
        }
    }


    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// 
        //usage: 
        //  dataplotter <title> <R Axis Max> <R axis min> <L axis max> <L axis min>
        //  [/T <filename> <x col> <y col> <name> <R or L for axis> <Colour ID Number> <weight>]
        //  [/P <filename> <x col> <y col> <gate col> <name> <R or L for axis> <Colour ID Number> <Mark ID number>]
        //  [/J <JPEG image save file name>]
        //  [/C]
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Zero limits leave both axes on automatic scaling unless the arguments set them, and
            // an empty image name disables export.
            string chartTitle = string.Empty;
            double ramax = 0.0;
            double ramin = 0.0;
            double lamax = 0.0;
            double lamin = 0.0;
            bool completeAndClose = false;
            string imageFileName = string.Empty;
            List<SeriesDetail> series = new List<SeriesDetail>();

            try
            {
                // The first five arguments are positional and required; a missing or non-numeric
                // one throws into the catch below. Double.Parse here uses the current culture, not
                // the fixed culture Form1 uses for data.
                if (args.Length > 0)
                {
                    chartTitle = args[0];
                    ramax = Double.Parse(args[1]);
                    ramin = Double.Parse(args[2]);
                    lamax = Double.Parse(args[3]);
                    lamin = Double.Parse(args[4]);

                    // Options are scanned from index 5. Each recognised option advances n past its
                    // operands, so the later if checks in the same pass test the last operand
                    // consumed before the loop's n++ moves on; unrecognised arguments are ignored.
                    for (int n = 5; n < args.Length; n++)
                    {
                        if (args[n].ToUpper() == "/C")
                        {
                            completeAndClose = true;
                            Console.WriteLine("Auto-Close after plotting enabled.");
                        }
                        if (args[n].ToUpper() == "/J")
                        {
                            // /J as the last argument makes args[n] throw, which shows the usage
                            // text.
                            n++;
                            imageFileName = args[n];
                            Console.WriteLine("Automatic image production enabled - image filename set to " + imageFileName);
                        }
                        if (args[n].ToUpper() == "/T")
                        {
                            var newSeries = new SeriesDetail();
                            newSeries.InitToDefaults();
                            newSeries.Type = SeriesType.Trace;
                            // The flag plus seven operands must fit: with n = 5, args needs at
                            // least 13 entries.
                            if (args.Length < (n + 8))
                            {
                                throw new ArgumentException();
                            }

                            n++;
                            // Filename is set only when the file exists; otherwise it keeps the
                            // InitToDefaults value.
                            if (System.IO.File.Exists(args[n]))
                            {
                                newSeries.Filename = args[n];
                            }
                            n++;
                            newSeries.XColumn = int.Parse(args[n]);
                            n++;
                            newSeries.YColumn = int.Parse(args[n]);
                            n++;
                            newSeries.Name = args[n];
                            n++;
                            // The axis letter is case-insensitive; anything other than R or L
                            // throws and shows the usage text.
                            if (args[n].ToUpper() == "R")
                            {
                                newSeries.Axis = VerticalAxis.Right;
                            }
                            else if (args[n].ToUpper() == "L")
                            {
                                newSeries.Axis = VerticalAxis.Left;
                            }
                            else
                            {
                                throw new ArgumentException();
                            }
                            n++;
                            // The colour ID is an index into ConfigureTrace.GetColourNames, the
                            // same list UsageGuide prints, and the name is converted to a Color;
                            // an out-of-range index throws into the catch.
                            int cIndex = int.Parse(args[n]);
                            newSeries.Colour = System.Drawing.Color.FromName(ConfigureTrace.GetColourNames()[cIndex]);
                            n++;
                            newSeries.Width = int.Parse(args[n]);
                            series.Add(newSeries);

                            Console.WriteLine("Trace Added - name: " + newSeries.Name);
                        }

                        if (args[n].ToUpper() == "/P")
                        {
                            var newSeries = new SeriesDetail();
                            newSeries.InitToDefaults();
                            newSeries.Type = SeriesType.Points;
                            // Flag plus eight operands, the extra one being the gate column: with
                            // n = 5, args needs at least 14 entries.
                            if (args.Length < (n + 9))
                            {
                                throw new ArgumentException();
                            }

                            n++;
                            if (System.IO.File.Exists(args[n]))
                            {
                                newSeries.Filename = args[n];
                            }
                            n++;
                            newSeries.XColumn = int.Parse(args[n]);
                            n++;
                            newSeries.YColumn = int.Parse(args[n]);
                            n++;
                            // Unlike /T, the gate column comes before the name.
                            newSeries.GateColumn = int.Parse(args[n]);
                            n++;
                            newSeries.Name = args[n];
                            n++;
                            if (args[n].ToUpper() == "R")
                            {
                                newSeries.Axis = VerticalAxis.Right;
                            }
                            else if (args[n].ToUpper() == "L")
                            {
                                newSeries.Axis = VerticalAxis.Left;
                            }
                            else
                            {
                                throw new ArgumentException();
                            }
                            n++;
                            int cIndex = int.Parse(args[n]);
                            newSeries.Colour = System.Drawing.Color.FromName(ConfigureTrace.GetColourNames()[cIndex]);
                            n++;
                            int mIndex = int.Parse(args[n]);
                            // The mark ID is a position in Enum.GetNames order, parsed back to the
                            // enum value; UsageGuide lists the names in the same order, so the
                            // printed IDs match.
                            newSeries.Marker = (PointerStyles)Enum.Parse(typeof(PointerStyles), Enum.GetNames(typeof(PointerStyles))[mIndex]);
                            series.Add(newSeries);

                            Console.WriteLine("Points Added - name: " + newSeries.Name);
                        }




                    }
                }
            }
            catch
            {
                // Any parse failure, including index errors, prints the usage text and returns
                // before a window is created, discarding any series collected so far.
                UsageGuide();
                return;
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Automated mode is chosen whenever any argument is present. The constructor takes the
            // left limits before the right ones, the reverse of the command-line order.
            Application.Run(new Form1(args.Length > 0, chartTitle, lamin, lamax, ramin, ramax, series.ToArray(), imageFileName, completeAndClose));

        }

        /// <summary>
        /// Prints the syntax, then numbered mark and colour lists whose numbers are the array
        /// indices Main uses for the Mark and Colour IDs.
        /// </summary>
        private static void UsageGuide()
        {
            Console.WriteLine("Data Plotter");
            Console.WriteLine("Usage:");
            Console.WriteLine("dataplotter <title> <R Axis Max> <R axis min> <L axis max> <L axis min>");
            Console.WriteLine("            [/T <filename> <x col> <y col> <name> <R or L for axis> <Colour ID Number> <weight>]");
            Console.WriteLine("            [/P <filename> <x col> <y col> <gate col> <name> <R or L for axis> <Colour ID Number> <Mark ID number>]");
            Console.WriteLine("            [/J <JPEG image save file name>]");
            Console.WriteLine("            [/C]");
            Console.WriteLine("");
            Console.WriteLine("Dateplotter is used to plot graphs of data sets in csv files.");
            Console.WriteLine("Arguments:");
            Console.WriteLine("");
            Console.WriteLine("<title> is the graph title.");
            Console.WriteLine("<R Axis Max> <R axis min> <L axis max> <L axis min> set the axis limits - set both max and min to 0 to autoscale axis.");
            Console.WriteLine("");
            Console.WriteLine(" /T <filename> <x col> <y col> <name> <R or L for axis> <Colour ID Number> <weight>");
            Console.WriteLine("");
            Console.WriteLine("Plots a trace (line) on the graph.");
            Console.WriteLine("<filename> specifies the source file.");
            Console.WriteLine("<x col> and <y col> specify the x and y data columns respectively.");
            Console.WriteLine("<name> specifies the trace name (these do not need to be unique).");
            Console.WriteLine("<R or L for axis> is either R for plotting on the right axis, or L for plotting on the left axis.");
            Console.WriteLine("<Colour ID Number> specifies the colour for the trace - the colour ID list is at the end of this guide.");
            Console.WriteLine("<weight> is the line wieght - normally 1, but may be thicker to add emphasis.");
            Console.WriteLine("");
            Console.WriteLine("Multiple /T lines may be specified for multiple traces.");
            Console.WriteLine("");
            Console.WriteLine(" /P <filename> <x col> <y col> <gate col> <name> <R or L for axis> <Colour ID Number> <Mark ID number>");
            Console.WriteLine("");
            Console.WriteLine("Plots a points on the graph.");
            Console.WriteLine("<filename> specifies the source file.");
            Console.WriteLine("<x col> and <y col> specify the x and y data columns respectively to set the location of the point.");
            Console.WriteLine("<gate col> is a column that should contain 0 or 1, gating placement of a point.");
            Console.WriteLine("<name> specifies the name for these points (these do not need to be unique).");
            Console.WriteLine("<R or L for axis> is either R for plotting on the right axis, or L for plotting on the left axis.");
            Console.WriteLine("<Colour ID Number> specifies the colour for the points - the colour ID list is at the end of this guide.");
            Console.WriteLine("<Mark ID number> different marks can be specified, these are listed at the end of the guide.");
            Console.WriteLine("");
            Console.WriteLine("Multiple /P lines may be specified for multiple traces.");
            Console.WriteLine("");
            Console.WriteLine("/J <JPEG image save file name>");
            Console.WriteLine("Indicates that an JPEG image should be automatically saved to the filename specified. (Optional)");
            Console.WriteLine("");
            Console.WriteLine("/C");
            Console.WriteLine("Indicates that the program should exit once the graph has been plotted. Normally used with /J.");
            Console.WriteLine("");
            Console.WriteLine("Mark ID Numbers");
            string[] pNames = Enum.GetNames(typeof(PointerStyles));
            for (int n = 0; n < pNames.Length; n++)
            {
                Console.WriteLine(n.ToString() + "\t" + pNames[n]);
            }
            Console.WriteLine("");
            Console.WriteLine("Colour ID Numbers");
            string[] colourNames = ConfigureTrace.GetColourNames();
            for (int n = 0; n < colourNames.Length; n++)
            {
                Console.WriteLine(n.ToString() + "\t" + colourNames[n]);
            }
        }
    }
}
