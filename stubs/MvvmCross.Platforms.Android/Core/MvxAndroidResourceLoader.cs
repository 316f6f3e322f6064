// Replacement of MvvmCross's Android resource loader: texts packaged as the app's assets.
using System.IO;
using Android.Content;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Android.Core
{
    internal sealed class MvxAndroidResourceLoader : IMvxResourceLoader
    {
        readonly Context context;

        public MvxAndroidResourceLoader(Context context)
        {
            this.context = context;
        }

        /// <summary>The asset at this path (under the app's Assets/), or null when there is none.</summary>
        public string GetTextResource(string resourcePath)
        {
            try
            {
                using (var reader = new StreamReader(context.Assets.Open(resourcePath)))
                    return reader.ReadToEnd();
            }
            catch (FileNotFoundException)
            {
                return null;
            }
        }
    }
}
