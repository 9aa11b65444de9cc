/*
 * Registers Caliburn.Micro's window manager and event aggregator in the container, one shared
 * instance of each.
 */
using Caliburn.Micro;

namespace VideoConverter.Services
{
    public class CaliburnModule: IModule
    {
        public void RegisterServices(IContainer container)
        {
            container.RegisterSingle<IWindowManager, WindowManager>();
            container.RegisterSingle<IEventAggregator, EventAggregator>();
        }
    }
}
