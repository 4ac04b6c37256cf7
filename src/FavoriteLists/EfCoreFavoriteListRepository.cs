/*
 * Adds lookups of a single favorite list by its exact name and owning user on top of the shared
 * filtering and paging repository.
 */
using System;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
namespace Ixtetor.Galralin.UserFavorites.FavoriteLists;
public class EfCoreFavoriteListRepository : EfCoreFavoriteListRepositoryBase, IFavoriteListRepository
{
    public EfCoreFavoriteListRepository(IDbContextProvider<GalralinUserFavoritesDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
    public Task<FavoriteList> FindAsync(string name, Guid userId)
    {
        // The name must match exactly here, unlike the substring match used by the base class
        // filters, and no cancellation token is passed.
        return FindAsync(x => x.Name == name && x.UserId == userId, true, default);
    }
    public Task<FavoriteList> GetAsync(string name, Guid userId)
    {
        return GetAsync(x => x.Name == name && x.UserId == userId, true, default);
    }
}
