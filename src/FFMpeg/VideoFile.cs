using System;

namespace VideoConverter.FFMpeg
{
    /// <summary>
    /// An input file; EncoderEx.GetVideoInfo fills in its details.
    /// </summary>
    public class VideoFile
    {
        public VideoFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public TimeSpan Duration { get; set; }
    }
}
