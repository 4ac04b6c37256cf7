/*
 * Default sort by name ascending; withEntityName adds the "FavoriteList." qualifier.
 */
namespace Ixtetor.Galralin.UserFavorites.FavoriteLists;
public static class FavoriteListConsts
{
    public static string GetDefaultSorting(bool withEntityName)
    {
        return (withEntityName ? "FavoriteList." : string.Empty) + "Name asc";
    }
}
