/*
 * Bus command whose only payload is a settable list of ProductRightsModel entries.
 */
using System.Collections.Generic;
using PelriRia.MobileApp.Business.Products;
using PelriRia.MobileApp.EventSourcing.Messaging;

namespace PelriRia.MobileApp.Business.Rights.Commands
{
    public class SaveRights : BusCommand
    {
        public List<ProductRightsModel> RightsModels
        {
            get; set;
        }
    }
}
