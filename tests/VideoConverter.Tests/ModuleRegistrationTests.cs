/*
 * Checks module discovery and the program's wiring. The first test relies on RegisterPackages
 * finding TestModule in this test assembly. The second builds the program container and checks
 * shared Caliburn services and shell creation.
 */
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using VideoConverter.Services;
using VideoConverter.Utility;
using VideoConverter.Views.Shell;
using Xunit;

namespace VideoConverter.Tests
{
    public class TestModule : IModule
    {
        public void RegisterServices(IContainer container)
        {
            container.RegisterSingle<IVideoEncodingService, VideoEncodingService>();
        }
    }

    /// <summary>
    /// RegisterPackages must pass over it: an abstract module cannot be created.
    /// </summary>
    public abstract class AbstractTestModule : IModule
    {
        public abstract void RegisterServices(IContainer container);
    }

    public class ModuleRegistrationTests
    {
        [Fact]
        public void RegisterPackagesRunsEachPublicConcreteModule()
        {
            var container = new CaliburnContainer();

            container.RegisterPackages(typeof(ModuleRegistrationTests).Assembly);

            // The concrete type shows that TestModule's registration ran, since nothing else
            // registers this service in the bare container.
            Assert.IsType<VideoEncodingService>(container.GetInstance(typeof(IVideoEncodingService), null));
        }

        [Fact]
        public void ProgramModulesShareServicesAndMakeTheShell()
        {
            var container = Clips.ProgramContainer();

            // Two lookups returning the same object show that the modules run by ProgramContainer
            // registered these services as singletons.
            Assert.Same(container.GetInstance(typeof(IEventAggregator), null), container.GetInstance(typeof(IEventAggregator), null));
            Assert.Same(container.GetInstance(typeof(IWindowManager), null), container.GetInstance(typeof(IWindowManager), null));
            // Resolving the shell runs its constructor with dependencies from the container, and
            // the constructor sets DisplayName.
            var shell = (ShellViewModel) container.GetInstance(typeof(ShellViewModel), null);
            Assert.Equal(AppConstants.ApplicationName, shell.DisplayName);
        }
    }
}
