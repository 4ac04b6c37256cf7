/*
 * A user's named favorite list for one client, with an optional tenant.
 */
using System;
namespace Ixtetor.Galralin.UserFavorites.FavoriteLists;
public class FavoriteList
{
    public Guid Id { get; set; }
    public Guid? TenantId { get; set; }
    public string ClientId { get; set; } = null!;
    public string Name { get; set; } = null!;
    public Guid UserId { get; set; }
}
