/*
 * Supplies the About screen's fixed title and the application name. Both setters discard the
 * assigned value, so writes from bindings have no effect.
 */
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using VideoConverter.Views.ConvertDialog;

namespace VideoConverter.Views.About
{
    public class AboutViewModel: Screen
    {
        public string ApplicationName
        {
            get
            {
                return AppConstants.ApplicationName;
            }
            set { }
        }

        public override string DisplayName
        {
            get { return "About"; }
            set { }
        }
    }
}
