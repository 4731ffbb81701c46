/*
 * Builds the label once, in the constructor, from the assembly's product attribute and its version
 * number; Enter or Escape close with OK.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Game131029
{
    /// <summary>
    /// The version dialog: the program's name and version, read from its assembly.
    /// </summary>
    public class Form5 : Form
    {
        private Label label1;
        private Button button1;

        public Form5()
        {
            this.InitializeComponent();

            Assembly assembly = typeof(Form5).Assembly;
            this.label1.Text = assembly.GetCustomAttribute<AssemblyProductAttribute>().Product + "\nバージョン " + assembly.GetName().Version.ToString();
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.button1 = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new Size(200, 40);
            this.label1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.DialogResult = DialogResult.OK;
            this.button1.Location = new Point(137, 60);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // Form5
            // 
            this.AcceptButton = this.button1;
            this.CancelButton = this.button1;
            this.ClientSize = new Size(224, 95);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form5";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "バージョン情報";
            this.ResumeLayout(false);
        }
    }
}
