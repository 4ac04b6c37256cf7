// Stand-in for the Galralin framework, which no registry serves: only the members this module calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
namespace Ixtetor.Galralin.Modularity;
public abstract class GalralinModule
{
    public virtual void ConfigureServices(ServiceConfigurationContext context)
    {
    }
}
public class ServiceConfigurationContext
{
    public IServiceCollection Services { get; }
    public ServiceConfigurationContext(IServiceCollection services)
    {
        Services = services;
    }
}
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class DependsOnAttribute : Attribute
{
    public Type[] DependedTypes { get; }
    public DependsOnAttribute(params Type[] dependedTypes)
    {
        DependedTypes = dependedTypes;
    }
}
public static class GalralinApplication
{
    /// <summary>
    /// The start a host calls: loads the module and every module it depends on, each once and
    /// dependencies first, and runs their ConfigureServices on the host's service collection.
    /// </summary>
    public static IServiceCollection AddApplication<TStartupModule>(this IServiceCollection services)
        where TStartupModule : GalralinModule
    {
        var moduleTypes = new List<Type>();
        AddModuleType(typeof(TStartupModule), moduleTypes);
        var context = new ServiceConfigurationContext(services);
        foreach (var moduleType in moduleTypes)
        {
            ((GalralinModule)Activator.CreateInstance(moduleType)!).ConfigureServices(context);
        }
        return services;
    }
    private static void AddModuleType(Type moduleType, List<Type> moduleTypes)
    {
        if (moduleTypes.Contains(moduleType))
        {
            return;
        }
        foreach (var dependedType in moduleType.GetCustomAttributes<DependsOnAttribute>().SelectMany(x => x.DependedTypes))
        {
            AddModuleType(dependedType, moduleTypes);
        }
        moduleTypes.Add(moduleType);
    }
}
