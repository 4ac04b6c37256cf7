/*
 * Looks up favorites by exact name and user or by id, and searches, sorts, pages and counts them,
 * optionally joined to their lists. FindAsync gives null on no match and GetAsync throws.
 * GetWithNavigationPropertiesAsync gives null for an unknown id. The tests expect filterText to
 * match a client id, an object type or part of a name, and blank text filters to be skipped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Ixtetor.Galralin.UserFavorites.Favorites;
public interface IFavoriteRepository
{
    Task<Favorite> FindAsync(string name, Guid userId);
    Task<Favorite> GetAsync(string name, Guid userId);
    Task<FavoriteWithNavigationProperties> GetWithNavigationPropertiesAsync(
        Guid id,
        CancellationToken cancellationToken = default);
    Task<List<FavoriteWithNavigationProperties>> GetListWithNavigationPropertiesAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        Guid? favoriteListId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// Unlike GetListWithNavigationPropertiesAsync and GetCountAsync, this takes no favoriteListId
    /// filter.
    /// </summary>
    Task<List<Favorite>> GetListAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);
    Task<long> GetCountAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        string? objectType = null,
        Guid? userId = null,
        Guid? favoriteListId = null,
        CancellationToken cancellationToken = default);
}
