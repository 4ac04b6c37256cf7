/*
 * Table prefix and optional schema; the tests expect tables such as GalralinFavorites.
 */
namespace Ixtetor.Galralin.UserFavorites;
public static class GalralinUserFavoritesDbProperties
{
    public static string DbTablePrefix { get; set; } = "Galralin";
    public static string? DbSchema { get; set; }
}
