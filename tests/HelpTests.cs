/*
 * Tests the help menu handlers of Form1 by calling them through Play's reflection helpers, while
 * Play.Answer closes any modal dialog they open. The manual test expects a single Form2 dialog
 * whose text contains the manual's words. The missing-manual test moves Manual.txt aside from the
 * base directory and moves it back in finally, so later tests still find it. The version test
 * starts a round, runs the clock, and checks that the clock is held while the dialog is open and
 * is running again afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Game131029.Tests
{
    /// <summary>
    /// ヘルプ > マニュアル and ヘルプ > バージョン情報.
    /// </summary>
    public class HelpTests
    {
        /// <summary>
        /// Joins the Text of the dialog's direct child controls with newlines, so Contains checks
        /// see label text but not the text of nested controls.
        /// </summary>
        private static string Text(Form dialog)
        {
            return string.Join("\n", dialog.Controls.Cast<Control>().Select(control => control.Text));
        }

        [Fact]
        public void TheManualShowsItsFile()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Form dialog = Play.Answer(() => Play.Call(form, "toolStripMenuItem9_Click", null, EventArgs.Empty), "").Single();
                Assert.Equal("Form2", dialog.Name);
                Assert.Contains("鳥かご", Text(dialog));
            }
        }

        [Fact]
        public void AMissingManualIsReportedAndItsItemDisabled()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Manual.txt");
            File.Move(path, path + ".away");
            try
            {
                using (Form1 form = new Form1())
                {
                    form.Show();
                    // An empty list means the click opened no modal dialog, and the message is
                    // expected in the first status label instead.
                    Assert.Empty(Play.Answer(() => Play.Call(form, "toolStripMenuItem9_Click", null, EventArgs.Empty), ""));
                    Assert.Equal("マニュアルが存在しません。", Play.Status(form, 1));
                    Assert.False(Play.Get<ToolStripMenuItem>(form, "toolStripMenuItem9").Enabled);
                }
            }
            finally
            {
                File.Move(path + ".away", path);
            }
        }

        [Fact]
        public void TheVersionDialogShowsNameAndVersionAndHoldsTheClock()
        {
            using (Form1 form = Play.Start())
            {
                System.Timers.Timer timer = Play.Get<System.Timers.Timer>(form, "timer");
                timer.Start();
                bool heldWhileOpen = false;
                // The whileOpen callback runs from Answer's timer while the dialog is modal, so it
                // samples timer.Enabled at that moment.
                Form dialog = Play.Answer(() => Play.Call(form, "toolStripMenuItem10_Click", null, EventArgs.Empty), "", d => heldWhileOpen = !timer.Enabled).Single();
                Assert.Contains("ヨーケイ", Text(dialog));
                Assert.Contains("1.0.0", Text(dialog));
                Assert.True(heldWhileOpen);
                Assert.True(timer.Enabled);
                timer.Stop();
            }
        }
    }
}
