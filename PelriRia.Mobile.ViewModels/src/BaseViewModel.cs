/*
 * Provides the same busy counter, localization and back navigation as the navigation base class,
 * but for plain MvvmCross view models, and adds an internet-availability check. StartWorking and
 * StopWorking move a counter that is clamped at zero. Every counter change is copied into
 * NewIsBusy, and NotBusyObservable emits its inverse. From Initialize until ViewDisappearing, the
 * view model listens to its own PropertyChanged event, so subclasses get an OnBusySet call
 * whenever NewIsBusy is assigned.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class BaseViewModel : MvxViewModel, IReactiveObject
    {
        readonly ILocalizationService localizationService;

        public BaseViewModel(IMvxNavigationService navigationService)
        {
            // Resolved from the container rather than passed in, so ILocalizationService must be
            // registered before construction.
            localizationService = Mvx.IoCProvider.Resolve<ILocalizationService>();

            _navigationService = navigationService;


            this.BackCommand = new MvxCommand(ExecuteBackCommand);

            // Recomputes NewIsBusy from the counter on each BusyCounter change; this assignment
            // also reaches OnBusySet once the self-subscription is active.
            this.WhenAnyValue(vm => vm.BusyCounter).Subscribe(truth =>
            {
                NewIsBusy = IsBusy;
            });

            NotBusyObservable = this.WhenAnyValue(vm => vm.NewIsBusy, busy => !busy);
        }
        public bool IsInternetAvailable
        {
            // The current network state is read on every access and no change notification is
            // raised, so bindings will not refresh on their own.
            get => Connectivity.NetworkAccess == NetworkAccess.Internet;
        }

        public IObservable<bool> NotBusyObservable { get; set; }
        public virtual bool IsBusy
        {
            get => BusyCounter > 0;
        }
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
                var s = localizationService.GlobalResource;
                return s;
            }
        }

        public IMvxLanguageBinder TextSource
        {
            get
            {
                if (textSource == null)
                {
                    // Cached per instance and keyed by the runtime type name, so a subclass looks
                    // up its own resource set.
                    textSource = localizationService.GetResourcesForViewModel(this.GetType().Name);
                }
                return textSource;
            }
        }

        protected virtual int BusyCounter
        {
            get { return busyCounter; }
            set
            {
                // Example: with the counter at 0, StopWorking assigns -1, which is stored as 0,
                // and IsBusy stays false.
                busyCounter = value < 0 ? 0 : value;
                this.RaisePropertyChanged(() => BusyCounter);
                this.RaisePropertyChanged(() => IsBusy);
            }
        }

        IMvxLanguageBinder textSource;

        protected IMvxNavigationService _navigationService;

        int busyCounter;

        string busyMessage;

        bool _isBusy;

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

        public async Task BackHome()
        {
            await _navigationService.Navigate<HomeViewModel>();
        }

        public IMvxLanguageBinder TextSourceForType<T>()
        {
            return localizationService.GetResourcesForViewModel(typeof(T).Name);
        }

        public string LocalizedTextForType<T>(string key)
        {
            return TextSourceForType<T>().GetText(key);
        }

        public override Task Initialize()
        {
            // The subscription starts only here, so NewIsBusy changes made in the constructor do
            // not reach OnBusySet.
            PropertyChanged += BasePropertyChanged;

            return base.Initialize();
        }

        public override void ViewDisappearing()
        {
            // The flag is cleared before unsubscribing, so subclasses still receive
            // OnBusySet(false) as the view goes away.
            NewIsBusy = false;

            PropertyChanged -= BasePropertyChanged;

            base.ViewDisappearing();
        }

        private void BasePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every notification of NewIsBusy triggers the hook, including a repeat of the same
            // value, because the setter does not compare values.
            if (e.PropertyName == nameof(NewIsBusy))
            {
                OnBusySet(NewIsBusy);
            }
        }

        /// <summary>
        /// This is an empty hook that subclasses override to react to busy changes, for example by
        /// showing or hiding a loading indicator.
        /// </summary>
        protected virtual void OnBusySet(bool busyValue)
        {
        }

        /// <summary>
        /// Unlike BackHome, this returns the navigation task without awaiting it, so the caller
        /// decides whether to await.
        /// </summary>
        public Task NavigateToHome()
        {
            return _navigationService.Navigate<HomeViewModel>();
        }

        public string LocalizedText(string key)
        {
            return TextSource.GetText(key);
        }

        public string LocalizedGeneralText(string key)
        {
            return GeneralTextSource.GetText(key);
        }

        /// <summary>
        /// Nested calls add up; the busy state ends only after a matching number of StopWorking
        /// calls. A null message leaves BusyMessage unchanged.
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
            _navigationService.Close(this);
        }

        /// <summary>
        /// Forwards ReactiveUI's property notifications through MvvmCross's own raise method, so
        /// WhenAnyValue and MvvmCross bindings observe the same event.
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
