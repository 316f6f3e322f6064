/*
 * Declares conversion of objects to and from text, with untyped and class-constrained typed
 * deserialization.
 */
namespace PelriRia.MobileApp.Infrastructure.Serialization
{
    public interface ITextSerializer
    {
        object Deserialize(string text);
        T Deserialize<T>(string text) where T : class;
        string Serialize<T>(T obj) where T : class;
    }
}
