// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixtetor.Galralin.Data;
using Ixtetor.Galralin.Modularity;
namespace Ixtetor.Galralin.EntityFrameworkCore;
public interface IEfCoreDbContext
{
}
public abstract class GalralinDbContext<TDbContext> : DbContext, IEfCoreDbContext
    where TDbContext : DbContext
{
    protected GalralinDbContext(DbContextOptions<TDbContext> options)
        : base(options)
    {
    }
}
public interface IDbContextProvider<TDbContext>
{
    Task<TDbContext> GetDbContextAsync();
}
/// <summary>
/// Gives the scope's one context, so every repository of a scope works on the same instance.
/// </summary>
public class DbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
{
    private readonly TDbContext _dbContext;
    public DbContextProvider(TDbContext dbContext)
    {
        _dbContext = dbContext;
    }
    public Task<TDbContext> GetDbContextAsync()
    {
        return Task.FromResult(_dbContext);
    }
}
public class GalralinEntityFrameworkCoreModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddScoped(typeof(IDbContextProvider<>), typeof(DbContextProvider<>));
    }
}
/// <summary>
/// The host's choice of database provider, given the builder and the connection string.
/// </summary>
public class GalralinDbContextOptions
{
    public Action<DbContextOptionsBuilder, string> Configure { get; set; } = null!;
}
public class GalralinDbContextRegistrationOptions
{
    private readonly IServiceCollection _services;
    public GalralinDbContextRegistrationOptions(IServiceCollection services)
    {
        _services = services;
    }
    /// <summary>
    /// Makes the repository answer for each interface it implements.
    /// </summary>
    public void AddRepository<TEntity, TRepository>()
        where TRepository : class
    {
        foreach (var interfaceType in typeof(TRepository).GetInterfaces())
        {
            _services.AddTransient(interfaceType, typeof(TRepository));
        }
    }
}
public static class GalralinEfCoreServiceCollectionExtensions
{
    public static IServiceCollection AddGalralinDbContext<TDbContext>(
        this IServiceCollection services,
        Action<GalralinDbContextRegistrationOptions> optionsBuilder)
        where TDbContext : DbContext
    {
        var connectionStringName = typeof(TDbContext).GetCustomAttribute<ConnectionStringNameAttribute>()!.Name;
        services.AddDbContext<TDbContext>((serviceProvider, builder) =>
            serviceProvider.GetRequiredService<IOptions<GalralinDbContextOptions>>().Value.Configure(
                builder,
                serviceProvider.GetRequiredService<IConfiguration>().GetConnectionString(connectionStringName)!));
        optionsBuilder(new GalralinDbContextRegistrationOptions(services));
        return services;
    }
}
