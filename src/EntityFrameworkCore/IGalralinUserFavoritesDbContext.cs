/*
 * Interface form of the favorites context that exposes the same two entity sets, so other code can
 * depend on the sets without referencing the concrete class.
 */
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin.Data;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
[ConnectionStringName("UserFavorites")]
public interface IGalralinUserFavoritesDbContext : IEfCoreDbContext
{
    DbSet<Favorite> Favorites { get; set; }
    DbSet<FavoriteList> FavoriteLists { get; set; }
}
