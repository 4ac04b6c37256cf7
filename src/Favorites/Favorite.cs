/*
 * One favorited object of a user for one client: a name, an object type, an optional description
 * and, optionally, the list that holds it.
 */
using System;
namespace Ixtetor.Galralin.UserFavorites.Favorites;
public class Favorite
{
    public Guid Id { get; set; }
    public Guid? TenantId { get; set; }
    public string ClientId { get; set; } = null!;
    public string Name { get; set; } = null!;
    public string ObjectType { get; set; } = null!;
    public Guid UserId { get; set; }
    public string? Description { get; set; }
    public Guid? FavoriteListId { get; set; }
}
