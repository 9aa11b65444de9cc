namespace VideoConverter.Services
{
    /// <summary>
    /// A set of services; ModuleRegistration.RegisterPackages creates every public IModule and
    /// lets it register its services.
    /// </summary>
    public interface IModule
    {
        void RegisterServices(IContainer container);
    }
}
