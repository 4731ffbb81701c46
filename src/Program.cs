using System;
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

            Form1 form1 = new Form1();
            Application.Run(form1);
        }
    }
}
