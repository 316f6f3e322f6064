/*
 * Device categories. Phone is 0, and Tablet, TV and Computer follow as 1, 2 and 3.
 */
namespace PelriRia.Rest.Internal.Accounts {
    public enum DeviceTypeName {
        Phone = 0,
        Tablet,
        TV,
        Computer
    }
}
