/*
 * Answers platform checks for the Android build: IsAndroid is always true and IsIos always false.
 */
using PelriRia.MobileApp.Business.Services;

namespace PelriRia.MobileApp.AndroidBase.Services
{
    public class OsDetector : IOsDetector
    {
        public bool IsAndroid
        {
            get
            {
                return true;
            }
        }

        public bool IsIos
        {
            get
            {
                return false;
            }
        }
    }
}
