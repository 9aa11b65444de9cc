/*
 * Tests VideoEncodingService directly with clips made by ffmpeg: conversion to each format,
 * duration reading, cancelling and bad input. Each test takes the next Done through
 * Clips.NextDone, subscribed before Run so a fast finish is not missed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using VideoConverter.FFMpeg;
using VideoConverter.Views.ConvertDialog;
using Xunit;

namespace VideoConverter.Tests
{
    public class VideoEncodingServiceTests
    {
        private readonly VideoEncodingService service = new VideoEncodingService();
        private readonly string folder = Clips.NewFolder();

        [Fact]
        public async Task RunConvertsToEachFormatAndReplacesAnEarlierOutput()
        {
            var clip = Clips.Make(folder, "clip.mkv", 2);
            var output = Path.Combine(folder, "out");
            double progress = 0;
            // Only events for this clip count, and the handler keeps the last percentage seen.
            service.Progress += (s, e) => { if (e.OriginalFileName == clip) progress = e.Percentage; };

            foreach (var format in new[] { VideoFormat.Mkv, VideoFormat.Avi })
            {
                var outputFile = Path.Combine(output, "clip." + format.ToString().ToLower());
                // The MKV pass runs first and leaves the out folder behind, so this file can be
                // written there to check that Run replaces an existing output.
                if (format == VideoFormat.Avi) File.WriteAllText(outputFile, "an earlier file");
                progress = 0;
                var done = Clips.NextDone(service);

                service.Run(new VideoFile(clip), output, format);

                var finished = await done;
                Assert.Equal(clip, finished.OriginalFileName);
                Assert.Equal(VideoConversionState.Completed, finished.State);
                Assert.InRange(progress, 50, 100);
                var converted = new VideoFile(outputFile);
                service.FillVideoInformation(converted);
                // The output's duration, read back through ffmpeg, must match the 2-second input
                // within half a second.
                Assert.InRange(converted.Duration.TotalSeconds, 1.5, 2.5);
            }

            // An input that lies in the output folder with the target's extension is not deleted.
            var sameName = Clips.NextDone(service);
            // With the clip's own folder and MKV, the target path is the clip itself, so the
            // encode must fail and leave the input in place.
            service.Run(new VideoFile(clip), folder, VideoFormat.Mkv);
            Assert.Equal(VideoConversionState.Failed, (await sameName).State);
            Assert.True(File.Exists(clip));
        }

        [Fact]
        public void FillVideoInformationReadsTheDuration()
        {
            var file = new VideoFile(Clips.Make(folder, "clip.avi", 3));

            service.FillVideoInformation(file);

            Assert.InRange(file.Duration.TotalSeconds, 2.9, 3.1);
        }

        [Fact]
        public async Task CancelEndsTheEncodeAsCancelled()
        {
            var clip = Clips.Make(folder, "long.mkv", 60);
            var done = Clips.NextDone(service);
            // This ffmpeg is not started through EncoderEx, so RunningProcesses must not list it.
            var other = Process.Start(new ProcessStartInfo("ffmpeg", "-nostdin -v quiet -re -f lavfi -i testsrc -t 30 -f null -") { UseShellExecute = false });

            service.Run(new VideoFile(clip), folder + "out", VideoFormat.Avi);
            // Closing the shell asks about and ends only the encodes that this program started.
            Assert.Single(EncoderEx.RunningProcesses);
            service.Cancel();

            Assert.Equal(VideoConversionState.Cancelled, (await done).State);
            // EncoderEx removes the process before raising VideoFinished, so the list is empty
            // once the state arrives.
            Assert.Empty(EncoderEx.RunningProcesses);
            other.Kill();
        }

        [Fact]
        public async Task AnInputThatIsNoVideoFails()
        {
            Directory.CreateDirectory(folder);
            var input = Path.Combine(folder, "text.mkv");
            File.WriteAllText(input, "not a video");
            var done = Clips.NextDone(service);

            service.Run(new VideoFile(input), folder, VideoFormat.Avi);

            // ffmpeg cannot read text as video and exits with a non-zero code, which EncoderEx
            // reports as Failed.
            Assert.Equal(VideoConversionState.Failed, (await done).State);
        }
    }
}
