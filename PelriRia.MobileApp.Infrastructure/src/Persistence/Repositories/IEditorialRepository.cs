/*
 * Storage of EditorialModel items as EditorialEntity rows; all its members come from IModelStorage
 * and IDisposable.
 */
using System;
using PelriRia.MobileApp.Business.Cms;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IEditorialRepository : IModelStorage<EditorialModel, EditorialEntity>, IDisposable
    {
    }
}
