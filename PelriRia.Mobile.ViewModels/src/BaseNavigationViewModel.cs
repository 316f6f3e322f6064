/*
 * Keeps a view model's busy state, localized text and back navigation on top of MvvmCross while
 * exposing them to ReactiveUI. Callers pair StartWorking and StopWorking, which move a counter
 * that never drops below zero. Each counter change is copied into NewIsBusy, and NotBusyObservable
 * emits the inverse of that flag. Text comes from a localization service taken from the MvvmCross
 * container: one global resource set, plus one set looked up by view-model type name.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Localization;
using MvvmCross.Logging;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using ReactiveUI;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using PelriRia.MobileApp;
using PelriRia.MobileApp.Services;

namespace PelriRia.Mobile.ViewModels
{
    public class BaseNavigationViewModel : MvxNavigationViewModel, IReactiveObject
    {
        readonly ILocalizationService localizationService;

        public BaseNavigationViewModel(IMvxLogProvider logProvider, IMvxNavigationService navigationService) : base(logProvider, navigationService)
        {
            // The service is resolved from the container, not injected, so it must be registered
            // before any view model is built.
            localizationService = Mvx.IoCProvider.Resolve<ILocalizationService>();


            this.navigationService = navigationService;


            this.BackCommand = new MvxCommand(ExecuteBackCommand);


            // Each BusyCounter notification copies the derived IsBusy into the settable NewIsBusy,
            // so NewIsBusy follows the counter unless something writes it directly.
            this.WhenAnyValue(vm => vm.BusyCounter).Subscribe(truth =>
            {
                NewIsBusy = IsBusy;
            });

            // Emits true whenever NewIsBusy is false, so it can gate commands while work is
            // running.
            NotBusyObservable = this.WhenAnyValue(vm => vm.NewIsBusy, busy => !busy);
        }

        public IObservable<bool> NotBusyObservable { get; set; }

        public virtual bool IsBusy
        {
            get { return BusyCounter > 0; }
        }

        public virtual bool NewIsBusy
        {
            get => _isBusy;
            // There is no equality check, so every assignment raises a notification, even one that
            // sets the same value again.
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
                    // The lookup uses the runtime type name, so each subclass gets its own
                    // resources; the result is cached per instance.
                    textSource = localizationService.GetResourcesForViewModel(this.GetType().Name);
                }
                return textSource;
            }
        }

        public IMvxLanguageBinder TextSourceForType<T>()
        {
            // Unlike TextSource, this is not cached, so each call performs a fresh lookup.
            return localizationService.GetResourcesForViewModel(typeof(T).Name);
        }

        public string LocalizedTextForType<T>(string key)
        {
            return TextSourceForType<T>().GetText(key);
        }

        protected virtual int BusyCounter
        {
            get { return busyCounter; }
            set
            {
                // Negative values are clamped, so a StopWorking with no matching StartWorking
                // leaves 0 rather than -1; both notifications still fire.
                busyCounter = value < 0 ? 0 : value;
                this.RaisePropertyChanged(() => BusyCounter);
                this.RaisePropertyChanged(() => IsBusy);
            }
        }

        IMvxLanguageBinder textSource;

        protected IMvxNavigationService navigationService;

        public async Task BackHome()
        {
            await navigationService.Navigate<HomeViewModel>();
        }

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

        public override void ViewDisappearing()
        {
            // Only the flag is cleared; BusyCounter is left as is, so the next counter change sets
            // NewIsBusy from it again.
            NewIsBusy = false;
            base.ViewDisappearing();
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
        /// Calls can nest: two StartWorking calls and then one StopWorking leave the counter at 1,
        /// so the view model is still busy. A null message keeps the previous BusyMessage.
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
        /// ReactiveUI notifications are routed into MvvmCross's own PropertyChanged raising, so
        /// both frameworks see one event stream.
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
