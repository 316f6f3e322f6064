using System;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    /// <summary>
    /// The local table of product passwords; its storage members come from ModelStorage.
    /// </summary>
    public interface IProductPasswordRepository : IDisposable
    {
    }
}
