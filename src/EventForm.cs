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
        }
    }
}
