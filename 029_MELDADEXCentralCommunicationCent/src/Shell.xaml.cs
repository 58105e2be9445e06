using System.Windows;

namespace MELDADEX.Central.Communication.Central.Wizard
{
	/// <summary>
	/// Interaction logic for Shell.xaml
	/// </summary>
	public partial class Shell : Window
	{
		/// <summary>
		/// Created by the wizard controller; shown only when not running silently.
		/// </summary>
		public Shell()
		{
			InitializeComponent();
		}
	}
}
