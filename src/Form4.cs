/*
 * Asks for a name: the caller sets the balance text with SetScore, shows the form, then reads
 * ScoreName. OK is the accept button, and no cancel button is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Game131029
{
    /// <summary>
    /// Asks for the name to put beside a score that enters the table.
    /// </summary>
    public class Form4 : Form
    {
        private Label label1;
        private TextBox textBox1;
        private Button button1;

        public Form4()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The name the player typed.
        /// </summary>
        public string ScoreName
        {
            // Returns the text exactly as typed, which may be empty.
            get { return this.textBox1.Text; }
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.textBox1 = new TextBox();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(230, 36);
            this.label1.TabIndex = 0;
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(12, 48);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(230, 19);
            this.textBox1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(167, 77);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // Form4
            // 
            this.AcceptButton = this.button1;
            this.ClientSize = new Size(254, 112);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form4";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ランクイン";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Shows the final balance above the name box.
        /// </summary>
        public void SetScore(int money)
        {
            this.label1.Text = "スコア $" + money.ToString() + "\n名前を入力してください。";
        }
    }
}
