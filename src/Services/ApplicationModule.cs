/*
 * Registers the program's own services as singletons, so each request for the encoding service,
 * the option dialog or the shell returns one shared instance.
 */
using VideoConverter.FFMpeg;
using VideoConverter.Views.ConvertDialog;
using VideoConverter.Views.Shell;

namespace VideoConverter.Services
{
    public class ApplicationModule: IModule
    {
        public void RegisterServices(IContainer container)
        {
            container.RegisterSingle<IVideoEncodingService, VideoEncodingService>();
            container.RegisterSingle<IOptionDialogViewModel, OptionDialogViewModel>();
            container.RegisterSingle<ShellViewModel, ShellViewModel>();
        }
    }
}
