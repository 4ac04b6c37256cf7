/*
 * Looks up favorite lists by exact name and user, and searches, sorts, pages and counts them.
 * FindAsync gives null when nothing matches, while GetAsync throws. In the tests, filterText
 * matches a client id or part of a name, and blank filters are skipped.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace Ixtetor.Galralin.UserFavorites.FavoriteLists;
public interface IFavoriteListRepository
{
    Task<FavoriteList> FindAsync(string name, Guid userId);
    Task<FavoriteList> GetAsync(string name, Guid userId);
    Task<List<FavoriteList>> GetListAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        Guid? userId = null,
        string? sorting = null,
        int maxResultCount = int.MaxValue,
        int skipCount = 0,
        CancellationToken cancellationToken = default);
    Task<long> GetCountAsync(
        string? filterText = null,
        string? clientId = null,
        string? name = null,
        Guid? userId = null,
        CancellationToken cancellationToken = default);
}
