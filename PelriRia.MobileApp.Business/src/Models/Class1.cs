/*
 * An internal class with no members; it holds no data and no behaviour.
 */
namespace PelriRia.MobileApp.Business.Models
{
    class Class1
    {
    }
}
