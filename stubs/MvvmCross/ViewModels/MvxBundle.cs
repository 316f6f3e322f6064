// Replacement of MvvmCross MvxBundle.
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle(IDictionary<string, string> data = null)
        {
            Data = data == null ? new Dictionary<string, string>() : new Dictionary<string, string>(data);
        }

        public IDictionary<string, string> Data { get; }
    }
}
