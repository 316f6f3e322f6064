/*
 * Generic MvvmCross base view model that also implements ReactiveUI's IReactiveObject, so
 * ReactiveUI's WhenAnyValue can observe its properties. It keeps two separate busy states: a
 * counter driven by StartWorking and StopWorking, from which IsBusy is derived, and a plain flag,
 * NewIsBusy, whose negation is published as NotBusyObservable. Localized text comes from an
 * ILocalizationService resolved from the IoC container: a global binder, plus a per-view-model
 * binder chosen by the runtime type name. It also provides a back command that closes this view
 * model and a helper that navigates to the home view model.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using ReactiveUI;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public abstract class BaseViewModel<TParameter> : MvxViewModel<TParameter>, IReactiveObject
          where TParameter : class
    {
        readonly ILocalizationService localizationService;


        public BaseViewModel(IMvxNavigationService navigationService)
        {
            // Observes NewIsBusy and emits its negation; for example, setting NewIsBusy to true
            // pushes false. This relies on the setter's change notification reaching ReactiveUI
            // through the IReactiveObject implementation at the end of the class.
            NotBusyObservable = this.WhenAnyValue(vm => vm.NewIsBusy, busy => !busy);

            // Resolved from the container rather than injected, so ILocalizationService must be
            // registered before any subclass is constructed.
            localizationService = Mvx.IoCProvider.Resolve<ILocalizationService>();
            this.navigationService = navigationService;


            this.BackCommand = new MvxCommand(ExecuteBackCommand);


        }
        public bool IsInternetAvailable
        {
            // Checked live on every read. Only full Internet access counts; constrained,
            // local-only or unknown access all return false.
            get => Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        /// <summary>
        /// Raising the change notification lets bindings pick up a replaced observable.
        /// </summary>
        public virtual IObservable<bool> NotBusyObservable
        {
            get => _notBusyObs;
            set
            {
                _notBusyObs = value;
                RaisePropertyChanged(nameof(NotBusyObservable));
            }
        }

        /// <summary>
        /// Raises the notification even when the value does not change. That notification is what
        /// drives NotBusyObservable; this flag is independent of BusyCounter and IsBusy.
        /// </summary>
        public virtual bool NewIsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                RaisePropertyChanged(nameof(NewIsBusy));
            }
        }

        public IMvxCommand BackCommand { get; private set; }

        public IMvxLanguageBinder GeneralTextSource
        {
            get
            {
                return localizationService.GlobalResource;
            }
        }

        /// <summary>
        /// Loaded lazily once per instance and keyed by the runtime type name. For example, an
        /// ExplorerViewModel instance asks for the resources named "ExplorerViewModel".
        /// </summary>
        public IMvxLanguageBinder TextSource
        {
            get
            {
                if (textSource == null)
                {
                    textSource = localizationService.GetResourcesForViewModel(this.GetType().Name);
                }
                return textSource;
            }
        }

        /// <summary>
        /// Clamped at zero. IsBusy is also notified because it is computed from this value. For
        /// example, StopWorking at 0 computes -1 and stores 0.
        /// </summary>
        protected virtual int BusyCounter
        {
            get { return busyCounter; }
            set
            {
                busyCounter = value < 0 ? 0 : value;
                this.RaisePropertyChanged(() => BusyCounter);
                this.RaisePropertyChanged(() => IsBusy);
            }
        }
        public virtual bool IsBusy
        {
            get => BusyCounter > 0;
        }

        IObservable<bool> _notBusyObs;

        bool _isBusy;

        IMvxLanguageBinder textSource;

        int busyCounter;

        string busyMessage;

        /// <summary>
        /// Notifies only when the message actually changes.
        /// </summary>
        public string BusyMessage
        {
            get { return busyMessage; }
            set
            {
                if (busyMessage == value)
                    return;

                busyMessage = value;

                this.RaisePropertyChanged(() => BusyMessage);
            }
        }

        protected IMvxNavigationService navigationService;

        public string LocalizedText(string key)
        {
            return TextSource.GetText(key);
        }

        public string LocalizedGeneralText(string key)
        {
            return GeneralTextSource.GetText(key);
        }

        public System.Threading.Tasks.Task NavigateToHome()
        {
            return navigationService.Navigate<HomeViewModel>();
        }

        /// <summary>
        /// Calls nest: two StartWorking calls followed by one StopWorking leave the counter at 1,
        /// so IsBusy stays true. A null message keeps the previous BusyMessage.
        /// </summary>
        public void StartWorking(string busyMessage = null)
        {
            if (busyMessage != null)
                BusyMessage = busyMessage;

            BusyCounter++;
        }

        public void StopWorking()
        {
            BusyCounter--;
        }

        protected virtual void ExecuteBackCommand()
        {
            this.navigationService.Close(this);
        }

        /// <summary>
        /// ReactiveUI raises its notifications through this method, which forwards them to
        /// MvvmCross's PropertyChanged so both frameworks see the same events.
        /// </summary>
        void IReactiveObject.RaisePropertyChanged(PropertyChangedEventArgs args)
        {
            this.RaisePropertyChanged(args);
        }

        public void RaisePropertyChanging(PropertyChangingEventArgs args)
        {
            base.RaisePropertyChanging(args);
        }

    }
}
