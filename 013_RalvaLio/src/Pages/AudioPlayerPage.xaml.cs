using System;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PelriRia.Mobile.ViewModels;
using RalvaLio.Managers;
using RalvaLio.Pages.PageContent;

namespace RalvaLio.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AudioPlayerPage : ContentPage
    {

        public AudioPlayerPage()
        {
            InitializeComponent();
            // Unsubscribing before subscribing keeps a second construction on the same instance
            // from registering a duplicate handler that would update the header twice.
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "IsBusyChangedMessage");
            MessagingCenter.Instance.Subscribe<AudioPlayerViewModel, bool>(this, "IsBusyChangedMessage", (sender, value) =>
            {
                // Header is the AudioPlayerContentView named in the XAML, so it exists only after
                // InitializeComponent has run.
                Header.BusyChanged (value);
            });
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "CanSeekChangedMessage");
            MessagingCenter.Instance.Subscribe<AudioPlayerViewModel, bool>(this, "CanSeekChangedMessage", (sender, value) =>
            {
                Header.CanSeekChanged (value);
            });
        }

        /// <summary>
        /// Both subscriptions are dropped here but only recreated in the constructor, so a page
        /// shown again receives no further header updates.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "IsBusyChangedMessage");
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "CanSeekChangedMessage");
            base.OnDisappearing ();
        }
    }
}
