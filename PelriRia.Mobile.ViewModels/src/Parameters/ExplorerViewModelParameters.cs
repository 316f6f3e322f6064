/*
 * Navigation parameters for an explorer view: quick-search text, a selection name and a CMS URL.
 */
namespace PelriRia.Mobile.ViewModels.Parameters
{
    public class ExplorerViewModelParameters
    {
        public ExplorerViewModelParameters()
        {
        }

        /// <summary>
        /// A call with no arguments binds to the parameterless constructor, which also leaves all
        /// three properties null.
        /// </summary>
        public ExplorerViewModelParameters(string quickSearch = null, string selectionName = null, string cmsUrl = null)
        {
            QuickSearch = quickSearch;
            SelectionName = selectionName;
            CmsUrl = cmsUrl;
        }

        public string QuickSearch { get; set; }
        public string SelectionName { get; set; }
        public string CmsUrl { get; set; }
    }
}
