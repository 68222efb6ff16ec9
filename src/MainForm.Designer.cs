namespace G2Map
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoom1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoom2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoom3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.zoom4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.showGridToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockEventWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showMapsByAreaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortMapsAlphabeticallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verboseLoadingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.wildEncountersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scriptEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new G2Map.Controls.SplitContainerEx();
            this.mapTreeView = new System.Windows.Forms.TreeView();
            this.mapPanel = new System.Windows.Forms.Panel();
            this.mapPictureBox = new System.Windows.Forms.PictureBox();
            this.paletteComboBox = new G2Map.Controls.ImageComboBox();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.scriptEditorDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.mapPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mapPictureBox)).BeginInit();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.languageToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(800, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.fileToolStripSeparator,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // fileToolStripSeparator
            // 
            this.fileToolStripSeparator.Name = "fileToolStripSeparator";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zoom1ToolStripMenuItem,
            this.zoom2ToolStripMenuItem,
            this.zoom3ToolStripMenuItem,
            this.zoom4ToolStripMenuItem,
            this.viewToolStripSeparator,
            this.showGridToolStripMenuItem,
            this.dockEventWindowToolStripMenuItem,
            this.showMapsByAreaToolStripMenuItem,
            this.sortMapsAlphabeticallyToolStripMenuItem,
            this.verboseLoadingToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // zoom1ToolStripMenuItem
            // 
            this.zoom1ToolStripMenuItem.Name = "zoom1ToolStripMenuItem";
            this.zoom1ToolStripMenuItem.Tag = "1";
            this.zoom1ToolStripMenuItem.Text = "Zoom &1x";
            this.zoom1ToolStripMenuItem.Click += new System.EventHandler(this.zoomToolStripMenuItem_Click);
            // 
            // zoom2ToolStripMenuItem
            // 
            this.zoom2ToolStripMenuItem.Name = "zoom2ToolStripMenuItem";
            this.zoom2ToolStripMenuItem.Tag = "2";
            this.zoom2ToolStripMenuItem.Text = "Zoom &2x";
            this.zoom2ToolStripMenuItem.Click += new System.EventHandler(this.zoomToolStripMenuItem_Click);
            // 
            // zoom3ToolStripMenuItem
            // 
            this.zoom3ToolStripMenuItem.Name = "zoom3ToolStripMenuItem";
            this.zoom3ToolStripMenuItem.Tag = "3";
            this.zoom3ToolStripMenuItem.Text = "Zoom &3x";
            this.zoom3ToolStripMenuItem.Click += new System.EventHandler(this.zoomToolStripMenuItem_Click);
            // 
            // zoom4ToolStripMenuItem
            // 
            this.zoom4ToolStripMenuItem.Name = "zoom4ToolStripMenuItem";
            this.zoom4ToolStripMenuItem.Tag = "4";
            this.zoom4ToolStripMenuItem.Text = "Zoom &4x";
            this.zoom4ToolStripMenuItem.Click += new System.EventHandler(this.zoomToolStripMenuItem_Click);
            // 
            // viewToolStripSeparator
            // 
            this.viewToolStripSeparator.Name = "viewToolStripSeparator";
            // 
            // showGridToolStripMenuItem
            // 
            this.showGridToolStripMenuItem.Name = "showGridToolStripMenuItem";
            this.showGridToolStripMenuItem.Text = "Show &grid";
            this.showGridToolStripMenuItem.Click += new System.EventHandler(this.showGridToolStripMenuItem_Click);
            // 
            // dockEventWindowToolStripMenuItem
            // 
            this.dockEventWindowToolStripMenuItem.Name = "dockEventWindowToolStripMenuItem";
            this.dockEventWindowToolStripMenuItem.Text = "&Dock event window";
            this.dockEventWindowToolStripMenuItem.Click += new System.EventHandler(this.dockEventWindowToolStripMenuItem_Click);
            // 
            // showMapsByAreaToolStripMenuItem
            // 
            this.showMapsByAreaToolStripMenuItem.Name = "showMapsByAreaToolStripMenuItem";
            this.showMapsByAreaToolStripMenuItem.Text = "Show maps by &area";
            this.showMapsByAreaToolStripMenuItem.Click += new System.EventHandler(this.showMapsByAreaToolStripMenuItem_Click);
            // 
            // sortMapsAlphabeticallyToolStripMenuItem
            // 
            this.sortMapsAlphabeticallyToolStripMenuItem.Name = "sortMapsAlphabeticallyToolStripMenuItem";
            this.sortMapsAlphabeticallyToolStripMenuItem.Text = "Sort maps alp&habetically";
            this.sortMapsAlphabeticallyToolStripMenuItem.Click += new System.EventHandler(this.sortMapsAlphabeticallyToolStripMenuItem_Click);
            // 
            // verboseLoadingToolStripMenuItem
            // 
            this.verboseLoadingToolStripMenuItem.Name = "verboseLoadingToolStripMenuItem";
            this.verboseLoadingToolStripMenuItem.Text = "&Verbose loading";
            this.verboseLoadingToolStripMenuItem.Click += new System.EventHandler(this.verboseLoadingToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.wildEncountersToolStripMenuItem,
            this.scriptEditorToolStripMenuItem,
            this.editScriptToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // wildEncountersToolStripMenuItem
            // 
            this.wildEncountersToolStripMenuItem.Name = "wildEncountersToolStripMenuItem";
            this.wildEncountersToolStripMenuItem.Text = "&Wild encounters...";
            this.wildEncountersToolStripMenuItem.Click += new System.EventHandler(this.wildEncountersToolStripMenuItem_Click);
            // 
            // scriptEditorToolStripMenuItem
            // 
            this.scriptEditorToolStripMenuItem.Name = "scriptEditorToolStripMenuItem";
            this.scriptEditorToolStripMenuItem.Text = "Script &editor...";
            this.scriptEditorToolStripMenuItem.Click += new System.EventHandler(this.scriptEditorToolStripMenuItem_Click);
            // 
            // editScriptToolStripMenuItem
            // 
            this.editScriptToolStripMenuItem.Name = "editScriptToolStripMenuItem";
            this.editScriptToolStripMenuItem.Text = "Edit &script";
            this.editScriptToolStripMenuItem.Click += new System.EventHandler(this.editScriptToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Text = "&Language";
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(0, 24);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.mapTreeView);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.mapPanel);
            this.splitContainer.Panel2.Controls.Add(this.paletteComboBox);
            this.splitContainer.Size = new System.Drawing.Size(800, 554);
            this.splitContainer.SplitterDistance = 220;
            this.splitContainer.TabIndex = 1;
            // 
            // mapTreeView
            // 
            this.mapTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapTreeView.HideSelection = false;
            this.mapTreeView.Location = new System.Drawing.Point(0, 0);
            this.mapTreeView.Name = "mapTreeView";
            this.mapTreeView.ShowNodeToolTips = true;
            this.mapTreeView.Size = new System.Drawing.Size(220, 554);
            this.mapTreeView.TabIndex = 0;
            this.mapTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mapTreeView_AfterSelect);
            // 
            // mapPanel
            // 
            this.mapPanel.AutoScroll = true;
            this.mapPanel.Controls.Add(this.mapPictureBox);
            this.mapPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapPanel.Location = new System.Drawing.Point(0, 21);
            this.mapPanel.Name = "mapPanel";
            this.mapPanel.Size = new System.Drawing.Size(576, 533);
            this.mapPanel.TabIndex = 1;
            // 
            // mapPictureBox
            // 
            this.mapPictureBox.Location = new System.Drawing.Point(0, 0);
            this.mapPictureBox.Name = "mapPictureBox";
            this.mapPictureBox.Size = new System.Drawing.Size(0, 0);
            this.mapPictureBox.TabIndex = 0;
            this.mapPictureBox.TabStop = false;
            this.mapPictureBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.mapPictureBox_MouseClick);
            // 
            // paletteComboBox
            // 
            this.paletteComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.paletteComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.paletteComboBox.Location = new System.Drawing.Point(0, 0);
            this.paletteComboBox.Name = "paletteComboBox";
            this.paletteComboBox.Size = new System.Drawing.Size(576, 21);
            this.paletteComboBox.TabIndex = 0;
            this.paletteComboBox.SelectedIndexChanged += new System.EventHandler(this.paletteComboBox_SelectedIndexChanged);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 578);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(800, 22);
            this.statusStrip.TabIndex = 2;
            // 
            // statusLabel
            // 
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Game Boy Color images (*.gbc;*.gb)|*.gbc;*.gb|All files (*.*)|*.*";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MainForm";
            this.Text = "G2Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.mapPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mapPictureBox)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.MenuStrip menuStrip;
        internal System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator fileToolStripSeparator;
        internal System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem zoom1ToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem zoom2ToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem zoom3ToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem zoom4ToolStripMenuItem;
        internal System.Windows.Forms.ToolStripSeparator viewToolStripSeparator;
        internal System.Windows.Forms.ToolStripMenuItem showGridToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem dockEventWindowToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem showMapsByAreaToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem sortMapsAlphabeticallyToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem verboseLoadingToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem wildEncountersToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem scriptEditorToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem editScriptToolStripMenuItem;
        internal System.Windows.Forms.ToolStripMenuItem languageToolStripMenuItem;
        internal G2Map.Controls.SplitContainerEx splitContainer;
        internal System.Windows.Forms.TreeView mapTreeView;
        internal System.Windows.Forms.Panel mapPanel;
        internal System.Windows.Forms.PictureBox mapPictureBox;
        internal G2Map.Controls.ImageComboBox paletteComboBox;
        internal System.Windows.Forms.StatusStrip statusStrip;
        internal System.Windows.Forms.ToolStripStatusLabel statusLabel;
        internal System.Windows.Forms.OpenFileDialog openFileDialog;
        internal System.Windows.Forms.OpenFileDialog scriptEditorDialog;
    }
}
