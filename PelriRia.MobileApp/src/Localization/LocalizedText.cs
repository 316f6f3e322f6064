/*
 * Looks up a localized string by key from a resource set in an assembly that is loaded by name,
 * and reports any failure while returning an empty string in its place. Instances wrap one key and
 * turn into the translated text through the implicit string conversion, so callers can pass them
 * wherever a string is expected.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using PelriRia.MobileApp.Business.Reporting;
#pragma warning disable 660
#pragma warning disable 661

namespace PelriRia.MobileApp.Localization
{
    public class LocalizedText {
        private static Assembly assembly;
        private static string _assemblyName = "PelriRia.MobileApp";
        private static string _resources = "PelriRia.MobileApp.Localization.AppResources";

        public static string AssemblyName
        {
            get { return _assemblyName; }
            set { _assemblyName = value; } 
        }
        public static string ResourcesFilePath
        {
            get { return _resources; }
            set { _resources = value; } 
        }
        public static string Localize(string key) {
            try {
                var language = Locale ();
                var ns = typeof(LocalizedText).AssemblyQualifiedName;
                // The loaded assembly is cached in a static field, so setting AssemblyName after
                // the first lookup no longer changes which assembly is read.
                if (assembly == null)
                    assembly = Assembly.Load(new AssemblyName(AssemblyName));
                // A new ResourceManager is built on every call, with the current value of
                // ResourcesFilePath.
                var resourceMan = new ResourceManager (ResourcesFilePath, assembly);
                // GetString returns null for a key that no culture fallback holds, so callers can
                // get null as well as the empty string from the catch.
                var manager = resourceMan.GetString (key, new System.Globalization.CultureInfo (language));
                return manager;
            } catch (Exception e) {
                ErrorReportingUtility.Report(e);
                return string.Empty;
            }
        }
        static string Locale()
        {	
            // Always "fr", so every lookup asks for French resources.
            return "fr";
        }
            
        string key;
        public LocalizedText(string key) {
            this.key = key;
        }
        public static explicit operator LocalizedText(string text) {
            return new LocalizedText(text);
        }
        public static implicit operator string(LocalizedText text) {
            return text.Translate ();
        }

        public string Translate() {
            return Localize (key);
        }
        /// <summary>
        /// If the lookup fails inside Localize, fmt is empty and the formatted result is empty too.
        /// </summary>
        public static string Format(string key, params Object[] args) {
            var fmt = Localize (key);
            return string.Format (fmt, args);
        }
    }
}
