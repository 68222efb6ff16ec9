/*
 * Drives the main window through its menus, handlers and dialogs against an image file written by
 * TestImage. It checks window text, tree nodes, rendered pixels and the bytes saved to disk. xUnit
 * builds a new instance per test, so the constructor resets the static Configuration before each
 * test and Dispose closes the form that test made. Open, SelectMap and ClickMap are the shared
 * steps: open the file, pick a map node, then click a point on the map view.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using G2Map.GameHandler;
using G2Map.GameHandler.Events;
using Xunit;

namespace G2Map.Tests
{
    /// <summary>
    /// The jobs of the main window, run through its menus and controls on the synthetic image.
    /// </summary>
    public class FormTests : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the image is written before
        /// TestImage.Setup is called.
        /// </summary>
        readonly string path = TestImage.Write();
        MainForm form;

        public FormTests()
        {
            // Configuration is static and outlives a test, so every setting the tests depend on is
            // reset to a known value here.
            TestImage.Setup();
            Configuration.ZoomFactor = 2;
            Configuration.PaletteIndex = 1;
            Configuration.ShowGrids = false;
            Configuration.DockEventWnd = true;
            Configuration.ShowMapsByArea = false;
            Configuration.SortMapsAlpha = false;
            Configuration.Verbose = false;
            Configuration.WindowWidth = -1;
            Configuration.SplitContainerSplitterX = -1;
        }

        public void Dispose()
        {
            // Every test assigns form, either through Open or directly.
            form.Close();
            form.Dispose();
        }

        MainForm Open()
        {
            form = new MainForm();
            form.Show();
            form.OpenROM(path);
            return form;
        }

        void SelectMap(string text)
        {
            // Searches only the children of top-level nodes and takes the first whose text starts
            // with the prefix, so "0.0" matches "0.0: ROUTE". First throws if no map matches.
            form.mapTreeView.SelectedNode = form.mapTreeView.Nodes.Cast<TreeNode>().SelectMany((x) => x.Nodes.Cast<TreeNode>()).First((x) => x.Text.StartsWith(text));
        }

        void ClickMap(int x, int y)
        {
            // The handler is private, so reflection calls it with a single left click at (x, y) in
            // picture-box pixels. An exception inside it arrives wrapped in
            // TargetInvocationException.
            typeof(MainForm).GetMethod("mapPictureBox_MouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { form.mapPictureBox, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void OpensAndListsTheImage()
        {
            Open();
            Assert.Equal("Pokémon Crystal (English v1.0)", form.Text);
            Assert.Equal("3 maps loaded", form.statusLabel.Text);
            Assert.Equal(path, Configuration.LastROM);
            TreeNode bank = form.mapTreeView.Nodes[0];
            Assert.Equal("Bank 0", bank.Text);
            Assert.Equal("Offset 0x94004\n2 maps", bank.ToolTipText);
            Assert.Equal(new[] { "0.0: ROUTE", "0.1: NEW BARK TOWN" }, bank.Nodes.Cast<TreeNode>().Select((x) => x.Text));
        }

        [Fact]
        public void MapViewDrawsBlocksInPaletteZoomAndGrid()
        {
            Open();
            SelectMap("0.0");
            var view = (Bitmap)form.mapPictureBox.Image;
            // The width scales with ZoomFactor: 128 at zoom 2 here and 192 once zoom 3 is chosen
            // below.
            Assert.Equal(2 * 32 * 2, view.Width);
            Assert.Equal(Color.FromArgb(255, 255, 0, 0), view.GetPixel(10, 10));
            Assert.Equal(Color.FromArgb(255, 0, 255, 0), view.GetPixel(110, 10));
            Assert.Equal(5, form.paletteComboBox.Items.Count);

            // Choosing palette 0 is stored in Configuration and redraws the view in that palette's
            // colours.
            form.paletteComboBox.SelectedIndex = 0;
            Assert.Equal(0, Configuration.PaletteIndex);
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), ((Bitmap)form.mapPictureBox.Image).GetPixel(10, 10));

            form.zoom3ToolStripMenuItem.PerformClick();
            form.showGridToolStripMenuItem.PerformClick();
            view = (Bitmap)form.mapPictureBox.Image;
            Assert.Equal(2 * 32 * 3, view.Width);
            Assert.Equal(Color.FromArgb(255, 0, 0, 0), view.GetPixel(96, 10));
            Assert.True(Configuration.ShowGrids);

            // Block 200 is past the tileset's 128 blocks: blank.
            SelectMap("0.1");
            Assert.Equal(0, ((Bitmap)form.mapPictureBox.Image).GetPixel(40, 40).A);
        }

        [Fact]
        public void EventWindowEditIsSavedAndDockSwitches()
        {
            Open();
            SelectMap("0.0");
            // Two clicks at different points select first a warp and then a person in the event
            // window's property grid.
            ClickMap(64 + 5, 32 + 5);
            Assert.IsType<Warp>(form.eventForm.propertyGrid.SelectedObject);
            ClickMap(96 + 5, 64 + 5);
            var person = (Person)form.eventForm.propertyGrid.SelectedObject;
            // Setting the value through its property descriptor follows the same path as an edit
            // made in the property grid.
            TypeDescriptor.GetProperties(person)["SpriteNumber"].SetValue(person, (byte)9);
            form.saveToolStripMenuItem.PerformClick();
            Assert.Equal(9, File.ReadAllBytes(path)[TestImage.PersonRecord]);

            // The window starts docked because the constructor set DockEventWnd; the menu item
            // turns it into a floating window owned by the main form.
            Assert.False(form.eventForm.TopLevel);
            form.dockEventWindowToolStripMenuItem.PerformClick();
            Assert.False(Configuration.DockEventWnd);
            Assert.True(form.eventForm.TopLevel);
            Assert.Same(form, form.eventForm.Owner);
        }

        [Fact]
        public void EditScriptStartsTheEditorWithTheScriptOffset()
        {
            string output = Path.Combine(TestImage.Folder, "editor-output");
            string editor = output + ".sh";
            // The script used as the editor writes its two arguments into the output file; running
            // it needs a Unix shell and chmod.
            File.WriteAllText(editor, "#!/bin/sh\necho \"$1 $2\" > " + output + "\n");
            Process.Start("chmod", "+x " + editor).WaitForExit();
            Configuration.ScriptEditorPath = editor;
            Open();
            SelectMap("0.0");
            ClickMap(32 + 5, 96 + 5);
            form.editScriptToolStripMenuItem.PerformClick();

            // The editor runs as a separate process, so the test polls for non-empty output up to
            // 50 times at 100 ms, about five seconds.
            for (int i = 0; i < 50 && (!File.Exists(output) || new FileInfo(output).Length == 0); i++)
                System.Threading.Thread.Sleep(100);
            // Script pointer 0x4321 in the scripts bank 0x25.
            Assert.Equal(path + " 94321\n", File.ReadAllText(output));
        }

        [Fact]
        public void WildEncounterEditIsStoredOnOk()
        {
            Open();
            SelectMap("0.0");
            string description = null;
            // A Forms timer on the UI thread finds the dialog while the menu click below is still
            // waiting on it. It fills in the dialog and presses OK, stopping first so it acts only
            // once.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.OfType<WildPokemonForm>().FirstOrDefault();
                if (dialog == null)
                    return;
                timer.Stop();
                dialog.morningRateUpDown.Value = 15;
                dialog.dayListBox.SelectedIndex = 1;
                dialog.levelUpDown.Value = 50;
                dialog.speciesUpDown.Value = 1;
                // Read before OK closes the dialog; the entry's text already reflects the new
                // level and species.
                description = dialog.dayListBox.GetItemText(dialog.dayListBox.Items[1]);
                dialog.okButton.PerformClick();
            };
            timer.Start();
            form.wildEncountersToolStripMenuItem.PerformClick();
            form.saveToolStripMenuItem.PerformClick();

            Assert.Equal("CHIKORITA, level 50", description);
            byte[] data = File.ReadAllBytes(path);
            Assert.Equal(15, data[TestImage.WildRecord + 2]);
            // The morning rate sits at byte 2 of the record. The second day entry is expected,
            // level then species, at 5 + 7 * 2 + 2 = 21 bytes in.
            Assert.Equal(new byte[] { 50, 1 }, data.Skip((int)TestImage.WildRecord + 5 + 7 * 2 + 2).Take(2));
        }

        [Fact]
        public void LanguageFromTheXmlRelabelsTheWindow()
        {
            // Program.Localize and Configuration.Culture are static, so both are restored in
            // finally for the other tests.
            Localizer english = Program.Localize;
            var doc = XDocument.Load(TestImage.LocalizationFile);
            // Adds a de-DE language to a copy of the localization file, relabelling the File menu,
            // the palette box and the singular bank word.
            doc.Root.Add(new XElement("Language", new XAttribute("Culture", "de-DE"),
                new XElement("Form", new XAttribute("Name", "MainForm"), new XElement("Control", new XAttribute("Name", "fileToolStripMenuItem"), "&Datei"),
                    new XElement("Control", new XAttribute("Name", "paletteComboBox"), "Palette")),
                new XElement("Strings", new XElement("String", new XAttribute("Name", "BankSingular"), "Gruppe"))));
            string copy = Path.Combine(TestImage.Folder, Guid.NewGuid() + ".xml");
            doc.Save(copy);
            try
            {
                Program.Localize = new Localizer(copy);
                // Started in the language remembered from the last run.
                Configuration.Culture = "de-DE";
                Open();
                Assert.Equal("&Datei", form.fileToolStripMenuItem.Text);
                var items = form.languageToolStripMenuItem.DropDownItems;
                Assert.Equal(2, items.Count);

                items[1].PerformClick();
                Assert.Equal("de-DE", Configuration.Culture);
                Assert.Equal("&Datei", form.fileToolStripMenuItem.Text);
                // Choosing a language also rebuilds the tree, so bank nodes use the localized bank
                // word.
                Assert.Equal("Gruppe 0", form.mapTreeView.Nodes[0].Text);

                items[0].PerformClick();
                Assert.Equal("&File", form.fileToolStripMenuItem.Text);
            }
            finally
            {
                Program.Localize = english;
                Configuration.Culture = "en-US";
            }
        }

        [Fact]
        public void TreeGroupsMapsByAreaAndSorts()
        {
            Open();
            // By area, maps that share a name across banks go under one node named after them; the
            // order here is unsorted.
            form.showMapsByAreaToolStripMenuItem.PerformClick();
            Assert.Equal(new[] { "ROUTE:0.0: ROUTE,1.0: ROUTE", "NEW BARK TOWN:0.1: NEW BARK TOWN" },
                form.mapTreeView.Nodes.Cast<TreeNode>().Select((x) => x.Text + ":" + string.Join(",", x.Nodes.Cast<TreeNode>().Select((y) => y.Text))));

            form.sortMapsAlphabeticallyToolStripMenuItem.PerformClick();
            Assert.True(Configuration.SortMapsAlpha);
            Assert.Equal("NEW BARK TOWN", form.mapTreeView.Nodes[0].Text);
        }

        [Fact]
        public void WindowSettingsAndLastImageAreRemembered()
        {
            // Set before the form is built, so it starts at these values and reopens LastROM by
            // itself when shown.
            Configuration.WindowWidth = 700;
            Configuration.WindowHeight = 500;
            Configuration.SplitContainerSplitterX = 150;
            Configuration.LastROM = path;
            Configuration.Verbose = true;
            form = new MainForm();
            int tilesetSteps = 0;
            // Counts status messages that begin with "Reading tileset"; with Verbose on, two are
            // expected while the image loads.
            form.statusLabel.TextChanged += (s, e) => tilesetSteps += form.statusLabel.Text.StartsWith("Reading tileset") ? 1 : 0;
            form.Show();

            Assert.Equal(new Size(700, 500), form.Size);
            Assert.Equal(150, form.splitContainer.SplitterDistance);
            Assert.Equal("Pokémon Crystal (English v1.0)", form.Text);
            Assert.Equal(2, tilesetSteps);

            // Closing writes the current size back into Configuration.
            form.Size = new Size(640, 480);
            form.Close();
            Assert.Equal(640, Configuration.WindowWidth);
            Assert.Equal(480, Configuration.WindowHeight);
        }
    }
}
