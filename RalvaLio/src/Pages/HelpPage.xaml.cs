/*
 * Help page code-behind that loads its XAML-compiled markup in the constructor and adds no logic
 * of its own.
 */
using RalvaLio.Managers;
using RalvaLio.Pages.PageContent;
using Xamarin.Essentials;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using RalvaLio.Styles;

namespace RalvaLio.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HelpPage : ContentPage
	{

		public HelpPage()
		{
			InitializeComponent();
		}
	}
}
