/*
 * Builds the favorite-list queries behind the list and count methods, where every supplied filter
 * is combined with AND. The list method then sorts and pages the result. Both methods send the
 * same arguments through ApplyFilter, so the count equals the unpaged list size for the same
 * filters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin.Domain.Repositories.EntityFrameworkCore;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
namespace Ixtetor.Galralin.UserFavorites.FavoriteLists;
public abstract class EfCoreFavoriteListRepositoryBase : EfCoreRepository<GalralinUserFavoritesDbContext, FavoriteList, Guid>
{
    public EfCoreFavoriteListRepositoryBase(
        IDbContextProvider<GalralinUserFavoritesDbContext> dbContextProvider)
        : base(dbContextProvider)
    {
    }
    public virtual async Task<List<FavoriteList>> GetListAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        Guid? userId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default)
    {
        var query = await GetQueryableAsync();
        query = ApplyFilter(query, filterText, clientId, name, userId);
        // A null, empty or whitespace sorting string falls back to the default sort. Any other
        // value is parsed as a dynamic LINQ ordering, for example "Name desc".
        query = query.OrderBy(string.IsNullOrWhiteSpace(sorting) ? FavoriteListConsts.GetDefaultSorting(false) : sorting);
        // With skipCount 20 and maxResultCount 10, rows 21 to 30 are returned. The default of
        // int.MaxValue returns every row after the skipped ones.
        return await query.PageBy(skipCount, maxResultCount).ToListAsync(cancellationToken);
    }
    public virtual async Task<long> GetCountAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        Guid? userId = null,
        CancellationToken cancellationToken = default)
    {
        var dbSet = await GetDbSetAsync();
        return await ApplyFilter(dbSet, filterText, clientId, name, userId)
            .LongCountAsync(GetCancellationToken(cancellationToken));
    }
    protected virtual IQueryable<FavoriteList> ApplyFilter(
        IQueryable<FavoriteList> query,
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        Guid? userId = null)
    {
        return query
            .WhereIf(!string.IsNullOrWhiteSpace(filterText), e => e.ClientId.Contains(filterText!) || e.Name.Contains(filterText!))
            .WhereIf(!string.IsNullOrWhiteSpace(clientId), e => e.ClientId.Contains(clientId!))
            .WhereIf(!string.IsNullOrWhiteSpace(name), e => e.Name.Contains(name!))
            .WhereIf(userId.HasValue, e => e.UserId == userId);
    }
}
