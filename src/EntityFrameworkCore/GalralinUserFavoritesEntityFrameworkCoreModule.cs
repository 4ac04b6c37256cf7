/*
 * Registers the favorites context with dependency injection and binds one custom repository class
 * to each of the two entities, so repository requests for them resolve to these classes.
 */
using Microsoft.Extensions.DependencyInjection;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.Modularity;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
[DependsOn(
    typeof(GalralinUserFavoritesDomainModule),
    typeof(GalralinEntityFrameworkCoreModule)
)]
public class GalralinUserFavoritesEntityFrameworkCoreModule : GalralinModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        context.Services.AddGalralinDbContext<GalralinUserFavoritesDbContext>(options =>
        {
            options.AddRepository<FavoriteList, EfCoreFavoriteListRepository>();
            options.AddRepository<Favorite, EfCoreFavoriteRepository>();
        });
    }
}
