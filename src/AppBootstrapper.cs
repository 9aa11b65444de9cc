/*
 * Sets up Caliburn.Micro's dependency injection and opens the main window. The constructor's
 * Initialize call runs Configure first, which fills the container from the modules in this
 * assembly. It then routes Caliburn's IoC lookups to the three overrides below and subscribes
 * OnStartup, so ShellViewModel is shown as the root view when the application starts.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Caliburn.Micro;
using VideoConverter.Services;
using VideoConverter.Utility;
using VideoConverter.Views.Shell;

namespace VideoConverter
{
    public class AppBootstrapper : BootstrapperBase
    {
        private CaliburnContainer container;

        public AppBootstrapper()
        {
            Initialize();
        }

        protected override void Configure()
        {
            container = new CaliburnContainer();
            container.RegisterPackages(typeof(AppBootstrapper).Assembly);
        }

        protected override object GetInstance(Type service, string key)
        {
            return container.GetInstance(service, key);
        }

        protected override IEnumerable<object> GetAllInstances(Type service)
        {
            return container.GetAllInstances(service, null);
        }

        protected override void BuildUp(object instance)
        {
            container.BuildUp(instance);
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewForAsync<ShellViewModel>();
        }
    }
}
