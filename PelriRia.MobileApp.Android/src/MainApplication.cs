/*
 * Android application class that hands start-up to MvvmCross, pairing the platform Setup with the
 * shared App.
 */
using System;
using Android.App;
using Android.Runtime;
using MvvmCross.Platforms.Android.Views;
using PelriRia.Mobile.ViewModels;

namespace PelriRia.MobileApp.Android
{
    [Application]
    public class MainApplication : MvxAndroidApplication<Setup, App>
    {
        /// <summary>
        /// Xamarin.Android calls this constructor when it wraps the Java-side application object,
        /// so it has to keep this signature.
        /// </summary>
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
