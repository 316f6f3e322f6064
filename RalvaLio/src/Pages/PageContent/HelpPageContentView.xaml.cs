/*
 * Compiled from XAML, this help content view exposes its Grid as the main container and passes all
 * size handling straight to the base class.
 */
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RalvaLio.Pages.PageContent
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPageContentView : BasePageContentView

    {

        /// <summary>
        /// The setter casts to Grid, so assigning any other View throws InvalidCastException.
        /// </summary>
        protected override View MainContainer { get => MainGrid; set => MainGrid = (Grid)value; }
    

        public override void AlocateSize(float height, float width, bool isLandScape)
        {
            base.AlocateSize(height, width, isLandScape);
        }

     



        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
         
        }

        
    }
 
}
