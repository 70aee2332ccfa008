using System.Windows;

namespace FastLineWPF_Speed
{
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application
	{
	}
}
