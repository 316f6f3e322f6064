/*
 * Navigation parameter carrying one anchor string, left null by the empty constructor.
 */
namespace PelriRia.Mobile.ViewModels.Parameters
{
    public class HelpViewModelParameters
    {
        public HelpViewModelParameters()
        {
        }

        public HelpViewModelParameters(string anchor)
        {
            Anchor = anchor;
        }

        public string Anchor { get; set; }
    }
}
