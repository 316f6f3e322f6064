using Xamarin.Forms;
using XamarinEssentials = Xamarin.Essentials;
using PelriRia.Mobile.ViewModels;
using RalvaLio.Resources;
using RalvaLio.CustomControls;

namespace RalvaLio.Pages.PageContent
{
    public partial class HelpPageContentView : BasePageContentView
    {
    }
}
