/*
 * Declares the app-level login flow: showing the main page, logging out, starting Facebook connect
 * with a validation-error callback, an after-action and an optional promo code, and ending the
 * app.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Shared;

namespace PelriRia.MobileApp.Infrastructure.Authentication
{
    public interface ILoginManager
    {
        Task ShowMainPage();
        Task LogOut();
        Task LaunchFacebookConnect(Action<IEnumerable<FieldValidationError>> callback, Action afterAction, string promoCode = null);
        Task KillApp();
    }
}
