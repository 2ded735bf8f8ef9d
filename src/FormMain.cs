/*
 * Lets the user pick a region of one picture and split it across two side-by-side monitors as a
 * single wallpaper, taking the physical monitor sizes and the gap between them into account. On
 * load the form reads both screens' pixel geometry and physical size and stores them in Settings,
 * which the layout and cropping calculations then read. Opening or dropping a file starts
 * loadImage on a worker thread, which hands off through BeginInvoke to AssignImages. AssignImages
 * builds the scaled source preview, resets selectionRectangle to the largest centred area with the
 * wall's shape, and calls CalculatePictures, which crops the two monitor previews on two more
 * threads. Mouse handlers on the source preview move or resize selectionRectangle, kept in
 * source-image pixels, and each change recrops the previews. SavePicture renders the same crops at
 * monitor resolution into one file, which Set wallpaper also writes and applies.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Settings;

namespace DualMonitorWallpaper
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Flag for EnumDisplayDevices
		/// </summary>
		private const int EDD_GET_DEVICE_INTERFACE_NAME = 0x1;

		/// <summary>
		/// To SystemParametersInfo
		/// </summary>
		private const int SPI_SETDESKWALLPAPER = 20;
		
		/// <summary>
		/// To SystemParametersInfo
		/// </summary>
		private const int SPIF_UPDATEINIFILE = 0x01;

		/// <summary>
		/// To SystemParametersInfo
		/// </summary>
		private const int SPIF_SENDWININICHANGE = 0x02;

		/// <summary>
		/// Worker that runs loadImage; Open, drop and Monitor size all join a running one before
		/// starting a new one, so loads never overlap.
		/// </summary>
		private Thread imagePrepareThread;
		/// <summary>
		/// Loaded picture in its own pixels; null until the first successful load, and the Resize,
		/// ResizeEnd and Monitor size handlers check it before any cropping.
		/// </summary>
		private Image sourceImage;
		/// <summary>
		/// Clone of the same picture, drawn only by the right-half thread in CalculatePictures
		/// while the left-half thread draws sourceImage.
		/// </summary>
		private Image sourceImage2;
		/// <summary>
		/// Scaled copy shown in pictureBoxSource; once a picture exists, each SetPicturePreviewSize
		/// call rebuilds it and disposes the previous one.
		/// </summary>
		private Image previewImage;
		/// <summary>
		/// Latest crops produced by PrepareNewBitmap through its ref parameter, one per monitor
		/// preview.
		/// </summary>
		private Bitmap leftBitmap, rightBitmap;
		/// <summary>
		/// selectionRectangle is the chosen area in source-image pixels, kept at the combined
		/// monitors' width-to-height shape; drawingRectangle is that area scaled into preview
		/// pixels by the last paint and is what the hover test uses; startSelectionRectangle is the
		/// copy taken at mouse down that each drag step is measured from.
		/// </summary>
		private Rectangle selectionRectangle, drawingRectangle, startSelectionRectangle;
		/// <summary>
		/// Preview pixels per source pixel, set by SetPicturePreviewSize; for a 3840×1080 picture
		/// shown in a 760×200 area it is min(760/3840, 200/1080) ≈ 0.185.
		/// </summary>
		private double sourceFactor;
		/// <summary>
		/// Name of the file currently held in sourceImage; loadImage compares sourceFile against it
		/// to skip reading a file that is already loaded.
		/// </summary>
		private string sourceImageFileName = string.Empty;
		/// <summary>
		/// File requested by Open or drop; it also supplies the save dialog's first folder and the
		/// name of the wallpaper file.
		/// </summary>
		private string sourceFile;
		/// <summary>
		/// margin is the gap in pixels kept around the previews; selectionPenOffset is the dash
		/// offset that timerSelection_Tick steps from 7 down to 0 to animate the selection outline.
		/// </summary>
		private int margin = 12, selectionPenOffset;
		/// <summary>
		/// Mouse position in preview pixels at mouse down; drag deltas are measured from it.
		/// </summary>
		private int startX, startY;
		/// <summary>
		/// Result of the last DragEnter check; DragDrop only starts a load when it is true.
		/// </summary>
		private bool imageValid;
		/// <summary>
		/// Only the first save seeds the save dialog's InitialDirectory with the source file's
		/// folder; later saves leave it as it is.
		/// </summary>
		private bool firstSave = true;
		/// <summary>
		/// True between a mouse down on an anchor and the mouse up; while set, mouse moves move or
		/// resize the selection instead of updating the cursor.
		/// </summary>
		private bool editionEnable;
		/// <summary>
		/// Edge, corner or interior of the selection under the cursor, set by the hover test in
		/// pictureBoxSource_MouseMove and left unchanged for the whole drag.
		/// </summary>
		private SelectionAnchors anchor = SelectionAnchors.None;
		/// <summary>
		/// Four pixels drawn, four skipped: an eight-pixel period that matches the eight-step cycle
		/// of selectionPenOffset, so the animation wraps without a jump.
		/// </summary>
		private float[] dashPattern = new float[] { 4, 4 };

		/// <summary>
		/// To get device information and set Settings default values
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "EnumDisplayDevices")]
		extern static bool EnumDisplayDevices(string lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);

		/// <summary>
		/// To set wallpaper
		/// </summary>
		/// <returns>Nonzero on success</returns>
		[DllImport("user32.dll", EntryPoint = "SystemParametersInfo", CharSet = CharSet.Auto)]
		static extern int SystemParametersInfo(int uAction, int uParam, string lpvParam, int fuWinIni);

		/// <summary>
		/// DISPLAY_DEVICE (http://www.pinvoke.net/default.aspx/user32.enumdisplaydevices)
		/// </summary>
		public struct DISPLAY_DEVICE
		{
			/// <summary>
			/// Must hold the marshalled size of this struct before the native call, which the load
			/// code sets with Marshal.SizeOf.
			/// </summary>
			[MarshalAs(UnmanagedType.U4)]
			public int cb;

			/// <summary>
			/// Fixed inline character buffers of 32 and 128 characters match the native struct
			/// layout, so the marshalled size and field offsets line up.
			/// </summary>
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
			public string DeviceName;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceString;

			[MarshalAs(UnmanagedType.U4)]
			public DisplayDeviceStateFlags StateFlags;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceID;

			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
			public string DeviceKey;
		}

		/// <summary>
		/// DisplayDeviceStateFlags (http://www.pinvoke.net/default.aspx/user32.enumdisplaydevices)
		/// </summary>
		[Flags()]
		public enum DisplayDeviceStateFlags : int
		{
			/// <summary>The device is part of the desktop.</summary>
			AttachedToDesktop = 0x1,
			MultiDriver = 0x2,
			/// <summary>The device is the primary desktop device.</summary>
			PrimaryDevice = 0x4,
			/// <summary>Represents a pseudo device used to mirror application drawing for remoting or other purposes.</summary>
			MirroringDriver = 0x8,
			/// <summary>The device is VGA compatible.</summary>
			VGACompatible = 0x10,
			/// <summary>The device is removable; it cannot be the primary display.</summary>
			Removable = 0x20,
			/// <summary>The device has more display modes than its output devices support.</summary>
			ModesPruned = 0x8000000,
			Remote = 0x4000000,
			/// <summary>The device is disconnected.</summary>
			Disconnect = 0x2000000
		}

		/// <summary>
		/// Positions for resize rectangle selection
		/// </summary>
		private enum SelectionAnchors
		{
			/// <summary>
			/// Edge anchors resize from one side with the opposite side fixed, corner anchors keep
			/// the opposite corner fixed, Inside moves the selection without resizing, and None
			/// means a mouse down starts no drag.
			/// </summary>
			North,
			South,
			East,
			West,
			NorthEast,
			NorthWest,
			SouthEast,
			SouthWest,
			Inside,
			None
		}

		/// <summary>
		/// Create delegate for assigning pictures onto general pictureboxes
		/// </summary>
		public delegate void AssignImagesDelegate();

		/// <summary>
		/// Create delegate for assigning bitmaps onto pictureboxes
		/// </summary>
		/// <param name="pictureBox">pictureBox witch will receive the assignment</param>
		/// <param name="bitmap">bitmap to be assigned on the pictureBox</param>
		public delegate void AssignNewBitmapDelegate(PictureBox pictureBox, Bitmap bitmap);

		/// <summary>
		/// Create delegate to be called in loadImage thread to recalculate pictures
		/// </summary>
		/// <param name="highQuality">Set if is choosen the high quality for drawing</param>
		public delegate void CalculatePicturesDelegate(bool highQuality);

		#region Constructor
		/// <summary>
		/// Only builds the controls; monitor detection and the settings check run later in
		/// FormMain_Load.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
		}
		#endregion

		#region Windows events
		/// <summary>
		/// Requires exactly two monitors, measures each one, orders them left to right and records
		/// the layout in Settings when it differs from what is stored.
		/// </summary>
		private void FormMain_Load(object sender, EventArgs e)
		{
			// Any other count ends the application before anything is measured.
			if (SystemInformation.MonitorCount != 2)
			{
				MessageBox.Show(this, "Two monitors are required.", "DualMonitorWallpaper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Application.Exit();
				return;
			}

			// Is setup configured for correct screens?
			Screen screen = Screen.AllScreens[0];
			string leftDeviceName = screen.DeviceName;
			int leftPixelWidth = screen.Bounds.Width,
				leftPixelHeight = screen.Bounds.Height,
				leftPixelTop = screen.Bounds.Top,
				leftPixelLeft = screen.Bounds.Left;
			double leftTopOffset = 0;
			// Until WMI supplies a real size, the physical size is estimated in centimetres
			// assuming 96 pixels per inch, so a 1920-pixel-wide screen gives 2.54 × 1920 / 96 =
			// 50.8.
			double leftWidth = 2.54 * screen.Bounds.Width / 96;
			double leftHeight = 2.54 * screen.Bounds.Height / 96;
			try
			{
				DISPLAY_DEVICE d = new DISPLAY_DEVICE();
				// The native call reads cb to learn which struct size the caller passed.
				d.cb = Marshal.SizeOf(d);
				EnumDisplayDevices(screen.DeviceName, 0, ref d, EDD_GET_DEVICE_INTERFACE_NAME);

				// The device interface name requested by the flag is split on '#', and its second
				// and third parts are joined into the prefix that the WMI instance name of the
				// same monitor starts with.
				string[] arrayDeviceID = d.DeviceID.Split(new char[] { '#' });
				string deviceID = @"DISPLAY\" + arrayDeviceID[1] + @"\" + arrayDeviceID[2];

				// WmiMonitorBasicDisplayParams reports each panel's maximum image size in
				// centimetres; a matching instance replaces the 96-DPI estimate.
				ManagementObjectSearcher mosMonitor = new ManagementObjectSearcher
				("root\\WMI", "SELECT * FROM WmiMonitorBasicDisplayParams");

				foreach (ManagementObject moMonitor in mosMonitor.Get())
				{
					if (moMonitor["InstanceName"].ToString().Substring(0, deviceID.Length) == deviceID)
					{
						leftWidth = Convert.ToDouble(moMonitor["MaxHorizontalImageSize"]);
						leftHeight = Convert.ToDouble(moMonitor["MaxVerticalImageSize"]);
					}
				}
			}
			catch
			{
				// Any exception in the lookup, from the device name parsing through the WMI query,
				// falls back to the 96-DPI estimate, even if a match had already been read.
				leftTopOffset = 0;
				leftWidth = 2.54 * screen.Bounds.Width / 96;
				leftHeight = 2.54 * screen.Bounds.Height / 96;
			}

			// The second screen is measured the same way; the order of Screen.AllScreens is
			// settled into left and right below.
			screen = Screen.AllScreens[1];
			string rightDeviceName = screen.DeviceName;
			int rightPixelWidth = screen.Bounds.Width,
				rightPixelHeight = screen.Bounds.Height,
				rightPixelTop = screen.Bounds.Top,
				rightPixelLeft = screen.Bounds.Left;
			double rightTopOffset = 0;
			double rightWidth = 2.54 * screen.Bounds.Width / 96;
			double rightHeight = 2.54 * screen.Bounds.Height / 96;
			try
			{
				DISPLAY_DEVICE d = new DISPLAY_DEVICE();
				d.cb = Marshal.SizeOf(d);
				EnumDisplayDevices(screen.DeviceName, 0, ref d, EDD_GET_DEVICE_INTERFACE_NAME);

				string[] arrayDeviceID = d.DeviceID.Split(new char[] { '#' });
				string deviceID = @"DISPLAY\" + arrayDeviceID[1] + @"\" + arrayDeviceID[2];

				ManagementObjectSearcher mosMonitor = new ManagementObjectSearcher
				("root\\WMI", "SELECT * FROM WmiMonitorBasicDisplayParams");

				foreach (ManagementObject moMonitor in mosMonitor.Get())
				{
					if (moMonitor["InstanceName"].ToString().Substring(0, deviceID.Length) == deviceID)
					{
						rightWidth = Convert.ToDouble(moMonitor["MaxHorizontalImageSize"]);
						rightHeight = Convert.ToDouble(moMonitor["MaxVerticalImageSize"]);
					}
				}
			}
			catch
			{
				rightTopOffset = 0;
				rightWidth = 2.54 * screen.Bounds.Width / 96;
				rightHeight = 2.54 * screen.Bounds.Height / 96;
			}

			// Screens overlapping horizontally?
			if ((leftPixelLeft >= rightPixelLeft && leftPixelLeft < rightPixelLeft + rightPixelWidth) ||
				rightPixelLeft >= leftPixelLeft && rightPixelLeft < leftPixelLeft + leftPixelWidth)
			{
				// The two screens' horizontal pixel ranges overlap, so one sits above or over the
				// other rather than beside it.
				MessageBox.Show(this, "Only horizontal arrangement allowed.", "DualMonitorWallpaper", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				Application.Exit();
			}

			// Swaps every measured value so that the left variables describe the screen with the
			// smaller X origin.
			if (leftPixelLeft > rightPixelLeft)
			{
				string aux = leftDeviceName;
				leftDeviceName = rightDeviceName;
				rightDeviceName = aux;

				int i = leftPixelWidth;
				leftPixelWidth = rightPixelWidth;
				rightPixelWidth = i;

				i = leftPixelHeight;
				leftPixelHeight = rightPixelHeight;
				rightPixelHeight = i;

				i = leftPixelTop;
				leftPixelTop = rightPixelTop;
				rightPixelTop = i;

				i = leftPixelLeft;
				leftPixelLeft = rightPixelLeft;
				rightPixelLeft = i;

				double d = leftWidth;
				leftWidth = rightWidth;
				rightWidth = d;
				d = leftHeight;
				leftHeight = rightHeight;
				rightHeight = d;
				d = leftTopOffset;
				leftTopOffset = rightTopOffset;
				rightTopOffset = d;
			}

			// Screens with different heights?
			if (leftHeight > rightHeight)
			{
				// Offsets push the shorter screen's top down so both bottom edges line up; a 34 cm
				// left screen beside a 30 cm right one gives rightTopOffset 4.
				rightTopOffset = leftHeight - rightHeight;
			}
			else if (rightHeight > leftHeight)
			{
				leftTopOffset = rightHeight - leftHeight;
			}

			// Only names and pixel geometry are compared; physical sizes and offsets are written
			// only when one of those changed, so sizes stored earlier stay in use while the screen
			// layout is the same.
			if (Settings.Settings.Instance.LeftName != leftDeviceName ||
				Settings.Settings.Instance.RightName != rightDeviceName ||
				Settings.Settings.Instance.LeftPixelWidth != leftPixelWidth ||
				Settings.Settings.Instance.LeftPixelHeight != leftPixelHeight ||
				Settings.Settings.Instance.RightPixelWidth != rightPixelWidth ||
				Settings.Settings.Instance.RightPixelHeight != rightPixelHeight ||
				Settings.Settings.Instance.LeftPixelLeft != leftPixelLeft ||
				Settings.Settings.Instance.LeftPixelTop != leftPixelTop ||
				Settings.Settings.Instance.RightPixelLeft != rightPixelLeft ||
				Settings.Settings.Instance.RightPixelTop != rightPixelTop)
			{
				Settings.Settings.Instance.LeftName = leftDeviceName;
				Settings.Settings.Instance.LeftPixelWidth = leftPixelWidth;
				Settings.Settings.Instance.LeftPixelHeight = leftPixelHeight;
				Settings.Settings.Instance.LeftPixelTop = leftPixelTop;
				Settings.Settings.Instance.LeftPixelLeft = leftPixelLeft;
				Settings.Settings.Instance.LeftWidth = leftWidth;
				Settings.Settings.Instance.LeftHeight = leftHeight;
				Settings.Settings.Instance.LeftTopOffset = leftTopOffset;
				Settings.Settings.Instance.RightName = rightDeviceName;
				Settings.Settings.Instance.RightPixelWidth = rightPixelWidth;
				Settings.Settings.Instance.RightPixelHeight = rightPixelHeight;
				Settings.Settings.Instance.RightPixelTop = rightPixelTop;
				Settings.Settings.Instance.RightPixelLeft = rightPixelLeft;
				Settings.Settings.Instance.RightWidth = rightWidth;
				Settings.Settings.Instance.RightHeight = rightHeight;
				Settings.Settings.Instance.RightTopOffset = rightTopOffset;

				Settings.Settings.Instance.SaveSettings();
			}
		}

		/// <summary>
		/// Save and Set wallpaper stay disabled until AssignImages has a picture to crop; the
		/// previews are laid out after the stored window position is restored so they fit the
		/// restored size.
		/// </summary>
		private void FormMain_Shown(object sender, EventArgs e)
		{
			ToolStripMenuItemSave.Enabled = false;
			ToolStripMenuItemSetWallpaper.Enabled = false;
			Settings.Settings.Instance.RestoreFormPosition(this, Settings.Settings.Instance.PositionMain);
			SetPreviewSize();
			SetPicturePreviewSize(true);
		}

		private void FormMain_Resize(object sender, EventArgs e)
		{
			// Layout is skipped while minimized. During a live resize the previews use
			// nearest-neighbour scaling to stay responsive.
			if (this.WindowState != FormWindowState.Minimized)
			{
				SetPreviewSize();
				SetPicturePreviewSize(false);
				if (sourceImage != null)
				{
					CalculatePictures(false);
				}
			}
		}

		private void FormMain_ResizeEnd(object sender, EventArgs e)
		{
			// When a move or resize of the window ends, the source preview and both crops are
			// redrawn with high-quality scaling.
			SetPicturePreviewSize(true);
			if (sourceImage != null)
			{
				CalculatePictures(true);
			}
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Stores the window position through Settings so FormMain_Shown can restore it next
			// time.
			Settings.Settings.Instance.PositionMain = Settings.Settings.Instance.SaveFormPosition(this, true, false);
			Settings.Settings.Instance.SaveSettings();
		}

		private void ToolStripMenuItemOpen_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				// A running load is waited for first, so two loads never write sourceImage,
				// sourceImage2 and sourceFile at once. This Join blocks the UI thread, which is
				// why loadImage only reaches controls through BeginInvoke.
				if (imagePrepareThread != null && imagePrepareThread.IsAlive)
				{
					imagePrepareThread.Join();
				}

				sourceFile = openFileDialog.FileName;
				imagePrepareThread = new Thread(loadImage);
				imagePrepareThread.Start();
			}
		}

		private void ToolStripMenuItemSave_Click(object sender, EventArgs e)
		{
			if (firstSave)
			{
				firstSave = false;
				this.saveFileDialog.InitialDirectory = Path.GetDirectoryName(sourceFile);
			}

			if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				SavePicture(saveFileDialog.FileName);
			}
		}

		private void ToolStripMenuItemExit_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		private void ToolStripMenuItemMonitorSize_Click(object sender, EventArgs e)
		{
			FormMonitorsParameters fmp = new FormMonitorsParameters();

			if (fmp.ShowDialog(this) == DialogResult.OK)
			{
				// The monitor previews are laid out again from Settings. With a picture loaded,
				// loadImage runs again with sourceFile unchanged, so no file is read and it goes
				// straight to AssignImages, which also resets the selection to the full area for
				// the new proportions.
				SetPreviewSize();
				if (sourceImage == null)
				{
					return;
				}

				if (imagePrepareThread != null && imagePrepareThread.IsAlive)
				{
					imagePrepareThread.Join();
				}

				imagePrepareThread = new Thread(loadImage);
				imagePrepareThread.Start();
			}
		}

		private void ToolStripMenuItemSetWallpaper_Click(object sender, EventArgs e)
		{
			// These two values in the user's desktop settings select tiled display for the
			// wallpaper before the image is written and applied.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(@"Control Panel\Desktop", true);
			registryKey.SetValue("WallpaperStyle", "1");
			registryKey.SetValue("TileWallpaper", "1");
			registryKey.Close();
			// The wallpaper copy is always JPEG, kept in the settings folder under a name built
			// from the source file, so applying the same source again overwrites its earlier copy.
			string fileName = Path.Combine(
				Settings.Settings.Instance.GetSettingsFolder(),
				"wallpaper_" + Path.GetFileNameWithoutExtension(sourceFile) + ".jpg");
			this.SavePicture(fileName);
			// SPIF_UPDATEINIFILE stores the choice in the user profile and SPIF_SENDWININICHANGE
			// broadcasts the change so other windows see it.
			SystemParametersInfo(SPI_SETDESKWALLPAPER, 0, fileName, SPIF_UPDATEINIFILE | SPIF_SENDWININICHANGE);
		}

		private void ToolStripMenuItemAbout_Click(object sender, EventArgs e)
		{
			FormAbout fa = new FormAbout();
			fa.ShowDialog(this);
		}

		private void FormMain_DragDrop(object sender, DragEventArgs e)
		{
			// imageValid comes from the most recent DragEnter; when that accepted the file, the
			// same join-then-start sequence as Open loads it.
			if (imageValid)
			{
				if (imagePrepareThread != null && imagePrepareThread.IsAlive)
				{
					imagePrepareThread.Join();
				}

				sourceFile = ((String[])e.Data.GetData("FileName"))[0];
				imagePrepareThread = new Thread(loadImage);
				imagePrepareThread.Start();
			}
		}

		private void FormMain_DragEnter(object sender, DragEventArgs e)
		{
			// Drags that don't offer copying are not examined, and nothing is changed here for
			// them.
			if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				// Only a single dropped .jpg or .png is accepted. DragDrop takes the file name and
				// starts the load only if imageValid is true.
				Array array = e.Data.GetData("FileName") as Array;
				if (array != null && array.Length == 1 && array.GetValue(0) is String)
				{
					// ToLower makes the extension check case-insensitive, so .JPG and .Png are
					// accepted too.
					string fileExtension = Path.GetExtension(((String[])array)[0]).ToLower();
					if (fileExtension == ".jpg" || fileExtension == ".png")
					{
						e.Effect = DragDropEffects.Copy;
						imageValid = true;
					}
					else
					{
						e.Effect = DragDropEffects.None;
						imageValid = false;
					}
				}
			}
		}
		#endregion
		#region Main functions
		/// <summary>
		/// Calculates the size of the preview right and left picturebox
		/// </summary>
		private void SetPreviewSize()
		{
			// widthUnit spans both screens plus the gap between them, and heightUnit is the taller
			// of height plus top offset, both in the physical units from Settings; the same two
			// values define the wall's shape throughout the form.
			double widthUnit = Settings.Settings.Instance.LeftWidth
					+ Settings.Settings.Instance.RightWidth + Settings.Settings.Instance.DistanceBetween,
					heightUnit = Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset >
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset ?
					Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset :
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset;

			// The space below the menu is split in half: the upper half holds the monitor previews
			// and the lower half holds the source preview, which SetPicturePreviewSize places
			// using the same maxHeight.
			int maxWidth = this.ClientRectangle.Width - 2 * margin,
				maxHeight = (this.ClientRectangle.Height - menuStrip.Height - margin - 3 * pictureBoxSource.Margin.Top) / 2;
			// The smaller scale makes the wall fit both ways. With widthUnit 110, heightUnit 30,
			// maxWidth 760 and maxHeight 200 the scales are 6.91 and 6.67, so 6.67 pixels per unit
			// is used and a 50-unit-wide screen becomes a 333-pixel box.
			double proportionH = maxWidth / widthUnit,
				proportionV = maxHeight / heightUnit,
				proportion = proportionH < proportionV ? proportionH : proportionV;

			// Leftover width and height are split evenly on both sides, centring the whole wall in
			// its half.
			int pictureBoxLeftLeft = Convert.ToInt32(margin + Math.Round((maxWidth - widthUnit * proportion)) / 2),
				pictureBoxLeftTop = Convert.ToInt32(menuStrip.Height + pictureBoxSource.Margin.Top +
				Math.Round((maxHeight - heightUnit * proportion)) / 2);

			pictureBoxLeft.Width = Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftWidth * proportion));
			pictureBoxLeft.Height = Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftHeight * proportion));
			pictureBoxLeft.Left = pictureBoxLeftLeft;
			pictureBoxLeft.Top = Convert.ToInt32(Math.Round(pictureBoxLeftTop + Settings.Settings.Instance.LeftTopOffset * proportion));
			pictureBoxRight.Width = Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightWidth * proportion));
			pictureBoxRight.Height = Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightHeight * proportion));
			// The right box starts after the scaled left screen and gap, so the gap shows as empty
			// space between the boxes.
			pictureBoxRight.Left = Convert.ToInt32(Math.Round(pictureBoxLeftLeft + (Settings.Settings.Instance.LeftWidth +
				Settings.Settings.Instance.DistanceBetween) * proportion));
			pictureBoxRight.Top = Convert.ToInt32(Math.Round(pictureBoxLeftTop + Settings.Settings.Instance.RightTopOffset * proportion));
		}

		/// <summary>
		/// Calculates the size of the source picture, as well as the area preview disposition
		/// </summary>
		/// <param name="highQuality">True for high quality, false for fast quality</param>
		private void SetPicturePreviewSize(bool highQuality)
		{
			// Same half-height split as SetPreviewSize; the source preview gets the lower half.
			int maxWidth = this.ClientRectangle.Width - 2 * margin,
				maxHeight = (this.ClientRectangle.Height - menuStrip.Height - margin - 3 * pictureBoxSource.Margin.Top) / 2;

			// Without a picture, the empty box fills the whole lower half.
			if (sourceImage == null)
			{
				pictureBoxSource.Width = maxWidth;
				pictureBoxSource.Height = maxHeight;
				pictureBoxSource.Left = margin;
				pictureBoxSource.Top = menuStrip.Height + pictureBoxSource.Margin.Top * 3 + maxHeight;
				return;
			}

			double proportionH = (double)maxWidth / sourceImage.Width,
				proportionV = (double)maxHeight / sourceImage.Height;

			// A 3840×1080 picture in a 760×200 area gives 0.198 across and 0.185 down, so 0.185 is
			// used and the box becomes 711×200, centred horizontally.
			sourceFactor = proportionH < proportionV ? proportionH : proportionV;

			int pictureBoxPictureLeft = Convert.ToInt32(margin + Math.Round(maxWidth - sourceImage.Width * sourceFactor) / 2),
				pictureBoxPictureTop = Convert.ToInt32(menuStrip.Height + pictureBoxSource.Margin.Top * 3 + maxHeight +
				Math.Round(maxHeight - sourceImage.Height * sourceFactor) / 2);

			pictureBoxSource.Width = Convert.ToInt32(Math.Round(sourceImage.Width * sourceFactor));
			pictureBoxSource.Height = Convert.ToInt32(Math.Round(sourceImage.Height * sourceFactor));
			pictureBoxSource.Left = pictureBoxPictureLeft;
			pictureBoxSource.Top = pictureBoxPictureTop;
			// The previous preview is disposed before its replacement is made; the new bitmap is
			// assigned to the box at the end.
			if (previewImage != null)
			{
				previewImage.Dispose();
			}
			previewImage = new Bitmap(pictureBoxSource.Width, pictureBoxSource.Height, PixelFormat.Format24bppRgb);
			Graphics g = Graphics.FromImage(previewImage);

			// Fast nearest-neighbour scaling is used during a live resize and bicubic scaling
			// otherwise.
			if (highQuality)
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			else
				g.InterpolationMode = InterpolationMode.NearestNeighbor;

			g.Clear(Color.Black);
			g.DrawImage(sourceImage, new Rectangle(0, 0, pictureBoxSource.Width, pictureBoxSource.Height),
				0, 0, sourceImage.Width, sourceImage.Height, GraphicsUnit.Pixel);
			g.Dispose();
			pictureBoxSource.Image = previewImage;
		}
		
		/// <summary>
		/// Thread executer, that loads the image from disk
		/// </summary>
		protected void loadImage()
		{
			// When the file is already loaded, as after Monitor size, no disk read happens and
			// only the UI refresh below is queued.
			if (sourceFile != sourceImageFileName)
			{
				Image image;
				try
				{
					image = Image.FromFile(sourceFile);
					// This second copy exists only so the right-half thread has its own Image to draw
					// from. Both are published only when ready, as the UI thread may be drawing.
					sourceImage2 = (Image)image.Clone();
				}
				catch (Exception ex)
				{
					// The picture already loaded stays, and so does the name it was loaded from.
					sourceFile = sourceImageFileName;
					// The message is queued to the UI thread rather than shown from this worker
					// thread.
					this.BeginInvoke(new MethodInvoker(delegate()
					{
						MessageBox.Show(this, "Open error: " + ex.Message, "Dual Monitor Wallpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}));
					return;
				}
				// sourceImage and its file name are updated together, only after both the load and
				// the clone have succeeded.
				sourceImage = image;
				sourceImageFileName = sourceFile;
			}
			// loadImage runs on a worker thread, so the control updates are marshalled to the UI
			// thread. BeginInvoke is used, not Invoke, because Open, drop and Monitor size wait for
			// a running load in Join on the UI thread. A synchronous Invoke from here would deadlock.
			this.BeginInvoke(new AssignImagesDelegate(AssignImages));
		}

		/// <summary>
		/// Is invoked after the picture is loaded
		/// </summary>
		protected void AssignImages()
		{
			// Borders mark the empty boxes before the first load and are removed once there is a
			// picture.
			pictureBoxLeft.BorderStyle = BorderStyle.None;
			pictureBoxRight.BorderStyle = BorderStyle.None;
			pictureBoxSource.BorderStyle = BorderStyle.None;
			// Order matters: the preview sets sourceFactor before painting uses it, and the
			// selection is reset before the crops are cut from it.
			SetPicturePreviewSize(true);
			CalculateFullSelection();
			CalculatePictures(true);
			ToolStripMenuItemSave.Enabled = true;
			ToolStripMenuItemSetWallpaper.Enabled = true;
		}

		/// <summary>
		/// Calculate selection to max proportional area and invokes to compute picture areas
		/// </summary>
		private void CalculateFullSelection()
		{
			double widthUnit = Settings.Settings.Instance.LeftWidth
					+ Settings.Settings.Instance.RightWidth + Settings.Settings.Instance.DistanceBetween,
					heightUnit = Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset >
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset ?
					Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset :
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset;
			// proportion is source pixels per physical unit for the largest wall-shaped area that
			// fits; a 4000×1000 picture with widthUnit 110 and heightUnit 30 gives min(36.4, 33.3)
			// = 33.3, so the selection becomes 3667×1000 at X 166, Y 0.
			double widthProportion = sourceImage.Width / widthUnit,
				heightProportion = sourceImage.Height / heightUnit,
				proportion = widthProportion < heightProportion ? widthProportion : heightProportion;

			selectionRectangle.X = (int)((sourceImage.Width - (widthUnit * proportion)) / 2);
			selectionRectangle.Y = (int)((sourceImage.Height - (heightUnit * proportion)) / 2);
			selectionRectangle.Width = Convert.ToInt32(Math.Round(widthUnit * proportion));
			selectionRectangle.Height = Convert.ToInt32(Math.Round(heightUnit * proportion));
		}

		/// <summary>
		/// Cut the source image in two zones creating a new sub-bitmaps 
		/// </summary>
		/// <param name="highQuality">True for high quality, false for fast quality</param>
		private void CalculatePictures(bool highQuality)
		{
			double widthUnit = Settings.Settings.Instance.LeftWidth
					+ Settings.Settings.Instance.RightWidth + Settings.Settings.Instance.DistanceBetween,
					heightUnit = Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset >
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset ?
					Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset :
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset;
			// ratio is source pixels per physical unit for the current selection, so each screen's
			// crop is its physical size times ratio. With a 3667-pixel selection and widthUnit
			// 110, ratio is 33.3 and a 50-unit screen takes 1667 source pixels.
			double ratio = selectionRectangle.Width / widthUnit;

			// The halves are cut in parallel, each thread drawing from its own Image copy, since a
			// GDI+ Image is not meant to be drawn from two threads at once.
			Thread threadLeft = new Thread(delegate()
			{
				PrepareNewBitmap(
					pictureBoxLeft,
					sourceImage,
					ref leftBitmap,
					selectionRectangle.Left,
					selectionRectangle.Top + Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftTopOffset * ratio)),
					Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftWidth * ratio)),
					Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftHeight * ratio)),
					highQuality);
			});
			threadLeft.Start();

			Thread threadRight = new Thread(delegate()
			{
				// The right crop starts after the left screen and the gap, so the strip of picture
				// behind the gap appears on neither screen; in the example above it starts 2000
				// pixels right of the selection's left edge.
				PrepareNewBitmap(
					pictureBoxRight,
					sourceImage2,
					ref rightBitmap,
					selectionRectangle.Left + Convert.ToInt32(Math.Round(
						(Settings.Settings.Instance.LeftWidth + Settings.Settings.Instance.DistanceBetween) * ratio)),
					selectionRectangle.Top + Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightTopOffset * ratio)),
					Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightWidth * ratio)),
					Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightHeight * ratio)),
					highQuality);
			});
			threadRight.Start();

			// Both threads are joined on the UI thread. Their BeginInvoke calls only queue
			// AssignNewBitmap, so the new crops appear after this method returns; a synchronous
			// Invoke there would wait on this blocked thread.
			threadLeft.Join();
			threadRight.Join();
			// Starts the dash animation of the selection outline, which pictureBoxSource_Paint
			// draws only once the source preview has an image.
			timerSelection.Enabled = true;
		}
		
		/// <summary>
		/// Prepare new Bitmap and invoked to assign the pictueBox's images
		/// </summary>
		/// <param name="pictureBox">PictureBox, where will be assigned the new Bitmap image</param>
		/// <param name="source">Source image to construct the area image</param>
		/// <param name="bitmap">The new Bitmap image perpared to and assigned to pictureBox</param>
		/// <param name="sourceLeft">The X left position from which the image will source</param>
		/// <param name="sourceTop">The Y top position from which the image will source</param>
		/// <param name="sourceWidth">The width pixel calculation</param>
		/// <param name="sourceHeight">The height pixel calculation</param>
		/// <param name="highQuality">True for high quality, false for fast quality</param>
		private void PrepareNewBitmap(PictureBox pictureBox, Image source, ref Bitmap bitmap, int sourceLeft, int sourceTop,
			int sourceWidth, int sourceHeight, bool highQuality)
		{
			// The bitmap is sized to the target box, so the crop is scaled to fill it; the
			// caller's field receives the new bitmap through the ref parameter.
			bitmap = new Bitmap(pictureBox.Width, pictureBox.Height, PixelFormat.Format24bppRgb);
			Graphics g = Graphics.FromImage(bitmap);
			// High quality is used for final redraws; the fast settings are used while the window
			// is resized or the selection dragged.
			if (highQuality)
			{
				g.InterpolationMode = InterpolationMode.HighQualityBicubic;
				g.CompositingQuality = CompositingQuality.HighQuality;
				g.PixelOffsetMode = PixelOffsetMode.HighQuality;
				g.SmoothingMode = SmoothingMode.HighQuality;
			}
			else
			{
				g.InterpolationMode = InterpolationMode.NearestNeighbor;
				g.CompositingQuality = CompositingQuality.HighSpeed;
				g.PixelOffsetMode = PixelOffsetMode.None;
				g.SmoothingMode = SmoothingMode.None;
			}
			g.DrawImage(source, new Rectangle(0, 0, pictureBox.Width, pictureBox.Height),
				sourceLeft, sourceTop, sourceWidth, sourceHeight, GraphicsUnit.Pixel);
			g.Dispose();
			// The new bitmap reaches the control through the UI thread.
			this.BeginInvoke(new AssignNewBitmapDelegate(AssignNewBitmap), pictureBox, bitmap);
		}

		/// <summary>
		/// Is invoked after the bitmap is loaded and assigns to the respective pictureBox
		/// </summary>
		protected void AssignNewBitmap(PictureBox pictureBox, Bitmap bitmap)
		{
			// The old image is swapped out before it is disposed, so the control never paints a
			// disposed image.
			Image replaced = pictureBox.Image;
			pictureBox.Image = bitmap;
			if (replaced != null)
			{
				replaced.Dispose();
			}
		}
		
		/// <summary>
		/// Create a wallpaper jpg or png image file 
		/// </summary>
		/// <param name="fileName">Path file</param>
		private void SavePicture(string fileName)
		{
			// Uses the same ratio and crop rectangles as CalculatePictures but draws each crop at
			// its screen's full pixel size; the canvas holds the two screens side by side, as wide
			// as both together and as tall as the taller one.
			double widthUnit = Settings.Settings.Instance.LeftWidth
					+ Settings.Settings.Instance.RightWidth + Settings.Settings.Instance.DistanceBetween,
					ratio = selectionRectangle.Width / widthUnit;
			int width = Settings.Settings.Instance.LeftPixelWidth + Settings.Settings.Instance.RightPixelWidth,
				height = Settings.Settings.Instance.LeftPixelHeight > Settings.Settings.Instance.RightPixelHeight ?
					Settings.Settings.Instance.LeftPixelHeight :
					Settings.Settings.Instance.RightPixelHeight;
			// For 1920×1080 beside 1280×1024 the canvas is 3200×1080; the right crop fills
			// 1280×1024 at X 1920, and the black clear fills the 56 rows below it.
			Image newImage = new Bitmap(width, height, PixelFormat.Format24bppRgb);
			Graphics g = Graphics.FromImage(newImage);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.Clear(Color.Black);
			g.DrawImage(sourceImage,
				new Rectangle(0, 0, Settings.Settings.Instance.LeftPixelWidth, Settings.Settings.Instance.LeftPixelHeight),
				selectionRectangle.Left, selectionRectangle.Top + Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftTopOffset * ratio)),
				Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftWidth * ratio)),
				Convert.ToInt32(Math.Round(Settings.Settings.Instance.LeftHeight * ratio)), GraphicsUnit.Pixel);

			g.DrawImage(sourceImage,
				new Rectangle(
					Settings.Settings.Instance.LeftPixelWidth,
					0,
					Settings.Settings.Instance.RightPixelWidth,
					Settings.Settings.Instance.RightPixelHeight),
				selectionRectangle.Left + Convert.ToInt32(Math.Round((Settings.Settings.Instance.LeftWidth +
					Settings.Settings.Instance.DistanceBetween) * ratio)),
				selectionRectangle.Top + Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightTopOffset * ratio)),
				Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightWidth * ratio)),
				Convert.ToInt32(Math.Round(Settings.Settings.Instance.RightHeight * ratio)), GraphicsUnit.Pixel);
			g.Dispose();
			try
			{
				// Only a .png extension, in any letter case, gives PNG; every other name is
				// written as JPEG.
				ImageFormat format = Path.GetExtension(fileName).ToLower() == ".png" ? ImageFormat.Png : ImageFormat.Jpeg;
				newImage.Save(fileName, format);
			}
			catch(Exception ex)
			{
				// The error is reported in a message box, and the canvas is still disposed below.
				MessageBox.Show(this, "Save error: " + ex.Message, "Dual Monitor Wallpaper", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			newImage.Dispose();
		}
		#endregion

		#region Source preview events
		/// <summary>
		/// Update stroke to draw the wallpaper selection in the source image
		/// </summary>
		private void timerSelection_Tick(object sender, EventArgs e)
		{
			// The offset runs 7, 6, … 0 and then wraps to 7, one step per 150 ms tick; with an
			// eight-pixel dash period the white dashes appear to crawl around the outline.
			if (selectionPenOffset == 0)
			{
				selectionPenOffset = 8;
			}
			selectionPenOffset--;
			pictureBoxSource.Refresh();
		}

		/// <summary>
		/// Draw the wallpaper selection in the source image
		/// </summary>
		private void pictureBoxSource_Paint(object sender, PaintEventArgs e)
		{
			if (pictureBoxSource.Image != null)
			{
				// The selection is mapped into preview pixels with sourceFactor. Right and bottom
				// are pulled in by one because DrawRectangle covers width + 1 pixels, which keeps
				// the outline inside the area. The result is kept for the hover test.
				drawingRectangle = Rectangle.FromLTRB(
					Convert.ToInt32(Math.Round(selectionRectangle.Left * sourceFactor)),
					Convert.ToInt32(Math.Round(selectionRectangle.Top * sourceFactor)),
					Convert.ToInt32(Math.Round(selectionRectangle.Right * sourceFactor)) - 1,
					Convert.ToInt32(Math.Round(selectionRectangle.Bottom * sourceFactor)) - 1
				);

				// A solid black rectangle under white dashes gives a black-and-white line that
				// stays visible on both light and dark pictures.
				e.Graphics.DrawRectangle(Pens.Black, drawingRectangle);
				using (Pen p = new Pen(Color.White))
				{
					p.DashPattern = dashPattern;
					p.DashOffset = selectionPenOffset;
					e.Graphics.DrawRectangle(p, drawingRectangle);
				}
			}
		}

		private void pictureBoxSource_MouseDown(object sender, MouseEventArgs e)
		{
			// A drag starts only when the last hover test found an edge, a corner or the interior.
			// Rectangle is a struct, so the start copy stays fixed while selectionRectangle
			// changes.
			if (anchor != SelectionAnchors.None)
			{
				startX = e.X;
				startY = e.Y;
				startSelectionRectangle = selectionRectangle;
				editionEnable = true;
			}
		}
		
		private void pictureBoxSource_MouseMove(object sender, MouseEventArgs e)
		{
			if (editionEnable)
			{
				// Deltas are taken from the mouse-down point, not the previous move, so each step
				// recomputes from startSelectionRectangle and rounding does not build up.
				CalculateNewSelectionRange(e.X - startX, e.Y - startY);
			}
			else
			{
				// Hover test with a 2-pixel tolerance. The left edge band is checked first, then
				// the right, then top, bottom and interior, so corners resolve before plain edges.
				// This branch is skipped while editing, so the chosen anchor holds for the whole
				// drag.
				if (e.X <= drawingRectangle.Left + 2 && e.X >= drawingRectangle.Left - 2 && e.Y >= drawingRectangle.Top - 2 &&
					e.Y <= drawingRectangle.Bottom + 2)
				{
					// Within the left or right band, the top and bottom ends select the corners
					// and the rest selects the plain side.
					if (e.Y <= drawingRectangle.Top + 2 && e.Y >= drawingRectangle.Top - 2)
					{
						pictureBoxSource.Cursor = Cursors.SizeNWSE;
						anchor = SelectionAnchors.NorthWest;
					}
					else if (e.Y <= drawingRectangle.Bottom + 2 && e.Y >= drawingRectangle.Bottom - 2)
					{
						pictureBoxSource.Cursor = Cursors.SizeNESW;
						anchor = SelectionAnchors.SouthWest;
					}
					else
					{
						pictureBoxSource.Cursor = Cursors.SizeWE;
						anchor = SelectionAnchors.West;
					}
				}
				else if (e.X <= drawingRectangle.Right + 2 && e.X >= drawingRectangle.Right - 2 && e.Y >= drawingRectangle.Top - 2 &&
					e.Y <= drawingRectangle.Bottom + 2)
				{
					if (e.Y <= drawingRectangle.Top + 2 && e.Y >= drawingRectangle.Top - 2)
					{
						pictureBoxSource.Cursor = Cursors.SizeNESW;
						anchor = SelectionAnchors.NorthEast;
					}
					else if (e.Y <= drawingRectangle.Bottom + 2 && e.Y >= drawingRectangle.Bottom - 2)
					{
						pictureBoxSource.Cursor = Cursors.SizeNWSE;
						anchor = SelectionAnchors.SouthEast;
					}
					else
					{
						pictureBoxSource.Cursor = Cursors.SizeWE;
						anchor = SelectionAnchors.East;
					}
				}
				else if (e.Y <= drawingRectangle.Top + 2 && e.Y >= drawingRectangle.Top - 2 &&
					e.X > drawingRectangle.Left && e.X < drawingRectangle.Right)
				{
					pictureBoxSource.Cursor = Cursors.SizeNS;
					anchor = SelectionAnchors.North;
				}
				else if (e.Y <= drawingRectangle.Bottom + 2 && e.Y >= drawingRectangle.Bottom - 2 &&
					e.X > drawingRectangle.Left && e.X < drawingRectangle.Right)
				{
					pictureBoxSource.Cursor = Cursors.SizeNS;
					anchor = SelectionAnchors.South;
				}
				else if (e.X > drawingRectangle.Left && e.X < drawingRectangle.Right &&
					e.Y > drawingRectangle.Top && e.Y < drawingRectangle.Bottom)
				{
					pictureBoxSource.Cursor = Cursors.SizeAll;
					anchor = SelectionAnchors.Inside;
				}
				else
				{
					pictureBoxSource.Cursor = Cursors.Default;
					anchor = SelectionAnchors.None;
				}
			}
		}

		private void pictureBoxSource_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing the mouse ends the drag and redraws the crops in high quality, replacing
			// the fast ones queued during the drag.
			if (editionEnable)
			{
				editionEnable = false;
				CalculatePictures(true);
			}
		}
		/// <summary>
		/// This function calculate the new selection rectangle to the source picture (right and left) and maintains the proportion
		/// </summary>
		/// <param name="deltaX">The variation horizontal mouse position from de mousedown position to mouseup position</param>
		/// <param name="deltaY">Mouse vertical</param>
		private void CalculateNewSelectionRange(int deltaX, int deltaY)
		{
			double widthUnit = Settings.Settings.Instance.LeftWidth
					+ Settings.Settings.Instance.RightWidth + Settings.Settings.Instance.DistanceBetween,
					heightUnit = Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset >
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset ?
					Settings.Settings.Instance.LeftHeight + Settings.Settings.Instance.LeftTopOffset :
					Settings.Settings.Instance.RightHeight + Settings.Settings.Instance.RightTopOffset;

			// Deltas arrive in preview pixels and are converted to source pixels; with
			// sourceFactor 0.185, a 10-pixel drag becomes 54 source pixels.
			deltaX = Convert.ToInt32(Math.Round(deltaX / sourceFactor));
			deltaY = Convert.ToInt32(Math.Round(deltaY / sourceFactor));
			switch (anchor)
			{
				// Inside moves the area without resizing it; each axis is clamped on the side it
				// moves toward, so the area stays within the picture.
				case SelectionAnchors.Inside:
					if (deltaX < 0)
					{
						selectionRectangle.X = startSelectionRectangle.X + deltaX < 0 ? 0 : startSelectionRectangle.X + deltaX;
					}
					else
					{
						selectionRectangle.X = (startSelectionRectangle.X + deltaX + startSelectionRectangle.Width) > sourceImage.Width ?
							sourceImage.Width - startSelectionRectangle.Width : startSelectionRectangle.X + deltaX;
					}
					if (deltaY < 0)
					{
						selectionRectangle.Y = startSelectionRectangle.Y + deltaY < 0 ? 0 : startSelectionRectangle.Y + deltaY;
					}
					else
					{
						selectionRectangle.Y = (startSelectionRectangle.Y + deltaY + startSelectionRectangle.Height) > sourceImage.Height ?
							sourceImage.Height - startSelectionRectangle.Height : startSelectionRectangle.Y + deltaY;
					}
					break;
				case SelectionAnchors.East:
					// East keeps the left edge. Width is at least 100 and ends at the picture's
					// right edge; height follows from the wall's shape, so 1100 wide with
					// widthUnit 110 and heightUnit 30 gives 300 tall. If that is taller than the
					// picture, height is capped and width recomputed.
					int newWidth = startSelectionRectangle.Width + deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth + startSelectionRectangle.X > sourceImage.Width)
					{
						newWidth = sourceImage.Width - startSelectionRectangle.X;
					}

					int newHeight = Convert.ToInt32(Math.Round(newWidth * heightUnit / widthUnit));

					if (newHeight > sourceImage.Height)
					{
						newHeight = sourceImage.Height;
						newWidth = Convert.ToInt32(Math.Round(newHeight * widthUnit / heightUnit));
					}

					// The vertical centre of the starting area is kept, then the top is clamped so
					// the new height stays inside the picture.
					int middleY = startSelectionRectangle.Top + startSelectionRectangle.Height / 2,
						newTopY = middleY - newHeight / 2;

					if (newTopY < 0)
					{
						newTopY = 0;
					}
					else if (newTopY + newHeight > sourceImage.Height)
					{
						newTopY = sourceImage.Height - newHeight;
					}

					selectionRectangle.Y = newTopY;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.West:
					// West mirrors East: a leftward drag, with a negative delta, grows the width,
					// which is limited by the space left of the fixed right edge.
					newWidth = startSelectionRectangle.Width - deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth > startSelectionRectangle.X + startSelectionRectangle.Width)
					{
						newWidth = startSelectionRectangle.X + startSelectionRectangle.Width;
					}

					newHeight = Convert.ToInt32(Math.Round(newWidth * heightUnit / widthUnit));

					if (newHeight > sourceImage.Height)
					{
						newHeight = sourceImage.Height;
						newWidth = Convert.ToInt32(Math.Round(newHeight * widthUnit / heightUnit));
					}

					middleY = startSelectionRectangle.Top + startSelectionRectangle.Height / 2;
					newTopY = middleY - newHeight / 2;

					if (newTopY < 0)
					{
						newTopY = 0;
					}
					else if (newTopY + newHeight > sourceImage.Height)
					{
						newTopY = sourceImage.Height - newHeight;
					}

					// X is taken from the fixed right edge of the starting area.
					selectionRectangle.X = startSelectionRectangle.X + startSelectionRectangle.Width - newWidth;
					selectionRectangle.Y = newTopY;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.North:
					// North keeps the bottom edge. An upward drag grows the height, capped by the
					// space above that edge; the width follows from the wall's shape and is
					// recentred horizontally, as East recentres vertically.
					newHeight = startSelectionRectangle.Height - deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight > startSelectionRectangle.Y + startSelectionRectangle.Height)
					{
						newHeight = startSelectionRectangle.Y + startSelectionRectangle.Height;
					}

					newWidth = Convert.ToInt32(Math.Round(newHeight * widthUnit / heightUnit));
					if (newWidth > sourceImage.Width)
					{
						newWidth = sourceImage.Width;
						newHeight = Convert.ToInt32(Math.Round(newWidth * heightUnit / widthUnit));
					}

					int middleX = startSelectionRectangle.Left + startSelectionRectangle.Width / 2,
						newLeftX = middleX - newWidth / 2;

					if (newLeftX < 0)
					{
						newLeftX = 0;
					}
					else if (newLeftX + newWidth > sourceImage.Width)
					{
						newLeftX = sourceImage.Width - newWidth;
					}

					selectionRectangle.X = newLeftX;
					selectionRectangle.Y = startSelectionRectangle.Y + startSelectionRectangle.Height - newHeight;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.South:
					// South keeps the top edge, so Y is never assigned in this case.
					newHeight = startSelectionRectangle.Height + deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight + startSelectionRectangle.Y > sourceImage.Height)
					{
						newHeight = sourceImage.Height - startSelectionRectangle.Y;
					}

					newWidth = Convert.ToInt32(Math.Round(newHeight * widthUnit / heightUnit));
					if (newWidth > sourceImage.Width)
					{
						newWidth = sourceImage.Width;
						newHeight = Convert.ToInt32(Math.Round(newWidth * heightUnit / widthUnit));
					}

					middleX = startSelectionRectangle.Left + startSelectionRectangle.Width / 2;
					newLeftX = middleX - newWidth / 2;

					if (newLeftX < 0)
					{
						newLeftX = 0;
					}
					else if (newLeftX + newWidth > sourceImage.Width)
					{
						newLeftX = sourceImage.Width - newWidth;
					}

					selectionRectangle.X = newLeftX;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.NorthEast:
					newHeight = startSelectionRectangle.Height - deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight > startSelectionRectangle.Y + startSelectionRectangle.Height)
					{
						newHeight = startSelectionRectangle.Y + startSelectionRectangle.Height;
					}

					newWidth = startSelectionRectangle.Width + deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth + startSelectionRectangle.X > sourceImage.Width)
					{
						newWidth = sourceImage.Width - startSelectionRectangle.X;
					}

					// Corners size both ways independently, then keep the larger of the two
					// units-per-pixel figures, which gives the smaller wall-shaped area that fits
					// both sizes. For 1100×400 with widthUnit 110 and heightUnit 30 they are 0.1
					// and 0.075, so 0.1 is used and the area becomes 1100×300.
					double widthUnitsPerPixel = widthUnit / newWidth,
						heightUnitsPerPixel = heightUnit / newHeight,
						unitsPerPixel = widthUnitsPerPixel > heightUnitsPerPixel ? widthUnitsPerPixel : heightUnitsPerPixel;

					newWidth = Convert.ToInt32(Math.Round(widthUnit / unitsPerPixel));
					newHeight = Convert.ToInt32(Math.Round(heightUnit / unitsPerPixel));
					// NorthEast keeps the bottom-left corner: Y comes from the fixed bottom edge
					// and X stays as it was.
					selectionRectangle.Y = startSelectionRectangle.Y + startSelectionRectangle.Height - newHeight;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.NorthWest:
					newHeight = startSelectionRectangle.Height - deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight > startSelectionRectangle.Y + startSelectionRectangle.Height)
					{
						newHeight = startSelectionRectangle.Y + startSelectionRectangle.Height;
					}

					newWidth = startSelectionRectangle.Width - deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth > startSelectionRectangle.X + startSelectionRectangle.Width)
					{
						newWidth = startSelectionRectangle.X + startSelectionRectangle.Width;
					}

					widthUnitsPerPixel = widthUnit / newWidth;
					heightUnitsPerPixel = heightUnit / newHeight;
					unitsPerPixel = widthUnitsPerPixel > heightUnitsPerPixel ? widthUnitsPerPixel : heightUnitsPerPixel;

					newWidth = Convert.ToInt32(Math.Round(widthUnit / unitsPerPixel));
					newHeight = Convert.ToInt32(Math.Round(heightUnit / unitsPerPixel));

					// NorthWest keeps the bottom-right corner, so both X and Y come from the fixed
					// right and bottom edges.
					selectionRectangle.X = startSelectionRectangle.X + startSelectionRectangle.Width - newWidth;
					selectionRectangle.Y = startSelectionRectangle.Y + startSelectionRectangle.Height - newHeight;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.SouthEast:
					newHeight = startSelectionRectangle.Height + deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight + startSelectionRectangle.Y > sourceImage.Height)
					{
						newHeight = sourceImage.Height - startSelectionRectangle.Y;
					}

					newWidth = startSelectionRectangle.Width + deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth + startSelectionRectangle.X > sourceImage.Width)
					{
						newWidth = sourceImage.Width - startSelectionRectangle.X;
					}

					widthUnitsPerPixel = widthUnit / newWidth;
					heightUnitsPerPixel = heightUnit / newHeight;
					unitsPerPixel = widthUnitsPerPixel > heightUnitsPerPixel ? widthUnitsPerPixel : heightUnitsPerPixel;

					newWidth = Convert.ToInt32(Math.Round(widthUnit / unitsPerPixel));
					newHeight = Convert.ToInt32(Math.Round(heightUnit / unitsPerPixel));
					// SouthEast keeps the top-left corner, so only the size changes.
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
				case SelectionAnchors.SouthWest:
					newHeight = startSelectionRectangle.Height + deltaY;
					if (newHeight < 100)
						newHeight = 100;

					if (newHeight + startSelectionRectangle.Y > sourceImage.Height)
					{
						newHeight = sourceImage.Height - startSelectionRectangle.Y;
					}

					newWidth = startSelectionRectangle.Width - deltaX;
					if (newWidth < 100)
						newWidth = 100;

					if (newWidth > startSelectionRectangle.X + startSelectionRectangle.Width)
					{
						newWidth = startSelectionRectangle.X + startSelectionRectangle.Width;
					}

					widthUnitsPerPixel = widthUnit / newWidth;
					heightUnitsPerPixel = heightUnit / newHeight;
					unitsPerPixel = widthUnitsPerPixel > heightUnitsPerPixel ? widthUnitsPerPixel : heightUnitsPerPixel;

					newWidth = Convert.ToInt32(Math.Round(widthUnit / unitsPerPixel));
					newHeight = Convert.ToInt32(Math.Round(heightUnit / unitsPerPixel));

					// SouthWest keeps the top-right corner: X comes from the fixed right edge and
					// Y stays as it was.
					selectionRectangle.X = startSelectionRectangle.X + startSelectionRectangle.Width - newWidth;
					selectionRectangle.Width = newWidth;
					selectionRectangle.Height = newHeight;
					break;
			}
			// The crops are redrawn in fast mode through BeginInvoke, which queues the work until
			// after this mouse handler returns; MouseUp later redraws them in high quality. The
			// refreshes repaint the outline at its new place right away.
			this.BeginInvoke(new CalculatePicturesDelegate(CalculatePictures), false);
			this.pictureBoxLeft.Refresh();
			this.pictureBoxRight.Refresh();
			this.pictureBoxSource.Refresh();
		}
		#endregion
	}
}
