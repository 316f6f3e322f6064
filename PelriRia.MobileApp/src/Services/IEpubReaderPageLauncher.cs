/*
 * Contract for starting the reader on a file with a password and product. It offers variants for
 * standard, PDF, audio and streaming content, each with an extract flag, plus a property saying
 * whether a book is open.
 */
namespace PelriRia.MobileApp.Services
{
    using Business.Products;

    public interface IEpubReaderPageLauncher
    {
        bool IsUserReadingBook { get; }
        void Start(string filePath, string password, ProductModel product, bool isExtract);
        void StartPdfReader(string filePath, string password, ProductModel product, bool isExtract);
        void StartAudioReader(string filePath, string password, ProductModel product, bool isExtract);
        /// <summary>
        /// Takes the product first and the file path second, unlike the other Start methods.
        /// </summary>
        void StartStreaming(ProductModel product, string filepath, string password, bool isExtract);
    }
}
