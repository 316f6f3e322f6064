// Stand-in for the Lormevik PDF renderer's Com.Lormevik.Util (Android binding): the library's licence manager.
using Android.App;
using Android.Content;

namespace Com.Lormevik.Util
{
    public class LormevikPDFManager : Java.Lang.Object
    {
        public LormevikPDFManager(Context context)
        {
        }

        /// <summary>No licence of the library can be granted here: activation is refused (false).</summary>
        public bool ActivateLicense(Activity activity, int licenseType, string company, string email, string key) => false;
    }
}
