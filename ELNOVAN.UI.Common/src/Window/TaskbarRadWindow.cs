/*
 * Makes a Telerik RadWindow appear in the Windows taskbar by setting up the WPF Window that hosts
 * it once loaded. It sets taskbar visibility, takes the title from Header and sets an icon, then
 * mirrors the window state between the two windows in both directions. Closing the RadWindow
 * removes the handler on the host window.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.Window
{
    public class TaskbarRadWindow : RadWindow
    {
        private System.Windows.Window window;

        public TaskbarRadWindow()
        {
            this.Loaded += TaskbarRadWindow_Opened;
            this.Closed += TaskbarRadWindow_Closed;
            this.WindowStateChanged += TaskbarRadWindow_WindowStateChanged;
        }

        private void TaskbarRadWindow_Closed(object sender, WindowClosedEventArgs e)
        {
            if (window != null)
            {
                window.StateChanged -= window_StateChanged;
            }
        }

        private void TaskbarRadWindow_Opened(object sender, RoutedEventArgs e)
        {
            // ParentOfType walks up from this control; if no WPF Window encloses it, window stays
            // null and none of the setup or state mirroring happens.
            window = this.ParentOfType<System.Windows.Window>();
            if (window != null)
            {
                window.ShowInTaskbar = true;
                window.StateChanged += window_StateChanged;

                //HACK: this is a bit hacky but we need to set this data here to consume the correct values
                window.Title = this.Header.ToString();
                //we also need a hard coded string because, because we need to compile without ELNOVAN.APPS
                var windowIconPath = "pack://application:,,,/" +
                                  "A-TWIN.APPS" +
                                  ";component/" +
                                  "Resources/MainWindowIcon.ico";
                // The pack URI points at a resource in another assembly; the icon is null if the
                // converted value is not an ImageSource.
                window.Icon = new ImageSourceConverter().ConvertFromString(windowIconPath) as ImageSource;
                //END HACK

                window.WindowState = this.WindowState;
            }
        }

        private void window_StateChanged(object sender, EventArgs e)
        {
            this.WindowState = window.WindowState;
        }

        private void TaskbarRadWindow_WindowStateChanged(object sender, EventArgs e)
        {
            if (window != null)
            {
                window.WindowState = this.WindowState;
            }
        }
    }
}
