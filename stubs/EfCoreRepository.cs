// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin.EntityFrameworkCore;
namespace Ixtetor.Galralin.Domain.Repositories.EntityFrameworkCore;
public abstract class EfCoreRepository<TDbContext, TEntity, TKey>
    where TDbContext : DbContext
    where TEntity : class
{
    private readonly IDbContextProvider<TDbContext> _dbContextProvider;
    protected EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
    {
        _dbContextProvider = dbContextProvider;
    }
    protected Task<TDbContext> GetDbContextAsync()
    {
        return _dbContextProvider.GetDbContextAsync();
    }
    protected async Task<DbSet<TEntity>> GetDbSetAsync()
    {
        return (await GetDbContextAsync()).Set<TEntity>();
    }
    protected async Task<IQueryable<TEntity>> GetQueryableAsync()
    {
        return await GetDbSetAsync();
    }
    protected CancellationToken GetCancellationToken(CancellationToken preferredValue = default)
    {
        return preferredValue;
    }
    /// <summary>
    /// The first entity that matches, or null. These entities have no details, so includeDetails
    /// changes nothing.
    /// </summary>
    public async Task<TEntity?> FindAsync(
        Expression<Func<TEntity, bool>> predicate,
        bool includeDetails = true,
        CancellationToken cancellationToken = default)
    {
        return await (await GetQueryableAsync()).Where(predicate).FirstOrDefaultAsync(cancellationToken);
    }
    public async Task<TEntity> GetAsync(
        Expression<Func<TEntity, bool>> predicate,
        bool includeDetails = true,
        CancellationToken cancellationToken = default)
    {
        return await FindAsync(predicate, includeDetails, cancellationToken)
            ?? throw new InvalidOperationException($"There is no such {typeof(TEntity).Name}.");
    }
}
