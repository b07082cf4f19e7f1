/*
 * Checks the time-grid dialog opened from the main menu: it must show the receiver's setting, save
 * a change and show the saved value when reopened. Open queues the menu click with BeginInvoke, so
 * the test thread is not held while the dialog is shown, and then finds the dialog through
 * App.OpenForm. The test reads and changes the dialog's controls through dialog.Invoke.
 */
using System;
using System.Windows.Forms;
using Xunit;

namespace NaviViewer.Tests
{
    public class TimeGridTests
    {
        static Form7 Open()
        {
            App.Form.BeginInvoke(new Action(() => App.Menu("timeGridToolStripMenuItem").PerformClick()));
            var dialog = (Form7)App.OpenForm(f => f is Form7);
            Assert.NotNull(dialog);
            return dialog;
        }

        static T Control<T>(Form f, string name) where T : Control
        {
            return (T)f.Controls.Find(name, true)[0];
        }

        [Fact]
        public void TheTimeGridMenuReadsAndSavesTheReceiversTimeGrid()
        {
            App.OpenPort();
            var dialog = Open();
            var save = Control<Button>(dialog, "btnOK");
            // Waits until btnOK appears before trusting the radio buttons. Invoke returns a boxed
            // bool, hence Equals(true).
            Assert.True(App.WaitFor(() => dialog.Invoke(new Func<bool>(() => save.Visible)).Equals(true)));
            Assert.True((bool)dialog.Invoke(new Func<bool>(() => Control<RadioButton>(dialog, "radioButtonUTC").Checked)));

            // Saves GPS, then reopens the dialog to see GPS read back.
            dialog.Invoke(new Action(() => { Control<RadioButton>(dialog, "radioButtonGPS").Checked = true; save.PerformClick(); }));
            Assert.True(App.WaitFor(() => dialog.IsDisposed || !dialog.Visible));

            dialog = Open();
            var gps = Control<RadioButton>(dialog, "radioButtonGPS");
            Assert.True(App.WaitFor(() => dialog.Invoke(new Func<bool>(() => gps.Checked)).Equals(true)));
            // Sets UTC back, so the receiver ends the test as it began.
            dialog.Invoke(new Action(() => { Control<RadioButton>(dialog, "radioButtonUTC").Checked = true; Control<Button>(dialog, "btnOK").PerformClick(); }));
            Assert.True(App.WaitFor(() => dialog.IsDisposed || !dialog.Visible));
        }
    }
}
