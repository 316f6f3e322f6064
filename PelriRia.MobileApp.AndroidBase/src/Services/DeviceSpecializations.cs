/*
 * Groups the Android implementations of device-level services behind IDeviceSpecializations. The
 * constructor builds each service once from the shared context manager, and the getters hand out
 * those same instances. Display and Network are the exceptions: they are forwarded to
 * AndroidDevice, so each read yields a new object. DeviceInfosModel is mapped again from the
 * hardware and device objects every time it is read.
 */
using PelriRia.MobileApp.AndroidBase.Helpers;
using PelriRia.MobileApp.Business.LicenseManagement;
using PelriRia.MobileApp.Business.Services;
using PelriRia.MobileApp.Infrastructure.Graphics;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class DeviceSpecializations : IDeviceSpecializations
    {
        private readonly IDevice device;
        private readonly IPelriRiaDisplay pelriRiaDisplay;
        private readonly IFileService fileService;
        private readonly INetworkStatusService networkStatus;
        private readonly IPhoneService phone;
        private readonly IPelririaHardware hardware;

        public DeviceSpecializations(IContextManager contextManager)
        {
            device = new AndroidDevice(contextManager);
            // The display wrapper receives the Display created by this one read and keeps using
            // it.
            pelriRiaDisplay = new AndroidPelriRiaDisplay(device.Display);
            fileService = new AndroidFileService();
            networkStatus = new NetworkStatusService();
            // This PhoneService is separate from the ones that AndroidDevice.PhoneService creates
            // on each read.
            phone = new PhoneService(contextManager);
            hardware = new PelririaHardware(contextManager);
        }

        public IDevice Device
        {
            get
            {
                return device;
            }
        }

        public IDisplay Display
        {
            get
            {
                // Returns a new Display on each read, not the one wrapped by pelriRiaDisplay.
                return device.Display;
            }
        }

        public INetwork Network
        {
            get
            {
                return device.Network;
            }
        }

        public IPelriRiaDisplay PelriRiaDisplay
        {
            get
            {
                return pelriRiaDisplay;
            }
        }

        public IFileService FileService
        {
            get
            {
                return fileService;
            }
        }

        public INetworkStatusService NetworkStatus
        {
            get
            {
                return networkStatus;
            }
        }

        public IPhoneService Phone
        {
            get
            {
                return phone;
            }
        }

        public IPelririaHardware Hardware
        {
            get
            {
                return hardware;
            }
        }

        public DeviceInfosModel DeviceInfosModel
        {
            get
            {
                // The model is rebuilt on every read, so it reflects current hardware and device
                // values.
                return DeviceInfosMapper.MapToDeviceInfosModel(hardware,device);
            }
        }
    }
}
