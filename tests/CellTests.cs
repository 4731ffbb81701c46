/*
 * Drives single Cell values through command sequences and runs of ticks, checking return values so
 * that each rule shows as a refused command, a price, an egg or a death.
 */
using Xunit;

namespace Game131029.Tests
{
    /// <summary>
    /// The farm rules of one cell, where a fault would not show in a single command.
    /// </summary>
    public class CellTests
    {
        /// <summary>
        /// Build and Birth results are not checked; the returned copy is a newborn chick with 80
        /// food in a cage.
        /// </summary>
        private static Cell Bird()
        {
            Cell cell = new Cell();
            cell.Build();
            cell.Birth();
            return cell;
        }

        /// <summary>
        /// Runs count ticks and adds up what they return.
        /// </summary>
        private static int Ticks(ref Cell cell, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i += 1)
            {
                // Cell is a struct, so the ref parameter is what lets the ticks age the caller's
                // cell rather than a copy.
                sum += cell.TimePasses();
            }
            return sum;
        }

        [Fact]
        public void EachCommandRefusesTheWrongCell()
        {
            Cell cell = new Cell();
            Assert.False(cell.Birth());
            Assert.False(cell.Feed());
            Assert.False(cell.Kill());
            Assert.Equal(0, cell.Sell());
            Assert.True(cell.Build());
            Assert.False(cell.Build());
            Assert.False(cell.Feed());
            Assert.False(cell.Inject());
            Assert.True(cell.Birth());
            Assert.False(cell.Birth());
            Assert.False(cell.Feed());
            Assert.False(cell.Inject());
            Assert.Equal(0, cell.Sell());
            Assert.True(cell.Kill());
            Assert.False(cell.Kill());
            Assert.False(cell.Feed());
            Assert.Equal(20, cell.Sell());
            Assert.Equal(0, cell.Sell());
            Assert.True(cell.Birth());
            cell.Clear();
            Assert.True(cell.Build());
        }

        [Fact]
        public void AChickGrowsAtThirtySecondsAndTheHenLaysEveryTenSeconds()
        {
            Cell cell = Bird();
            Ticks(ref cell, 60);
            cell.Feed();
            Ticks(ref cell, 59);
            cell.Feed();
            // Assigning the struct copies it, so killing the copy prices the bird without touching
            // cell: at age 119 it is still a chick worth 20.
            Cell chick = cell;
            chick.Kill();
            Assert.Equal(20, chick.Sell());

            // Tick 120 makes it a hen but lays nothing, since an egg needs an age above 120; the
            // first egg comes at 160 and the next at 200.
            Assert.Equal(0, Ticks(ref cell, 1));
            Cell hen = cell;
            hen.Kill();
            Assert.Equal(60, hen.Sell());

            Assert.Equal(0, Ticks(ref cell, 39));
            Assert.Equal(10, Ticks(ref cell, 1));
            cell.Feed();
            Assert.Equal(0, Ticks(ref cell, 39));
            Assert.Equal(10, Ticks(ref cell, 1));
        }

        [Fact]
        public void AStarvedBirdFallsSickLaysNoEggsAndDiesUnlessCured()
        {
            Cell cell = Bird();
            Ticks(ref cell, 79);
            Assert.False(cell.Inject());
            Ticks(ref cell, 1);
            Assert.True(cell.Inject());
            Assert.True(cell.Feed());

            // Fed at age 80, the bird runs out of food again at age 160, and sickness wins over
            // the egg due that same tick, so these 80 ticks return 0.
            Assert.Equal(0, Ticks(ref cell, 80));
            Assert.Equal(0, Ticks(ref cell, 79));
            // The 80th sick tick kills it and leaves a cage, so Kill fails and Birth works.
            Assert.Equal(-1, Ticks(ref cell, 1));
            Assert.False(cell.Kill());
            Assert.True(cell.Birth());
        }
    }
}
