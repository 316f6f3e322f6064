/*
 * Starts the app's MainApplication on the host, then runs Forms.Init and Setup.Initialize on the
 * UI thread, in the order the phone uses. It then collects every type in the app assembly marked
 * with an activity or fragment presentation attribute. From each, it takes the view model named in
 * its generic base class. Each view model is then constructed through the MvvmCross IoC provider
 * on the UI thread, so a missing registration fails the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.App;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using PelriRia.MobileApp.Android;
using Xunit;

namespace PelriRia.Tests.AndroidApp
{
    public class SetupTests
    {
        /// <summary>The view model of a screen: the type argument of its MvxActivity/MvxFragment base.</summary>
        private static Type ViewModelOf(Type view)
        {
            // Walks up the base-class chain and returns the first generic argument that implements
            // IMvxViewModel. For a screen deriving from MvxFragment<SomeViewModel>, the first
            // generic base it meets yields SomeViewModel.
            for (var type = view; type != null; type = type.BaseType)
            {
                var argument = type.IsGenericType ? type.GetGenericArguments().FirstOrDefault(typeof(IMvxViewModel).IsAssignableFrom) : null;
                if (argument != null)
                    return argument;
            }
            throw new InvalidOperationException(view + " has no view model");
        }

        [Fact]
        public void EveryScreenViewModelResolvesAfterCreateApp()
        {
            // A GUID in "N" format (32 hex digits, no dashes) gives every run its own data folder.
            AndroidHost.DataFolder = Path.Combine(Path.GetTempPath(), "app-head-" + Guid.NewGuid().ToString("N"));
            AndroidHost.CreateApplication(typeof(MainApplication));
            // On the phone Forms is started by the splash screen before the app's Initialize runs.
            AndroidHost.RunOnUiThread(() =>
            {
                Xamarin.Forms.Forms.Init(Application.Context, null);
                new Setup().Initialize();
            });

            var screens = typeof(Setup).Assembly.GetTypes()
                .Where(t => t.IsDefined(typeof(MvxActivityPresentationAttribute)) || t.IsDefined(typeof(MvxFragmentPresentationAttribute)))
                .ToList();
            // The screen count is pinned, so adding or removing a presentation attribute makes
            // this fail until the number is updated.
            Assert.Equal(16, screens.Count);

            // IoCConstruct is generic and the view model types are only known at run time, so the
            // method is closed over each type with MakeGenericMethod.
            var construct = typeof(IMvxIoCProvider).GetMethod(nameof(IMvxIoCProvider.IoCConstruct));
            foreach (var viewModel in screens.Select(ViewModelOf))
            {
                // Reflection wraps any exception from construction in a TargetInvocationException.
                // The constructed object comes back as the result of RunOnUiThread.
                var built = AndroidHost.RunOnUiThread(() => construct.MakeGenericMethod(viewModel).Invoke(Mvx.IoCProvider, null));
                Assert.IsType(viewModel, built);
            }
        }
    }
}
