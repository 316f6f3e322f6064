/*
 * Reports asynchronously whether a network is currently available.
 */
namespace PelriRia.MobileApp.Business.Services
{
using System.Threading.Tasks;

public interface INetworkStatusService
{
    Task<bool> IsNetworkAvailable();
}
}
