/*
 * Exercises ShellViewModel against real ffmpeg encodes. A window manager that answers every dialog
 * with true lets ConvertAll go ahead without a window. Each test gets a fresh temporary folder and
 * a shell that uses the program container's aggregator and encoding service, with options set to
 * write AVI files into an out subfolder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using VideoConverter.Views.ConvertDialog;
using VideoConverter.Views.Shell;
using Xunit;

namespace VideoConverter.Tests
{
    public class ShellViewModelTests
    {
        /// <summary>
        /// Stands for Caliburn's WPF window manager and answers every dialog with true.
        /// </summary>
        private class DialogAnsweringTrue : IWindowManager
        {
            public Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
            {
                return Task.FromResult<bool?>(true);
            }

            public Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
            {
                return Task.CompletedTask;
            }
        }

        private readonly string folder = Clips.NewFolder();
        private readonly OptionDialogViewModel options;
        private readonly ShellViewModel shell;

        public ShellViewModelTests()
        {
            var container = Clips.ProgramContainer();
            options = (OptionDialogViewModel) container.GetInstance(typeof(IOptionDialogViewModel), null);
            options.OutputFolder = Path.Combine(folder, "out");
            options.SelectedOutputFormat = VideoFormat.Avi;
            // The shell is built by hand so the dialog-answering window manager replaces the
            // registered one; IoC already points at this container through ProgramContainer.
            shell = new ShellViewModel(new DialogAnsweringTrue(), IoC.Get<IEventAggregator>(),
                                       IoC.Get<IVideoEncodingService>(), options);
        }

        [Fact]
        public void OnlyMkvAndAviFilesBecomeRowsAndRemoveAllEmptiesTheList()
        {
            shell.AddFiles(new[] { "/v/a.mkv", "/v/b.avi", "/v/c.mp4", "/v/d.MKV", "/v/mkv" });

            // c.mp4 and the extension-less "mkv" are dropped and the upper-case .MKV is kept, in
            // input order.
            Assert.Equal(new[] { "/v/a.mkv", "/v/b.avi", "/v/d.MKV" }, shell.Files.Select(x => x.FullPath));

            shell.RemoveAll();
            Assert.Empty(shell.Files);
        }

        [Fact]
        public async Task ConvertAllConvertsEachRowInTurn()
        {
            shell.AddFiles(new[] { Clips.Make(folder, "one.mkv", 2), Clips.Make(folder, "two.avi", 2) });

            await shell.ConvertAll();

            Assert.All(shell.Files, row => Assert.Equal(VideoConversionState.Completed, row.Status));
            // With two-second clips the last reported percentage only has to reach half.
            Assert.All(shell.Files, row => Assert.InRange(row.Progress, 50, 100));
            Assert.True(File.Exists(Path.Combine(options.OutputFolder, "one.avi")));
            Assert.True(File.Exists(Path.Combine(options.OutputFolder, "two.avi")));
        }

        [Fact]
        public async Task CancelEndsTheRunningRowAndTheNextRowGoesOn()
        {
            shell.AddFiles(new[] { Clips.Make(folder, "long.mkv", 60), Clips.Make(folder, "next.mkv", 2) });

            var converting = shell.ConvertAll();
            // ConvertAll runs synchronously until Convert hands back an unfinished task, so the
            // first row is already Pending and encoding when the call returns.
            Assert.True(shell.Files[0].IsBusy);
            shell.Files[0].CancelOperation();
            await converting;

            // The 60-second clip keeps the first encode running long enough to be cancelled, and
            // the next row still completes.
            Assert.Equal(VideoConversionState.Cancelled, shell.Files[0].Status);
            Assert.Equal(VideoConversionState.Completed, shell.Files[1].Status);
        }
    }
}
