namespace VideoConverter.Views.ConvertDialog
{
    /// <summary>
    /// The options that ShellViewModel.ConvertAll asks for before converting.
    /// </summary>
    public interface IOptionDialogViewModel
    {
        VideoFormat SelectedOutputFormat { get; }

        string OutputFolder { get; }
    }
}
