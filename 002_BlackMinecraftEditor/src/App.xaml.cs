/*
 * Markup opens the main view at startup and sends unhandled UI-thread exceptions to a handler that
 * shows their message and marks them handled, so the editor keeps running.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Black.Minecraft.Editor {
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application {

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
            if (e.Exception != null) {
                MessageBox.Show(e.Exception.Message, "Error", MessageBoxButton.OK);
                e.Handled = true;
            }
        }
    }
}
