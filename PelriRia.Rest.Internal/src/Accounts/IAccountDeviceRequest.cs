/*
 * Registers or updates a device and lists devices. The device type goes in as the DeviceTypeName
 * enum, and GetDevicesAsync takes no account id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.Rest.Internal.Accounts.Models.v1;

namespace PelriRia.Rest.Internal.Accounts {
    public interface IAccountDeviceRequest : IPelriRiaRequest {
        Task CreateOrUpdateDeviceAsync(DeviceTypeName deviceTypeName, string deviceId, string os, string osVersion, string label, string modelName);

        Task<IEnumerable<AccountDeviceModel>> GetDevicesAsync();
    }
}
