/*
 * Caches fonts loaded from assets in a static dictionary keyed by name. It can also replace one of
 * Typeface's static default fonts by reflection. A font must be loaded with LoadTypeface before
 * GetTypeface or SetDefaultFont can use it.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Java.Lang;
using Java.Lang.Reflect;

namespace PelriRia.MobileApp.AndroidBase
{
    public static class TypefaceProvider
    {
        static Dictionary<string, Typeface> fontDico = new Dictionary<string, Typeface>();

        public static void LoadTypeface(this Context context, string name, string fileName)
        {
            // Loading a name that is already cached does nothing, even if the file is different.
            if (!fontDico.ContainsKey(name))
            {
                Typeface font = Typeface.CreateFromAsset(context.Assets, fileName);

                fontDico.Add(name, font);
            }
        }

        public static bool Contains(string name)
        {
            if(name==null)
                return false;
            return fontDico.ContainsKey(name);
        }

        public static Typeface GetTypeface(string name)
        {
            // Throws KeyNotFoundException for an unknown name; call Contains first to check.
            return fontDico[name];
        }

        public static void SetDefaultFont(this Context context, string originalName, string typefaceName)
        {
            try
            {
                var typefaceFile = GetTypeface(typefaceName);

                // originalName must be a field declared on the Typeface class. Setting a static
                // field with a null target changes that default font for the whole process.
                Field staticField = Typeface.Default.Class.GetDeclaredField(originalName);
                staticField.Accessible = true;
                staticField.Set(null, typefaceFile);
            }
            catch (NoSuchFieldException e)
            {
                e.PrintStackTrace();
            }
            catch (IllegalAccessException e)
            {
                e.PrintStackTrace();
            }
        }
    }
}
