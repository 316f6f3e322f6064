/*
 * Extension on IAccountProvider that tags AppCenter with the current account's user name, email
 * and id. It does nothing when CurrentAccount is null.
 */
namespace PelriRia.MobileApp.Infrastructure.Helpers
{
    using Business.Accounts.Services;
    using Microsoft.AppCenter;

    public static class AppCenterHelper
    {
        public static void AppCenterIdentify(this IAccountProvider accountProvider)
        {
            var account = accountProvider.CurrentAccount;
            if (account == null)
                return;

            // Also skipped until AppCenter.Configured is true, so an early call sets no
            // properties.
            if (!AppCenter.Configured)
                return;
            var prop = new CustomProperties();
            prop.Set("UserName", account.UserName);
            prop.Set("Email", account.Email);
            prop.Set("UserId", account.Id.ToString());
            AppCenter.SetCustomProperties(prop);
        }
    }
}
