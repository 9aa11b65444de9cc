using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace VideoConverter.FFMpeg
{
    /// <summary>
    /// Runs the ffmpeg program, found on PATH, to read a file's details and to encode it.
    /// </summary>
    public class EncoderEx
    {
        private static readonly ConcurrentDictionary<Process, bool> running = new ConcurrentDictionary<Process, bool>();

        private Process process;
        private bool cancelled;

        /// <summary>
        /// The encoding ffmpeg processes that this program started and that have not ended.
        /// </summary>
        public static Process[] RunningProcesses
        {
            get { return running.Keys.ToArray(); }
        }

        public event EncodeProgressEventHandler Progress;

        public event EncodeFinishedEventHandler VideoFinished;

        public void GetVideoInfo(VideoFile file)
        {
            var ffmpeg = StartFFMpeg(string.Format("-i \"{0}\"", file.Path));
            var output = ffmpeg.StandardError.ReadToEnd();
            ffmpeg.WaitForExit();
            file.Duration = ReadTime(output, "Duration: ");
        }

        /// <summary>
        /// Starts ffmpeg and returns at once; Progress follows ffmpeg's output and VideoFinished
        /// is raised when it has ended.
        /// </summary>
        public void EncodeVideoAsync(VideoFile file, string encodingCommand, string outputFile, int threads)
        {
            var ffmpeg = process = StartFFMpeg(string.Format("-i \"{0}\" -threads {1} {2} \"{3}\"",
                                                             file.Path, threads, encodingCommand, outputFile));
            running[ffmpeg] = true;
            Task.Run(() =>
                {
                    string line;
                    while ((line = ffmpeg.StandardError.ReadLine()) != null)
                    {
                        var time = ReadTime(line, "time=");
                        if (time > TimeSpan.Zero && Progress != null)
                            Progress(this, new EncodeProgressEventArgs(file.Path,
                                Math.Min(100, 100 * time.TotalSeconds / file.Duration.TotalSeconds)));
                    }
                    ffmpeg.WaitForExit();
                    running.TryRemove(ffmpeg, out _);
                    var state = cancelled ? VideoConversionState.Cancelled
                                : ffmpeg.ExitCode == 0 ? VideoConversionState.Completed : VideoConversionState.Failed;
                    if (VideoFinished != null) VideoFinished(this, new EncodeFinishedEventArgs(file.Path, state));
                });
        }

        public void CancelProcess()
        {
            cancelled = true;
            process.Kill();
        }

        private static Process StartFFMpeg(string arguments)
        {
            return Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin " + arguments)
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                });
        }

        /// <summary>
        /// Reads a time such as "00:01:02.50" that ffmpeg prints after the label.
        /// </summary>
        private static TimeSpan ReadTime(string text, string label)
        {
            var match = Regex.Match(text, Regex.Escape(label) + @"(\d+:\d+:\d+\.\d+)");
            return match.Success ? TimeSpan.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture) : TimeSpan.Zero;
        }
    }
}
