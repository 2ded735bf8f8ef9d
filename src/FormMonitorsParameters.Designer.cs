namespace DualMonitorWallpaper
{
	partial class FormMonitorsParameters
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
			this.labelLeft = new System.Windows.Forms.Label();
			this.labelRight = new System.Windows.Forms.Label();
			this.labelWidth = new System.Windows.Forms.Label();
			this.labelHeight = new System.Windows.Forms.Label();
			this.labelTopOffset = new System.Windows.Forms.Label();
			this.labelDistanceBetween = new System.Windows.Forms.Label();
			this.numericUpDownLeftWidth = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownLeftHeight = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownLeftTopOffset = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRightWidth = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRightHeight = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownRightTopOffset = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownDistanceBetween = new System.Windows.Forms.NumericUpDown();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftTopOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightTopOffset)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistanceBetween)).BeginInit();
			this.SuspendLayout();
			// 
			// labelLeft
			// 
			this.labelLeft.AutoSize = true;
			this.labelLeft.Location = new System.Drawing.Point(140, 12);
			this.labelLeft.Name = "labelLeft";
			this.labelLeft.Size = new System.Drawing.Size(72, 13);
			this.labelLeft.TabIndex = 0;
			this.labelLeft.Text = "Left monitor";
			// 
			// labelRight
			// 
			this.labelRight.AutoSize = true;
			this.labelRight.Location = new System.Drawing.Point(240, 12);
			this.labelRight.Name = "labelRight";
			this.labelRight.Size = new System.Drawing.Size(78, 13);
			this.labelRight.TabIndex = 1;
			this.labelRight.Text = "Right monitor";
			// 
			// labelWidth
			// 
			this.labelWidth.AutoSize = true;
			this.labelWidth.Location = new System.Drawing.Point(12, 35);
			this.labelWidth.Name = "labelWidth";
			this.labelWidth.Size = new System.Drawing.Size(60, 13);
			this.labelWidth.TabIndex = 2;
			this.labelWidth.Text = "Width (cm)";
			// 
			// labelHeight
			// 
			this.labelHeight.AutoSize = true;
			this.labelHeight.Location = new System.Drawing.Point(12, 61);
			this.labelHeight.Name = "labelHeight";
			this.labelHeight.Size = new System.Drawing.Size(66, 13);
			this.labelHeight.TabIndex = 3;
			this.labelHeight.Text = "Height (cm)";
			// 
			// labelTopOffset
			// 
			this.labelTopOffset.AutoSize = true;
			this.labelTopOffset.Location = new System.Drawing.Point(12, 87);
			this.labelTopOffset.Name = "labelTopOffset";
			this.labelTopOffset.Size = new System.Drawing.Size(90, 13);
			this.labelTopOffset.TabIndex = 4;
			this.labelTopOffset.Text = "Top offset (cm)";
			// 
			// labelDistanceBetween
			// 
			this.labelDistanceBetween.AutoSize = true;
			this.labelDistanceBetween.Location = new System.Drawing.Point(12, 113);
			this.labelDistanceBetween.Name = "labelDistanceBetween";
			this.labelDistanceBetween.Size = new System.Drawing.Size(126, 13);
			this.labelDistanceBetween.TabIndex = 5;
			this.labelDistanceBetween.Text = "Distance between (cm)";
			// 
			// numericUpDownLeftWidth
			// 
			this.numericUpDownLeftWidth.DecimalPlaces = 2;
			this.numericUpDownLeftWidth.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownLeftWidth.Location = new System.Drawing.Point(140, 33);
			this.numericUpDownLeftWidth.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownLeftWidth.Name = "numericUpDownLeftWidth";
			this.numericUpDownLeftWidth.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownLeftWidth.TabIndex = 6;
			// 
			// numericUpDownLeftHeight
			// 
			this.numericUpDownLeftHeight.DecimalPlaces = 2;
			this.numericUpDownLeftHeight.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownLeftHeight.Location = new System.Drawing.Point(140, 59);
			this.numericUpDownLeftHeight.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownLeftHeight.Name = "numericUpDownLeftHeight";
			this.numericUpDownLeftHeight.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownLeftHeight.TabIndex = 7;
			// 
			// numericUpDownLeftTopOffset
			// 
			this.numericUpDownLeftTopOffset.DecimalPlaces = 2;
			this.numericUpDownLeftTopOffset.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownLeftTopOffset.Location = new System.Drawing.Point(140, 85);
			this.numericUpDownLeftTopOffset.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownLeftTopOffset.Name = "numericUpDownLeftTopOffset";
			this.numericUpDownLeftTopOffset.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownLeftTopOffset.TabIndex = 8;
			// 
			// numericUpDownRightWidth
			// 
			this.numericUpDownRightWidth.DecimalPlaces = 2;
			this.numericUpDownRightWidth.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownRightWidth.Location = new System.Drawing.Point(240, 33);
			this.numericUpDownRightWidth.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownRightWidth.Name = "numericUpDownRightWidth";
			this.numericUpDownRightWidth.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownRightWidth.TabIndex = 9;
			// 
			// numericUpDownRightHeight
			// 
			this.numericUpDownRightHeight.DecimalPlaces = 2;
			this.numericUpDownRightHeight.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownRightHeight.Location = new System.Drawing.Point(240, 59);
			this.numericUpDownRightHeight.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownRightHeight.Name = "numericUpDownRightHeight";
			this.numericUpDownRightHeight.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownRightHeight.TabIndex = 10;
			// 
			// numericUpDownRightTopOffset
			// 
			this.numericUpDownRightTopOffset.DecimalPlaces = 2;
			this.numericUpDownRightTopOffset.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownRightTopOffset.Location = new System.Drawing.Point(240, 85);
			this.numericUpDownRightTopOffset.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownRightTopOffset.Name = "numericUpDownRightTopOffset";
			this.numericUpDownRightTopOffset.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownRightTopOffset.TabIndex = 11;
			// 
			// numericUpDownDistanceBetween
			// 
			this.numericUpDownDistanceBetween.DecimalPlaces = 2;
			this.numericUpDownDistanceBetween.Increment = new decimal(new int[] {
			1,
			0,
			0,
			65536});
			this.numericUpDownDistanceBetween.Location = new System.Drawing.Point(140, 111);
			this.numericUpDownDistanceBetween.Maximum = new decimal(new int[] {
			1000,
			0,
			0,
			0});
			this.numericUpDownDistanceBetween.Name = "numericUpDownDistanceBetween";
			this.numericUpDownDistanceBetween.Size = new System.Drawing.Size(80, 20);
			this.numericUpDownDistanceBetween.TabIndex = 12;
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(164, 145);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(75, 23);
			this.buttonOK.TabIndex = 13;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(245, 145);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 14;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormMonitorsParameters
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(332, 180);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.numericUpDownDistanceBetween);
			this.Controls.Add(this.numericUpDownRightTopOffset);
			this.Controls.Add(this.numericUpDownRightHeight);
			this.Controls.Add(this.numericUpDownRightWidth);
			this.Controls.Add(this.numericUpDownLeftTopOffset);
			this.Controls.Add(this.numericUpDownLeftHeight);
			this.Controls.Add(this.numericUpDownLeftWidth);
			this.Controls.Add(this.labelDistanceBetween);
			this.Controls.Add(this.labelTopOffset);
			this.Controls.Add(this.labelHeight);
			this.Controls.Add(this.labelWidth);
			this.Controls.Add(this.labelRight);
			this.Controls.Add(this.labelLeft);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormMonitorsParameters";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Monitor size";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLeftTopOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRightTopOffset)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownDistanceBetween)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label labelLeft;
		private System.Windows.Forms.Label labelRight;
		private System.Windows.Forms.Label labelWidth;
		private System.Windows.Forms.Label labelHeight;
		private System.Windows.Forms.Label labelTopOffset;
		private System.Windows.Forms.Label labelDistanceBetween;
		private System.Windows.Forms.NumericUpDown numericUpDownLeftWidth;
		private System.Windows.Forms.NumericUpDown numericUpDownLeftHeight;
		private System.Windows.Forms.NumericUpDown numericUpDownLeftTopOffset;
		private System.Windows.Forms.NumericUpDown numericUpDownRightWidth;
		private System.Windows.Forms.NumericUpDown numericUpDownRightHeight;
		private System.Windows.Forms.NumericUpDown numericUpDownRightTopOffset;
		private System.Windows.Forms.NumericUpDown numericUpDownDistanceBetween;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
	}
}
