/*
 * Creates a PelriRia REST client through a single factory method.
 */
namespace PelriRia.MobileApp.Business.Services
{
using PelriRia.Rest;

public interface IPelriRiaClientFactory
{
    IPelriRiaClient Create();
}
}
