/*
 * Checks that the main window measures both screens when it starts, and that the About dialog
 * shows the assembly name and version.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DualMonitorWallpaper.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void StartMeasuresBothScreens()
		{
			// A changed device name makes Load measure and store the screens again
			Settings.Settings.Instance.LeftName = null;
			using (FormMain form = Ui.ShowMain())
			{
				Settings.Settings s = Settings.Settings.Instance;
				// The expected values come from the two-head display the tests run on: 1280×800 at
				// the origin and 1024×768 starting at x 1280.
				Assert.Equal("Display 0", s.LeftName);
				Assert.Equal("Display 1", s.RightName);
				Assert.Equal(new[] { 1280, 800, 0, 0 }, new[] { s.LeftPixelWidth, s.LeftPixelHeight, s.LeftPixelTop, s.LeftPixelLeft });
				Assert.Equal(new[] { 1024, 768, 0, 1280 }, new[] { s.RightPixelWidth, s.RightPixelHeight, s.RightPixelTop, s.RightPixelLeft });
				// Physical size is taken as pixels at 96 per inch, in centimetres, so 1280 pixels
				// give 33.87.
				Assert.Equal(2.54 * 1280 / 96, s.LeftWidth, 6);
				Assert.Equal(2.54 * 768 / 96, s.RightHeight, 6);
				// 32 pixels, the difference 800 − 768, give about 0.85 cm.
				Assert.Equal(2.54 * 32 / 96, s.RightTopOffset, 6);
				Assert.Equal(0, s.LeftTopOffset);
				// The previews stand in the proportion of the screens
				double ratio = (double)Ui.Get<PictureBox>(form, "pictureBoxLeft").Width / Ui.Get<PictureBox>(form, "pictureBoxRight").Width;
				// 1280 / 1024 = 1.25.
				Assert.InRange(ratio, 1.24, 1.26);
			}
		}

		[Fact]
		public void AboutShowsAssemblyNameAndVersion()
		{
			AssemblyName name = typeof(FormMain).Assembly.GetName();
			string[] texts = null;
			using (FormMain form = Ui.ShowMain())
			{
				Ui.WhenShown<FormAbout>(about =>
				{
					texts = about.Controls.Cast<Control>().Select(c => c.Text).ToArray();
					// This closes the modal dialog so the click call below returns.
					about.AcceptButton.PerformClick();
				});
				Ui.Call(form, "ToolStripMenuItemAbout_Click", null, null);
			}
			// The name must be the whole text of one control, while the version only has to appear
			// within some text.
			Assert.Contains(name.Name, texts);
			Assert.Contains(texts, t => t.Contains(name.Version.ToString()));
		}
	}
}
