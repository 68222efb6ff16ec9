namespace G2Map
{
    partial class WildPokemonForm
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
            this.morningLabel = new System.Windows.Forms.Label();
            this.morningRateUpDown = new System.Windows.Forms.NumericUpDown();
            this.morningListBox = new System.Windows.Forms.ListBox();
            this.dayLabel = new System.Windows.Forms.Label();
            this.dayRateUpDown = new System.Windows.Forms.NumericUpDown();
            this.dayListBox = new System.Windows.Forms.ListBox();
            this.nightLabel = new System.Windows.Forms.Label();
            this.nightRateUpDown = new System.Windows.Forms.NumericUpDown();
            this.nightListBox = new System.Windows.Forms.ListBox();
            this.levelLabel = new System.Windows.Forms.Label();
            this.levelUpDown = new System.Windows.Forms.NumericUpDown();
            this.speciesLabel = new System.Windows.Forms.Label();
            this.speciesUpDown = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.morningRateUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayRateUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nightRateUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.speciesUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // morningLabel
            // 
            this.morningLabel.AutoSize = true;
            this.morningLabel.Location = new System.Drawing.Point(12, 9);
            this.morningLabel.Text = "Morning";
            this.morningLabel.Name = "morningLabel";
            // 
            // morningRateUpDown
            // 
            this.morningRateUpDown.Location = new System.Drawing.Point(12, 28);
            this.morningRateUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.morningRateUpDown.Size = new System.Drawing.Size(150, 20);
            this.morningRateUpDown.TabIndex = 0;
            this.morningRateUpDown.Name = "morningRateUpDown";
            // 
            // morningListBox
            // 
            this.morningListBox.DisplayMember = "Description";
            this.morningListBox.Location = new System.Drawing.Point(12, 54);
            this.morningListBox.Size = new System.Drawing.Size(150, 108);
            this.morningListBox.TabIndex = 1;
            this.morningListBox.Name = "morningListBox";
            this.morningListBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // dayLabel
            // 
            this.dayLabel.AutoSize = true;
            this.dayLabel.Location = new System.Drawing.Point(172, 9);
            this.dayLabel.Text = "Day";
            this.dayLabel.Name = "dayLabel";
            // 
            // dayRateUpDown
            // 
            this.dayRateUpDown.Location = new System.Drawing.Point(172, 28);
            this.dayRateUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dayRateUpDown.Size = new System.Drawing.Size(150, 20);
            this.dayRateUpDown.TabIndex = 2;
            this.dayRateUpDown.Name = "dayRateUpDown";
            // 
            // dayListBox
            // 
            this.dayListBox.DisplayMember = "Description";
            this.dayListBox.Location = new System.Drawing.Point(172, 54);
            this.dayListBox.Size = new System.Drawing.Size(150, 108);
            this.dayListBox.TabIndex = 3;
            this.dayListBox.Name = "dayListBox";
            this.dayListBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // nightLabel
            // 
            this.nightLabel.AutoSize = true;
            this.nightLabel.Location = new System.Drawing.Point(332, 9);
            this.nightLabel.Text = "Night";
            this.nightLabel.Name = "nightLabel";
            // 
            // nightRateUpDown
            // 
            this.nightRateUpDown.Location = new System.Drawing.Point(332, 28);
            this.nightRateUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.nightRateUpDown.Size = new System.Drawing.Size(150, 20);
            this.nightRateUpDown.TabIndex = 4;
            this.nightRateUpDown.Name = "nightRateUpDown";
            // 
            // nightListBox
            // 
            this.nightListBox.DisplayMember = "Description";
            this.nightListBox.Location = new System.Drawing.Point(332, 54);
            this.nightListBox.Size = new System.Drawing.Size(150, 108);
            this.nightListBox.TabIndex = 5;
            this.nightListBox.Name = "nightListBox";
            this.nightListBox.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // levelLabel
            // 
            this.levelLabel.AutoSize = true;
            this.levelLabel.Location = new System.Drawing.Point(12, 172);
            this.levelLabel.Text = "Level";
            this.levelLabel.Name = "levelLabel";
            // 
            // levelUpDown
            // 
            this.levelUpDown.Location = new System.Drawing.Point(12, 191);
            this.levelUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.levelUpDown.Size = new System.Drawing.Size(150, 20);
            this.levelUpDown.TabIndex = 6;
            this.levelUpDown.Name = "levelUpDown";
            this.levelUpDown.ValueChanged += new System.EventHandler(this.entryUpDown_ValueChanged);
            // 
            // speciesLabel
            // 
            this.speciesLabel.AutoSize = true;
            this.speciesLabel.Location = new System.Drawing.Point(172, 172);
            this.speciesLabel.Text = "Species";
            this.speciesLabel.Name = "speciesLabel";
            // 
            // speciesUpDown
            // 
            this.speciesUpDown.Location = new System.Drawing.Point(172, 191);
            this.speciesUpDown.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.speciesUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.speciesUpDown.Size = new System.Drawing.Size(150, 20);
            this.speciesUpDown.TabIndex = 7;
            this.speciesUpDown.Name = "speciesUpDown";
            this.speciesUpDown.ValueChanged += new System.EventHandler(this.entryUpDown_ValueChanged);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(326, 226);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Name = "okButton";
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(407, 226);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Name = "cancelButton";
            // 
            // WildPokemonForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(494, 261);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.speciesUpDown);
            this.Controls.Add(this.speciesLabel);
            this.Controls.Add(this.levelUpDown);
            this.Controls.Add(this.levelLabel);
            this.Controls.Add(this.nightListBox);
            this.Controls.Add(this.nightRateUpDown);
            this.Controls.Add(this.nightLabel);
            this.Controls.Add(this.dayListBox);
            this.Controls.Add(this.dayRateUpDown);
            this.Controls.Add(this.dayLabel);
            this.Controls.Add(this.morningListBox);
            this.Controls.Add(this.morningRateUpDown);
            this.Controls.Add(this.morningLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WildPokemonForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Wild encounters";
            this.Load += new System.EventHandler(this.WildPokemonForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.morningRateUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dayRateUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nightRateUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.levelUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.speciesUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        internal System.Windows.Forms.Label morningLabel;
        internal System.Windows.Forms.NumericUpDown morningRateUpDown;
        internal System.Windows.Forms.ListBox morningListBox;
        internal System.Windows.Forms.Label dayLabel;
        internal System.Windows.Forms.NumericUpDown dayRateUpDown;
        internal System.Windows.Forms.ListBox dayListBox;
        internal System.Windows.Forms.Label nightLabel;
        internal System.Windows.Forms.NumericUpDown nightRateUpDown;
        internal System.Windows.Forms.ListBox nightListBox;
        internal System.Windows.Forms.Label levelLabel;
        internal System.Windows.Forms.NumericUpDown levelUpDown;
        internal System.Windows.Forms.Label speciesLabel;
        internal System.Windows.Forms.NumericUpDown speciesUpDown;
        internal System.Windows.Forms.Button okButton;
        internal System.Windows.Forms.Button cancelButton;
    }
}
