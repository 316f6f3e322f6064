/*
 * Page navigation commands: previous, next, by page index, by spine idref, or by idref plus a page
 * index within it.
 */
namespace EpubDotNet.Core.Services
{
    public interface IViewPagesNavigator
    {
        void OpenPreviousPage();

        void OpenNextPage();

        void OpenPageIndex(int pageIndex);

        void OpenSpineId(string idref);

        void OpenSpineIdPage(string idref, int pageIndex);
    }
}
