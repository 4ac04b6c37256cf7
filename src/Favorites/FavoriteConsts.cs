/*
 * Default sort by name ascending; withEntityName adds the "Favorite." qualifier.
 */
namespace Ixtetor.Galralin.UserFavorites.Favorites;
public static class FavoriteConsts
{
    public static string GetDefaultSorting(bool withEntityName)
    {
        return (withEntityName ? "Favorite." : string.Empty) + "Name asc";
    }
}
