/*
 * Loads Manual.txt from the program's base directory into a read-only scrolling box when the form
 * is constructed. IsExist reports whether the file was there, and Enter or Escape close the form
 * with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Game131029
{
    /// <summary>
    /// The manual: shows the text of Manual.txt, kept beside the program.
    /// </summary>
    public class Form2 : Form
    {
        private TextBox textBox1;
        private Button button1;

        public Form2()
        {
            this.InitializeComponent();

            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Manual.txt");
            this.IsExist = File.Exists(path);
            if (this.IsExist)
            {
                // Joining with Environment.NewLine turns whatever line breaks the file used into
                // ones the multiline box shows.
                this.textBox1.Text = string.Join(Environment.NewLine, File.ReadAllLines(path));
            }
        }

        /// <summary>
        /// True when the manual file was found.
        /// </summary>
        public bool IsExist { get; private set; }

        private void InitializeComponent()
        {
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(12, 12);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Vertical;
            this.textBox1.Size = new Size(400, 300);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(337, 322);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "閉じる";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // Form2
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(424, 357);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "マニュアル";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
