/*
 * Shows the scores in a three-column details list that SetScores fills, one row per score. The row
 * for the score just entered is yellow and selected, and Enter or Escape close the form with OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Game131029
{
    /// <summary>
    /// The score table: rank, final balance and name, one line a score.
    /// </summary>
    public class Form3 : Form
    {
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Button button1;

        public Form3()
        {
            this.InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listView1 = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new ColumnHeader[] {
                this.columnHeader1,
                this.columnHeader2,
                this.columnHeader3});
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.listView1.Location = new Point(12, 12);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new Size(260, 200);
            this.listView1.TabIndex = 0;
            this.listView1.View = View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "順位";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "スコア";
            this.columnHeader2.TextAlign = HorizontalAlignment.Right;
            this.columnHeader2.Width = 70;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "名前";
            this.columnHeader3.Width = 140;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(197, 222);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "閉じる";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // Form3
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(284, 257);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form3";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "スコア";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Fills the table in the order given and marks the line at index; -1 marks none.
        /// </summary>
        public void SetScores(Score[] scores, int index)
        {
            // Clearing first lets repeated calls replace the rows rather than add to them.
            this.listView1.Items.Clear();
            for (int i = 0; i < scores.Length; i += 1)
            {
                // The rank is the array position plus one, so the scores must arrive already in
                // table order.
                ListViewItem item = new ListViewItem(new[] { (i + 1).ToString(), "$" + scores[i].Value.ToString(), scores[i].Name });
                if (i == index)
                {
                    item.BackColor = Color.Yellow;
                    item.Selected = true;
                }
                this.listView1.Items.Add(item);
            }
        }
    }
}
