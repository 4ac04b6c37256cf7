/*
 * Builds the Entity Framework Core queries over favorites: paged and sorted lists, counts and
 * single lookups. Some queries pair each favorite with its favorite list through a left join. Each
 * list or count query takes a base query, narrows it with the matching ApplyFilter overload, and
 * then sorts and pages it or counts it. The navigation-shaped list and the count share one query
 * and filter path, so a count describes the same rows the list pages through.
 */
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq.Dynamic.Core;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixtetor.Galralin.Domain.Repositories.EntityFrameworkCore;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
using System;
using System.Linq.Expressions;

namespace Ixtetor.Galralin.UserFavorites.Favorites;

public abstract class EfCoreFavoriteRepositoryBase : EfCoreRepository<GalralinUserFavoritesDbContext, Favorite, Guid>
{
    public EfCoreFavoriteRepositoryBase(IDbContextProvider<GalralinUserFavoritesDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }

    /// <summary>
    /// Projects the single matching favorite with its list looked up by a correlated subquery, and
    /// yields null when no favorite has the id, because FirstOrDefault then returns null.
    /// </summary>
    public virtual async Task<FavoriteWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default)
    {
        // The context is held so the projection can reach the FavoriteList set from inside the
        // expression.
        var dbContext = await GetDbContextAsync();

        return (await GetDbSetAsync()).Where(b => b.Id == id)
            .Select(favorite => new FavoriteWithNavigationProperties
            {
                Favorite = favorite,
                FavoriteList = dbContext.Set<FavoriteList>().FirstOrDefault(c => c.Id == favorite.FavoriteListId)
            }).FirstOrDefault()!;
    }

    public virtual async Task<List<FavoriteWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        Guid? favoriteListId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, clientId, name, objectType, userId, favoriteListId);
        // A non-blank sorting string is applied as a dynamic LINQ ordering expression. Otherwise
        // the default comes from GetDefaultSorting(true), the variant for the favorite-plus-list
        // shape.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? FavoriteConsts.GetDefaultSorting(true) : sorting);
        // With the defaults of skip 0 and max int.MaxValue, every filtered row is returned.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// The into/DefaultIfEmpty pair makes this a left join. A favorite whose FavoriteListId matches
    /// no list still appears, with FavoriteList null.
    /// </summary>
    protected virtual async Task<IQueryable<FavoriteWithNavigationProperties>> GetQueryForNavigationPropertiesAsync()
    {
        return from favorite in (await GetQueryableAsync())
               join favoriteList in (await GetDbContextAsync()).Set<FavoriteList>() on favorite.FavoriteListId equals favoriteList.Id into favoriteLists
               from favoriteList in favoriteLists.DefaultIfEmpty()
               select new FavoriteWithNavigationProperties
               {
                   Favorite = favorite,
                   FavoriteList = favoriteList
               };
    }

    /// <summary>
    /// Each WhereIf adds its condition only when its test holds, so a null or whitespace string and
    /// a null id leave the query unchanged. For example, filterText "abc" keeps rows whose
    /// ClientId, Name or ObjectType contains "abc".
    /// </summary>
    protected virtual IQueryable<FavoriteWithNavigationProperties> ApplyFilter(
        IQueryable<FavoriteWithNavigationProperties> query,
        string? filterText,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        Guid? favoriteListId = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.Favorite.ClientId.Contains(filterText!) || e.Favorite.Name.Contains(filterText!) || e.Favorite.ObjectType.Contains(filterText!))
            .WhereIf(!string.IsNullOrWhiteSpace(clientId), e => e.Favorite.ClientId.Contains(clientId!))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Favorite.Name.Contains(name!))
            .WhereIf(!string.IsNullOrWhiteSpace(objectType), e => e.Favorite.ObjectType.Contains(objectType!))
            .WhereIf(userId.HasValue, e => e.Favorite.UserId == userId)
            .WhereIf(favoriteListId.HasValue && favoriteListId != System.Guid.Empty, e => e.FavoriteList != null && e.FavoriteList.Id == favoriteListId);
    }

    /// <summary>
    /// Returns plain favorites without the join, and offers no favorite-list filter.
    /// </summary>
    public virtual async Task<List<Favorite>> GetListAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryableAsync();
        query = ApplyFilter(query, filterText, clientId, name, objectType, userId);
        // GetDefaultSorting(false) supplies the default ordering for the plain favorite shape.
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? FavoriteConsts.GetDefaultSorting(false) : sorting);
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }

    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        Guid? favoriteListId = null,
        CancellationToken cancellationToken = default)
    {
        // Uses the joined query, so the favoriteListId filter can apply here just as it does in
        // GetListWithNavigationPropertiesAsync.
        var query = await GetQueryForNavigationPropertiesAsync();
        query = ApplyFilter(query, filterText, clientId, name, objectType, userId, favoriteListId);
        return await query.LongCountAsync(GetCancellationToken(cancellationToken));
    }

    /// <summary>
    /// Mirrors the navigation-shaped overload field for field, minus the favorite-list condition,
    /// which needs the joined list.
    /// </summary>
    protected virtual IQueryable<Favorite> ApplyFilter(
        IQueryable<Favorite> query,
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ClientId.Contains(filterText!) || e.Name.Contains(filterText!) || e.ObjectType.Contains(filterText!))
            .WhereIf(!string.IsNullOrWhiteSpace(clientId), e => e.ClientId.Contains(clientId!))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name!))
            .WhereIf(!string.IsNullOrWhiteSpace(objectType), e => e.ObjectType.Contains(objectType!))
            .WhereIf(userId.HasValue, e => e.UserId == userId);
    }
}
