/*
 * Checks that settings survive a save and reload, and that the main window reopens at the bounds
 * it had when it was closed.
 */
using System.Drawing;
using System.Reflection;
using Xunit;

namespace DualMonitorWallpaper.Tests
{
	public class SettingsTests
	{
		/// <summary>
		/// Drops the one instance, so that the next use reads the settings file anew
		/// </summary>
		internal static Settings.Settings Reload()
		{
			// This clears the private static field by reflection, so Instance builds a new object
			// from the file.
			typeof(Settings.Settings).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
			return Settings.Settings.Instance;
		}

		[Fact]
		public void SavedValuesAreReadBack()
		{
			Settings.Settings.Instance.RightName = "Right";
			Settings.Settings.Instance.RightPixelLeft = 1280;
			Settings.Settings.Instance.DistanceBetween = 2.5;
			Settings.Settings.Instance.PositionMain = new Rectangle(10, 20, 300, 400);
			// Without this save, Reload would lose the values just set.
			Settings.Settings.Instance.SaveSettings();

			Settings.Settings read = Reload();
			Assert.Equal("Right", read.RightName);
			Assert.Equal(1280, read.RightPixelLeft);
			Assert.Equal(2.5, read.DistanceBetween);
			Assert.Equal(new Rectangle(10, 20, 300, 400), read.PositionMain);
		}

		[Fact]
		public void WindowComesBackWhereItWasClosed()
		{
			Rectangle closed;
			using (FormMain form = Ui.ShowMain())
			{
				form.Bounds = new Rectangle(210, 120, 900, 500);
				// This processes pending messages once, so closed holds the bounds the window
				// actually took.
				Ui.PumpUntil(() => true);
				closed = form.Bounds;
				// The bounds are stored on closing, and the second window must restore them from
				// the reloaded file.
				form.Close();
			}
			Reload();
			using (FormMain form = Ui.ShowMain())
			{
				Assert.Equal(closed, form.Bounds);
			}
		}
	}
}
