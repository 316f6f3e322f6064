namespace PelriRia.MobileApp.Android.Utilities
{
    /// <summary>
    /// Product categories, compared with ProductModel.CategoryId to pick the type badge of a book.
    /// </summary>
    public enum BookType
    {
        Ebook = 1,
        Pdf,
        Video,
        Videocourse,
        Audio,
        Podcast,
        Document,
        Ppt,
        Flipbook,
        Powerpoint,
        Epub,
        Doc,
        Rdf,
        Docx,
        Image,
        Png,
        Jpg,
        Bmp,
        Ico,
        Slideshow,
        Question
    }
}
