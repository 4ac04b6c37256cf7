using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.Example;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
using Xunit;
namespace Ixtetor.Galralin.UserFavorites.Tests;
/// <summary>
/// Each test starts the module as the example host does, on a new SQLite file holding the host's
/// lists Work and Home (Alice's) and favorites Docs, Repository (Work), Recipes (Home) and Bob's
/// News (no list).
/// </summary>
public class UserFavoritesTests
{
    private static string NewConnectionString() => $"Data Source={Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db")}";

    [Fact]
    public async Task Start_answers_both_repositories_on_the_UserFavorites_database()
    {
        var connectionString = NewConnectionString();
        var provider = await Program.StartAsync(connectionString);
        Assert.IsType<EfCoreFavoriteListRepository>(provider.GetRequiredService<IFavoriteListRepository>());
        Assert.IsType<EfCoreFavoriteRepository>(provider.GetRequiredService<IFavoriteRepository>());
        Assert.Equal(connectionString, provider.GetRequiredService<GalralinUserFavoritesDbContext>().Database.GetConnectionString());
    }
}
