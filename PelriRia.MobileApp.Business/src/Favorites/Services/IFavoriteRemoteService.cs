/*
 * Reads an account's favorites from the server and uploads a batch of favorite events for that
 * account.
 */
namespace PelriRia.MobileApp.Business.Favorites.Services
{
using System.Collections.Generic;
using System.Threading.Tasks;
using PelriRia.MobileApp.Business.Accounts;

public interface IFavoriteRemoteService
{
    Task<IEnumerable<FavoriteModel>> GetFavoritesAsync(CurrentAccountModel account);
    Task PutFavoritesAsync(CurrentAccountModel account, IEnumerable<FavoriteEvent> events);
}
}
