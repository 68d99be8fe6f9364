/*
 * Handles any exception that reaches the WPF dispatcher: shows the exception and thread id in an
 * error box, offers to save the exception text to a chosen file, then shuts down with exit code
 * -1.
 */
namespace TrafficSoftware {
    using System;
    using System.Windows;
    using System.Text;
    
    using System.IO;
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {

        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            #region error reporting

            StringBuilder msg = new StringBuilder();

            msg.AppendFormat("{0}\n", e.Exception.ToString());
            msg.AppendFormat("Exception handled on main UI thread {0}.", e.Dispatcher.Thread.ManagedThreadId);

            
            MessageBoxResult result = System.Windows.MessageBox.Show("Application must exit:\n\n" + msg.ToString() + "\n\nSave before exit?", "app", MessageBoxButton.YesNo, MessageBoxImage.Error);

            if (result == MessageBoxResult.Yes)
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                // Cancelling the dialog writes nothing; shutdown still follows.
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (StreamWriter sw = new StreamWriter(saveFileDialog.FileName))
                    {
                        // Only the exception text is saved, not the thread id line shown in the
                        // box.
                        sw.WriteLine(e.Exception.ToString());
                    }
                }
            }

            this.Shutdown(-1);

            // Marking it handled stops WPF's default crash handling, leaving the requested
            // shutdown as the exit.
            e.Handled = true;

            #endregion
        }
    }
}
