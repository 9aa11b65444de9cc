/*
 * Names the two formats that can be passed to an encoding run.
 */
using System.Windows;
using Caliburn.Micro;
using Microsoft.Win32;
using VideoConverter.FFMpeg;
using VideoConverter.Utility;

namespace VideoConverter.Views.ConvertDialog
{
    public enum VideoFormat
    {
        Mkv,
        Avi
    }
}
