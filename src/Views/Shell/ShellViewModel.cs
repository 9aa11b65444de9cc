/*
 * Drives the main window: it collects input videos as rows, converts them one at a time through
 * the encoding service, and relays progress and cancel requests. Progress from the service is
 * republished on the UI thread through the event aggregator. String messages coming back through
 * the aggregator cancel the current encode. ConvertAll awaits each row's Convert, which turns the
 * service's Done event into a task, so the option dialog's folder and format apply to every row
 * and encodes never overlap.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using VideoConverter.Views.About;
using VideoConverter.Views.ConvertDialog;
using VideoConverter.Views.FileInfo;
using Screen = Caliburn.Micro.Screen;

namespace VideoConverter.Views.Shell
{
    public class ShellViewModel : Screen, IHandle<string>
    {
        private readonly IWindowManager windowManager;
        private readonly IVideoEncodingService encodingService;
        private readonly IOptionDialogViewModel optionDialog;

        public ShellViewModel(IWindowManager windowManager, IEventAggregator eventAggregator,
                              IVideoEncodingService encodingService, IOptionDialogViewModel optionDialog)
        {
            this.windowManager = windowManager;
            this.encodingService = encodingService;
            this.optionDialog = optionDialog;
            DisplayName = AppConstants.ApplicationName;
            Files = new ObservableCollection<InputVideoViewModel>();
            // Every row receives the progress and keeps the part that names its own path.
            encodingService.Progress += (s, e) => eventAggregator.PublishOnUIThreadAsync(e);
            eventAggregator.SubscribeOnPublishedThread(this);
        }

        public ObservableCollection<InputVideoViewModel> Files { get; }

        public void AddFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Video files (*.mkv, *.avi)|*.mkv;*.avi", Multiselect = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    AddFiles(dialog.FileNames);
            }
        }

        public void AddFolder()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                    AddFiles(Directory.GetFiles(dialog.SelectedPath));
            }
        }

        /// <summary>
        /// Adds a row for each path that DragFileSelector keeps; chosen and dropped files come here.
        /// </summary>
        public void AddFiles(string[] paths)
        {
            // Rejected paths are dropped without notice, and duplicates are not checked here; the
            // tests show that only .mkv and .avi pass, in any letter case.
            foreach (var path in new DragFileSelector().FilterValidFiles(paths))
                Files.Add(new InputVideoViewModel { FullPath = path });
        }

        public void RemoveAll()
        {
            Files.Clear();
        }

        /// <summary>
        /// Asks for the options, then converts the rows one after another.
        /// </summary>
        public async Task ConvertAll()
        {
            // A dialog that returns false or null converts nothing.
            if (await windowManager.ShowDialogAsync(optionDialog) != true) return;

            // ToList snapshots the rows so that changes to Files during the awaits cannot break
            // the loop; a row removed meanwhile is still converted.
            foreach (var row in Files.ToList())
            {
                row.Status = VideoConversionState.Pending;
                // A failed or cancelled encode comes back as a state, not an exception, so the
                // loop goes on to the next row.
                row.Status = await Convert(row.FullPath);
            }
        }

        public void ShowAboutDialog()
        {
            windowManager.ShowDialogAsync(new AboutViewModel());
        }

        /// <summary>
        /// InputVideoViewModel.CancelOperation publishes "cancelled." for the running row.
        /// </summary>
        public Task HandleAsync(string message, CancellationToken cancellationToken)
        {
            // Any string message cancels the current encode; the text is not checked.
            encodingService.Cancel();
            return Task.CompletedTask;
        }

        private Task<VideoConversionState> Convert(string path)
        {
            // RunContinuationsAsynchronously keeps ConvertAll's continuation, and with it the next
            // row's encode, from running inside whichever thread raises Done.
            var finished = new TaskCompletionSource<VideoConversionState>(TaskCreationOptions.RunContinuationsAsynchronously);
            EncodeFinishedEventHandler done = null;
            done = (s, e) =>
                {
                    // The handler removes itself first, so each Convert sees only its own Done and
                    // handlers do not pile up across rows.
                    encodingService.Done -= done;
                    finished.SetResult(e.State);
                };
            encodingService.Done += done;
            encodingService.Run(new VideoFile(path), optionDialog.OutputFolder, optionDialog.SelectedOutputFormat);
            return finished.Task;
        }
    }
}
