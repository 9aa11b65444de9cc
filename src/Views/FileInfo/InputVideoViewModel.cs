/*
 * Represents one input video in a list, with its path, checked state, conversion status and
 * progress. On construction it subscribes to the shared event aggregator, and it updates Progress
 * from encode-progress messages whose original file name equals its path. FileName, FileFormat and
 * IsBusy are computed values, notified by the setters they depend on. CancelOperation publishes a
 * cancellation string on the aggregator, but only while the item is pending.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using VideoConverter.FFMpeg;

namespace VideoConverter.Views.FileInfo
{
    public class InputVideoViewModel : PropertyChangedBase, IHandle<EncodeProgressEventArgs>
    {
        private string fullPath;
        private bool isChecked;
        private VideoConversionState status;
        private double progress;

        public InputVideoViewModel()
        {
            // An IEventAggregator must already be registered with IoC when an instance is created,
            // or the lookup fails.
            IoC.Get<IEventAggregator>().Subscribe(this);
        }

        public string FullPath
        {
            get { return fullPath; }
            set
            {
                if (value == fullPath) return;
                fullPath = value;
                NotifyOfPropertyChange(() => FullPath);
                NotifyOfPropertyChange(()=>FileName);
                NotifyOfPropertyChange(() => FileFormat);
            }
        }

        public string FileFormat
        {
            // For example, "C:\v\clip.mkv" gives ".MKV".
            get { return Path.GetExtension(fullPath).ToUpper(); }
        }

        public VideoConversionState Status
        {
            get { return status; }
            set
            {
                if (Equals(value, status)) return;
                status = value;
                NotifyOfPropertyChange(() => Status);
                // IsBusy depends on Status, so its change is announced here as well.
                NotifyOfPropertyChange(()=>IsBusy);
            }
        }

        public bool IsBusy
        {
            // Only the Pending state counts as busy, so other states make CancelOperation do
            // nothing.
            get { return Status == VideoConversionState.Pending; }
        }

        public string FileName
        {
            get { return Path.GetFileNameWithoutExtension(fullPath); }
        }

        public void CancelOperation()
        {
            if (IsBusy)
            {
                // The message is a plain string with no reference to this item, so every string
                // handler on the aggregator receives it.
                IoC.Get<IEventAggregator>().PublishOnUIThreadAsync("cancelled.");
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                if (value.Equals(isChecked)) return;
                isChecked = value;
                NotifyOfPropertyChange(() => IsChecked);
            }
        }

        public double Progress
        {
            get { return progress; }
            set
            {
                if (value.Equals(progress)) return;
                progress = value;
                NotifyOfPropertyChange(() => Progress);
            }
        }

        #region Handle events

        public Task HandleAsync(EncodeProgressEventArgs message, CancellationToken cancellationToken)
        {
            // An exact, case-sensitive string match: a path that differs in case or form from
            // FullPath is ignored.
            if(message.OriginalFileName == FullPath)
            {
                Progress = message.Percentage;
            }
            return Task.CompletedTask;
        }

        #endregion
    }
}
