using System;

namespace VideoConverter.FFMpeg
{
    public class EncodeProgressEventArgs : EventArgs
    {
        public EncodeProgressEventArgs(string originalFileName, double percentage)
        {
            OriginalFileName = originalFileName;
            Percentage = percentage;
        }

        public string OriginalFileName { get; }

        /// <summary>
        /// 0 to 100: the part of the input's duration that is encoded.
        /// </summary>
        public double Percentage { get; }
    }

    public class EncodeFinishedEventArgs : EventArgs
    {
        public EncodeFinishedEventArgs(string originalFileName, VideoConversionState state)
        {
            OriginalFileName = originalFileName;
            State = state;
        }

        public string OriginalFileName { get; }

        /// <summary>
        /// Completed, Failed or Cancelled.
        /// </summary>
        public VideoConversionState State { get; }
    }
}
