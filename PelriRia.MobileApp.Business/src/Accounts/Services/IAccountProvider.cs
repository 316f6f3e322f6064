/*
 * Holds the signed-in account and guest-mode state; AccountService sets CurrentAccount after a
 * successful sign-in.
 */
namespace PelriRia.MobileApp.Business.Accounts.Services
{
public interface IAccountProvider
{
    void EnableGuestMode();
    void DisableGuestMode();

    bool IsAuthenticated { get; }
    bool IsGuestUser { get; }
    CurrentAccountModel CurrentAccount { get; set; }

    void LogOut();
}
}
