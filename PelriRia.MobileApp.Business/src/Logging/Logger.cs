/*
 * Resolves the registered ILogger from the MvvmCross IoC container on each call and forwards the
 * message to it.
 */
using MvvmCross;

namespace PelriRia.MobileApp.Business.Logging
{
	public static class Logger
	{
		public static void Log(string msg)
		{
			var logger = Mvx.IoCProvider.Resolve<ILogger>();
			logger.Log(msg);
		}
	}
}
