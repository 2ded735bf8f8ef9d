namespace DualMonitorWallpaper
{
	partial class FormMain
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
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
			this.menuStrip = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemSave = new System.Windows.Forms.ToolStripMenuItem();
			this.fileToolStripSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ToolStripMenuItemExit = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemMonitorSize = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ToolStripMenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.pictureBoxLeft = new System.Windows.Forms.PictureBox();
			this.pictureBoxRight = new System.Windows.Forms.PictureBox();
			this.pictureBoxSource = new System.Windows.Forms.PictureBox();
			this.timerSelection = new System.Windows.Forms.Timer(this.components);
			this.ToolStripMenuItemSetWallpaper = new System.Windows.Forms.ToolStripMenuItem();
			this.menuStrip.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSource)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip
			// 
			this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.fileToolStripMenuItem,
			this.settingsToolStripMenuItem,
			this.helpToolStripMenuItem});
			this.menuStrip.Location = new System.Drawing.Point(0, 0);
			this.menuStrip.Name = "menuStrip";
			this.menuStrip.Size = new System.Drawing.Size(784, 24);
			this.menuStrip.TabIndex = 0;
			this.menuStrip.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripMenuItemOpen,
			this.ToolStripMenuItemSave,
			this.fileToolStripSeparator,
			this.ToolStripMenuItemExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
			this.fileToolStripMenuItem.Text = "&File";
			// 
			// ToolStripMenuItemOpen
			// 
			this.ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
			this.ToolStripMenuItemOpen.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemOpen.Text = "&Open";
			this.ToolStripMenuItemOpen.Click += new System.EventHandler(this.ToolStripMenuItemOpen_Click);
			// 
			// ToolStripMenuItemSave
			// 
			this.ToolStripMenuItemSave.Name = "ToolStripMenuItemSave";
			this.ToolStripMenuItemSave.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemSave.Text = "&Save";
			this.ToolStripMenuItemSave.Click += new System.EventHandler(this.ToolStripMenuItemSave_Click);
			// 
			// fileToolStripSeparator
			// 
			this.fileToolStripSeparator.Name = "fileToolStripSeparator";
			this.fileToolStripSeparator.Size = new System.Drawing.Size(149, 6);
			// 
			// ToolStripMenuItemExit
			// 
			this.ToolStripMenuItemExit.Name = "ToolStripMenuItemExit";
			this.ToolStripMenuItemExit.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemExit.Text = "E&xit";
			this.ToolStripMenuItemExit.Click += new System.EventHandler(this.ToolStripMenuItemExit_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripMenuItemMonitorSize,
			this.ToolStripMenuItemSetWallpaper});
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
			this.settingsToolStripMenuItem.Text = "&Settings";
			// 
			// ToolStripMenuItemMonitorSize
			// 
			this.ToolStripMenuItemMonitorSize.Name = "ToolStripMenuItemMonitorSize";
			this.ToolStripMenuItemMonitorSize.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemMonitorSize.Text = "&Monitor size";
			this.ToolStripMenuItemMonitorSize.Click += new System.EventHandler(this.ToolStripMenuItemMonitorSize_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ToolStripMenuItemAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
			this.helpToolStripMenuItem.Text = "&Help";
			// 
			// ToolStripMenuItemAbout
			// 
			this.ToolStripMenuItemAbout.Name = "ToolStripMenuItemAbout";
			this.ToolStripMenuItemAbout.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemAbout.Text = "&About";
			this.ToolStripMenuItemAbout.Click += new System.EventHandler(this.ToolStripMenuItemAbout_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Pictures *.jpg, *.png|*.jpg;*.png";
			this.openFileDialog.Title = "Open picture";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "jpg";
			this.saveFileDialog.FileName = "wallpaper";
			this.saveFileDialog.Filter = "JPG picture|*.jpg|PNG picture|*.png";
			this.saveFileDialog.Title = "Save wallpaper";
			// 
			// pictureBoxLeft
			// 
			this.pictureBoxLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBoxLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxLeft.Location = new System.Drawing.Point(12, 27);
			this.pictureBoxLeft.Name = "pictureBoxLeft";
			this.pictureBoxLeft.Size = new System.Drawing.Size(355, 200);
			this.pictureBoxLeft.TabIndex = 1;
			this.pictureBoxLeft.TabStop = false;
			// 
			// pictureBoxRight
			// 
			this.pictureBoxRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBoxRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxRight.Location = new System.Drawing.Point(422, 27);
			this.pictureBoxRight.Name = "pictureBoxRight";
			this.pictureBoxRight.Size = new System.Drawing.Size(350, 200);
			this.pictureBoxRight.TabIndex = 2;
			this.pictureBoxRight.TabStop = false;
			// 
			// pictureBoxSource
			// 
			this.pictureBoxSource.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.pictureBoxSource.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBoxSource.Location = new System.Drawing.Point(12, 233);
			this.pictureBoxSource.Name = "pictureBoxSource";
			this.pictureBoxSource.Size = new System.Drawing.Size(760, 200);
			this.pictureBoxSource.TabIndex = 3;
			this.pictureBoxSource.TabStop = false;
			this.pictureBoxSource.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBoxSource_Paint);
			this.pictureBoxSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSource_MouseDown);
			this.pictureBoxSource.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSource_MouseMove);
			this.pictureBoxSource.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSource_MouseUp);
			// 
			// timerSelection
			// 
			this.timerSelection.Interval = 150;
			this.timerSelection.Tick += new System.EventHandler(this.timerSelection_Tick);
			// 
			// ToolStripMenuItemSetWallpaper
			// 
			this.ToolStripMenuItemSetWallpaper.Name = "ToolStripMenuItemSetWallpaper";
			this.ToolStripMenuItemSetWallpaper.Size = new System.Drawing.Size(152, 22);
			this.ToolStripMenuItemSetWallpaper.Text = "&Set wallpaper";
			this.ToolStripMenuItemSetWallpaper.Click += new System.EventHandler(this.ToolStripMenuItemSetWallpaper_Click);
			// 
			// FormMain
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 445);
			this.Controls.Add(this.pictureBoxSource);
			this.Controls.Add(this.pictureBoxRight);
			this.Controls.Add(this.pictureBoxLeft);
			this.Controls.Add(this.menuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip;
			this.MinimumSize = new System.Drawing.Size(140, 120);
			this.Name = "FormMain";
			this.Text = "DualMonitorWallpaper";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.Shown += new System.EventHandler(this.FormMain_Shown);
			this.ResizeEnd += new System.EventHandler(this.FormMain_ResizeEnd);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormMain_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormMain_DragEnter);
			this.Resize += new System.EventHandler(this.FormMain_Resize);
			this.menuStrip.ResumeLayout(false);
			this.menuStrip.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSource)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpen;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSave;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemExit;
		private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemMonitorSize;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAbout;
		private System.Windows.Forms.ToolStripSeparator fileToolStripSeparator;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.PictureBox pictureBoxLeft;
		private System.Windows.Forms.PictureBox pictureBoxRight;
		private System.Windows.Forms.PictureBox pictureBoxSource;
		private System.Windows.Forms.Timer timerSelection;
		private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemSetWallpaper;
	}
}
