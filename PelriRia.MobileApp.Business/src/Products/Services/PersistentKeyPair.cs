/*
 * Makes internals visible to the unit test assembly and keeps one process-wide static key pair.
 */
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Pelriria.MobileApp.Business.UnitTest")]

namespace PelriRia.MobileApp.Business.Products.Services
{
internal static class PersistentKeyPair
{
    public static KeyPair KeyPair;
}
}
