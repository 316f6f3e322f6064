/*
 * Contract for reading statistics. It starts a session for a product and extension, records page
 * changes, and resumes or stops reading. It also sends a stats model asynchronously.
 */
namespace PelriRia.MobileApp.Services
{
    using Business.Models;
    using Business.Products;
    using PelriRia.Rest.MobileApp.Models;
    using System.Threading.Tasks;

    public interface IReaderStatService
    {
        Task SendReadStatsAsync(ReadingStatsModel model);
        void StartReading(int productId, ProductExtension extension);
        void PageChanged(ReaderStatsDataModel model);
        void ResumeReading();
        void StopReading();
    }
}
