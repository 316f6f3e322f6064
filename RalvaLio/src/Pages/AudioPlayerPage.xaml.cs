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
            SubscribeHeader();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing ();
            SubscribeHeader();
        }

        void SubscribeHeader()
        {
            // Unsubscribing before subscribing keeps a second construction or appearing on the same
            // instance from registering a duplicate handler that would update the header twice.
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
        /// Both subscriptions are dropped here and recreated in OnAppearing, so a page
        /// shown again keeps receiving header updates.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "IsBusyChangedMessage");
            MessagingCenter.Instance.Unsubscribe<AudioPlayerViewModel, bool>(this, "CanSeekChangedMessage");
            base.OnDisappearing ();
        }
    }
}
