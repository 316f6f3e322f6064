/*
 * Holds the signed-in account's profile, token and subscription state as bindable properties.
 * Every setter stores the value and then raises PropertyChanged with the property's own name, even
 * when the value is unchanged. EnableSubscription and DisableSubscription flip IsSubscriber and
 * then raise their own event, so both kinds of listener hear about the change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PelriRia.MobileApp.Business.Accounts
{
    public class CurrentAccountModel : INotifyPropertyChanged
    {
        private bool isSubscriber;
        private Guid trackingId;
        private string imageUrl;
        private string token;
        private string email;
        private string userName;
        private string cobranding;
        private bool additionnalRightRequired;
        private DateTime? additionnalRightExpiration;
        private int id;

        public int Id
        {
            get { return id; }
            set { id = value; NotifyPropertyChanged(); }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; NotifyPropertyChanged(); }
        }

        public string Email
        {
            get { return email; }
            set { email = value; NotifyPropertyChanged(); }
        }

        public string Token
        {
            get { return token; }
            set { token = value; NotifyPropertyChanged(); }
        }

        public string ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; NotifyPropertyChanged(); }
        }

        public Guid TrackingId
        {
            get { return trackingId; }
            set { trackingId = value; NotifyPropertyChanged(); }
        }

        public bool IsSubscriber
        {
            get { return isSubscriber; }
            set { isSubscriber = value; NotifyPropertyChanged(); }
        }

        public string Cobranding
        {
            get { return cobranding; }
            set { cobranding = value; NotifyPropertyChanged(); }
        }

        public bool AdditionnalRightRequired
        {
            get { return additionnalRightRequired; }
            set { additionnalRightRequired = value; NotifyPropertyChanged(); }
        }

        public DateTime? AdditionnalRightExpiration
        {
            get { return additionnalRightExpiration; }
            set { additionnalRightExpiration = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised only by EnableSubscription and DisableSubscription; assigning IsSubscriber
        /// directly raises PropertyChanged alone.
        /// </summary>
        public event EventHandler OnSubscriptionEnabled;
        public event EventHandler OnSubscriptionDisabled;

        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so a call from the
        /// Email setter reports "Email". With no subscribers, nothing is raised.
        /// </summary>
        protected void NotifyPropertyChanged([CallerMemberName]string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// IsSubscriber is set before OnSubscriptionEnabled fires, so its handlers, and the
        /// PropertyChanged handlers before them, already read true.
        /// </summary>
        public void EnableSubscription()
        {
            IsSubscriber = true;

            OnSubscriptionEnabled?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Works like EnableSubscription: PropertyChanged for IsSubscriber comes first, then
        /// OnSubscriptionDisabled, with IsSubscriber already false.
        /// </summary>
        public void DisableSubscription()
        {
            IsSubscriber = false;

            OnSubscriptionDisabled?.Invoke(this, EventArgs.Empty);
        }
    }
}
