using System.Linq;
using System.Windows.Forms;

namespace G2Map
{
    /// <summary>
    /// Shows the event picked in the map view for editing; the main window docks it or lets it
    /// float.
    /// </summary>
    public partial class EventForm : Form
    {
        public EventForm()
        {
            InitializeComponent();
            // The Localizer records every tool strip item by its name, and the grid's own toolbar
            // items have none: named, they no longer clash with each other.
            int i = 0;
            foreach (ToolStrip strip in propertyGrid.Controls.OfType<ToolStrip>())
            {
                foreach (ToolStripItem item in strip.Items)
                    item.Name = propertyGrid.Name + "Item" + i++;
            }
        }
    }
}
