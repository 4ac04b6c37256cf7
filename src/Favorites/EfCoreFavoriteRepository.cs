/*
 * Adds lookups that find a favorite by its name together with its owning user id, on top of the
 * filtered list, count and navigation-property queries inherited from the base repository.
 */
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
using Microsoft.EntityFrameworkCore;
using System;
using Ixtetor.Galralin.Domain.Repositories.EntityFrameworkCore;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
using System.Threading.Tasks;
using System.Linq.Expressions;

namespace Ixtetor.Galralin.UserFavorites.Favorites;

public class EfCoreFavoriteRepository : EfCoreFavoriteRepositoryBase, IFavoriteRepository
{
    public EfCoreFavoriteRepository(IDbContextProvider<GalralinUserFavoritesDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
    /// <summary>
    /// Matches only when both the name and the user id are equal, so the same name under two users
    /// gives two distinct favorites.
    /// </summary>
    public Task<Favorite> FindAsync(string name, Guid userId)
    {
        return FindAsync(x => x.Name == name && x.UserId == userId);
    }

    /// <summary>
    /// Same predicate as FindAsync, but delegates to the base GetAsync overload instead of
    /// FindAsync.
    /// </summary>
    public Task<Favorite> GetAsync(string name, Guid userId)
    {
        return GetAsync(x => x.Name == name && x.UserId == userId);
    }
}
