/*
 * Base for bindable models, offering a setter that raises only on change, a setter that always
 * raises, and a direct raise.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PelriRia.MobileApp.Business.Shared
{
    public class BindableModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts with an empty handler, so raising the event never needs a null check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = (c, d) => { };

        protected virtual void SetProperty<T>(ref T member, T val, [CallerMemberName] string propertyName = null)
        {
            // object.Equals compares values, so setting "a" over "a" raises nothing, whereas
            // SetPropertyState below always raises.
            if (object.Equals(member, val)) return;

            member = val;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void SetPropertyState<T>(ref T member, T val, [CallerMemberName] string propertyName = null)
        {
            member = val;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
