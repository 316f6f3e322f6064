/*
 * Holds two settable values for IMockingModel: a current product id and a last-view-reloaded flag.
 */
using PelriRia.MobileApp.Business.Models;

namespace PelriRia.MobileApp.Business.Mocking
{
    public class PelriRiaMockingModel : IMockingModel
    {
        public int CurrentProductId { get; set; }

        public bool LastViewReloaded { get; set; }
    }
}
