/*
 * Holds the output format and folder chosen in the options dialog. Start closes the dialog with a
 * true result only when the chosen folder exists; otherwise it shows an error box. SelectFolder
 * fills the folder from a Windows Forms folder picker. Each setter raises change notification only
 * when the value differs.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using MessageBox = System.Windows.Forms.MessageBox;
using Screen = Caliburn.Micro.Screen;

namespace VideoConverter.Views.ConvertDialog
{
    public class OptionDialogViewModel: Screen, IOptionDialogViewModel
    {
        #region Fields

        /// <summary>
        /// Until a format is selected, this holds the enum's default value.
        /// </summary>
        private VideoFormat outputFormat;
        private string outputFolder;

        #endregion

        #region Constructor

        public OptionDialogViewModel()
        { }

        #endregion

        #region Properties

        #region MVVM

        public VideoFormat SelectedOutputFormat
        {
            get { return outputFormat; }
            set
            {
                if (value == outputFormat) return;
                outputFormat = value;
                NotifyOfPropertyChange(()=>SelectedOutputFormat);
            }
        }

        public ObservableCollection<VideoFormat> OutputFormats
        {
            // Each read builds a new collection holding Mkv and Avi, the only formats that
            // GetSaveFileName in the encoding service accepts.
            get { return new ObservableCollection<VideoFormat>{VideoFormat.Mkv, VideoFormat.Avi}; }
        }

        public string OutputFolder
        {
            get { return outputFolder; }
            set
            {
                if (value == outputFolder) return;
                outputFolder = value;
                NotifyOfPropertyChange(()=>OutputFolder);
            }
        }

        public override string DisplayName
        {
            get { return "Options"; }
            set { }
        }

        #endregion

        #endregion

        public void Start()
        {
            // Directory.Exists is false for a null or empty path, so the message also shows when
            // no folder has been chosen.
            if (!Directory.Exists(OutputFolder))
            {
                MessageBox.Show("Please make sure output directory exists!", AppConstants.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else TryCloseAsync(true);
        }

        public void SelectFolder()
        {
            // The using block disposes the Windows Forms dialog after it closes.
            using (var dialog = new FolderBrowserDialog())
            {
                // If the picker is cancelled, OutputFolder keeps its previous value.
                if (dialog.ShowDialog() == DialogResult.OK)
                    OutputFolder = dialog.SelectedPath;
            }
        }
    }
}
