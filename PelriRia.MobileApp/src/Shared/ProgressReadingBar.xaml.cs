/*
 * A Xamarin.Forms content view that adds nothing to ContentView; its constructor is empty.
 */
using Xamarin.Forms;

namespace PelriRia.MobileApp.Shared
{
    public class ProgressReadingBar : ContentView
    {
        public ProgressReadingBar()
        {
        }
    }
}
