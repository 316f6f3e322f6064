/*
 * The device record listed by GetDevicesAsync. Here DeviceTypeName is a string rather than the
 * enum, and LastSeen is a non-nullable timestamp.
 */
using System;

namespace PelriRia.Rest.Internal.Accounts.Models.v1 {
    public class AccountDeviceModel {

        public int Id { get; set; }
        public string DeviceId { get; set; }
        public string DeviceTypeName { get; set; }
        public string Os { get; set; }
        public string OsVersion { get; set; }
        public DateTime LastSeen { get; set; }
        public string Label { get; set; }
        public string ModelName { get; set; }
    }
}
