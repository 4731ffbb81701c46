using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game131029.Tests
{
    /// <summary>
    /// Drives Form1 as the program does: its menu, button and mouse handlers are called as the
    /// events would call them, and the game clock is ticked by hand.
    /// </summary>
    internal static class Play
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Private).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, Private).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Private).Invoke(target, args);
        }

        /// <summary>
        /// Opens Form1 as Program.Main does, with the given table, and chooses ゲーム > 開始.
        /// </summary>
        public static Form1 Start(params Score[] scores)
        {
            Form1 form = new Form1();
            form.SetScores(scores);
            form.Show();
            Call(form, "toolStripMenuItem2_Click", form, EventArgs.Empty);
            StopClock(form);
            return form;
        }

        /// <summary>
        /// Stops the real clock so that only Tick moves the game on.
        /// </summary>
        public static void StopClock(Form1 form)
        {
            Get<System.Timers.Timer>(form, "timer").Stop();
        }

        public static void Tick(Form1 form, int count)
        {
            for (int i = 0; i < count; i += 1)
            {
                Call(form, "OnTimerEvent", null, null);
            }
        }

        public static void Click(Form1 form, MouseButtons button, int column, int row)
        {
            Call(form, "unflickerPanel1_MouseDown", null, new MouseEventArgs(button, 1, column * 32 + 5, row * 32 + 5, 0));
        }

        public static void Command(Form1 form, int command, int column, int row)
        {
            Get<RadioButton[]>(form, "radioButtons")[command].Checked = true;
            Click(form, MouseButtons.Left, column, row);
        }

        public static string Status(Form1 form, int label)
        {
            return Get<ToolStripStatusLabel>(form, "toolStripStatusLabel" + label).Text;
        }

        /// <summary>
        /// Runs action while every modal dialog it opens is answered: its text box gets name and
        /// it closes with OK, after whileOpen has looked at it. Returns the dialogs in the order
        /// they were seen.
        /// </summary>
        public static List<Form> Answer(Action action, string name, Action<Form> whileOpen = null)
        {
            List<Form> seen = new List<Form>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += (sender, e) =>
                {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        seen.Add(dialog);
                        whileOpen?.Invoke(dialog);
                        foreach (TextBox box in dialog.Controls.OfType<TextBox>().Where(t => !t.ReadOnly))
                        {
                            box.Text = name;
                        }
                        dialog.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            return seen;
        }

        /// <summary>
        /// The lines of the score dialog, each as rank, value and name, with the marked one.
        /// </summary>
        public static string[] Lines(Form form3, out int marked)
        {
            ListView list = Get<ListView>(form3, "listView1");
            ListViewItem[] items = list.Items.Cast<ListViewItem>().ToArray();
            marked = Array.FindIndex(items, item => item.BackColor == System.Drawing.Color.Yellow);
            return items.Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
        }
    }
}
