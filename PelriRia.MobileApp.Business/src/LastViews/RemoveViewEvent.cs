/*
 * A ViewEvent marker; LastViewRemoteService deletes that view instead of posting it.
 */
using PelriRia.MobileApp.Business.LastViews;

namespace PelriRia.MobileApp.Business.LastViews
{
    public  class RemoveViewEvent : ViewEvent
    {
        public RemoveViewEvent() : base()
        {
        }
    }
}
