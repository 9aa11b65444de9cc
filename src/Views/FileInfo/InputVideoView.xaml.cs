namespace VideoConverter.Views.FileInfo
{
    /// <summary>
    /// Interaction logic for InputVideoView.xaml
    /// </summary>
    public partial class InputVideoView
    {
        public InputVideoView()
        {
            InitializeComponent();
        }
    }
}
