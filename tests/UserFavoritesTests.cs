/*
 * Runs the module's repositories against real SQLite files and checks exact lookups, filtering,
 * sorting, paging, counting and the favorite-with-list joins against the seeded rows. xUnit makes
 * a new instance for each test, so each test gets its own temporary file. InitializeAsync fills
 * that file through Program.StartAsync, and DisposeAsync deletes it after disposing the provider.
 * Repositories and the context are asked of the provider on each use instead of being held.
 * Expected orders follow the default name-ascending sort unless a test sets another.
 */
using System;
using System.IO;
using System.Linq;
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
/// Each test starts the module as the example host does, on a new SQLite file holding Alice's lists
/// Work (web) and Home (mobile), her favorites Docs (Page, web) and Repository (Link, web) in Work
/// and Recipes (Page, mobile) in Home, and Bob's News (Feed, mobile) in no list.
/// </summary>
public class UserFavoritesTests : IAsyncLifetime
{
    /// <summary>
    /// xUnit builds a new instance for each test, so no two tests share a database file.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    /// <summary>
    /// Set in InitializeAsync, which xUnit runs before each test.
    /// </summary>
    private ServiceProvider _provider = null!;
    private IFavoriteListRepository FavoriteLists => _provider.GetRequiredService<IFavoriteListRepository>();
    private IFavoriteRepository Favorites => _provider.GetRequiredService<IFavoriteRepository>();
    /// <summary>
    /// Scoped services asked of the root provider live in its root scope, so every access returns
    /// the same context until the provider is disposed.
    /// </summary>
    private GalralinUserFavoritesDbContext DbContext => _provider.GetRequiredService<GalralinUserFavoritesDbContext>();

    public async Task InitializeAsync() => _provider = await Program.StartAsync($"Data Source={_file}");

    /// <summary>
    /// The provider goes first so the contexts it holds are disposed before the file is deleted;
    /// File.Delete does nothing if the file is already gone.
    /// </summary>
    public async Task DisposeAsync()
    {
        await _provider.DisposeAsync();
        File.Delete(_file);
    }

    [Fact]
    public void Start_answers_both_repositories_on_the_UserFavorites_database()
    {
        // Each interface resolves to its EF Core repository, and the context uses the connection
        // string that StartAsync put under the UserFavorites entry.
        Assert.IsType<EfCoreFavoriteListRepository>(FavoriteLists);
        Assert.IsType<EfCoreFavoriteRepository>(Favorites);
        Assert.Equal($"Data Source={_file}", DbContext.Database.GetConnectionString());
    }

    [Fact]
    public async Task Schema_has_prefixed_tables_and_deleting_a_list_keeps_its_favorites()
    {
        // EF Core maps a scalar raw query from a column named Value, hence the alias.
        var tables = await DbContext.Database.SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table'").ToListAsync();
        Assert.Contains("GalralinFavoriteLists", tables);
        Assert.Contains("GalralinFavorites", tables);
        // Removes the Work list through the context, and then expects Docs to remain with a null
        // list id rather than be deleted.
        DbContext.FavoriteLists.Remove(await FavoriteLists.GetAsync("Work", Program.Alice));
        await DbContext.SaveChangesAsync();
        Assert.Null((await Favorites.GetAsync("Docs", Program.Alice)).FavoriteListId);
    }

    [Fact]
    public async Task FavoriteList_is_found_and_got_by_name_and_user()
    {
        Assert.Equal("web", (await FavoriteLists.FindAsync("Work", Program.Alice)).ClientId);
        Assert.Equal("mobile", (await FavoriteLists.GetAsync("Home", Program.Alice)).ClientId);
    }

    [Fact]
    public async Task FavoriteLists_are_searched_sorted_paged_and_counted()
    {
        // Alice's lists by name descending are Work, Home; skipping one and taking one leaves
        // Home. Bob owns no lists, so his count is 0.
        var page = await FavoriteLists.GetListAsync(userId: Program.Alice, sorting: "Name desc", maxResultCount: 1, skipCount: 1);
        Assert.Equal("Home", Assert.Single(page).Name);
        Assert.Equal(2, await FavoriteLists.GetCountAsync(userId: Program.Alice));
        Assert.Equal(0, await FavoriteLists.GetCountAsync(userId: Program.Bob));
    }

    [Fact]
    public async Task Favorite_is_found_and_got_by_name_and_user()
    {
        Assert.Equal("Page", (await Favorites.FindAsync("Docs", Program.Alice)).ObjectType);
        Assert.Equal("Feed", (await Favorites.GetAsync("News", Program.Bob)).ObjectType);
    }

    [Fact]
    public async Task Favorite_is_got_with_its_list_by_id()
    {
        // Docs is first got by name only to learn its generated id.
        var item = await Favorites.GetWithNavigationPropertiesAsync((await Favorites.GetAsync("Docs", Program.Alice)).Id);
        Assert.Equal("Docs", item.Favorite.Name);
        Assert.Equal("Work", item.FavoriteList!.Name);
    }

    [Fact]
    public async Task Favorites_with_their_lists_are_searched_by_list_and_counted()
    {
        var work = await FavoriteLists.GetAsync("Work", Program.Alice);
        var items = await Favorites.GetListWithNavigationPropertiesAsync(favoriteListId: work.Id);
        // Work holds Docs and Repository, returned in name order, each joined to Work itself.
        Assert.Equal(new[] { "Docs", "Repository" }, items.Select(x => x.Favorite.Name));
        Assert.All(items, x => Assert.Equal(work.Id, x.FavoriteList!.Id));
        Assert.Equal(2, await Favorites.GetCountAsync(favoriteListId: work.Id));
    }

    [Fact]
    public async Task Favorites_are_searched_sorted_and_paged()
    {
        // Page is the object type of Docs and Recipes; by name descending they are Recipes, Docs,
        // and a second page of one item is Docs.
        var page = await Favorites.GetListAsync(filterText: "Page", sorting: "Name desc", maxResultCount: 1, skipCount: 1);
        Assert.Equal("Docs", Assert.Single(page).Name);
    }

    [Fact]
    public async Task Lookups_match_the_exact_name_of_that_user_only()
    {
        // Lookups need the exact name and the owner: the prefix Wor or the other user gives null,
        // and GetAsync throws InvalidOperationException instead.
        Assert.Null(await FavoriteLists.FindAsync("Wor", Program.Alice));
        Assert.Null(await FavoriteLists.FindAsync("Work", Program.Bob));
        await Assert.ThrowsAsync<InvalidOperationException>(() => FavoriteLists.GetAsync("Work", Program.Bob));
        Assert.Null(await Favorites.FindAsync("Doc", Program.Alice));
        Assert.Null(await Favorites.FindAsync("Docs", Program.Bob));
        await Assert.ThrowsAsync<InvalidOperationException>(() => Favorites.GetAsync("Docs", Program.Bob));
    }

    [Fact]
    public async Task Filters_skip_blanks_and_match_client_id_name_or_object_type()
    {
        // Blank text filters are skipped, so both of Alice's lists count; mobile matches Home's
        // client id and Wor matches part of Work's name.
        Assert.Equal(2, await FavoriteLists.GetCountAsync(filterText: " ", clientId: " ", name: " ", userId: null));
        Assert.Equal("Home", Assert.Single(await FavoriteLists.GetListAsync(filterText: "mobile")).Name);
        Assert.Equal("Work", Assert.Single(await FavoriteLists.GetListAsync(filterText: "Wor")).Name);
        // Arguments go by position: filterText, clientId, name, objectType, userId and, for the
        // count, favoriteListId; with blank text all four favorites come back.
        Assert.Equal(4, await Favorites.GetCountAsync(" ", " ", " ", " ", null, Guid.Empty));
        Assert.Equal(4, (await Favorites.GetListAsync(" ", " ", " ", " ", null)).Count);
        // mobile is the client of Recipes and News, listed by name as News, Recipes; Link is the
        // object type of Repository only.
        Assert.Equal(new[] { "News", "Recipes" }, (await Favorites.GetListAsync(filterText: "mobile")).Select(x => x.Name));
        Assert.Equal("Docs", Assert.Single(await Favorites.GetListAsync(filterText: "Doc")).Name);
        Assert.Equal("Repository", Assert.Single(await Favorites.GetListWithNavigationPropertiesAsync(filterText: "Link")).Favorite.Name);
        // Alice owns three favorites and Bob only News.
        Assert.Equal(3, await Favorites.GetCountAsync(userId: Program.Alice));
        Assert.Equal("News", Assert.Single(await Favorites.GetListAsync(userId: Program.Bob)).Name);
    }

    [Fact]
    public async Task Default_sorting_is_by_name_and_paging_skips_then_takes()
    {
        // A blank sorting falls back to name ascending: Home, Work. Favorites in that order are
        // Docs, News, Recipes, Repository, so skipping one and taking two gives News, Recipes,
        // with or without the joined lists.
        Assert.Equal(new[] { "Home", "Work" }, (await FavoriteLists.GetListAsync(sorting: " ")).Select(x => x.Name));
        Assert.Equal(new[] { "News", "Recipes" }, (await Favorites.GetListAsync(skipCount: 1, maxResultCount: 2)).Select(x => x.Name));
        var page = await Favorites.GetListWithNavigationPropertiesAsync(sorting: " ", skipCount: 1, maxResultCount: 2);
        Assert.Equal(new[] { "News", "Recipes" }, page.Select(x => x.Favorite.Name));
    }

    [Fact]
    public async Task Favorite_without_list_comes_back_with_a_null_list_and_an_unknown_id_gives_null()
    {
        // News has no list, so its joined result carries a null FavoriteList both in a list and by
        // id, while an id that no favorite has gives null itself.
        var news = Assert.Single(await Favorites.GetListWithNavigationPropertiesAsync(name: "News"));
        Assert.Null(news.FavoriteList);
        Assert.Null((await Favorites.GetWithNavigationPropertiesAsync(news.Favorite.Id)).FavoriteList);
        Assert.Null(await Favorites.GetWithNavigationPropertiesAsync(Guid.NewGuid()));
    }
}
