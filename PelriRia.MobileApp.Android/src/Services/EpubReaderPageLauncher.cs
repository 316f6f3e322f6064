/*
 * Opens reader and player screens. Each launcher builds an MVVM navigation request for a reader
 * view model, packs the file path, password and product id into a bundle, and hands the request to
 * the view dispatcher. A separate check asks whether the current top activity is one of the reader
 * or player views.
 */
using MvvmCross;
using MvvmCross.Core;
using MvvmCross.Platforms.Android;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using PelriRia.Mobile.ViewModels;
using PelriRia.Mobile.ViewModels.Parameters;
using PelriRia.MobileApp.Android.Views;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.Services;

namespace PelriRia.MobileApp.Android.Services
{
    public class EpubReaderPageLauncher : IEpubReaderPageLauncher
    {
        private readonly IMvxViewDispatcher viewDispatcher;

        public EpubReaderPageLauncher(IMvxViewDispatcher viewDispatcher)
        {
            this.viewDispatcher = viewDispatcher;
        }

        /// <summary>
        /// Resolved on each read, so the result reflects whichever activity is on top at that
        /// moment; it is true for the PDF, Readium and native audio player views.
        /// </summary>
        public bool IsUserReadingBook
        {
            get
            {
                IMvxAndroidCurrentTopActivity currentActivity = Mvx.IoCProvider.Resolve<IMvxAndroidCurrentTopActivity>();

                return currentActivity.Activity is PdfReaderView || currentActivity.Activity is ReadiumReaderView || currentActivity.Activity is NativeFormsAudioPlayerView;
            }
        }

        public void Start(string filePath, string password, ProductModel product, bool isExtract)
        {
            // The product is passed as null here, so only its id reaches the Readium reader,
            // unlike the PDF and audio launchers.
            ReaderViewModelParameters parametersModel = new ReaderViewModelParameters(product.Id, filePath, password, null);

            // The parameters are flattened to a simple property dictionary because the bundle
            // carries plain values; the third argument is left at its default.
            MvxViewModelRequest viewModelRequest = new MvxViewModelRequest(typeof(ReadiumReaderViewModel),
                    new MvxBundle(parametersModel.ToSimplePropertyDictionary()),
                    default);

            viewDispatcher.ShowViewModel(viewModelRequest);
        }

        public void StartPdfReader(string filePath, string password, ProductModel product, bool isExtract)
        {
            ReaderViewModelParameters parametersModel = new ReaderViewModelParameters(product.Id, filePath, password, product);

            MvxViewModelRequest viewModelRequest = new MvxViewModelRequest(typeof(PdfReaderViewModel),
                    new MvxBundle(parametersModel.ToSimplePropertyDictionary()),
                    default);

            viewDispatcher.ShowViewModel(viewModelRequest);
        }
        public void StartAudioReader(string filePath, string password, ProductModel product, bool isExtract)
        {
            ReaderViewModelParameters parametersModel = new ReaderViewModelParameters(product.Id, filePath, password, product);

            MvxViewModelRequest viewModelRequest = new MvxViewModelRequest(typeof(AudioPlayerViewModel),
                    new MvxBundle(parametersModel.ToSimplePropertyDictionary()),
                    default);

            viewDispatcher.ShowViewModel(viewModelRequest);
        }


        /// <summary>
        /// Opens the same audio player view model as StartAudioReader with the same parameters;
        /// only the argument order differs.
        /// </summary>
        public void StartStreaming(ProductModel product, string filepath, string password, bool isExtract)
        {
            ReaderViewModelParameters parametersModel = new ReaderViewModelParameters(product.Id,filepath, password,  product);

            MvxViewModelRequest viewModelRequest = new MvxViewModelRequest(typeof(AudioPlayerViewModel),
                    new MvxBundle(parametersModel.ToSimplePropertyDictionary()),
                    default);


            viewDispatcher.ShowViewModel(viewModelRequest);
         
        }
    }
}
