/*
 * A module with no services of its own to configure.
 */
using Ixtetor.Galralin.Modularity;
namespace Ixtetor.Galralin.UserFavorites;
public class GalralinUserFavoritesDomainModule : GalralinModule
{
}
