/*
 * Bindable reading settings (font size, font name, night mode and user id) that notify listeners
 * on each assignment.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PelriRia.MobileApp.Business.Settings
{
    public class UserSettingsModel : INotifyPropertyChanged
    {
        private int fontSize;
        private string fontName;
        private bool nightMode;
        private int userId;

        public int FontSize
        {
            get { return fontSize; }
            // PropertyChanged is raised on every set, even when the new value equals the old one,
            // and CallerMemberName fills in FontSize.
            set { fontSize = value; NotifyPropertyChanged(); }
        }

        public string FontName
        {
            get { return fontName; }
            set { fontName = value; NotifyPropertyChanged(); }
        }

        public bool NightMode
        {
            get { return nightMode; }
            set { nightMode = value; NotifyPropertyChanged(); }
        }

        public int UserId
        {
            get { return userId; }
            set { userId = value; NotifyPropertyChanged(); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged([CallerMemberName] String propertyName = null)
        {
            // Copying the delegate first means a listener removed between the check and the call
            // cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));

        }
    }
}
