using System.Drawing;

namespace Game131029
{
    /// <summary>
    /// One square of the farm. The default value is bare ground, and every method changes the
    /// element in place, so Form1 calls them on the array elements themselves. A tick is one
    /// call of TimePasses, a quarter of a second.
    /// </summary>
    public struct Cell
    {
        private enum State
        {
            Ground,
            Cage,
            Chick,
            Hen,
            Meat
        }

        private const int FullFood = 80;
        private const int GrowAge = 120;
        private const int EggInterval = 40;
        private const int EggPrice = 10;
        private const int SickTicks = 80;

        private State state;
        private int age;
        private int food;
        private bool sick;
        private int sickTime;
        private int price;

        private bool IsBird
        {
            get { return this.state == State.Chick || this.state == State.Hen; }
        }

        /// <summary>
        /// Bare ground becomes an empty cage.
        /// </summary>
        public bool Build()
        {
            if (this.state != State.Ground)
            {
                return false;
            }
            this.state = State.Cage;
            return true;
        }

        /// <summary>
        /// An empty cage gets a chick, newborn and fully fed.
        /// </summary>
        public bool Birth()
        {
            if (this.state != State.Cage)
            {
                return false;
            }
            this.state = State.Chick;
            this.age = 0;
            this.food = FullFood;
            this.sick = false;
            return true;
        }

        /// <summary>
        /// Fills a bird that is not fully fed.
        /// </summary>
        public bool Feed()
        {
            if (!this.IsBird || this.food >= FullFood)
            {
                return false;
            }
            this.food = FullFood;
            return true;
        }

        /// <summary>
        /// Cures a sick bird.
        /// </summary>
        public bool Inject()
        {
            if (!this.IsBird || !this.sick)
            {
                return false;
            }
            this.sick = false;
            return true;
        }

        /// <summary>
        /// Turns a bird, sick or not, into meat: a chick's is worth $20 and a hen's $60.
        /// </summary>
        public bool Kill()
        {
            if (!this.IsBird)
            {
                return false;
            }
            this.price = this.state == State.Hen ? 60 : 20;
            this.state = State.Meat;
            return true;
        }

        /// <summary>
        /// Sells meat and leaves an empty cage; returns the price, or 0 when there is no meat.
        /// </summary>
        public int Sell()
        {
            if (this.state != State.Meat)
            {
                return 0;
            }
            this.state = State.Cage;
            return this.price;
        }

        /// <summary>
        /// One tick for a living bird: it ages, eats, grows, falls sick when its food runs out and
        /// dies when the sickness lasts; a healthy hen lays an egg every 40 ticks after it grew.
        /// Returns the egg's price, -1 when the bird died, and 0 otherwise.
        /// </summary>
        public int TimePasses()
        {
            if (!this.IsBird)
            {
                return 0;
            }

            this.age += 1;
            if (this.food > 0)
            {
                this.food -= 1;
            }
            if (this.state == State.Chick && this.age >= GrowAge)
            {
                this.state = State.Hen;
            }

            if (this.sick)
            {
                if ((this.sickTime += 1) >= SickTicks)
                {
                    this.state = State.Cage;
                    return -1;
                }
            }
            else if (this.food <= 0)
            {
                this.sick = true;
                this.sickTime = 0;
            }
            else if (this.state == State.Hen && this.age > GrowAge && (this.age - GrowAge) % EggInterval == 0)
            {
                return EggPrice;
            }
            return 0;
        }

        /// <summary>
        /// Turns the cell back into bare ground.
        /// </summary>
        public void Clear()
        {
            this = new Cell();
        }

        /// <summary>
        /// Draws the cell inside the 28x28 square whose top-left corner is (x, y).
        /// </summary>
        public void Draw(Graphics g, int x, int y)
        {
            if (this.state == State.Ground)
            {
                return;
            }

            g.DrawRectangle(Pens.Gray, x, y, 27, 27);
            switch (this.state)
            {
                case State.Chick:
                    g.FillEllipse(this.sick ? Brushes.MediumPurple : Brushes.Gold, x + 9, y + 11, 10, 10);
                    break;

                case State.Hen:
                    g.FillEllipse(this.sick ? Brushes.MediumPurple : Brushes.White, x + 4, y + 4, 20, 20);
                    g.FillEllipse(Brushes.Red, x + 12, y + 2, 4, 4);
                    break;

                case State.Meat:
                    g.FillEllipse(Brushes.IndianRed, x + 6, y + 8, 16, 12);
                    break;
            }
        }

        /// <summary>
        /// Writes what the cell holds into the 90x102 status panel.
        /// </summary>
        public void DrawStatus(Graphics g, Font font)
        {
            string[] names = { "空き地", "鳥かご", "ひよこ", "にわとり", "肉" };
            string text = names[(int)this.state];
            if (this.IsBird)
            {
                text += "\n年齢 " + (this.age / 4).ToString() + "秒\nえさ " + ((this.food + 3) / 4).ToString() + "秒";
                if (this.sick)
                {
                    text += "\n病気";
                }
            }
            else if (this.state == State.Meat)
            {
                text += "\n$" + this.price.ToString();
            }
            g.DrawString(text, font, Brushes.Black, 2, 2);
        }
    }
}
