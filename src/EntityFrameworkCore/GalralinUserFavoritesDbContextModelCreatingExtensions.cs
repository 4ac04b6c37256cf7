/*
 * Maps the two entities to tables whose names come from a shared prefix and schema, and applies
 * the framework's conventional mappings. It then sets column names, required flags and length
 * limits, and links each favorite to an optional list.
 */
using Microsoft.EntityFrameworkCore;
using Ixtetor.Galralin;
using Ixtetor.Galralin.EntityFrameworkCore.Modeling;
using Ixtetor.Galralin.UserFavorites.Favorites;
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.EntityFrameworkCore;
public static class GalralinUserFavoritesDbContextModelCreatingExtensions
{
    public static void ConfigureUserFavorites(this ModelBuilder builder)
    {
        Check.NotNull(builder, nameof(builder));
        builder.Entity<FavoriteList>(
            b =>
            {
                // For example, with a prefix of "App" this table is named AppFavoriteLists, placed
                // in whatever schema DbSchema holds.
                b.ToTable(GalralinUserFavoritesDbProperties.DbTablePrefix + "FavoriteLists", GalralinUserFavoritesDbProperties.DbSchema);
                // This comes before the explicit property settings, so the settings below are
                // applied after the conventional ones.
                b.ConfigureByConvention();
                b.Property(x => x.TenantId).HasColumnName(nameof(FavoriteList.TenantId));
                b.Property(x => x.ClientId).HasColumnName(nameof(FavoriteList.ClientId)).HasMaxLength(128);
                // Name is required and capped at 128 characters, while ClientId above has the same
                // cap but is not marked required.
                b.Property(x => x.Name).HasColumnName(nameof(FavoriteList.Name)).IsRequired().HasMaxLength(128);
                b.Property(x => x.UserId).HasColumnName(nameof(FavoriteList.UserId));
            });
        builder.Entity<Favorite>(
            b =>
            {
                b.ToTable(GalralinUserFavoritesDbProperties.DbTablePrefix + "Favorites", GalralinUserFavoritesDbProperties.DbSchema);
                b.ConfigureByConvention();
                b.Property(x => x.TenantId).HasColumnName(nameof(Favorite.TenantId));
                b.Property(x => x.ClientId).HasColumnName(nameof(Favorite.ClientId)).HasMaxLength(128);
                b.Property(x => x.Name).HasColumnName(nameof(Favorite.Name)).IsRequired().HasMaxLength(128);
                // ObjectType is required and allows up to 512 characters.
                b.Property(x => x.ObjectType).HasColumnName(nameof(Favorite.ObjectType)).IsRequired().HasMaxLength(512);
                b.Property(x => x.UserId).HasColumnName(nameof(Favorite.UserId));
                // No length is set on Description, so its column size is left to the database
                // provider's default.
                b.Property(x => x.Description).HasColumnName(nameof(Favorite.Description));
                // Neither side has a navigation property. Deleting a list keeps its favorites and
                // clears their FavoriteListId instead of deleting them.
                b.HasOne<FavoriteList>().WithMany().HasForeignKey(x => x.FavoriteListId).OnDelete(DeleteBehavior.SetNull);
            });
    }
}
