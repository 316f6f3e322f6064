/*
 * Small reader enums: an operation result, the book's layout or PDF format, and whether a slider
 * change came from code or the user.
 */
namespace PelriRia.MobileApp.ReaderPage
{
    public enum ResultStatus
    {
        Succeed,
        Failed
    }

    public enum EpubFormat
    {
        ReflowableLayout,
        FixedLayout,
        Pdf
    }

    public enum SliderChangeSource
    {
        Program,
        User
    }
}
