/*
 * Runs the editor's main window. It loads an image into a Game, lists its maps in a tree, draws
 * the selected map with its events, and hands a clicked event to the event window's property grid.
 * Settings live in Configuration: the load and close handlers restore and store them, and the View
 * menu toggles them. Choosing a tree node calls SelectMap, which refills the palette box, and the
 * box's index change redraws the map. A click on the map picks an event, and an edit in the grid
 * redraws the map again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using G2Map.Controls;
using G2Map.GameHandler;
using G2Map.GameHandler.Events;
using RHHelpers;
using RHHelpers.Machine;

namespace G2Map
{
    /// <summary>
    /// The editor's window: the maps of the open image in a tree on the left, the selected map
    /// drawn on the right, and the event window beside it.
    /// </summary>
    public partial class MainForm : Form
    {
        // String names of the five palette sets of a tileset, in Tileset's order.
        static readonly string[] PaletteNames = { "PaletteMorning", "PaletteDay", "PaletteNight", "PaletteDark", "PaletteIndoor" };

        /// <summary>
        /// Null until the first successful OpenROM. Handlers test it, or a selected map, before
        /// they use it.
        /// </summary>
        Game game;
        /// <summary>
        /// Null shows nothing: DrawMap clears the picture and returns.
        /// </summary>
        Map selectedMap;
        /// <summary>
        /// The last clicked event. SelectMap resets it, so the script command never acts on an
        /// event from another map.
        /// </summary>
        Event selectedEvent;
        /// <summary>
        /// Created in MainForm_Load before the last image is reopened, because OpenROM calls
        /// SelectMap, which clears this window's grid.
        /// </summary>
        internal EventForm eventForm;

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up a UI string by name for Configuration.Culture. Used for messages and palette
        /// names that are built at run time.
        /// </summary>
        static string Localized(string name)
        {
            return Program.Localize.GetString(Configuration.Culture, name);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            Program.Localize.LocalizeForm(Configuration.Culture, this);
            // Must come after LocalizeForm, for the reason given at FillPaletteBox. With no map
            // yet, the items get image index -1.
            FillPaletteBox();
            // Adds one menu item per culture the localizer knows, with the CultureInfo kept in Tag
            // for languageItem_Click.
            foreach (CultureInfo culture in Program.Localize.GetKnownCultures())
            {
                var item = new ToolStripMenuItem(culture.NativeName) { Tag = culture };
                item.Click += languageItem_Click;
                languageToolStripMenuItem.DropDownItems.Add(item);
            }

            // -1: nothing stored yet.
            if (Configuration.WindowWidth != -1 && Configuration.WindowHeight != -1)
                Size = new Size(Configuration.WindowWidth, Configuration.WindowHeight);
            // A stored -1 here too leaves the designer's splitter distance of 220.
            if (Configuration.SplitContainerSplitterX != -1)
                splitContainer.SplitterDistance = Configuration.SplitContainerSplitterX;
            // Sets the menu check marks from the stored settings. Each toggle handler calls this
            // again after it changes one setting.
            UpdateViewChecks();

            eventForm = new EventForm();
            // Any property edit in the grid redraws the map, so changed events show at once.
            eventForm.propertyGrid.PropertyValueChanged += (s, args) => DrawMap();
            PlaceEventWindow();

            // Reopens the last image only if the file still exists. A failed load here shows the
            // same error box as a manual open.
            if (File.Exists(Configuration.LastROM))
                OpenROM(Configuration.LastROM);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Size is stored only in the normal state, so closing while maximized or minimized
            // keeps the last normal size for the next start.
            if (WindowState == FormWindowState.Normal)
            {
                Configuration.WindowWidth = Width;
                Configuration.WindowHeight = Height;
            }
            Configuration.SplitContainerSplitterX = splitContainer.SplitterDistance;
        }

        void UpdateViewChecks()
        {
            // Tag holds the zoom factor as a string, such as "3" on the zoom 3 item. Only the item
            // whose factor equals Configuration.ZoomFactor gets a check; none does if the stored
            // factor is outside 1 to 4.
            foreach (var item in new[] { zoom1ToolStripMenuItem, zoom2ToolStripMenuItem, zoom3ToolStripMenuItem, zoom4ToolStripMenuItem })
                item.Checked = int.Parse((string)item.Tag) == Configuration.ZoomFactor;
            showGridToolStripMenuItem.Checked = Configuration.ShowGrids;
            dockEventWindowToolStripMenuItem.Checked = Configuration.DockEventWnd;
            showMapsByAreaToolStripMenuItem.Checked = Configuration.ShowMapsByArea;
            sortMapsAlphabeticallyToolStripMenuItem.Checked = Configuration.SortMapsAlpha;
            verboseLoadingToolStripMenuItem.Checked = Configuration.Verbose;
        }

        /// <summary>
        /// Loads the image into a new Game; on a ROMLoaderException the user is told why and the
        /// window keeps what it showed.
        /// </summary>
        internal void OpenROM(string filename)
        {
            // Loading into a fresh Game leaves the current game and view untouched until the load
            // succeeds.
            var loaded = new Game();
            // Each loader step's message shows in the status bar. Load runs synchronously here, so
            // Refresh is needed to repaint the strip during the load.
            loaded.PerformLoaderStep += (s, e) =>
            {
                statusLabel.Text = e.Message;
                statusStrip.Refresh();
            };
            // Only ROMLoaderException is caught; any other exception from Load leaves this method.
            try
            {
                loaded.Load(filename);
            }
            catch (ROMLoaderException ex)
            {
                statusLabel.Text = string.Empty;
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only past this point is the new game adopted and its path remembered for the next
            // start.
            game = loaded;
            Configuration.LastROM = filename;
            Text = game.Title;
            // MapsLoaded is a format string whose {0} takes the total map count.
            statusLabel.Text = string.Format(Localized("MapsLoaded"), game.TotalMapCount);
            // Clearing the selection drops the old game's map and event and redraws an empty view
            // before the tree is rebuilt.
            SelectMap(null);
            FillTree();
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                OpenROM(openFileDialog.FileName);
        }

        /// <summary>
        /// A file time other than the one at load means another program wrote the file: the user
        /// is asked before it is overwritten.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (game == null)
                return;
            // The question is asked only when the file times differ, and any answer other than Yes
            // cancels the save.
            if (File.GetLastWriteTime(game.Filename) != game.LastWriteTime &&
                MessageBox.Show(this, Localized("FileChanged"), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;
            game.Save();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        string AreaName(Map map)
        {
            // Returns "?" when the location byte is past the names table or its entry is null. For
            // example, location 200 with 100 names gives "?".
            return map.Location < game.AreaNames.Length && game.AreaNames[map.Location] != null ? game.AreaNames[map.Location] : "?";
        }

        /// <summary>
        /// The banks holding their maps, or the area names holding theirs; sorted, the maps go by
        /// area name.
        /// </summary>
        void FillTree()
        {
            // BeginUpdate and EndUpdate stop the tree from repainting for each node while it is
            // rebuilt.
            mapTreeView.BeginUpdate();
            mapTreeView.Nodes.Clear();
            // Sorts by area name under the current culture; unsorted, the maps keep their bank
            // order. OrderBy is stable, so maps of the same area keep their bank order.
            Func<IEnumerable<Map>, IEnumerable<Map>> order = (maps) => Configuration.SortMapsAlpha ? maps.OrderBy(AreaName, StringComparer.CurrentCulture) : maps;
            if (game != null && Configuration.ShowMapsByArea)
            {
                // Takes all maps of non-null banks, orders them if sorting is on, and groups them
                // by area name. GroupBy keeps first-appearance order, so sorted groups come out
                // alphabetical. Area nodes get no tooltip.
                foreach (var area in order(game.MapBanks.Where((x) => x != null).SelectMany((x) => x.Maps)).GroupBy(AreaName))
                    AddTreeNode(area.Key, null, area);
            }
            else if (game != null)
            {
                // Skips null bank slots. Each bank node shows the bank's description as its
                // tooltip.
                foreach (var bank in game.MapBanks.Where((x) => x != null))
                    AddTreeNode(bank.Name, bank.Description, order(bank.Maps));
            }
            mapTreeView.EndUpdate();
        }

        void AddTreeNode(string text, string toolTip, IEnumerable<Map> maps)
        {
            TreeNode node = mapTreeView.Nodes.Add(text);
            node.ToolTipText = toolTip;
            foreach (var map in maps)
                node.Nodes.Add(new TreeNode(string.Format("{0}.{1}: {2}", map.BankIdentifier, map.Identifier, AreaName(map))) { Tag = map });
        }

        private void mapTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only map nodes carry a Map in Tag, so choosing a bank or area node changes nothing.
            if (e.Node.Tag is Map)
                SelectMap((Map)e.Node.Tag);
        }

        void SelectMap(Map map)
        {
            selectedMap = map;
            // The event and the grid are cleared together with the map, so neither refers to a map
            // that is no longer shown.
            selectedEvent = null;
            eventForm.propertyGrid.SelectedObject = null;
            // Choosing the palette again draws the map.
            FillPaletteBox();
        }

        /// <summary>
        /// Added after LocalizeForm, which fills an empty combo box with plain items; the images
        /// are the shown map's tileset in each palette set. The emptied box chooses the stored
        /// palette again, and that redraws the map.
        /// </summary>
        void FillPaletteBox()
        {
            paletteComboBox.Items.Clear();
            // Items and images are cleared together, so image i stays the picture for item i.
            paletteComboBox.ImageList.Images.Clear();
            for (int i = 0; i < PaletteNames.Length; i++)
            {
                if (selectedMap != null)
                    paletteComboBox.ImageList.Images.Add(selectedMap.Tileset.GetTilesetImage(i));
                paletteComboBox.Items.Add(new ImageComboBox.ImageComboItem(Localized(PaletteNames[i]), selectedMap != null ? i : -1));
            }
            // PaletteIndex must be 0 to 4, since a stored value past the five items would make
            // this setter throw.
            paletteComboBox.SelectedIndex = Configuration.PaletteIndex;
        }

        private void paletteComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A -1 index (nothing chosen, as in an emptied box) is ignored, so the stored
            // PaletteIndex is kept.
            if (paletteComboBox.SelectedIndex < 0)
                return;
            Configuration.PaletteIndex = paletteComboBox.SelectedIndex;
            DrawMap();
        }

        /// <summary>
        /// Composes the map's blocks into one bitmap, zooms it and draws the grid and the events
        /// over it. A block number past the tileset's blocks stays blank.
        /// </summary>
        void DrawMap()
        {
            // The old image is detached before it is disposed, so the picture box never paints a
            // disposed bitmap.
            Image old = mapPictureBox.Image;
            mapPictureBox.Image = null;
            if (old != null)
                old.Dispose();
            if (selectedMap == null)
                return;

            int size = Tileset.BlockSizePixels, zoom = Configuration.ZoomFactor;
            int width = selectedMap.Width * size, height = selectedMap.Height * size;
            // Holds every block of the tileset stacked vertically, size pixels wide, in the chosen
            // palette set. Row r of block b starts at (b*size + r)*size.
            uint[] blockPixels = selectedMap.Tileset.GetBlockImageData(Configuration.PaletteIndex);
            uint[] pixels = new uint[width * height];
            for (int i = 0; i < selectedMap.Blocks.Length; i++)
            {
                int block = selectedMap.Blocks[i];
                // The block number is compared against BlockImageHeight, so that value counts
                // blocks. A larger number leaves that block's pixels at zero.
                if (block >= selectedMap.Tileset.BlockImageHeight)
                    continue;
                // For example, with a map 20 blocks wide, i = 45 is column 5, row 2, so left =
                // 5*size and top = 2*size.
                int left = i % selectedMap.Width * size, top = i / selectedMap.Width * size;
                for (int row = 0; row < size; row++)
                    Array.Copy(blockPixels, (block * size + row) * size, pixels, (top + row) * width + left, size);
            }

            Bitmap composed = null;
            // composed goes in as null and is used as the finished bitmap afterwards. It is
            // disposed once it has been drawn.
            Drawing.GetBitmap(ref composed, pixels, width, height);
            var view = new Bitmap(width * zoom, height * zoom);
            using (Graphics g = Graphics.FromImage(view))
            {
                g.InterpolationMode = InterpolationMode.NearestNeighbor;
                // NearestNeighbor with a Half offset scales each pixel into a sharp zoom-by-zoom
                // square without edge blur. The offset mode is reset afterwards so grid lines land
                // on whole pixels.
                g.PixelOffsetMode = PixelOffsetMode.Half;
                g.DrawImage(composed, 0, 0, view.Width, view.Height);
                g.PixelOffsetMode = PixelOffsetMode.Default;
                if (Configuration.ShowGrids)
                {
                    // Starting at 1 leaves the outer edges without lines. For example, a width of
                    // 20 gives 19 vertical lines.
                    for (int x = 1; x < selectedMap.Width; x++)
                        g.DrawLine(Pens.Black, x * size * zoom, 0, x * size * zoom, view.Height);
                    for (int y = 1; y < selectedMap.Height; y++)
                        g.DrawLine(Pens.Black, 0, y * size * zoom, view.Width, y * size * zoom);
                }
                // This drawing order puts people over triggers, and triggers over warps, where
                // they overlap.
                DrawEvents(g, selectedMap.Warps, Color.Blue);
                DrawEvents(g, selectedMap.Triggers, Color.Red);
                DrawEvents(g, selectedMap.People, Color.Lime);
            }
            composed.Dispose();
            mapPictureBox.Image = view;
            mapPictureBox.Size = view.Size;
        }

        static void DrawEvents(Graphics g, IEnumerable<Event> events, Color colour)
        {
            int step = Event.SizePixels * Configuration.ZoomFactor;
            // Alpha 128 makes the fill half transparent, so the map shows through.
            using (var brush = new SolidBrush(Color.FromArgb(128, colour)))
            {
                foreach (Event ev in events)
                {
                    g.FillRectangle(brush, ev.X * step, ev.Y * step, step, step);
                    // The outline is one pixel smaller than the cell because DrawRectangle covers
                    // width + 1 pixels, and this keeps it inside the filled square.
                    g.DrawRectangle(Pens.Black, ev.X * step, ev.Y * step, step - 1, step - 1);
                }
            }
        }

        /// <summary>
        /// Event coordinates count 16-pixel steps; the event under the click goes into the event
        /// window.
        /// </summary>
        private void mapPictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            if (selectedMap == null)
                return;
            int step = Event.SizePixels * Configuration.ZoomFactor;
            // Integer division turns the click into a cell. For example, at zoom 2 each step is 32
            // pixels, so a click at x 70 is column 2. The first match in warp, trigger, person
            // order wins; no match gives null and empties the grid.
            selectedEvent = selectedMap.Warps.Cast<Event>().Concat(selectedMap.Triggers).Concat(selectedMap.People)
                .FirstOrDefault((x) => x.X == e.X / step && x.Y == e.Y / step);
            eventForm.propertyGrid.SelectedObject = selectedEvent;
        }

        /// <summary>
        /// Docked, the event window is a child at the right; else a tool window owned by this one.
        /// </summary>
        void PlaceEventWindow()
        {
            // The window is hidden while its parent and style change, then shown again in the new
            // place.
            eventForm.Hide();
            if (Configuration.DockEventWnd)
            {
                eventForm.Owner = null;
                eventForm.TopLevel = false;
                eventForm.FormBorderStyle = FormBorderStyle.None;
                eventForm.Dock = DockStyle.Right;
                Controls.Add(eventForm);
                // Index 0 plus splitContainer.BringToFront settle the docking order. The split
                // container, docked Fill, ends up in front, so it takes only the space left beside
                // the right-docked window.
                Controls.SetChildIndex(eventForm, 0);
                splitContainer.BringToFront();
            }
            else
            {
                // Removed from the controls, and so from the docking layout, before it becomes a
                // free tool window again.
                Controls.Remove(eventForm);
                eventForm.Dock = DockStyle.None;
                eventForm.TopLevel = true;
                eventForm.FormBorderStyle = FormBorderStyle.SizableToolWindow;
                eventForm.Owner = this;
            }
            eventForm.Show();
        }

        private void zoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // All four zoom items share this handler, and the clicked item's Tag gives the factor.
            Configuration.ZoomFactor = int.Parse((string)((ToolStripItem)sender).Tag);
            UpdateViewChecks();
            DrawMap();
        }

        private void showGridToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each toggle flips its setting, refreshes the check marks, then rebuilds only what
            // that setting affects: the map here, the tree for the two tree settings, and nothing
            // for verbose loading.
            Configuration.ShowGrids = !Configuration.ShowGrids;
            UpdateViewChecks();
            DrawMap();
        }

        private void dockEventWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration.DockEventWnd = !Configuration.DockEventWnd;
            UpdateViewChecks();
            PlaceEventWindow();
        }

        private void showMapsByAreaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration.ShowMapsByArea = !Configuration.ShowMapsByArea;
            UpdateViewChecks();
            FillTree();
        }

        private void sortMapsAlphabeticallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration.SortMapsAlpha = !Configuration.SortMapsAlpha;
            UpdateViewChecks();
            FillTree();
        }

        private void verboseLoadingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Configuration.Verbose = !Configuration.Verbose;
            UpdateViewChecks();
        }

        private void wildEncountersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (selectedMap == null)
                return;
            // The bank and map numbers are narrowed to bytes for the lookup. A null result means
            // the map has no wild data.
            var data = WildPokemon.GetWildPokemon(game, (byte)selectedMap.BankIdentifier, (byte)selectedMap.Identifier);
            if (data == null)
            {
                MessageBox.Show(this, Localized("NoWildPokemon"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The dialog is localized here because a new one is made each time. The data is
            // written back to the game only when the dialog closes with OK.
            using (var dialog = new WildPokemonForm())
            {
                Program.Localize.LocalizeForm(Configuration.Culture, dialog);
                dialog.Data = data;
                dialog.Names = game.PokemonNames;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    WildPokemon.StoreWildPokemon(game, data);
            }
        }

        private void scriptEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only remembers the chosen program path; nothing is started here.
            if (scriptEditorDialog.ShowDialog(this) == DialogResult.OK)
                Configuration.ScriptEditorPath = scriptEditorDialog.FileName;
        }

        /// <summary>
        /// Starts the script editor with the image's file name and the script's file offset in hex,
        /// the pointer taken in the map's scripts bank.
        /// </summary>
        private void editScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only triggers and people carry a script pointer. For any other selection, or none,
            // nothing is started.
            ushort pointer;
            if (selectedEvent is Trigger)
                pointer = ((Trigger)selectedEvent).ScriptPointer;
            else if (selectedEvent is Person)
                pointer = ((Person)selectedEvent).ScriptPointer;
            else
                return;
            // An empty path means no editor has been chosen yet.
            if (Configuration.ScriptEditorPath == string.Empty)
                return;
            // The 16-bit pointer is joined with ScriptsBank as bank << 16 | pointer, the same form
            // Map uses, and Pointer2Offset turns it into a file offset.
            uint offset = GameBoy.Pointer2Offset((uint)selectedMap.ScriptsBank << 16 | pointer);
            // The arguments are the quoted file name, then the offset in uppercase hex without a
            // prefix; for example, 0x1A2B3 gives "1A2B3".
            Process.Start(new ProcessStartInfo(Configuration.ScriptEditorPath, string.Format("\"{0}\" {1:X}", game.Filename, offset)) { UseShellExecute = false });
        }

        private void languageItem_Click(object sender, EventArgs e)
        {
            Configuration.Culture = ((CultureInfo)((ToolStripItem)sender).Tag).Name;
            Program.Localize.LocalizeForm(Configuration.Culture, this);
            // The event window is a separate form, so it has to be localized on its own.
            Program.Localize.LocalizeForm(Configuration.Culture, eventForm);
            if (game != null)
            {
                // Bank descriptions are reset before FillTree reads them again for the tooltips.
                foreach (var bank in game.MapBanks.Where((x) => x != null))
                    bank.ResetDescription();
            }
            FillTree();
            // Refilling the box gives its items names in the new language and, through the index
            // change, redraws the map.
            FillPaletteBox();
        }
    }
}
