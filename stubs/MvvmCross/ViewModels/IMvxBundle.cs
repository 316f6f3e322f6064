// Replacement of MvvmCross IMvxBundle: string values passed with a navigation request.
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }
}
