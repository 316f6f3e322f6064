// Replacement of MvvmCross.Plugin.JsonLocalization MvxTextProviderBuilder: texts from JSON files.
using System.Collections.Generic;
using MvvmCross.Base;
using MvvmCross.Localization;

namespace MvvmCross.Plugin.JsonLocalization
{
    /// <summary>
    /// Each ResourceFiles entry (type key → file name) is read through the platform's
    /// IMvxResourceLoader as "{root}/{file}.json" when built (the default texts), then as
    /// "{root}/{folder}/{file}.json" by LoadResources(folder), whose texts replace the defaults.
    /// A file that is not there is skipped. Each file is one JSON object of key → text.
    /// </summary>
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string generalNamespaceKey;
        private readonly string rootFolderForResources;
        private readonly MvxJsonTextProvider textProvider = new MvxJsonTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
        {
            this.generalNamespaceKey = generalNamespaceKey;
            this.rootFolderForResources = rootFolderForResources;
            LoadResources(string.Empty);
        }

        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public IMvxTextProvider TextProvider => textProvider;

        public void LoadResources(string whichLocalizationFolder)
        {
            var loader = Mvx.IoCProvider.Resolve<IMvxResourceLoader>();
            var folder = string.IsNullOrEmpty(whichLocalizationFolder)
                ? rootFolderForResources
                : rootFolderForResources + "/" + whichLocalizationFolder;
            foreach (var file in ResourceFiles)
            {
                var json = loader.GetTextResource(folder + "/" + file.Value + ".json");
                if (json != null)
                    textProvider.Load(generalNamespaceKey, file.Key, json);
            }
        }
    }
}
