/*
 * EF Core context for the favorites module that exposes favorite lists and favorites as sets. It
 * leaves all table and column mapping to ConfigureUserFavorites, which runs after the base model
 * has been built.
 */
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin.Data;
using Ixtetor.Galralin.EntityFrameworkCore;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
/// <summary>
/// Must match the connection string name on IGalralinUserFavoritesDbContext so both resolve to the
/// same database.
/// </summary>
[ConnectionStringName("UserFavorites")]
public class GalralinUserFavoritesDbContext : GalralinDbContext<GalralinUserFavoritesDbContext>, IGalralinUserFavoritesDbContext
{
    public DbSet<Favorite> Favorites { get; set; } = null!;
    public DbSet<FavoriteList> FavoriteLists { get; set; } = null!;
    public GalralinUserFavoritesDbContext(DbContextOptions<GalralinUserFavoritesDbContext> options)
        : base(options)
    {
    }
    protected override void OnModelCreating(ModelBuilder builder)
    {
        // This runs first so the base context's model setup is in place before the module's entity
        // mappings are added on top.
        base.OnModelCreating(builder);
        builder.ConfigureUserFavorites();
    }
}
