/*
 * Converts one video to MKV or AVI through EncoderEx and re-raises that encoder's progress and
 * finish events as this service's Progress and Done events. Run reads the file's video
 * information, prepares the output folder and path, then starts an asynchronous encode with a
 * command chosen by the format. Cancel acts on the encoder created by the latest Run, so it needs
 * Run to have been called first.
 */
using System;
using System.IO;
using VideoConverter.Views.ConvertDialog;

namespace VideoConverter.FFMpeg
{
    public class VideoEncodingService: IVideoEncodingService
    {
        #region Fields

        /// <summary>
        /// Replaced by a new encoder on each Run. Cancel stops only the encode held here.
        /// </summary>
        private EncoderEx encoder;

        #endregion

        #region Public methods

        public void FillVideoInformation(VideoFile file)
        {
            // Uses a separate encoder from the one Run keeps, so reading information never touches
            // the running encode.
            new EncoderEx().GetVideoInfo(file);
        }

        /// <summary>
        /// Start encoding
        /// </summary>
        public void Run(VideoFile file, string outputFolder, VideoFormat format)
        {
            // The folder is created and any earlier output with the same name is deleted before
            // encoding starts, so a rerun replaces the old file. An output that is the input itself
            // is kept: ffmpeg then refuses to overwrite it and the run fails.
            FillVideoInformation(file);
            
            EnsureDirectoryExists(outputFolder);
            var outputFile = GetSaveFileName(file, outputFolder, format);
            if (!string.Equals(Path.GetFullPath(outputFile), Path.GetFullPath(file.Path), StringComparison.OrdinalIgnoreCase))
                RemoveIfFileExists(outputFile);

            // Handlers attached to an encoder from an earlier Run stay attached, so an earlier
            // encode still reports through Progress and Done.
            encoder = new EncoderEx();
            encoder.Progress += (s, e) =>
                {
                    if (Progress != null) Progress(this, e);
                };
            encoder.VideoFinished += (s, e) =>
                {
                    if (Done != null) Done(this, e);
                };
            encoder.EncodeVideoAsync(file, GetEncodingCommand(format), outputFile, 1);
        }

        public event EventHandler ProgressCancled;

        public event EncodeProgressEventHandler Progress;

        public event EncodeFinishedEventHandler Done;

        public void Cancel()
        {
            encoder.CancelProcess();
        }

        #endregion

        #region Private methods

        private void RemoveIfFileExists(string outputFile)
        {
            if (File.Exists(outputFile)) File.Delete(outputFile);
        }

        private void EnsureDirectoryExists(string outputFolder)
        {
            if(!Directory.Exists(outputFolder))
                Directory.CreateDirectory(outputFolder);
        }

        private string GetSaveFileName(VideoFile file, string outputFolder, VideoFormat format)
        {
            string extension;

            // Any format other than Mkv or Avi throws here, before anything is deleted or encoded.
            switch (format)
            {
                case VideoFormat.Mkv:
                    extension = ".mkv";
                    break;
                case VideoFormat.Avi:
                    extension = ".avi";
                    break;
                default:
                    throw new InvalidOperationException("Invalid video format");
            }

            // For example, input "C:\in\clip.mkv" with Avi and folder "D:\out" gives
            // "D:\out\clip.avi".
            var fileName = Path.GetFileNameWithoutExtension(file.Path) + extension;
            return Path.Combine(outputFolder, fileName);
        }

        private string GetEncodingCommand(VideoFormat format)
        {
            switch (format)
            {
                case VideoFormat.Mkv:
                    // MKV output copies the video and audio streams without re-encoding them.
                    return "-vcodec copy -acodec copy";
                case VideoFormat.Avi:
                    // AVI output re-encodes video to MPEG-4 at 4000 kbit/s and copies the audio
                    // stream.
                    return "-f avi -c:v mpeg4 -b:v 4000k -acodec copy";
                default:
                    // Run never reaches this case, because GetSaveFileName has already thrown for
                    // such a format.
                    return "";
            }
        }

        #endregion
    }
}
