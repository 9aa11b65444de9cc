/*
 * Adapts Caliburn's SimpleContainer to IContainer, so modules register keyless singletons without
 * naming Caliburn types.
 */
using Caliburn.Micro;
using VideoConverter.Services;

namespace VideoConverter.Utility
{
    public class CaliburnContainer : SimpleContainer, IContainer
    {
        public void RegisterSingle<TService, TImplementation>() where TImplementation : TService
        {
            RegisterSingleton(typeof(TService), null, typeof(TImplementation));
        }
    }
}
