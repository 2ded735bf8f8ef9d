using System.Reflection;
using System.Windows.Forms;

namespace DualMonitorWallpaper
{
	public partial class FormAbout : Form
	{
		#region Constructor
		/// <summary>
		/// Shows the program's name and version, read from the assembly
		/// </summary>
		public FormAbout()
		{
			InitializeComponent();
			AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
			labelName.Text = assemblyName.Name;
			labelVersion.Text = "Version " + assemblyName.Version;
		}
		#endregion
	}
}
