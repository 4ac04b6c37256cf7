// Example host: does the part of the framework's application host that this module needs, no more,
// then stores a few favorites and reads them back through both repositories.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.Example;
/// <summary>
/// Runs as a console demo and also serves the tests, which call StartAsync and use Alice and Bob.
/// </summary>
public static class Program
{
    /// <summary>
    /// New ids on each run; the database is rebuilt on each start, so no stored row refers to ids
    /// from an earlier run.
    /// </summary>
    public static readonly Guid Alice = Guid.NewGuid();
    public static readonly Guid Bob = Guid.NewGuid();
    public static async Task Main()
    {
        // A relative SQLite file, so it lands in the working directory and is rebuilt there on
        // each run.
        var provider = await StartAsync("Data Source=favorites.db");
        var favoriteLists = provider.GetRequiredService<IFavoriteListRepository>();
        var favorites = provider.GetRequiredService<IFavoriteRepository>();
        // Alice owns Work and Home, so this prints 2, then Home and Work in the default name
        // order.
        Console.WriteLine($"Alice's favorite lists ({await favoriteLists.GetCountAsync(userId: Alice)}):");
        foreach (var favoriteList in await favoriteLists.GetListAsync(userId: Alice))
        {
            Console.WriteLine($"  {favoriteList.Name} ({favoriteList.ClientId})");
        }
        Console.WriteLine($"Favorites ({await favorites.GetCountAsync()}):");
        foreach (var item in await favorites.GetListWithNavigationPropertiesAsync())
        {
            // Bob's News has no list, so FavoriteList is null and "no list" is printed.
            Console.WriteLine($"  {item.Favorite.Name} ({item.Favorite.ObjectType}) in {item.FavoriteList?.Name ?? "no list"}");
        }
        // Both exist in the seed data; GetAsync throws when nothing matches, while FindAsync gives
        // null.
        var work = await favoriteLists.GetAsync("Work", Alice);
        var docs = await favorites.FindAsync("Docs", Alice);
        Console.WriteLine($"Found list {work.Name} and favorite {docs.Name}");
    }
    /// <summary>
    /// Starts the module on the SQLite database that the connection string names, created afresh
    /// and filled with two favorite lists and four favorites.
    /// </summary>
    public static async Task<ServiceProvider> StartAsync(string connectionString)
    {
        var services = new ServiceCollection();
        // GetConnectionString reads the ConnectionStrings section, so this key is what a lookup by
        // the name UserFavorites finds.
        services.AddSingleton<IConfiguration>(new ConfigurationBuilder()
            .AddInMemoryCollection(new Dictionary<string, string?> { ["ConnectionStrings:UserFavorites"] = connectionString })
            .Build());
        // Picks SQLite; the callback gets the options builder and the connection string each time
        // a context is configured.
        services.Configure<GalralinDbContextOptions>(options => options.Configure = (builder, connection) => builder.UseSqlite(connection));
        services.AddApplication<GalralinUserFavoritesEntityFrameworkCoreModule>();
        var provider = services.BuildServiceProvider();
        // The context is scoped, so it comes from a scope disposed when StartAsync returns, while
        // the provider lives on for the caller.
        using var scope = provider.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<GalralinUserFavoritesDbContext>();
        // Deleting first makes each start begin empty, because EnsureCreatedAsync leaves an
        // existing database as it is and old rows would stay.
        await dbContext.Database.EnsureDeletedAsync();
        await dbContext.Database.EnsureCreatedAsync();
        // List ids are set here because the favorites below refer to them before anything is
        // saved.
        var work = new FavoriteList { Id = Guid.NewGuid(), ClientId = "web", Name = "Work", UserId = Alice };
        var home = new FavoriteList { Id = Guid.NewGuid(), ClientId = "mobile", Name = "Home", UserId = Alice };
        dbContext.FavoriteLists.AddRange(work, home);
        // Alice's three favorites split two and one over Work and Home; Bob's News is in no list.
        dbContext.Favorites.AddRange(
            new Favorite { ClientId = "web", Name = "Docs", ObjectType = "Page", UserId = Alice, FavoriteListId = work.Id },
            new Favorite { ClientId = "web", Name = "Repository", ObjectType = "Link", UserId = Alice, FavoriteListId = work.Id },
            new Favorite { ClientId = "mobile", Name = "Recipes", ObjectType = "Page", UserId = Alice, FavoriteListId = home.Id },
            new Favorite { ClientId = "mobile", Name = "News", ObjectType = "Feed", UserId = Bob, Description = "Headlines" });
        await dbContext.SaveChangesAsync();
        return provider;
    }
}
