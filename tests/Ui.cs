using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DualMonitorWallpaper.Tests
{
	/// <summary>
	/// Drives the real forms on the two-head display: private members by reflection, events raised as the controls raise them
	/// </summary>
	static class Ui
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

		public static T Get<T>(object target, string name)
		{
			return (T)target.GetType().GetField(name, Any).GetValue(target);
		}

		public static object Call(object target, string name, params object[] args)
		{
			return target.GetType().GetMethod(name, Any).Invoke(target, args);
		}

		/// <summary>
		/// Runs the message loop until the condition holds
		/// </summary>
		public static void PumpUntil(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(watch.Elapsed.TotalSeconds < 20, "timed out");
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		/// <summary>
		/// Shows a new main window and waits until it is shown
		/// </summary>
		public static FormMain ShowMain()
		{
			FormMain form = new FormMain();
			bool shown = false;
			form.Shown += delegate { shown = true; };
			form.Show();
			PumpUntil(() => shown);
			return form;
		}

		/// <summary>
		/// Waits until a picture load has ended and filled both monitor previews
		/// </summary>
		public static void WaitLoaded(FormMain form)
		{
			PumpUntil(() => (Get<Thread>(form, "imagePrepareThread") == null || !Get<Thread>(form, "imagePrepareThread").IsAlive) &&
				Get<PictureBox>(form, "pictureBoxLeft").Image != null &&
				Get<PictureBox>(form, "pictureBoxRight").Image != null);
			Application.DoEvents();
		}

		/// <summary>
		/// Drags a file onto the main window as Windows Explorer does
		/// </summary>
		/// <returns>The effect DragEnter gave</returns>
		public static DragDropEffects Drop(FormMain form, params string[] files)
		{
			DataObject data = new DataObject("FileName", files);
			DragEventArgs e = new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			Call(form, "OnDragEnter", e);
			Call(form, "OnDragDrop", e);
			return e.Effect;
		}

		/// <summary>
		/// Writes a PNG picture filled by draw to a new temporary file
		/// </summary>
		public static string Picture(string name, int width, int height, Action<Graphics> draw)
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), name);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					draw(g);
				}
				bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Png);
			}
			return file;
		}

		/// <summary>
		/// Acts on the next modal dialog of type T once it is shown
		/// </summary>
		public static void WhenShown<T>(Action<T> act) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (form is T && form.Visible && form.Modal)
					{
						timer.Stop();
						act((T)form);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Sets the physical layout in Settings
		/// </summary>
		public static void Layout(double leftWidth, double leftHeight, double rightWidth, double rightHeight, double distance)
		{
			Settings.Settings.Instance.LeftWidth = leftWidth;
			Settings.Settings.Instance.LeftHeight = leftHeight;
			Settings.Settings.Instance.RightWidth = rightWidth;
			Settings.Settings.Instance.RightHeight = rightHeight;
			Settings.Settings.Instance.LeftTopOffset = 0;
			Settings.Settings.Instance.RightTopOffset = 0;
			Settings.Settings.Instance.DistanceBetween = distance;
		}
	}
}
