// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using Microsoft.EntityFrameworkCore.Metadata.Builders;
namespace Ixtetor.Galralin.EntityFrameworkCore.Modeling;
public static class GalralinEntityTypeBuilderExtensions
{
    public static void ConfigureByConvention(this EntityTypeBuilder b)
    {
        b.HasKey("Id");
    }
}
