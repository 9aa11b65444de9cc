// Stand-in for Caliburn.Micro's WPF window manager (Caliburn.Micro.Platform is not served here):
// it finds the view by Caliburn's naming rule, sets its DataContext and shows it, without
// Caliburn's binding conventions. On Windows the real Caliburn.Micro package takes its place.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);

        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return Task.FromResult(CreateWindow(rootModel).ShowDialog());
        }

        public Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel).Show();
            return Task.CompletedTask;
        }

        private static Window CreateWindow(object rootModel)
        {
            var modelType = rootModel.GetType();
            var viewType = modelType.Assembly.GetType(modelType.FullName.Replace("ViewModel", "View"), true);
            var window = (Window) Activator.CreateInstance(viewType);
            window.DataContext = rootModel;
            return window;
        }
    }
}
