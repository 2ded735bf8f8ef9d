/*
 * Tests the monitor size dialog through the main window. Each test opens the window, sets a known
 * physical layout in Settings, and calls MonitorSize. MonitorSize registers the dialog handler
 * before it invokes the menu click, because the click shows the dialog modally and does not return
 * until the dialog is closed. The tests then check the stored settings, the loaded picture or the
 * right preview.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace DualMonitorWallpaper.Tests
{
	public class MonitorsParametersTests
	{
		/// <summary>
		/// Settings > Monitor size in the main window; the dialog gets a distance and the given button
		/// </summary>
		private static void MonitorSize(FormMain form, decimal distance, bool ok)
		{
			Ui.WhenShown<FormMonitorsParameters>(dialog =>
			{
				// Every call sets the left width to 40. That is why the OK test expects 40 and the
				// cancel test expects the 30 from Layout.
				Ui.Get<NumericUpDown>(dialog, "numericUpDownLeftWidth").Value = 40;
				Ui.Get<NumericUpDown>(dialog, "numericUpDownDistanceBetween").Value = distance;
				(ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
			});
			Ui.Call(form, "ToolStripMenuItemMonitorSize_Click", null, null);
		}

		[Fact]
		public void OkStoresAndSavesTheValues()
		{
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 0);
				MonitorSize(form, 7.5m, true);
			}
			// Reload drops the instance, so the asserts read the saved file and prove that OK also
			// saved the values.
			Settings.Settings read = SettingsTests.Reload();
			Assert.Equal(40, read.LeftWidth);
			Assert.Equal(7.5, read.DistanceBetween);
			// The right width is not touched by the dialog and keeps the 30 set by Layout.
			Assert.Equal(30, read.RightWidth);
		}

		[Fact]
		public void CancelChangesNothing()
		{
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 1);
				MonitorSize(form, 9, false);
			}
			// The dialog held 40 and 9, but the instance still has the Layout values.
			Assert.Equal(30, Settings.Settings.Instance.LeftWidth);
			Assert.Equal(1, Settings.Settings.Instance.DistanceBetween);
		}

		[Fact]
		public void ReloadKeepsThePictureWhenAnotherWasOnlyDraggedOver()
		{
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 0);
				Ui.Drop(form, Ui.Picture("dropped.png", 700, 200, g => g.Clear(Color.Red)));
				Ui.WaitLoaded(form);
				// Dragged over the window and taken away again
				DataObject passing = new DataObject("FileName", new[] { Ui.Picture("passing.png", 300, 300, g => g.Clear(Color.Blue)) });
				// Only DragEnter is raised, with no drop, so the 300×300 blue picture must not
				// replace the loaded 700×200 one when OK reloads.
				Ui.Call(form, "OnDragEnter", new DragEventArgs(passing, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None));

				MonitorSize(form, 10, true);
				Ui.WaitLoaded(form);
				Assert.Equal(new Size(700, 200), Ui.Get<Image>(form, "sourceImage").Size);
			}
		}

		[Fact]
		public void LargerDistanceMovesTheRightCropRight()
		{
			// Red grows from left to right, so a crop further right is redder
			string file = Ui.Picture("gradient.png", 3000, 600, g =>
			{
				for (int x = 0; x < 3000; x += 10)
				{
					// Integer arithmetic sets the red value from the stripe position, for example
					// x = 1500 gives 1500 * 255 / 3000 = 127.
					using (Brush brush = new SolidBrush(Color.FromArgb(x * 255 / 3000, 0, 0)))
					{
						g.FillRectangle(brush, x, 0, 10, 600);
					}
				}
			});
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 0);
				Ui.Drop(form, file);
				Ui.WaitLoaded(form);
				PictureBox right = Ui.Get<PictureBox>(form, "pictureBoxRight");
				Image before = right.Image;
				// The centre pixel of the right preview serves as the sample of its colour.
				int redBefore = ((Bitmap)before).GetPixel(right.Image.Width / 2, right.Image.Height / 2).R;

				MonitorSize(form, 30, true);
				// The new crop arrives after OK as a new image object, so the test waits until the
				// reference changes.
				Ui.PumpUntil(() => right.Image != before);
				int redAfter = ((Bitmap)right.Image).GetPixel(right.Image.Width / 2, right.Image.Height / 2).R;
				// The margin of 5 keeps a tiny change from passing, and the message shows both
				// values.
				Assert.True(redAfter > redBefore + 5, redBefore + " -> " + redAfter);
			}
		}
	}
}
