using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;
using VideoConverter.Views.FileInfo;

namespace VideoConverter.Views.Shell
{
    public class DragFileSelector
    {
        /// <summary>
        /// Get the valid extension supported by this app currently
        /// </summary>
        public string[] GetValidExtension()
        {
            return new[] {".mkv" , ".avi"};
        }

        public List<string> FilterValidFiles(string[] files)
        {
            var validFiles = new List<string>();
            foreach (var file in files)
            {
                foreach (var ext in GetValidExtension())
                {
                    // The case of the extension does not matter, so "clip.MKV" is kept. A path is
                    // added at most once because both extensions cannot match it.
                    if (file.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                        validFiles.Add(file);
                }
            }

            return validFiles;
        }
    }
}
