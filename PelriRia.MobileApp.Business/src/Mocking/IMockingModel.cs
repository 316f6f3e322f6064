/*
 * Holds a current product id and a last-view reload flag as settable state.
 */
namespace PelriRia.MobileApp.Business.Mocking
{
public interface IMockingModel
{
    int CurrentProductId { get; set; }
    bool LastViewReloaded { get; set; }
}
}
