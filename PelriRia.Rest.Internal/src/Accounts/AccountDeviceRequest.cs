/*
 * Registers or updates a device for the current account with a PUT of a JSON body, and lists the
 * account's devices. Unlike most calls here, the write opens its own client and sends the request
 * directly instead of going through a helper. It then passes a non-success response to
 * AddErrorsAsync.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts
{

    internal class AccountDeviceRequest : PelriRiaRequest, IAccountDeviceRequest
    {
        public AccountDeviceRequest(System.Func<DisposableClient> clientFactory, string autorizationToken)
            : base(clientFactory, autorizationToken)
        {

        }

        public async Task CreateOrUpdateDeviceAsync(DeviceTypeName deviceTypeName, string deviceId, string os, string osVersion, string label, string modelName)
        {
            using (var dclient = this.CreateClient())
            {
                var client = dclient.Client;
                var route = "api/v1/accounts/devices";
                // The anonymous object's property names become the body's field names, so renaming
                // a parameter changes what is sent; deviceType is the enum member's name as given
                // by ToString.
                var jsonContent = this.GetContent(
                    new
                    {
                        os,
                        osVersion,
                        deviceId = deviceId,
                        deviceType = deviceTypeName.ToString(),
                        label,
                        modelName
                    });
                var response = await client.PutAsync(this.GetUri(route), jsonContent).ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    await this.AddErrorsAsync(response).ConfigureAwait(false);
                }
            }

        }

        public Task<IEnumerable<AccountDeviceModel>> GetDevicesAsync()
        {
            var route = "api/v1/accounts/devices";
            return this.GetEnumerableAsync<AccountDeviceModel>(route);
        }
    }
}
