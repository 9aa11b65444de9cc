/*
 * The only registration the modules use: one shared instance per service.
 */
namespace VideoConverter.Services
{
    public interface IContainer
    {
        void RegisterSingle<TService, TImplementation>() where TImplementation : TService;
    }
}
