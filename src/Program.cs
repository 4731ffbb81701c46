using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Game131029
{
    public class Program
    {
        /// <summary>
        /// Set true whenever a result enters the score table, so code outside this class can tell
        /// the table has changed.
        /// </summary>
        public static bool Record = false;

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Score.txt");
            Form1 form1 = new Form1();
            form1.SetScores(ReadScores(path));
            Application.Run(form1);
            if (Record)
            {
                WriteScores(path, form1.GetScores());
            }
        }

        /// <summary>
        /// Reads the score table kept between runs: one entry a line, value and name split by a
        /// tab, in the table's order. No file means an empty table.
        /// </summary>
        public static Score[] ReadScores(string path)
        {
            List<Score> scores = new List<Score>();
            if (File.Exists(path))
            {
                foreach (string line in File.ReadAllLines(path))
                {
                    string[] fields = line.Split(new[] { '\t' }, 2);
                    scores.Add(new Score(int.Parse(fields[0]), fields.Length > 1 ? fields[1] : ""));
                }
            }
            return scores.ToArray();
        }

        /// <summary>
        /// Writes the score table in the form ReadScores reads.
        /// </summary>
        public static void WriteScores(string path, Score[] scores)
        {
            string[] lines = new string[scores.Length];
            for (int i = 0; i < scores.Length; i += 1)
            {
                lines[i] = scores[i].Value.ToString() + "\t" + scores[i].Name;
            }
            File.WriteAllLines(path, lines);
        }
    }
}
