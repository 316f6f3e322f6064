/*
 * Starts an in-app subscription purchase and synchronizes purchases; each call reports success as
 * a boolean.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System.Threading.Tasks;

public interface IInAppPurchaseService
{
    Task<bool> Subscribe();

    Task<bool> Synchronize();
}
}
