/*
 * Supplies the current Android Context to services that need one.
 */
using Android.Content;

namespace PelriRia.MobileApp.AndroidBase.Services
{
	public interface IContextManager
	{
		Context GetCurrentContext();
	}
}
