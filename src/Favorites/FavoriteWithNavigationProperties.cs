/*
 * Pairs a favorite with its list; the list is null when the favorite has none.
 */
using Ixtetor.Galralin.UserFavorites.FavoriteLists;
namespace Ixtetor.Galralin.UserFavorites.Favorites;
public class FavoriteWithNavigationProperties
{
    public Favorite Favorite { get; set; } = null!;
    public FavoriteList? FavoriteList { get; set; }
}
