/*
 * Builds DispatchProxy fakes that record the name of every member called on an interface and
 * answer from a dictionary keyed by that name, or else with an empty value. Tests create them with
 * Of, register them in the Mvx container, and read them back with CallsOf. Texts registers the
 * localization services with a loader that reads the Android head's asset files from the source
 * tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Localization;
using PelriRia.MobileApp.Services;
using PelriRia.MobileApp.Services.Concretes;

namespace PelriRia.Tests.ViewModels
{
    /// <summary>
    /// A service of interface T that records the names of the members called and answers with the
    /// value given for a name, else an empty answer (default value, completed task).
    /// </summary>
    public class Fake : DispatchProxy
    {
        public List<string> Calls { get; } = new List<string>();

        private Dictionary<string, object> answers;

        public static T Of<T>(Dictionary<string, object> answers = null) where T : class
        {
            // The proxy is both T and Fake; the cast through object reaches the Fake side to set
            // its answers.
            var fake = DispatchProxy.Create<T, Fake>();
            ((Fake)(object)fake).answers = answers ?? new Dictionary<string, object>();
            return fake;
        }

        /// <summary>
        /// Throws InvalidCastException for any object not made by Of.
        /// </summary>
        public static List<string> CallsOf(object fake) => ((Fake)fake).Calls;

        protected override object Invoke(MethodInfo method, object[] args)
        {
            // Only the name is kept, not the arguments; a property read is recorded under its
            // accessor name, e.g. get_Name.
            Calls.Add(method.Name);
            // An answer is returned as is, so it must fit the return type, e.g.
            // Task.FromResult(true) for Task<bool>.
            if (answers.TryGetValue(method.Name, out var answer))
                return answer;
            var type = method.ReturnType;
            if (type == typeof(Task))
                return Task.CompletedTask;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                // For Task<int> this builds Task.FromResult<int>(0); for Task<string>, a completed
                // task of null.
                var result = type.GenericTypeArguments[0];
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                    .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
            }
            // Other value types get their default; void and reference types get null.
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }
    }

    /// <summary>Registers the view models' texts as App.InitializeText does, read from the app head's assets.</summary>
    public static class Texts
    {
        /// <summary>
        /// Each call re-registers all four singletons, so a test can switch language, e.g. "fr"
        /// after "en".
        /// </summary>
        public static void Register(string language)
        {
            Mvx.IoCProvider.RegisterSingleton<IMvxResourceLoader>(new AssetsLoader());
            var builder = new LocalizationTextProviderBuilder();
            builder.LoadResources(language);
            Mvx.IoCProvider.RegisterSingleton<IMvxTextProviderBuilder>(builder);
            Mvx.IoCProvider.RegisterSingleton(builder.TextProvider);
            Mvx.IoCProvider.RegisterSingleton<ILocalizationService>(new LocalizationService());
        }

        private class AssetsLoader : IMvxResourceLoader
        {
            /// <summary>
            /// CallerFilePath gives this source file's path at compile time; the three ".." go from
            /// ViewModels up to the repository root, so the sources must be present there when
            /// tests run.
            /// </summary>
            private static string Assets([CallerFilePath] string here = null) =>
                Path.Combine(Path.GetDirectoryName(here), "..", "..", "..", "PelriRia.MobileApp.Android", "Assets");

            public string GetTextResource(string resourcePath)
            {
                var path = Path.Combine(Assets(), resourcePath);
                // A missing resource gives null instead of throwing.
                return File.Exists(path) ? File.ReadAllText(path) : null;
            }
        }
    }
}
