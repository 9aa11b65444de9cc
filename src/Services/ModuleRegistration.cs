/*
 * Finds every public, concrete class in an assembly that implements IModule. It creates an
 * instance of each and lets that instance register its services in the container.
 */
using System;
using System.Linq;
using System.Reflection;

namespace VideoConverter.Services
{
    public static class ModuleRegistration
    {
        public static void RegisterPackages(this IContainer container, Assembly asm)
        {
            var types =
                asm.GetExportedTypes()
                   .Where(x => typeof(IModule).IsAssignableFrom(x) && !x.IsAbstract && x.IsClass)
                   .ToList();

            foreach (var type in types)
            {
                // Activator.CreateInstance needs a public parameterless constructor and throws if
                // the class has none.
                var packageImplementation = (IModule) Activator.CreateInstance(type);
                packageImplementation.RegisterServices(container);
            }
        }
    }
}
