/*
 * Declares a service that fills in a video file's information, encodes the file into a folder in a
 * chosen format, and reports progress and completion through events.
 */
using System;
using VideoConverter.Views.ConvertDialog;

namespace VideoConverter.FFMpeg
{
    public interface IVideoEncodingService
    {
        void FillVideoInformation(VideoFile file);
        void Run(VideoFile file, string outputFolder, VideoFormat format);

        event EncodeProgressEventHandler Progress;
        event EncodeFinishedEventHandler Done;
        void Cancel();
    }

    public delegate void EncodeProgressEventHandler(object sender, EncodeProgressEventArgs e);
    public delegate void EncodeFinishedEventHandler(object sender, EncodeFinishedEventArgs e);
}
