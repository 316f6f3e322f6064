/*
 * Account storage on the generic model store, keeping CurrentAccountModel as AccountEntity and
 * adding DeleteAll, which AccountProvider calls on log out.
 */
using PelriRia.MobileApp.Business.Accounts;
using PelriRia.MobileApp.Infrastructure.Persistence.Data;
using PelriRia.MobileApp.Infrastructure.Persistence.Entities;

namespace PelriRia.MobileApp.Infrastructure.Persistence.Repositories
{
    public interface IAccountRepository : IModelStorage<CurrentAccountModel, AccountEntity>
    {
        void DeleteAll();
    }
}
