/*
 * Reads and writes a registration-tracking record by id. Writes take the input model, which has no
 * application fields.
 */
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts {
    public interface IAccountRegisterTrackingRequest : IPelriRiaRequest {
        Task<AccountRegisterTrackingModel> GetAccountRegisterTrackingModelById(int id);

        Task SetAccountRegisterTrackingAsync(int id, AccountRegisterTrackingInputModel input);
    }
}
