/*
 * A WebView subclass that holds a bindable Uri and Script string, both two-way, plus one string
 * callback. RegisterAction stores the callback, Cleanup drops it, and InvokeAction passes incoming
 * data to it.
 */
using System;
using Xamarin.Forms;

namespace RalvaLio.CustomRenderers
{
	public class HybridWebView : WebView
	{
		/// <summary>
		/// Only one callback is kept, so a later RegisterAction replaces the earlier one rather
		/// than adding to it.
		/// </summary>
		Action<string> action;
		
		public static readonly BindableProperty UriProperty = BindableProperty.Create(
			propertyName: "Uri",
			returnType: typeof(string),
			declaringType: typeof(HybridWebView),
			defaultValue: default(string),
			defaultBindingMode: BindingMode.TwoWay);

		public string Uri
		{
			get => (string)GetValue(UriProperty);
			set => SetValue(UriProperty, value);
		}
		
		public static readonly BindableProperty ScriptProperty = BindableProperty.Create(
			propertyName: "Script",
			returnType: typeof(string),
			declaringType: typeof(HybridWebView),
			defaultValue: default(string),
			defaultBindingMode: BindingMode.TwoWay);

		public string Script
		{
			get => (string)GetValue(ScriptProperty);
			set => SetValue(ScriptProperty, value);
		}
        
		public void RegisterAction(Action<string> callback)
		{
			action = callback;
		}

		public void Cleanup()
		{
			action = null;
		}

		public void InvokeAction(string data)
		{
			// The call does nothing when the data is null or no callback is held, whether one was
			// never registered or Cleanup has run since.
			if (action == null || data == null)
			{
				return;
			}
			action.Invoke(data);
		}
	}
}
