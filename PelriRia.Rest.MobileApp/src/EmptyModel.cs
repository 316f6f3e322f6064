/*
 * Serves as the empty request body for PUT calls that send no data.
 */
namespace PelriRia.Rest.MobileApp.Models
{
    public class EmptyModel
    {

    }
}
