// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using System;
namespace Ixtetor.Galralin.Data;
/// <summary>
/// Names the entry of the host's ConnectionStrings section that a DbContext connects with.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
public class ConnectionStringNameAttribute : Attribute
{
    public string Name { get; }
    public ConnectionStringNameAttribute(string name)
    {
        Name = name;
    }
}
