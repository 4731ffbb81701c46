/*
 * Exercises Form1 through the Play helpers and private members reached by name, checking the
 * status panes, the balance and the enabled state of controls. Each test opens its round inside a
 * using block, so the form is disposed even when an assert fails. The asserted balances imply the
 * prices: $50 for a cage, $35 for a chick and $3 for a feed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Game131029.Tests
{
    /// <summary>
    /// The round, the commands on the grid, the clock, the pause and the hover, through Form1.
    /// </summary>
    public class FarmTests
    {
        [Fact]
        public void StartOpensARound()
        {
            using (Form1 form = Play.Start())
            {
                // Pane 2 holds the balance and pane 3 the clock, shown as minutes and two-digit
                // seconds.
                Assert.Equal("[$500]", Play.Status(form, 2));
                Assert.Equal("[0:00]", Play.Status(form, 3));
                Assert.True(Play.Get<Control>(form, "unflickerPanel1").Enabled);
                Assert.True(Play.Get<Control>(form, "flowLayoutPanel1").Enabled);
                Assert.True(Play.Get<CheckBox>(form, "checkBox1").Enabled);
            }
        }

        [Fact]
        public void CommandsTakeMoneyOnlyWhenTheCellAccepts()
        {
            using (Form1 form = Play.Start())
            {
                // Only the cage at (1,2) and the chick in it are charged. The repeated build, the
                // birth on bare ground at (3,3) and the feed of a full chick are refused, so the
                // balance is 500 − 50 − 35 = 415.
                Play.Command(form, 0, 1, 2);
                Assert.Equal("鳥かごを作った。(-$50)", Play.Status(form, 1));
                Play.Command(form, 0, 1, 2);
                Play.Command(form, 1, 1, 2);
                Play.Command(form, 1, 3, 3);
                Play.Command(form, 2, 1, 2);
                Assert.Equal("[$415]", Play.Status(form, 2));

                // One tick leaves the chick with 79 food, so the feed is accepted for $3, and
                // command 5 changes nothing on a healthy bird, which leaves 412.
                Play.Tick(form, 1);
                Play.Command(form, 2, 1, 2);
                Play.Command(form, 5, 1, 2);
                Assert.Equal("[$412]", Play.Status(form, 2));

                // Killing is free and a chick's meat sells for $20 (432); the sale leaves a cage,
                // so a new chick costs 35 again (397).
                Play.Command(form, 3, 1, 2);
                Play.Command(form, 4, 1, 2);
                Assert.Equal("肉を売った。(+$20)", Play.Status(form, 1));
                Assert.Equal("[$432]", Play.Status(form, 2));
                Play.Command(form, 1, 1, 2);
                Assert.Equal("[$397]", Play.Status(form, 2));
            }
        }

        [Fact]
        public void NothingIsBoughtWhenMoneyIsShort()
        {
            using (Form1 form = Play.Start())
            {
                // Nine cages on row 0 leave 500 − 450 = 50. After one chick the balance is 15, so
                // both a tenth cage at $50 and a second chick at $35 are too dear and change
                // nothing.
                for (int i = 0; i < 9; i += 1)
                {
                    Play.Command(form, 0, i, 0);
                }
                Assert.Equal("[$50]", Play.Status(form, 2));
                Play.Command(form, 1, 0, 0);
                Play.Command(form, 0, 9, 0);
                Play.Command(form, 1, 1, 0);
                Assert.Equal("[$15]", Play.Status(form, 2));
            }
        }

        [Fact]
        public void MouseButtonsChooseTheCommandAndWrap()
        {
            using (Form1 form = Play.Start())
            {
                RadioButton[] buttons = Play.Get<RadioButton[]>(form, "radioButtons");
                // A middle click steps back from command 0 and wraps to 5; a right click steps
                // forward and wraps from 5 to 0, then moves on to 1.
                Play.Click(form, MouseButtons.Middle, 0, 0);
                Assert.True(buttons[5].Checked);
                Play.Click(form, MouseButtons.Right, 0, 0);
                Assert.True(buttons[0].Checked);
                Play.Click(form, MouseButtons.Right, 0, 0);
                Assert.Equal(1, Play.Get<int>(form, "command"));
                // Checking a radio button directly also updates the command field.
                buttons[3].Checked = true;
                Assert.Equal(3, Play.Get<int>(form, "command"));
            }
        }

        [Fact]
        public void TheClockAgesBirdsSellsEggsAndEndsTheRound()
        {
            using (Form1 form = Play.Start())
            {
                // A cage and a chick leave 415, and the feeds at ticks 60 and 120, each with 20
                // food left, cost 6. At tick 160 the hen, grown at 120, lays a $10 egg, so 415 − 6
                // + 10 = 419, and 160 quarter-second ticks read 0:40.
                Play.Command(form, 0, 0, 0);
                Play.Command(form, 1, 0, 0);
                Play.Tick(form, 60);
                Play.Command(form, 2, 0, 0);
                Play.Tick(form, 60);
                Play.Command(form, 2, 0, 0);
                Play.Tick(form, 40);
                Assert.Equal("卵を売った。(+$10)", Play.Status(form, 1));
                Assert.Equal("[$419]", Play.Status(form, 2));
                Assert.Equal("[0:40]", Play.Status(form, 3));

                // After 720 ticks the clock reads 3:00 and the round is still live; the 721st tick
                // ends it, disabling the grid and the timer.
                Play.Tick(form, 560);
                Assert.Equal("[3:00]", Play.Status(form, 3));
                Assert.True(Play.Get<Control>(form, "unflickerPanel1").Enabled);
                Play.Tick(form, 1);
                Assert.Equal("ゲームを終了しました。", Play.Status(form, 1));
                Assert.False(Play.Get<Control>(form, "unflickerPanel1").Enabled);
                Assert.False(Play.Get<System.Timers.Timer>(form, "timer").Enabled);
            }
        }

        [Fact]
        public void AStarvedBirdFallsSickAndDies()
        {
            using (Form1 form = Play.Start())
            {
                Play.Command(form, 0, 0, 0);
                Play.Command(form, 1, 0, 0);
                // Food runs out at tick 80, and 80 sick ticks later, at 160, the bird dies. Death
                // costs nothing, so the balance stays 415, and the cage remains, so a new chick
                // can be bought for 35.
                Play.Tick(form, 159);
                Assert.Single(Play.Get<List<Point>>(form, "livingList"));
                Play.Tick(form, 1);
                Assert.Empty(Play.Get<List<Point>>(form, "livingList"));
                Assert.Equal("[$415]", Play.Status(form, 2));
                Play.Command(form, 1, 0, 0);
                Assert.Equal("[$380]", Play.Status(form, 2));
            }
        }

        [Fact]
        public void StopAndStartAgainClearTheFarm()
        {
            using (Form1 form = Play.Start())
            {
                Play.Command(form, 0, 0, 0);
                // toolStripMenuItem3 stops the round and enables toolStripMenuItem2, which starts
                // a new one.
                Play.Call(form, "toolStripMenuItem3_Click", null, EventArgs.Empty);
                Assert.Equal("ゲームを中止しました。", Play.Status(form, 1));
                Assert.False(Play.Get<Control>(form, "unflickerPanel1").Enabled);
                Assert.True(Play.Get<ToolStripMenuItem>(form, "toolStripMenuItem2").Enabled);

                Play.Call(form, "toolStripMenuItem2_Click", null, EventArgs.Empty);
                Play.StopClock(form);
                Play.Command(form, 0, 0, 0);
                // $450 is a fresh $500 less one cage.
                Assert.Equal("[$450]", Play.Status(form, 2));
            }
        }

        [Fact]
        public void PauseAndMenusHoldTheClock()
        {
            using (Form1 form = Play.Start())
            {
                // The test starts the timer itself and stops it at the end; the pause box and the
                // menus must stop and restart it.
                System.Timers.Timer timer = Play.Get<System.Timers.Timer>(form, "timer");
                CheckBox pause = Play.Get<CheckBox>(form, "checkBox1");
                timer.Start();
                pause.Checked = true;
                Assert.False(timer.Enabled);
                Assert.False(Play.Get<Control>(form, "flowLayoutPanel1").Enabled);
                // Closing a menu while paused must leave the clock stopped; only unchecking the
                // pause box restarts it.
                Play.Call(form, "ToolStripMenuItem_DropDownClosed", null, EventArgs.Empty);
                Assert.False(timer.Enabled);
                pause.Checked = false;
                Assert.True(timer.Enabled);

                // Opening a menu holds the clock and closing it resumes the clock, so no time
                // passes while a menu is open.
                Play.Call(form, "ToolStripMenuItem_DropDownOpening", null, EventArgs.Empty);
                Assert.False(timer.Enabled);
                Play.Call(form, "ToolStripMenuItem_DropDownClosed", null, EventArgs.Empty);
                Assert.True(timer.Enabled);
                timer.Stop();
            }
        }

        [Fact]
        public void TheCellUnderTheCursorIsFramedAndDescribed()
        {
            using (Form1 form = Play.Start())
            {
                Control grid = Play.Get<Control>(form, "unflickerPanel1");
                Control status = Play.Get<Control>(form, "unflickerPanel2");
                Play.Command(form, 0, 1, 1);
                // The hovered cell is the cursor position rounded down to a multiple of 32 on each
                // axis: (5, -5) gives (0, -32), so a point above the grid still maps to a cell,
                // and (40, 45) gives (32, 32).
                Cursor.Position = grid.PointToScreen(new Point(5, -5));
                Play.Call(form, "timer1_Tick", null, EventArgs.Empty);
                Assert.Equal(new Point(0, -32), Play.Get<Point>(form, "cursorCell"));
                Cursor.Position = grid.PointToScreen(new Point(40, 45));
                Play.Call(form, "timer1_Tick", null, EventArgs.Empty);
                Assert.Equal(new Point(32, 32), Play.Get<Point>(form, "cursorCell"));

                using (Bitmap bitmap = new Bitmap(320, 320))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The red frame of the hovered cell lies on its left edge at x = 32, and the
                    // gray outline of the cage built at (1,1) begins two pixels in, at x = 34.
                    Play.Call(form, "unflickerPanel1_Paint", null, new PaintEventArgs(g, new Rectangle(0, 0, 320, 320)));
                    Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(32, 40).ToArgb());
                    Assert.Equal(Color.Gray.ToArgb(), bitmap.GetPixel(34, 40).ToArgb());

                    g.Clear(Color.White);
                    // Painted over a white bitmap, the status panel must leave at least one pixel
                    // that differs from the form's background colour.
                    Play.Call(form, "unflickerPanel2_Paint", null, new PaintEventArgs(g, new Rectangle(0, 0, 90, 102)));
                    Assert.Contains(Pixels(bitmap), c => c != form.BackColor.ToArgb());
                }
            }
        }

        [Fact]
        public void EachAcceptedCommandPlaysItsSoundWhenSoundIsOn()
        {
            // Console.Error is redirected to count the lines written on each sound play. It is
            // restored in finally, so later tests write to the real stream.
            TextWriter error = Console.Error;
            StringWriter played = new StringWriter();
            Console.SetError(played);
            try
            {
                using (Form1 form = Play.Start())
                {
                    Play.Command(form, 0, 0, 0);
                    // The second build on the same cell is refused, so it adds no line.
                    Play.Command(form, 0, 0, 0);
                    Assert.Single(played.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                    Assert.Contains("31143", played.ToString());

                    // Clicking toolStripMenuItem7 turns sound off: the next build is still charged
                    // ($450 to $400) but writes no line.
                    Play.Get<ToolStripMenuItem>(form, "toolStripMenuItem7").PerformClick();
                    Play.Command(form, 0, 1, 0);
                    Assert.Equal("[$400]", Play.Status(form, 2));
                    Assert.Single(played.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                }
            }
            finally
            {
                Console.SetError(error);
            }
        }

        /// <summary>
        /// Yields every pixel, row by row, for the status panel check.
        /// </summary>
        private static IEnumerable<int> Pixels(Bitmap bitmap)
        {
            for (int y = 0; y < bitmap.Height; y += 1)
            {
                for (int x = 0; x < bitmap.Width; x += 1)
                {
                    yield return bitmap.GetPixel(x, y).ToArgb();
                }
            }
        }
    }
}
