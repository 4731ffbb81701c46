namespace Game131029
{
    /// <summary>
    /// One line of the score table: a final balance and the name the player gave.
    /// </summary>
    public class Score
    {
        public Score(int value, string name)
        {
            this.Value = value;
            this.Name = name;
        }

        public int Value { get; private set; }

        public string Name { get; private set; }
    }
}
