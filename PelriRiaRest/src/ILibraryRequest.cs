/*
 * Adds no members to IPelriRiaRequest; Error is all it exposes.
 */
namespace PelriRia.Rest
{
    public interface ILibraryRequest : IPelriRiaRequest
    {
    }
}
