/*
 * Declares the app brand enum and a keyed event registry that raises handlers either directly or
 * on the UI thread.
 */
namespace PelriRia.MobileApp.Business.Helpers
{
using System;
using Xamarin.Forms;

public enum Brand
{
    Pelriria,
    Oblaza
}

public interface IEventSet
{
    void Add(string key, Delegate handler);
    void Remove(string key, Delegate handler);
    void RaiseOnUI(string key, object sender, EventArgs e);
    void Raise(string key, object sender, EventArgs e);
}
}
