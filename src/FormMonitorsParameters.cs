/*
 * Copies the physical monitor layout from the shared Settings instance into seven numeric fields
 * when built, and on OK copies the fields back and saves the whole file. Cancel writes nothing, so
 * Settings keeps its old values. Settings stores doubles and the fields hold decimals, so values
 * are cast each way.
 */
using System;
using System.Windows.Forms;

namespace DualMonitorWallpaper
{
	public partial class FormMonitorsParameters : Form
	{
		#region Constructor
		/// <summary>
		/// Opens the dialog filled with the physical layout held in Settings
		/// </summary>
		public FormMonitorsParameters()
		{
			// Must run first: it creates the fields and sets their range (0 to 1000, two
			// decimals). A stored value outside that range makes the Value setter throw.
			InitializeComponent();
			// With the defaults, 2.54 * 1920 / 96 = 50.8 cm fits the range.
			numericUpDownLeftWidth.Value = (decimal)Settings.Settings.Instance.LeftWidth;
			numericUpDownLeftHeight.Value = (decimal)Settings.Settings.Instance.LeftHeight;
			numericUpDownLeftTopOffset.Value = (decimal)Settings.Settings.Instance.LeftTopOffset;
			numericUpDownRightWidth.Value = (decimal)Settings.Settings.Instance.RightWidth;
			numericUpDownRightHeight.Value = (decimal)Settings.Settings.Instance.RightHeight;
			numericUpDownRightTopOffset.Value = (decimal)Settings.Settings.Instance.RightTopOffset;
			numericUpDownDistanceBetween.Value = (decimal)Settings.Settings.Instance.DistanceBetween;
		}
		#endregion

		#region Windows events
		/// <summary>
		/// Writes the values back to Settings and saves them; the button's DialogResult then closes the dialog
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			Settings.Settings.Instance.LeftWidth = (double)numericUpDownLeftWidth.Value;
			Settings.Settings.Instance.LeftHeight = (double)numericUpDownLeftHeight.Value;
			Settings.Settings.Instance.LeftTopOffset = (double)numericUpDownLeftTopOffset.Value;
			Settings.Settings.Instance.RightWidth = (double)numericUpDownRightWidth.Value;
			Settings.Settings.Instance.RightHeight = (double)numericUpDownRightHeight.Value;
			Settings.Settings.Instance.RightTopOffset = (double)numericUpDownRightTopOffset.Value;
			Settings.Settings.Instance.DistanceBetween = (double)numericUpDownDistanceBetween.Value;
			// Serializes every property of the instance, including the pixel data and the window
			// position, not only these seven values.
			Settings.Settings.Instance.SaveSettings();
		}
		#endregion
	}
}
