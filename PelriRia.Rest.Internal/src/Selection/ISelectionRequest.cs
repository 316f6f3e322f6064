/*
 * Declares one search call that maps a SelectionSearchInputModel to a SelectionSearchOutputModel.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Selection.Models;

namespace PelriRia.Rest.Internal.Selection
{
    public interface ISelectionRequest : IPelriRiaRequest
    {
        Task<SelectionSearchOutputModel> SearchAsync(SelectionSearchInputModel input);
    }
}
