// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using System;
namespace Ixtetor.Galralin;
public static class Check
{
    public static T NotNull<T>(T value, string parameterName)
    {
        return value ?? throw new ArgumentNullException(parameterName);
    }
}
