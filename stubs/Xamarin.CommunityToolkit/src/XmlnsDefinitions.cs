// Replacement of Xamarin.CommunityToolkit: the toolkit's XAML namespace, which the XAML files name.
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]
