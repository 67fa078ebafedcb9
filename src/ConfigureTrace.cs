/*
 * A dialog that gathers one data file's plot settings. The constructor fills each drop-down list
 * with enum values or colour names and resets seriesDetails to its defaults. It then stores the
 * file name and loads every control from those values. The OK button's Click handler writes the
 * controls back into seriesDetails, and the SeriesDetails property returns the result. On Cancel,
 * the defaults and the file name are all it holds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace DataPlotter
{
    /// <summary>
    /// Asks how one file is to be plotted. The controls start from the SeriesDetail defaults, and
    /// OK copies what the user set back into SeriesDetails.
    /// </summary>
    public class ConfigureTrace : Form
    {
        /// <summary>
        /// Holds the settings the controls are loaded from and that OK writes back into.
        /// </summary>
        SeriesDetail seriesDetails;

        private Label nameLabel;
        private TextBox nameTextBox;
        private Label typeLabel;
        private ComboBox typeComboBox;
        private Label axisLabel;
        private ComboBox axisComboBox;
        private Label xColumnLabel;
        private NumericUpDown xColumnNumericUpDown;
        private Label yColumnLabel;
        private NumericUpDown yColumnNumericUpDown;
        private Label gateColumnLabel;
        private NumericUpDown gateColumnNumericUpDown;
        private Label startingRowLabel;
        private NumericUpDown startingRowNumericUpDown;
        private Label xFormatLabel;
        private ComboBox xFormatComboBox;
        private Label delimiterLabel;
        private TextBox delimiterTextBox;
        private Label colourLabel;
        private ComboBox colourComboBox;
        private Label widthLabel;
        private NumericUpDown widthNumericUpDown;
        private Label markerLabel;
        private ComboBox markerComboBox;
        private Button okButton;
        private Button cancelButton;

        public ConfigureTrace(string fileName)
        {
            InitializeComponent();
            // The list items are boxed enum values, so the enum casts in OkButtonClick unbox them
            // to the same type.
            typeComboBox.Items.AddRange(EnumValues(typeof(SeriesType)));
            axisComboBox.Items.AddRange(EnumValues(typeof(VerticalAxis)));
            xFormatComboBox.Items.AddRange(EnumValues(typeof(XDataFormat)));
            colourComboBox.Items.AddRange(GetColourNames());
            markerComboBox.Items.AddRange(EnumValues(typeof(PointerStyles)));

            seriesDetails.InitToDefaults();
            seriesDetails.Filename = fileName;
            // For example, a file at data\run1.csv gives the title "Configure Trace - run1.csv".
            Text += " - " + Path.GetFileName(fileName);
            nameTextBox.Text = seriesDetails.Name;
            typeComboBox.SelectedItem = seriesDetails.Type;
            axisComboBox.SelectedItem = seriesDetails.Axis;
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // each default must fit: columns 0–1000, starting row 0–1000000, width 1–20.
            xColumnNumericUpDown.Value = seriesDetails.XColumn;
            yColumnNumericUpDown.Value = seriesDetails.YColumn;
            gateColumnNumericUpDown.Value = seriesDetails.GateColumn;
            startingRowNumericUpDown.Value = seriesDetails.StartingRow;
            xFormatComboBox.SelectedItem = seriesDetails.XFormat;
            delimiterTextBox.Text = seriesDetails.Delimiter;
            colourComboBox.SelectedItem = seriesDetails.Colour.Name;
            widthNumericUpDown.Value = seriesDetails.Width;
            markerComboBox.SelectedItem = seriesDetails.Marker;
        }

        public SeriesDetail SeriesDetails
        {
            get { return seriesDetails; }
        }

        /// <summary>
        /// The named colours that are not system colours, in KnownColor order. The command line's
        /// colour IDs and the usage guide index this same array.
        /// </summary>
        public static string[] GetColourNames()
        {
            // Any change to this filter or its order shifts the index that each colour ID maps to.
            return Enum.GetValues(typeof(KnownColor)).Cast<KnownColor>()
                .Where(c => !Color.FromKnownColor(c).IsSystemColor)
                .Select(c => c.ToString()).ToArray();
        }

        /// <summary>
        /// Returns object[] because Items.AddRange takes one.
        /// </summary>
        static object[] EnumValues(Type enumType)
        {
            return Enum.GetValues(enumType).Cast<object>().ToArray();
        }

        /// <summary>
        /// Every combo box must have a selection here, or the unboxing casts fail.
        /// </summary>
        void OkButtonClick(object sender, EventArgs e)
        {
            seriesDetails.Name = nameTextBox.Text;
            seriesDetails.Type = (SeriesType)typeComboBox.SelectedItem;
            seriesDetails.Axis = (VerticalAxis)axisComboBox.SelectedItem;
            // The decimal-to-int casts drop nothing, since these controls keep the default of zero
            // decimal places.
            seriesDetails.XColumn = (int)xColumnNumericUpDown.Value;
            seriesDetails.YColumn = (int)yColumnNumericUpDown.Value;
            seriesDetails.GateColumn = (int)gateColumnNumericUpDown.Value;
            seriesDetails.StartingRow = (int)startingRowNumericUpDown.Value;
            seriesDetails.XFormat = (XDataFormat)xFormatComboBox.SelectedItem;
            seriesDetails.Delimiter = delimiterTextBox.Text;
            seriesDetails.Colour = Color.FromName((string)colourComboBox.SelectedItem);
            seriesDetails.Width = (int)widthNumericUpDown.Value;
            seriesDetails.Marker = (PointerStyles)markerComboBox.SelectedItem;
        }

        /// <summary>
        /// Labels sit at x 12 and their controls at x 110, with rows 27 pixels apart.
        /// BeginInit/EndInit let each NumericUpDown take its Minimum and Maximum before its value
        /// is checked.
        /// </summary>
        private void InitializeComponent()
        {
            nameLabel = new Label();
            nameTextBox = new TextBox();
            typeLabel = new Label();
            typeComboBox = new ComboBox();
            axisLabel = new Label();
            axisComboBox = new ComboBox();
            xColumnLabel = new Label();
            xColumnNumericUpDown = new NumericUpDown();
            yColumnLabel = new Label();
            yColumnNumericUpDown = new NumericUpDown();
            gateColumnLabel = new Label();
            gateColumnNumericUpDown = new NumericUpDown();
            startingRowLabel = new Label();
            startingRowNumericUpDown = new NumericUpDown();
            xFormatLabel = new Label();
            xFormatComboBox = new ComboBox();
            delimiterLabel = new Label();
            delimiterTextBox = new TextBox();
            colourLabel = new Label();
            colourComboBox = new ComboBox();
            widthLabel = new Label();
            widthNumericUpDown = new NumericUpDown();
            markerLabel = new Label();
            markerComboBox = new ComboBox();
            okButton = new Button();
            cancelButton = new Button();
            ((ISupportInitialize)(xColumnNumericUpDown)).BeginInit();
            ((ISupportInitialize)(yColumnNumericUpDown)).BeginInit();
            ((ISupportInitialize)(gateColumnNumericUpDown)).BeginInit();
            ((ISupportInitialize)(startingRowNumericUpDown)).BeginInit();
            ((ISupportInitialize)(widthNumericUpDown)).BeginInit();
            SuspendLayout();
            //
            // nameLabel
            //
            nameLabel.AutoSize = true;
            nameLabel.Location = new Point(12, 15);
            nameLabel.Name = "nameLabel";
            nameLabel.Size = new Size(34, 13);
            nameLabel.TabIndex = 0;
            nameLabel.Text = "Name:";
            //
            // nameTextBox
            //
            nameTextBox.Location = new Point(110, 12);
            nameTextBox.Name = "nameTextBox";
            nameTextBox.Size = new Size(160, 20);
            nameTextBox.TabIndex = 1;
            //
            // typeLabel
            //
            typeLabel.AutoSize = true;
            typeLabel.Location = new Point(12, 42);
            typeLabel.Name = "typeLabel";
            typeLabel.Size = new Size(34, 13);
            typeLabel.TabIndex = 2;
            typeLabel.Text = "Type:";
            //
            // typeComboBox
            //
            typeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            typeComboBox.Location = new Point(110, 39);
            typeComboBox.Name = "typeComboBox";
            typeComboBox.Size = new Size(160, 21);
            typeComboBox.TabIndex = 3;
            //
            // axisLabel
            //
            axisLabel.AutoSize = true;
            axisLabel.Location = new Point(12, 69);
            axisLabel.Name = "axisLabel";
            axisLabel.Size = new Size(34, 13);
            axisLabel.TabIndex = 4;
            axisLabel.Text = "Axis:";
            //
            // axisComboBox
            //
            axisComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            axisComboBox.Location = new Point(110, 66);
            axisComboBox.Name = "axisComboBox";
            axisComboBox.Size = new Size(160, 21);
            axisComboBox.TabIndex = 5;
            //
            // xColumnLabel
            //
            xColumnLabel.AutoSize = true;
            xColumnLabel.Location = new Point(12, 96);
            xColumnLabel.Name = "xColumnLabel";
            xColumnLabel.Size = new Size(58, 13);
            xColumnLabel.TabIndex = 6;
            xColumnLabel.Text = "X Column:";
            //
            // xColumnNumericUpDown
            //
            xColumnNumericUpDown.Location = new Point(110, 93);
            xColumnNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            xColumnNumericUpDown.Name = "xColumnNumericUpDown";
            xColumnNumericUpDown.Size = new Size(160, 20);
            xColumnNumericUpDown.TabIndex = 7;
            //
            // yColumnLabel
            //
            yColumnLabel.AutoSize = true;
            yColumnLabel.Location = new Point(12, 123);
            yColumnLabel.Name = "yColumnLabel";
            yColumnLabel.Size = new Size(58, 13);
            yColumnLabel.TabIndex = 8;
            yColumnLabel.Text = "Y Column:";
            //
            // yColumnNumericUpDown
            //
            yColumnNumericUpDown.Location = new Point(110, 120);
            yColumnNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            yColumnNumericUpDown.Name = "yColumnNumericUpDown";
            yColumnNumericUpDown.Size = new Size(160, 20);
            yColumnNumericUpDown.TabIndex = 9;
            //
            // gateColumnLabel
            //
            gateColumnLabel.AutoSize = true;
            gateColumnLabel.Location = new Point(12, 150);
            gateColumnLabel.Name = "gateColumnLabel";
            gateColumnLabel.Size = new Size(76, 13);
            gateColumnLabel.TabIndex = 10;
            gateColumnLabel.Text = "Gate Column:";
            //
            // gateColumnNumericUpDown
            //
            gateColumnNumericUpDown.Location = new Point(110, 147);
            gateColumnNumericUpDown.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            gateColumnNumericUpDown.Name = "gateColumnNumericUpDown";
            gateColumnNumericUpDown.Size = new Size(160, 20);
            gateColumnNumericUpDown.TabIndex = 11;
            //
            // startingRowLabel
            //
            startingRowLabel.AutoSize = true;
            startingRowLabel.Location = new Point(12, 177);
            startingRowLabel.Name = "startingRowLabel";
            startingRowLabel.Size = new Size(82, 13);
            startingRowLabel.TabIndex = 12;
            startingRowLabel.Text = "Starting Row:";
            //
            // startingRowNumericUpDown
            //
            startingRowNumericUpDown.Location = new Point(110, 174);
            startingRowNumericUpDown.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            startingRowNumericUpDown.Name = "startingRowNumericUpDown";
            startingRowNumericUpDown.Size = new Size(160, 20);
            startingRowNumericUpDown.TabIndex = 13;
            //
            // xFormatLabel
            //
            xFormatLabel.AutoSize = true;
            xFormatLabel.Location = new Point(12, 204);
            xFormatLabel.Name = "xFormatLabel";
            xFormatLabel.Size = new Size(58, 13);
            xFormatLabel.TabIndex = 14;
            xFormatLabel.Text = "X Format:";
            //
            // xFormatComboBox
            //
            xFormatComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            xFormatComboBox.Location = new Point(110, 201);
            xFormatComboBox.Name = "xFormatComboBox";
            xFormatComboBox.Size = new Size(160, 21);
            xFormatComboBox.TabIndex = 15;
            //
            // delimiterLabel
            //
            delimiterLabel.AutoSize = true;
            delimiterLabel.Location = new Point(12, 231);
            delimiterLabel.Name = "delimiterLabel";
            delimiterLabel.Size = new Size(64, 13);
            delimiterLabel.TabIndex = 16;
            delimiterLabel.Text = "Delimiter:";
            //
            // delimiterTextBox
            //
            delimiterTextBox.Location = new Point(110, 228);
            delimiterTextBox.Name = "delimiterTextBox";
            delimiterTextBox.Size = new Size(160, 20);
            delimiterTextBox.TabIndex = 17;
            //
            // colourLabel
            //
            colourLabel.AutoSize = true;
            colourLabel.Location = new Point(12, 258);
            colourLabel.Name = "colourLabel";
            colourLabel.Size = new Size(46, 13);
            colourLabel.TabIndex = 18;
            colourLabel.Text = "Colour:";
            //
            // colourComboBox
            //
            colourComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            colourComboBox.Location = new Point(110, 255);
            colourComboBox.Name = "colourComboBox";
            colourComboBox.Size = new Size(160, 21);
            colourComboBox.TabIndex = 19;
            //
            // widthLabel
            //
            widthLabel.AutoSize = true;
            widthLabel.Location = new Point(12, 285);
            widthLabel.Name = "widthLabel";
            widthLabel.Size = new Size(40, 13);
            widthLabel.TabIndex = 20;
            widthLabel.Text = "Width:";
            //
            // widthNumericUpDown
            //
            widthNumericUpDown.Location = new Point(110, 282);
            widthNumericUpDown.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            widthNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            widthNumericUpDown.Name = "widthNumericUpDown";
            widthNumericUpDown.Size = new Size(160, 20);
            widthNumericUpDown.TabIndex = 21;
            //
            // markerLabel
            //
            markerLabel.AutoSize = true;
            markerLabel.Location = new Point(12, 312);
            markerLabel.Name = "markerLabel";
            markerLabel.Size = new Size(46, 13);
            markerLabel.TabIndex = 22;
            markerLabel.Text = "Marker:";
            //
            // markerComboBox
            //
            markerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            markerComboBox.Location = new Point(110, 309);
            markerComboBox.Name = "markerComboBox";
            markerComboBox.Size = new Size(160, 21);
            markerComboBox.TabIndex = 23;
            //
            // okButton
            //
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(114, 342);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 24;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OkButtonClick);
            //
            // cancelButton
            //
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(195, 342);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 25;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            //
            // ConfigureTrace
            //
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(284, 377);
            Controls.Add(cancelButton);
            Controls.Add(okButton);
            Controls.Add(nameTextBox);
            Controls.Add(nameLabel);
            Controls.Add(typeComboBox);
            Controls.Add(typeLabel);
            Controls.Add(axisComboBox);
            Controls.Add(axisLabel);
            Controls.Add(xColumnNumericUpDown);
            Controls.Add(xColumnLabel);
            Controls.Add(yColumnNumericUpDown);
            Controls.Add(yColumnLabel);
            Controls.Add(gateColumnNumericUpDown);
            Controls.Add(gateColumnLabel);
            Controls.Add(startingRowNumericUpDown);
            Controls.Add(startingRowLabel);
            Controls.Add(xFormatComboBox);
            Controls.Add(xFormatLabel);
            Controls.Add(delimiterTextBox);
            Controls.Add(delimiterLabel);
            Controls.Add(colourComboBox);
            Controls.Add(colourLabel);
            Controls.Add(widthNumericUpDown);
            Controls.Add(widthLabel);
            Controls.Add(markerComboBox);
            Controls.Add(markerLabel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ConfigureTrace";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Configure Trace";
            ((ISupportInitialize)(xColumnNumericUpDown)).EndInit();
            ((ISupportInitialize)(yColumnNumericUpDown)).EndInit();
            ((ISupportInitialize)(gateColumnNumericUpDown)).EndInit();
            ((ISupportInitialize)(startingRowNumericUpDown)).EndInit();
            ((ISupportInitialize)(widthNumericUpDown)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
