/*
 * Reports Android device facts through the shared IDevice contract. Hardware and firmware strings
 * come straight from Build, while phone type, memory and orientation are read through the activity
 * that the injected IContextManager returns at the moment of each call. No property caches
 * anything, so every read queries the system again, and the Display, PhoneService and Network
 * properties create a new object on each read. LaunchUriAsync hands a URI to an activity that can
 * view it and reports the outcome as a boolean instead of throwing.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Net;
using Android.OS;
using Android.Telephony;
using Android.Util;
using Java.Net;
using Java.Util;
using PelriRia.MobileApp.Business.Services;
using Application = Android.App.Application;
using Orientation = PelriRia.MobileApp.Business.Services.Orientation;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class AndroidDevice : IDevice
    {
        private readonly IContextManager contextManager;

        public AndroidDevice(IContextManager contextManager)
        {
            this.contextManager = contextManager;
        }

        public DeviceType DeviceType
        {
            get
            {
                var context = contextManager.GetCurrentContext();
                var telephonyManager = (TelephonyManager)context.GetSystemService(Context.TelephonyService);
                // A device whose telephony manager reports no phone radio (PhoneType.None) is
                // classed as a tablet; any other phone type counts as a phone.
                return telephonyManager.PhoneType == PhoneType.None ? DeviceType.Tablet : DeviceType.Phone;
            }
        }

        public string Id
        {
            get
            {
                return Build.Serial;
            }
        }

        public IDisplay Display
        {
            get
            {
                // A new Display is built on every read, so two reads give two separate objects.
                return new Display();
            }
        }

        public IPhoneService PhoneService
        {
            get
            {
                // Each read wraps the same context manager in a new PhoneService.
                return new PhoneService(contextManager);
            }
        }

        public INetwork Network
        {
            get
            {
                // Like Display, a new Network is returned on each read.
                return new Network();
            }
        }

        public string Name
        {
            get { return Build.Model; }
        }

        public string FirmwareVersion
        {
            get { return Build.VERSION.Release; }
        }

        public string HardwareVersion
        {
            get { return Build.Hardware; }
        }

        public string Manufacturer
        {
            get { return Build.Manufacturer; }
        }

        public long TotalMemory
        {
            get
            {
                var context = contextManager.GetCurrentContext();
                var manager = (ActivityManager)context.GetSystemService(Context.ActivityService);
                ActivityManager.MemoryInfo memInfo = new ActivityManager.MemoryInfo();
                manager.GetMemoryInfo(memInfo);
                // GetMemoryInfo fills memInfo in place, and TotalMem is then read from it in
                // bytes.
                return memInfo.TotalMem;
            }
        }

        public string LanguageCode
        {
            // Language is the ISO code of the default locale's language, such as "en".
            get { return Java.Util.Locale.Default.Language; }
        }

        public double TimeZoneOffset
        {
            get
            {
                // The calendar only supplies the current instant, so the offset includes any
                // daylight saving shift in effect now, e.g. -18000000 ms / 3600000.0 gives -5.0.
                Calendar calendar = Calendar.GetInstance(Java.Util.TimeZone.Default, Java.Util.Locale.Default);
                var date = calendar.Time;
                // The zone's offset at that date in hours, such as 2 or -5.5.
                return Java.Util.TimeZone.Default.GetOffset(date.Time) / 3600000.0;
            }
        }

        public string TimeZone
        {
            get { return Java.Util.TimeZone.Default.DisplayName; }
        }

        public Orientation Orientation
        {
            get
            {
                var context = contextManager.GetCurrentContext();
                // The orientation is read from the current activity's resource configuration at
                // call time.
                switch (context.Resources.Configuration.Orientation)
                {
                    case Android.Content.Res.Orientation.Landscape:
                        return Orientation.Landscape;
                    case Android.Content.Res.Orientation.Portrait:
                        return Orientation.Portrait;
                    // Square and Undefined map to None, the same as any other value.
                    case Android.Content.Res.Orientation.Square:
                        return Orientation.None;
                    case Android.Content.Res.Orientation.Undefined:
                        return Orientation.None;
                    default:
                        return Orientation.None;
                }
            }
        }

        public Task<bool> LaunchUriAsync(System.Uri uri)
        {
            // Runs on a thread-pool thread; the System.Uri is converted to an Android Uri through
            // its string form and opened with ACTION_VIEW.
            return Task.Run(() =>
            {
                try
                {
                    var context = contextManager.GetCurrentContext();
                    context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.ToString())));
                    // True only means StartActivity returned without throwing, not that anything
                    // was shown.
                    return true;
                }
                catch (Exception e)
                {
                    // Any failure, such as no activity handling the URI or a null context, is
                    // logged under the tag Device.LaunchUriAsync and turned into false.
                    Log.Error("Device.LaunchUriAsync", e.Message);
                    return false;
                }
            });
        }
    }
}
