/*
 * Contract for opening an extract or a full book for a product, reading a local password-protected
 * file, and launching the reader on a file.
 */
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Products;

namespace PelriRia.MobileApp.Services
{
    public interface IBookReadingService
    {
        Task OpenExtract(ProductModel product);
        Task OpenBook(ProductModel product);
        void ReadLocalBook(ProductModel product, string filename, string password);
        void LaunchReader(ProductModel product, string filename, bool isExtract);
    }
}
