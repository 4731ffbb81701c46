/*
 * Tests how a round's final balance reaches the score table. End sets money and time on the form
 * and ticks once, so the round ends. It records the names of the dialogs that opened, then starts
 * a new round with the clock stopped. Table reads the form's scores as "value name" strings. The
 * last test runs Program.Main against Score.txt in the base directory and closes the form from a
 * WinForms timer.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Game131029.Tests
{
    /// <summary>
    /// The end of a round, the score table and the table kept between runs.
    /// </summary>
    public class ScoreTests
    {
        /// <summary>
        /// Ends the round on its last tick with the given balance, answering the dialogs with
        /// name, and starts the next round.
        /// </summary>
        private static string[] End(Form1 form, int money, string name)
        {
            Play.Set(form, "money", money);
            Play.Set(form, "time", 720);
            string[] seen = Play.Answer(() => Play.Tick(form, 1), name).Select(dialog => dialog.Name).ToArray();
            // Starting the next round here lets the next End call act on a fresh round, and its
            // restarted clock is stopped at once so only Tick moves the game.
            Play.Call(form, "toolStripMenuItem2_Click", null, EventArgs.Empty);
            Play.StopClock(form);
            return seen;
        }

        private static string[] Table(Form1 form)
        {
            return form.GetScores().Select(score => score.Value + " " + score.Name).ToArray();
        }

        [Fact]
        public void ARoundAboveFiveHundredAsksTheNameAndShowsTheTable()
        {
            using (Form1 form = Play.Start(new Score(800, "A")))
            {
                Program.Record = false;
                // A balance of 500 is not above five hundred, so no dialog opens and
                // Program.Record stays false.
                Assert.Empty(End(form, 500, "B"));
                Assert.False(Program.Record);

                // At 600 the name dialog Form4 opens first, then the table dialog Form3, and the
                // new entry sorts below 800.
                Assert.Equal(new[] { "Form4", "Form3" }, End(form, 600, "ひよこ"));
                Assert.True(Program.Record);
                Assert.Equal(new[] { "800 A", "600 ひよこ" }, Table(form));
                int marked;
                Assert.Equal(new[] { "1 $800 A", "2 $600 ひよこ" }, Play.Lines(Play.Get<Form>(form, "scoreDialog"), out marked));
                // The yellow row is index 1, the line just entered.
                Assert.Equal(1, marked);
            }
        }

        [Fact]
        public void TheTableStaysInOrderAndKeepsTen()
        {
            // Ten entries run from 1500 down to 600 in steps of 100, so the table starts full.
            Score[] scores = Enumerable.Range(0, 10).Select(i => new Score(1500 - i * 100, "P" + i)).ToArray();
            using (Form1 form = Play.Start(scores))
            {
                End(form, 1250, "N");
                string[] table = Table(form);
                Assert.Equal(10, table.Length);
                // 1250 falls between P2 at 1300 and P3 at 1200 and takes index 3. Later entries
                // shift down one, so P8 at 700 ends up last and P9 at 600 drops out.
                Assert.Equal(new[] { "1300 P2", "1250 N", "1200 P3" }, table.Skip(2).Take(3));
                Assert.Equal("700 P8", table[9]);
                int marked;
                Play.Lines(Play.Get<Form>(form, "scoreDialog"), out marked);
                Assert.Equal(3, marked);

                // On the full table, 650 is below the lowest kept value of 700, so no dialog opens
                // even though it is above five hundred, and the table is unchanged.
                Assert.Empty(End(form, 650, "M"));
                Assert.Equal(table, Table(form));
            }
        }

        [Fact]
        public void TheScoreMenuShowsTheTableOrSaysItIsEmpty()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                // With no scores set, the menu opens no dialog and reports in status label 1.
                Assert.Empty(Play.Answer(() => Play.Call(form, "toolStripMenuItem6_Click", null, EventArgs.Empty), ""));
                Assert.Equal("スコアが存在しません。", Play.Status(form, 1));

                form.SetScores(new[] { new Score(700, "A") });
                Form dialog = Play.Answer(() => Play.Call(form, "toolStripMenuItem6_Click", null, EventArgs.Empty), "").Single();
                int marked;
                Assert.Equal(new[] { "1 $700 A" }, Play.Lines(dialog, out marked));
                // FindIndex gives -1 because no row is yellow, as no score was just entered.
                Assert.Equal(-1, marked);
            }
        }

        [Fact]
        public void MainLoadsTheTableAndWritesItBackWhenItChanged()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Score.txt");
            // Deleting first lets ReadScores be checked on a missing file, which must give an
            // empty table.
            File.Delete(path);
            Assert.Empty(Program.ReadScores(path));
            Program.WriteScores(path, new[] { new Score(700, "A"), new Score(650, "ひよこ 太郎") });

            string[] loaded = null;
            using (Timer timer = new Timer())
            {
                // Main blocks in its message loop, so this timer runs inside it. On the first tick
                // with Form1 open, it records the loaded table, replaces it, sets Record, and
                // closes the form so Main can return.
                timer.Tick += (sender, e) =>
                {
                    Form1 form = Application.OpenForms.OfType<Form1>().SingleOrDefault();
                    if (form != null && loaded == null)
                    {
                        loaded = Table(form);
                        form.SetScores(new[] { new Score(550, "C") });
                        Program.Record = true;
                        form.Close();
                    }
                };
                timer.Start();
                Program.Main(new string[0]);
            }

            Assert.Equal(new[] { "700 A", "650 ひよこ 太郎" }, loaded);
            // The rewritten file lists the two original entries followed by 550 C, even though
            // SetScores was given only 550 C.
            Assert.Equal(new[] { "700 A", "650 ひよこ 太郎", "550 C" }, Program.ReadScores(path).Select(score => score.Value + " " + score.Name));
            File.Delete(path);
        }
    }
}
