using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Caliburn.Micro;
using VideoConverter.FFMpeg;
using VideoConverter.Services;
using VideoConverter.Utility;
using Xunit;

// The tests share Caliburn's static IoC and run ffmpeg, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VideoConverter.Tests
{
    public static class Clips
    {
        public static string NewFolder()
        {
            return Path.Combine(Path.GetTempPath(), "VideoConverterTests", Guid.NewGuid().ToString("N"));
        }

        /// <summary>
        /// Makes a small test clip (video and audio) of the given length with ffmpeg.
        /// </summary>
        public static string Make(string folder, string name, int seconds)
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg",
                $"-nostdin -y -f lavfi -i testsrc=duration={seconds}:size=160x120:rate=10 -f lavfi -i sine=duration={seconds} -c:v mpeg4 -c:a mp2 \"{path}\"")
                { UseShellExecute = false, RedirectStandardError = true });
            ffmpeg.StandardError.ReadToEnd();
            ffmpeg.WaitForExit();
            Assert.Equal(0, ffmpeg.ExitCode);
            return path;
        }

        /// <summary>
        /// A container filled by the program's modules, with IoC pointed at it as the bootstrapper does.
        /// </summary>
        public static CaliburnContainer ProgramContainer()
        {
            var container = new CaliburnContainer();
            new CaliburnModule().RegisterServices(container);
            new ApplicationModule().RegisterServices(container);
            IoC.GetInstance = container.GetInstance;
            return container;
        }

        public static Task<EncodeFinishedEventArgs> NextDone(IVideoEncodingService service)
        {
            var done = new TaskCompletionSource<EncodeFinishedEventArgs>();
            service.Done += (s, e) => done.TrySetResult(e);
            return done.Task;
        }
    }
}
