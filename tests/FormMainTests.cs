using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace DualMonitorWallpaper.Tests
{
	public class FormMainTests
	{
		/// <summary>
		/// 700x200 picture, red left of x 350 and blue right of it. With the layout 30 + 10 + 30 by 20 the
		/// selection is the whole picture: the left crop is x 0 to 300, the right crop x 400 to 700.
		/// </summary>
		private static string RedBlue(string name)
		{
			return Ui.Picture(name, 700, 200, g =>
			{
				g.Clear(Color.Red);
				g.FillRectangle(Brushes.Blue, 350, 0, 350, 200);
			});
		}

		#region Open and drop
		[Fact]
		public void OpenLoadsThePictureWithTheCentredFullSelection()
		{
			string file = Ui.Picture("wide.png", 4000, 1500, g => g.Clear(Color.Green));
			using (FormMain form = Ui.ShowMain())
			{
				// widthUnit 50 + 10 + 50 = 110, heightUnit 30
				Ui.Layout(50, 30, 50, 30, 10);
				// What File > Open does once its dialog returned the file
				typeof(FormMain).GetField("sourceFile", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, file);
				new Thread(() => Ui.Call(form, "loadImage")).Start();
				Ui.WaitLoaded(form);

				Assert.NotNull(Ui.Get<PictureBox>(form, "pictureBoxSource").Image);
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItemSave").Enabled);
				Assert.True(Ui.Get<ToolStripMenuItem>(form, "ToolStripMenuItemSetWallpaper").Enabled);
				Assert.Equal(new Rectangle(0, 204, 4000, 1091), Ui.Get<Rectangle>(form, "selectionRectangle"));
			}
		}

		[Fact]
		public void DropTakesOneJpgOrPngOnly()
		{
			string png = RedBlue("drop.png");
			string gif = Path.ChangeExtension(png, ".gif");
			File.Copy(png, gif);
			using (FormMain form = Ui.ShowMain())
			{
				Assert.Equal(DragDropEffects.None, Ui.Drop(form, gif));
				Assert.Equal(DragDropEffects.None, Ui.Drop(form, png, png));
				Application.DoEvents();
				Assert.Null(Ui.Get<Image>(form, "sourceImage"));

				Assert.Equal(DragDropEffects.Copy, Ui.Drop(form, png));
				Ui.WaitLoaded(form);
				Assert.Equal(new Size(700, 200), Ui.Get<Image>(form, "sourceImage").Size);
			}
		}

		[Fact]
		public void DropDuringALoadWaitsForItAndLoadsTheNewPicture()
		{
			string first = Ui.Picture("first.png", 300, 300, g => g.Clear(Color.Green));
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Drop(form, first);
				// The second drop comes before the window handles a message. Should the first load wait
				// for this thread, the interrupt ends the deadlock.
				Thread ui = Thread.CurrentThread;
				using (new System.Threading.Timer(state => ui.Interrupt(), null, 10000, Timeout.Infinite))
				{
					Ui.Drop(form, RedBlue("second.png"));
				}
				Ui.WaitLoaded(form);
				Assert.Equal(new Size(700, 200), Ui.Get<Image>(form, "sourceImage").Size);
			}
		}

		[Fact]
		public void APictureThatCannotBeReadIsReportedAndTheLoadedOneKept()
		{
			string kept = RedBlue("kept.png");
			string broken = Path.Combine(Path.GetDirectoryName(kept), "broken.png");
			File.WriteAllText(broken, "not a picture");
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Drop(form, kept);
				Ui.WaitLoaded(form);
				string caption = null;
				Ui.WhenShown<Form>(box =>
				{
					caption = box.Text;
					box.Close();
				});
				Ui.Drop(form, broken);
				Ui.PumpUntil(() => caption != null);

				Assert.Equal("Dual Monitor Wallpaper", caption);
				Assert.Equal(new Size(700, 200), Ui.Get<Image>(form, "sourceImage").Size);
				Assert.Equal(kept, Ui.Get<string>(form, "sourceFile"));
			}
		}
		#endregion

		#region Selection editing with the mouse
		/// <summary>
		/// Points at a spot of the source preview, presses, drags by dx, dy and releases
		/// </summary>
		private static void Drag(FormMain form, Point at, int dx, int dy)
		{
			PictureBox source = Ui.Get<PictureBox>(form, "pictureBoxSource");
			Ui.Call(source, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
			Ui.Call(source, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
			Ui.Call(source, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, at.X + dx, at.Y + dy, 0));
			Ui.Call(source, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X + dx, at.Y + dy, 0));
			Application.DoEvents();
		}

		/// <summary>
		/// Loads a 2000x1000 picture with the layout 30 + 10 + 30 by 20, so the selection starts at 2000x571 and
		/// can be moved up and down, and waits until the source preview has drawn it
		/// </summary>
		private static FormMain Loaded()
		{
			string file = Ui.Picture("edit.png", 2000, 1000, g => g.Clear(Color.Gray));
			FormMain form = Ui.ShowMain();
			Ui.Layout(30, 20, 30, 20, 10);
			Ui.Drop(form, file);
			Ui.WaitLoaded(form);
			Ui.PumpUntil(() => Ui.Get<Rectangle>(form, "drawingRectangle").Width > 0);
			return form;
		}

		[Fact]
		public void DragInsideMovesTheSelectionUpToThePictureEdge()
		{
			using (FormMain form = Loaded())
			{
				Rectangle start = Ui.Get<Rectangle>(form, "selectionRectangle");
				Rectangle drawn = Ui.Get<Rectangle>(form, "drawingRectangle");
				Point inside = new Point(drawn.X + drawn.Width / 2, drawn.Y + drawn.Height / 2);

				Drag(form, inside, 0, 10000);
				Rectangle moved = Ui.Get<Rectangle>(form, "selectionRectangle");
				Assert.Equal(new Rectangle(start.X, 1000 - start.Height, start.Width, start.Height), moved);
			}
		}

		[Fact]
		public void EdgeAndCornerDragsKeepTheRatioAndTheMinimum()
		{
			using (FormMain form = Loaded())
			{
				Rectangle drawn = Ui.Get<Rectangle>(form, "drawingRectangle");
				// East edge dragged far to the left: the minimum width, the height from the ratio 70:20
				Drag(form, new Point(drawn.Right, drawn.Y + drawn.Height / 2), -10000, 0);
				Rectangle east = Ui.Get<Rectangle>(form, "selectionRectangle");
				Assert.Equal(100, east.Width);
				Assert.Equal(29, east.Height);

				// South-east corner dragged out further right than down: the height limits, the ratio gives the width
				Ui.PumpUntil(() => Ui.Get<Rectangle>(form, "drawingRectangle").Width < drawn.Width);
				drawn = Ui.Get<Rectangle>(form, "drawingRectangle");
				Drag(form, new Point(drawn.Right, drawn.Bottom), 200, 40);
				Rectangle corner = Ui.Get<Rectangle>(form, "selectionRectangle");
				int height = 29 + (int)Math.Round(40 / Ui.Get<double>(form, "sourceFactor"));
				Assert.Equal(height, corner.Height);
				Assert.InRange(corner.Width, height * 3.5 - 1, height * 3.5 + 1);
			}
		}
		#endregion

		#region Window, save and wallpaper
		[Fact]
		public void ResizeLaysThePreviewsOutAnewInProportion()
		{
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(40, 20, 20, 20, 0);
				PictureBox left = Ui.Get<PictureBox>(form, "pictureBoxLeft");
				PictureBox right = Ui.Get<PictureBox>(form, "pictureBoxRight");
				int before = left.Width;
				form.Size = new Size(form.Width + 300, form.Height + 200);
				Application.DoEvents();

				Assert.NotEqual(before, left.Width);
				Assert.InRange((double)left.Width / right.Width, 1.97, 2.03);
				Assert.Equal(left.Right, right.Left);
			}
		}

		[Theory]
		[InlineData(".png")]
		[InlineData(".jpg")]
		public void SaveWritesBothScreensSideBySide(string extension)
		{
			string output = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 10);
				Ui.Drop(form, RedBlue("save.png"));
				Ui.WaitLoaded(form);
				Ui.Call(form, "SavePicture", output);
			}
			using (Bitmap saved = new Bitmap(output))
			{
				// 1280 + 1024 by the taller 800; the right screen is 768 high. Beside the seam at x 1280 the
				// left part shows the source near x 300, the right part the source near x 400.
				Assert.Equal(new Size(2304, 800), saved.Size);
				Assert.Equal(extension == ".png" ? ImageFormat.Png : ImageFormat.Jpeg, saved.RawFormat);
				Color left = saved.GetPixel(1270, 400), right = saved.GetPixel(1290, 400), below = saved.GetPixel(1800, 790);
				Assert.True(left.R > 200 && left.B < 50, left.ToString());
				Assert.True(right.B > 200 && right.R < 50, right.ToString());
				Assert.True(below.R < 30 && below.G < 30 && below.B < 30, below.ToString());
			}
		}

		[Fact]
		public void SetWallpaperSavesTheDroppedPictureAndSetsTheDesktopKey()
		{
			string file = RedBlue("dropped.png");
			string wallpaper = Path.Combine(Settings.Settings.Instance.GetSettingsFolder(), "wallpaper_dropped.jpg");
			File.Delete(wallpaper);
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true))
			{
				key.DeleteValue("WallpaperStyle", false);
				key.DeleteValue("TileWallpaper", false);
			}
			using (FormMain form = Ui.ShowMain())
			{
				Ui.Layout(30, 20, 30, 20, 10);
				Ui.Drop(form, file);
				Ui.WaitLoaded(form);
				Ui.Call(form, "ToolStripMenuItemSetWallpaper_Click", null, null);
			}
			using (Bitmap saved = new Bitmap(wallpaper))
			{
				Assert.Equal(new Size(2304, 800), saved.Size);
			}
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop"))
			{
				Assert.Equal("1", key.GetValue("WallpaperStyle"));
				Assert.Equal("1", key.GetValue("TileWallpaper"));
			}
		}
		#endregion
	}
}
