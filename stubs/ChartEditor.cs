// Replaces the Steema TeeChart charting library's chart editor with a plain stand-in: a modal
// dialog that shows the chart's settings in a PropertyGrid.
using System.Drawing;
using System.Windows.Forms;

namespace Steema.TeeChart.Editors
{
    public class ChartEditor : Form
    {
        public ChartEditor(TChart chart)
        {
            var grid = new PropertyGrid();
            grid.Dock = DockStyle.Fill;
            grid.SelectedObject = chart;
            var closeButton = new Button();
            closeButton.DialogResult = DialogResult.Cancel;
            closeButton.Dock = DockStyle.Bottom;
            closeButton.Text = "Close";
            CancelButton = closeButton;
            ClientSize = new Size(400, 500);
            Controls.Add(grid);
            Controls.Add(closeButton);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Chart Editor";
        }
    }
}
