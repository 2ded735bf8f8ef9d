using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Settings
{
	/// <summary>
	/// Stores the monitors layout and the window position in an XML file in the user's application data
	/// </summary>
	public class Settings
	{
		/// <summary>
		/// Name of the file inside the settings folder
		/// </summary>
		private const string FileName = "Settings.xml";

		private static Settings instance;

		#region Properties
		/// <summary>
		/// The one instance, read from the settings file on first use
		/// </summary>
		public static Settings Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Load();
				}
				return instance;
			}
		}

		/// <summary>
		/// Device name of the left screen
		/// </summary>
		public string LeftName { get; set; }

		/// <summary>
		/// Device name of the right screen
		/// </summary>
		public string RightName { get; set; }

		/// <summary>
		/// Pixel width of the left screen
		/// </summary>
		public int LeftPixelWidth { get; set; }

		/// <summary>
		/// Pixel height of the left screen
		/// </summary>
		public int LeftPixelHeight { get; set; }

		/// <summary>
		/// Pixel top of the left screen on the desktop
		/// </summary>
		public int LeftPixelTop { get; set; }

		/// <summary>
		/// Pixel left of the left screen on the desktop
		/// </summary>
		public int LeftPixelLeft { get; set; }

		/// <summary>
		/// Pixel width of the right screen
		/// </summary>
		public int RightPixelWidth { get; set; }

		/// <summary>
		/// Pixel height of the right screen
		/// </summary>
		public int RightPixelHeight { get; set; }

		/// <summary>
		/// Pixel top of the right screen on the desktop
		/// </summary>
		public int RightPixelTop { get; set; }

		/// <summary>
		/// Pixel left of the right screen on the desktop
		/// </summary>
		public int RightPixelLeft { get; set; }

		/// <summary>
		/// Physical width of the left screen, in centimetres
		/// </summary>
		public double LeftWidth { get; set; }

		/// <summary>
		/// Physical height of the left screen, in centimetres
		/// </summary>
		public double LeftHeight { get; set; }

		/// <summary>
		/// Physical offset of the left screen below the top of the taller one, in centimetres
		/// </summary>
		public double LeftTopOffset { get; set; }

		/// <summary>
		/// Physical width of the right screen, in centimetres
		/// </summary>
		public double RightWidth { get; set; }

		/// <summary>
		/// Physical height of the right screen, in centimetres
		/// </summary>
		public double RightHeight { get; set; }

		/// <summary>
		/// Physical offset of the right screen below the top of the taller one, in centimetres
		/// </summary>
		public double RightTopOffset { get; set; }

		/// <summary>
		/// Physical gap between the two screens, in centimetres
		/// </summary>
		public double DistanceBetween { get; set; }

		/// <summary>
		/// Position of the main window, as SaveFormPosition returns it; empty until first saved
		/// </summary>
		public Rectangle PositionMain { get; set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Fresh defaults: the 96-dpi estimate of a 1920x1080 screen for both monitors, so that the
		/// previews can be laid out before the screens are measured
		/// </summary>
		public Settings()
		{
			LeftWidth = RightWidth = 2.54 * 1920 / 96;
			LeftHeight = RightHeight = 2.54 * 1080 / 96;
		}
		#endregion

		#region Functions
		/// <summary>
		/// The program's folder under the user's application data, created when missing
		/// </summary>
		public string GetSettingsFolder()
		{
			string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DualMonitorWallpaper");
			Directory.CreateDirectory(folder);
			return folder;
		}

		/// <summary>
		/// Reads the settings file, or gives fresh defaults when there is none yet
		/// </summary>
		private static Settings Load()
		{
			Settings settings = new Settings();
			string file = Path.Combine(settings.GetSettingsFolder(), FileName);
			if (!File.Exists(file))
			{
				return settings;
			}

			using (FileStream stream = File.OpenRead(file))
			{
				return (Settings)new XmlSerializer(typeof(Settings)).Deserialize(stream);
			}
		}

		/// <summary>
		/// Writes all values to the settings file
		/// </summary>
		public void SaveSettings()
		{
			using (FileStream stream = File.Create(Path.Combine(GetSettingsFolder(), FileName)))
			{
				new XmlSerializer(typeof(Settings)).Serialize(stream, this);
			}
		}

		/// <summary>
		/// Gives the position of a form to be kept in the settings
		/// </summary>
		/// <param name="form">Form whose position is kept</param>
		/// <param name="keepSize">True to keep the size too, for a sizable form</param>
		/// <param name="relativeToOwner">True for an owned dialog: its location is kept relative to its owner</param>
		/// <returns>The position; width and height are zero when the size is not kept</returns>
		public Rectangle SaveFormPosition(Form form, bool keepSize, bool relativeToOwner)
		{
			Rectangle bounds = form.WindowState == FormWindowState.Normal ? form.Bounds : form.RestoreBounds;
			if (relativeToOwner && form.Owner != null)
			{
				bounds.Offset(-form.Owner.Left, -form.Owner.Top);
			}
			return keepSize ? bounds : new Rectangle(bounds.Location, Size.Empty);
		}

		/// <summary>
		/// Puts a position given by SaveFormPosition back; an empty one leaves the form where it is. An owned
		/// form's location is taken relative to its owner, and a position without size keeps the form's size.
		/// </summary>
		/// <param name="form">Form to be placed</param>
		/// <param name="position">Saved position</param>
		public void RestoreFormPosition(Form form, Rectangle position)
		{
			if (position.IsEmpty)
			{
				return;
			}
			if (form.Owner != null)
			{
				position.Offset(form.Owner.Location);
			}
			form.Location = position.Location;
			if (!position.Size.IsEmpty)
			{
				form.Size = position.Size;
			}
		}
		#endregion
	}
}
