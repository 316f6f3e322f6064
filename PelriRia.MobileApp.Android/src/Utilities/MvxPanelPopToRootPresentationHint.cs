/*
 * An empty presentation hint whose type alone is the signal to a presenter.
 */
using MvvmCross.ViewModels;

namespace PelriRia.MobileApp.Android.Utilities
{
    public class MvxPanelPopToRootPresentationHint : MvxPresentationHint { }
}
