/*
 * Builds the MvvmCross JSON text provider, registering one localization resource per view model
 * plus a shared global one.
 */
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugin.JsonLocalization;

namespace PelriRia.MobileApp.Services
{
    public class LocalizationTextProviderBuilder : MvxTextProviderBuilder
    {
        Dictionary<string, string> resourceFiles;

		public LocalizationTextProviderBuilder()
			: base("PelriRia", "Localization")
		{
		}

		protected override IDictionary<string, string> ResourceFiles
		{
			get
            {
                // Built on first read and reused afterwards.
                if (resourceFiles == null)
                {

                    // Takes creatable types from the view-model assembly whose names end in
                    // ViewModel but don't start with Base, and keys each resource by its type
                    // name. For example, a HomeViewModel type maps to HomeViewModel.
                    resourceFiles = MvvmCross.IoC.MvxTypeExtensions.CreatableTypes(System.Reflection.Assembly.Load(new System.Reflection.AssemblyName("PelriRia.Mobile.ViewModels")))
                                                                          .Where(t => t.Name.EndsWith("ViewModel", System.StringComparison.Ordinal))
                                                                          .Where(t => !t.Name.StartsWith("Base", System.StringComparison.Ordinal))
                                                                         .ToDictionary(t => t.Name, t => t.Name);
				   resourceFiles.Add("GlobalLocalization", "GlobalLocalization");
				}

                return resourceFiles;
            }
		}
    }
}
