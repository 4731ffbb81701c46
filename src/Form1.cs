/*
 * Runs a timed bird-farming game on a 12-by-12 grid of cells, with menus, DirectSound effects and
 * a high-score table. Clicks on the board apply the selected command (0 to 5) to one cell,
 * spending or earning money. A 250 ms timer ages every living cell and ends the game after 720
 * ticks. A separate 10 ms timer redraws the board and tracks the hovered cell for the status
 * panel. StartTimer and StopTimer pause and resume play around menus, dialogs, minimising and the
 * pause button. Program supplies the saved scores through SetScores before the form runs and reads
 * them back with GetScores.
 */
using Microsoft.DirectX.DirectSound;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Timers;
using System.Windows.Forms;
using Game131029.Properties;

namespace Game131029
{
    public class Form1 : Form
    {
        private IContainer components;
        private MenuStrip menuStrip1;
        private StatusStrip statusStrip1;
        private TableLayoutPanel tableLayoutPanel1;
        private Unflickers.UnflickerPanel unflickerPanel1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.Timer timer1;
        private FlowLayoutPanel flowLayoutPanel1;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private RadioButton radioButton1;
        private RadioButton radioButton2;
        private RadioButton radioButton3;
        private RadioButton radioButton4;
        private RadioButton radioButton5;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem toolStripMenuItem4;
        private ToolStripMenuItem toolStripMenuItem5;
        private ToolStripMenuItem toolStripMenuItem6;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItem7;
        private ToolStripMenuItem toolStripMenuItem8;
        private ToolStripMenuItem toolStripMenuItem9;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItem10;
        private Unflickers.UnflickerPanel unflickerPanel2;
        private CheckBox checkBox1;
        private RadioButton radioButton6;

        /// <summary>
        /// DirectSound device shared by every sound buffer; it needs a cooperative level, set
        /// against this form in the constructor, before buffers are made.
        /// </summary>
        private readonly Device dsDevice = new Device();
        /// <summary>
        /// Six sounds, each with four copies, indexed by command, so one sound can overlap itself
        /// up to four times.
        /// </summary>
        private readonly SecondaryBuffer[][] secondaryBuffers = new SecondaryBuffer[6][];
        /// <summary>
        /// Per sound, the copy PlaySound uses next, cycling 0 to 3.
        /// </summary>
        private readonly int[] secondaryBuffersIndexes = new int[6];

        /// <summary>
        /// Ordered so that radioButtons[command] is the button whose TabIndex equals command.
        /// </summary>
        private readonly RadioButton[] radioButtons;
        private readonly Cell[][] cells;
        private readonly System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Cells holding a built cage, as (column, row); a new game clears each of them.
        /// </summary>
        private readonly List<Point> cageList = new List<Point>();
        /// <summary>
        /// Cells holding a live bird, as (column, row); only these are aged by OnTimerEvent.
        /// </summary>
        private readonly List<Point> livingList = new List<Point>();
        /// <summary>
        /// Kept highest first by the insertion in OnTimerEvent, provided the loaded scores already
        /// are.
        /// </summary>
        private readonly List<Score> scoreList = new List<Score>();

        private readonly Rectangle screenRect;
        private Form2 helpDialog;
        private Form3 scoreDialog;
        private Form4 inputNameDialog;
        private Form5 versionDialog;

        /// <summary>
        /// Game ticks of 250 ms since start; 240 ticks make one minute.
        /// </summary>
        private int time;
        private int money;
        /// <summary>
        /// Selected command, 0 to 5; it picks the switch case in unflickerPanel1_MouseDown and the
        /// sound in PlaySound.
        /// </summary>
        private int command;
        /// <summary>
        /// True until the first game starts, so the first start skips clearing cells.
        /// </summary>
        private bool first = true;
        private bool playing;
        private bool pause;

        /// <summary>
        /// Top-left pixel of the hovered 32-pixel cell in board coordinates; (-1, -1) lies outside
        /// screenRect, so nothing is outlined or described.
        /// </summary>
        private Point cursorCell = new Point(-1, -1);

        public Form1()
        {
            this.InitializeComponent();

            this.dsDevice.SetCooperativeLevel(this, CooperativeLevel.Normal);
            this.secondaryBuffers[0] = GetSecondaryBuffers(Resources.burst00, 31187);
            this.secondaryBuffers[1] = GetSecondaryBuffers(Resources.power12, 6138);
            this.secondaryBuffers[2] = GetSecondaryBuffers(Resources.power30, 9074);
            this.secondaryBuffers[3] = GetSecondaryBuffers(Resources.swing02, 5470);
            this.secondaryBuffers[4] = GetSecondaryBuffers(Resources.coin06, 119904);
            this.secondaryBuffers[5] = GetSecondaryBuffers(Resources.cursor16, 7943);

            this.radioButtons = new[]{this.radioButton1, this.radioButton2, this.radioButton3, this.radioButton4, this.radioButton5, this.radioButton6};

            this.timer.AutoReset = true;
            this.timer.Interval = 250;
            this.timer.Elapsed += this.OnTimerEvent;
            // Elapsed is marshalled onto this form's UI thread, so OnTimerEvent can touch controls
            // and the lists without locking.
            this.timer.SynchronizingObject = this;

            // Read after InitializeComponent, so this is the panel's designed 320x320 client area,
            // used only to test whether cursorCell lies on the grid.
            this.screenRect = new Rectangle(new Point(0, 0), this.unflickerPanel1.ClientSize);

            // Indexed cells[row][column], that is cells[y][x]; the 320-pixel panel shows the first
            // 10 of the 12 cells a side, each 32 pixels.
            this.cells = new Cell[12][];
            for (int i = 0; i < 12; i += 1)
            {
                this.cells[i] = new Cell[12];
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a 320-pixel board on the left, with the status panel, command buttons
        /// and pause button on the right; board, buttons and pause start disabled until a game
        /// begins.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new MenuStrip();
            this.toolStripMenuItem1 = new ToolStripMenuItem();
            this.toolStripMenuItem2 = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripMenuItem4 = new ToolStripMenuItem();
            this.toolStripMenuItem5 = new ToolStripMenuItem();
            this.toolStripMenuItem6 = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripMenuItem7 = new ToolStripMenuItem();
            this.toolStripMenuItem8 = new ToolStripMenuItem();
            this.toolStripMenuItem9 = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripMenuItem10 = new ToolStripMenuItem();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.checkBox1 = new CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.unflickerPanel2 = new Unflickers.UnflickerPanel();
            this.unflickerPanel1 = new Unflickers.UnflickerPanel();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = SystemColors.Control;
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem1,
                this.toolStripMenuItem5,
                this.toolStripMenuItem8});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.RenderMode = ToolStripRenderMode.System;
            this.menuStrip1.Size = new Size(416, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem2,
                this.toolStripSeparator1,
                this.toolStripMenuItem3,
                this.toolStripSeparator2,
                this.toolStripMenuItem4});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new Size(63, 20);
            this.toolStripMenuItem1.Text = "ゲーム(&G)";
            this.toolStripMenuItem1.DropDownOpening += new EventHandler(this.ToolStripMenuItem_DropDownOpening);
            this.toolStripMenuItem1.DropDownClosed += new EventHandler(this.ToolStripMenuItem_DropDownClosed);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.ShortcutKeys = Keys.Control | Keys.S;
            this.toolStripMenuItem2.Size = new Size(147, 22);
            this.toolStripMenuItem2.Text = "開始(&N)";
            this.toolStripMenuItem2.Click += new EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(144, 6);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Enabled = false;
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new Size(147, 22);
            this.toolStripMenuItem3.Text = "中止(&S)";
            this.toolStripMenuItem3.Click += new EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new Size(144, 6);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new Size(147, 22);
            this.toolStripMenuItem4.Text = "終了(&X)";
            this.toolStripMenuItem4.Click += new EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem6,
                this.toolStripSeparator3,
                this.toolStripMenuItem7});
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new Size(76, 20);
            this.toolStripMenuItem5.Text = "オプション(&O)";
            this.toolStripMenuItem5.DropDownOpening += new EventHandler(this.ToolStripMenuItem_DropDownOpening);
            this.toolStripMenuItem5.DropDownClosed += new EventHandler(this.ToolStripMenuItem_DropDownClosed);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new Size(116, 22);
            this.toolStripMenuItem6.Text = "スコア(&V)";
            this.toolStripMenuItem6.Click += new EventHandler(this.toolStripMenuItem6_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new Size(113, 6);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Checked = true;
            this.toolStripMenuItem7.CheckOnClick = true;
            this.toolStripMenuItem7.CheckState = CheckState.Checked;
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new Size(116, 22);
            this.toolStripMenuItem7.Text = "Sound(&S)";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.DropDownItems.AddRange(new ToolStripItem[] {
                this.toolStripMenuItem9,
                this.toolStripSeparator4,
                this.toolStripMenuItem10});
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new Size(62, 20);
            this.toolStripMenuItem8.Text = "ヘルプ(&H)";
            this.toolStripMenuItem8.DropDownOpening += new EventHandler(this.ToolStripMenuItem_DropDownOpening);
            this.toolStripMenuItem8.DropDownClosed += new EventHandler(this.ToolStripMenuItem_DropDownClosed);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new Size(155, 22);
            this.toolStripMenuItem9.Text = "マニュアル(&M)";
            this.toolStripMenuItem9.Click += new EventHandler(this.toolStripMenuItem9_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new Size(152, 6);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new Size(155, 22);
            this.toolStripMenuItem10.Text = "バージョン情報(&V)";
            this.toolStripMenuItem10.Click += new EventHandler(this.toolStripMenuItem10_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel1,
                this.toolStripStatusLabel2,
                this.toolStripStatusLabel3});
            this.statusStrip1.Location = new Point(0, 344);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(416, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new Size(401, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(0, 17);
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(0, 17);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 320F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.unflickerPanel2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.unflickerPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.checkBox1, 1, 2);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 108F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 180F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(416, 320);
            this.tableLayoutPanel1.TabIndex = 2;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.radioButton1);
            this.flowLayoutPanel1.Controls.Add(this.radioButton2);
            this.flowLayoutPanel1.Controls.Add(this.radioButton3);
            this.flowLayoutPanel1.Controls.Add(this.radioButton4);
            this.flowLayoutPanel1.Controls.Add(this.radioButton5);
            this.flowLayoutPanel1.Controls.Add(this.radioButton6);
            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.Enabled = false;
            this.flowLayoutPanel1.Location = new Point(320, 108);
            this.flowLayoutPanel1.Margin = new Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new Size(102, 180);
            this.flowLayoutPanel1.TabIndex = 1;
            // 
            // radioButton1
            // 
            this.radioButton1.Appearance = Appearance.Button;
            this.radioButton1.FlatStyle = FlatStyle.Popup;
            this.radioButton1.Location = new Point(3, 3);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new Size(90, 24);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.Text = "(&1) 鳥かご($50)";
            this.radioButton1.UseVisualStyleBackColor = true;
            this.radioButton1.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.Appearance = Appearance.Button;
            this.radioButton2.FlatStyle = FlatStyle.Popup;
            this.radioButton2.Location = new Point(3, 33);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new Size(90, 24);
            this.radioButton2.TabIndex = 1;
            this.radioButton2.Text = "(&2) ひよこ($35)";
            this.radioButton2.UseVisualStyleBackColor = true;
            this.radioButton2.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.Appearance = Appearance.Button;
            this.radioButton3.FlatStyle = FlatStyle.Popup;
            this.radioButton3.Location = new Point(3, 63);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new Size(90, 24);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.Text = "(&3) えさ($3)";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.Appearance = Appearance.Button;
            this.radioButton4.FlatStyle = FlatStyle.Popup;
            this.radioButton4.Location = new Point(3, 93);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new Size(90, 24);
            this.radioButton4.TabIndex = 3;
            this.radioButton4.Text = "(&4) 肉にする";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButton5
            // 
            this.radioButton5.Appearance = Appearance.Button;
            this.radioButton5.FlatStyle = FlatStyle.Popup;
            this.radioButton5.Location = new Point(3, 123);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new Size(90, 24);
            this.radioButton5.TabIndex = 4;
            this.radioButton5.Text = "(&5) 肉を売る";
            this.radioButton5.UseVisualStyleBackColor = true;
            this.radioButton5.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // radioButton6
            // 
            this.radioButton6.Appearance = Appearance.Button;
            this.radioButton6.FlatStyle = FlatStyle.Popup;
            this.radioButton6.Location = new Point(3, 153);
            this.radioButton6.Name = "radioButton6";
            this.radioButton6.Size = new Size(90, 24);
            this.radioButton6.TabIndex = 5;
            this.radioButton6.Text = "(&6) 注射($15)";
            this.radioButton6.UseVisualStyleBackColor = true;
            this.radioButton6.CheckedChanged += new EventHandler(this.RadioButton_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = AnchorStyles.None;
            this.checkBox1.Appearance = Appearance.Button;
            this.checkBox1.Enabled = false;
            this.checkBox1.Location = new Point(329, 291);
            this.checkBox1.Margin = new Padding(0, 1, 3, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(80, 24);
            this.checkBox1.TabIndex = 3;
            this.checkBox1.Text = "(&S) 一時休止";
            this.checkBox1.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 10;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            // 
            // unflickerPanel2
            // 
            this.unflickerPanel2.BorderStyle = BorderStyle.FixedSingle;
            this.unflickerPanel2.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.unflickerPanel2.Location = new Point(323, 3);
            this.unflickerPanel2.Name = "unflickerPanel2";
            this.unflickerPanel2.Size = new Size(90, 102);
            this.unflickerPanel2.TabIndex = 2;
            this.unflickerPanel2.Paint += new PaintEventHandler(this.unflickerPanel2_Paint);
            // 
            // unflickerPanel1
            // 
            this.unflickerPanel1.Dock = DockStyle.Fill;
            this.unflickerPanel1.Enabled = false;
            this.unflickerPanel1.Location = new Point(0, 0);
            this.unflickerPanel1.Margin = new Padding(0);
            this.unflickerPanel1.Name = "unflickerPanel1";
            this.tableLayoutPanel1.SetRowSpan(this.unflickerPanel1, 3);
            this.unflickerPanel1.Size = new Size(320, 320);
            this.unflickerPanel1.TabIndex = 0;
            this.unflickerPanel1.Paint += new PaintEventHandler(this.unflickerPanel1_Paint);
            this.unflickerPanel1.MouseDown += new MouseEventHandler(this.unflickerPanel1_MouseDown);
            // 
            // Form1
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(416, 366);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ヨーケイ";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Pauses play while minimised and resumes it on restore, but leaves a pause made with the
        /// pause button alone.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (this.playing && !this.checkBox1.Checked)
            {
                if (this.WindowState == FormWindowState.Minimized)
                {
                    this.StopTimer();
                }
                else
                {
                    this.StartTimer();
                }
            }
            base.OnResize(e);
        }

        public Score[] GetScores()
        {
            return this.scoreList.ToArray();
        }

        /// <summary>
        /// Appends rather than replaces, so it is meant to be called once, before play, with the
        /// saved table.
        /// </summary>
        public void SetScores(Score[] scores)
        {
            this.scoreList.AddRange(scores);
        }

        /// <summary>
        /// Decompresses a gzip resource of length bytes (the decompressed size) and builds four
        /// DirectSound buffers from it for PlaySound to rotate through.
        /// </summary>
        private SecondaryBuffer[] GetSecondaryBuffers(byte[] gzip, int length)
        {
            SecondaryBuffer[] secondaryBuffers = new SecondaryBuffer[4];
            using (MemoryStream readStream = new MemoryStream(gzip))
            using (GZipStream gzipStream = new GZipStream(readStream, CompressionMode.Decompress))
            {
                byte[] rawWaveStreamByte = new byte[length];
                MemoryStream writeStream = new MemoryStream(rawWaveStreamByte);
                // Reads up to length bytes in a single Read call; writeStream wraps the same
                // array, so the Write leaves the bytes unchanged and only moves the stream
                // position.
                writeStream.Write(rawWaveStreamByte, 0, gzipStream.Read(rawWaveStreamByte, 0, length));

                for (int i = 0; i < 4; i += 1)
                {
                    // Each buffer reads the stream from its start, so the position is rewound
                    // before every copy.
                    writeStream.Position = 0;
                    secondaryBuffers[i] = new SecondaryBuffer(writeStream, this.dsDevice);
                }
            }
            return secondaryBuffers;
        }

        private void PlaySound()
        {
            // The Sound menu item is check-on-click, so unchecking it silences every effect.
            if (toolStripMenuItem7.Checked)
            {
                this.secondaryBuffers[command][this.secondaryBuffersIndexes[command]].SetCurrentPosition(0);
                this.secondaryBuffers[command][this.secondaryBuffersIndexes[command]].Play(0, BufferPlayFlags.Default);

                // Advances to the next copy, wrapping 3 back to 0, so a repeat of the sound while
                // one copy still plays starts on another.
                if ((this.secondaryBuffersIndexes[command] += 1) > 3)
                {
                    this.secondaryBuffersIndexes[command] = 0;
                }
            }
        }

        private void PlusMoney(int value)
        {
            money += value;
            this.toolStripStatusLabel2.Text = "[$" + money.ToString() + "]";
        }

        private void MinusMoney(int value)
        {
            money -= value;
            this.toolStripStatusLabel2.Text = "[$" + money.ToString() + "]";
        }

        private void UpdateTime()
        {
            // Shows minutes and seconds at four ticks a second: time 500 gives 500/240 = 2 and
            // (500 % 240) >> 2 = 20 >> 2 = 5, so "[2:05]".
            this.toolStripStatusLabel3.Text = "[" + (time / 240).ToString() + ":" + (time % 240 >> 2).ToString("00") + "]";
        }

        /// <summary>
        /// Resumes the game clock and the command buttons; clearing pause lets the status panel
        /// draw again.
        /// </summary>
        private void StartTimer()
        {
            this.flowLayoutPanel1.Enabled = true;
            this.pause = false;
            this.timer.Start();
        }

        private void StopTimer()
        {
            this.timer.Stop();
            this.pause = true;
            this.flowLayoutPanel1.Enabled = false;
        }

        /// <summary>
        /// Unchecking the pause button comes first, because that raises checkBox1_CheckedChanged
        /// and restarts the timer; the lines after it disable the timer and buttons again.
        /// </summary>
        private void EndGame()
        {
            this.checkBox1.Checked = false;
            this.playing = false;
            this.cursorCell = new Point(-1, -1);
            this.timer1.Enabled = false;
            this.unflickerPanel1.Enabled = false;
            this.timer.Enabled = false;
            this.checkBox1.Enabled = false;
            // Resets command to 0 through the radio button's CheckedChanged handler.
            this.radioButton1.Checked = true;
            this.flowLayoutPanel1.Enabled = false;
            this.toolStripMenuItem2.Enabled = true;
            this.toolStripMenuItem3.Enabled = false;
        }

        private void OnTimerEvent(Object source, ElapsedEventArgs e)
        {
            // RemoveAt(i--) steps back one place, so the element that shifts into slot i is still
            // visited.
            for (int i = 0; i < this.livingList.Count; i += 1)
            {
                // A negative result drops the cell from aging; a positive one is money earned from
                // eggs.
                int j = this.cells[this.livingList[i].Y][this.livingList[i].X].TimePasses();
                if (j < 0)
                {
                    this.livingList.RemoveAt(i--);
                }
                else if (j > 0)
                {
                    PlusMoney(j);
                    this.toolStripStatusLabel1.Text = "卵を売った。" + "(+$" + j.ToString() + ")";
                }
            }

            // The game lasts 720 ticks, three minutes at 250 ms; on tick 721 it ends and the clock
            // shows "[3:00]".
            if ((time += 1) > 720)
            {
                this.toolStripStatusLabel1.Text = "ゲームを終了しました。";
                EndGame();

                // A score is recorded only when the final money is above the starting 500.
                if (money > 500)
                {
                    // Inserts before the first lower entry, so equal scores stay ahead of the new
                    // one and the order stays highest first.
                    for (int i = 0; i < this.scoreList.Count; i += 1)
                    {
                        if (this.scoreList[i].Value < money)
                        {
                            this.inputNameDialog = this.inputNameDialog ?? new Form4();
                            this.scoreDialog = this.scoreDialog ?? new Form3();
                            this.inputNameDialog.SetScore(money);

                            this.inputNameDialog.ShowDialog(this);
                            this.scoreList.Insert(i, new Score(money, inputNameDialog.ScoreName));
                            // Keeps at most ten entries by dropping the one pushed to the bottom.
                            if (this.scoreList.Count > 10)
                            {
                                this.scoreList.RemoveAt(10);
                            }
                            // Tells Program to write the score file after the form closes.
                            Program.Record = true;

                            this.scoreDialog.SetScores(this.scoreList.ToArray(), i);
                            this.scoreDialog.ShowDialog(this);
                            this.UpdateTime();
                            return;
                        }
                    }

                    // No lower entry exists, so the new score goes at the bottom if there is room.
                    if (this.scoreList.Count < 10)
                    {
                        this.inputNameDialog = this.inputNameDialog ?? new Form4();
                        this.scoreDialog = this.scoreDialog ?? new Form3();
                        this.inputNameDialog.SetScore(money);

                        this.inputNameDialog.ShowDialog(this);
                        this.scoreList.Add(new Score(money, inputNameDialog.ScoreName));
                        this.scoreDialog.SetScores(this.scoreList.ToArray(), this.scoreList.Count - 1);
                        this.scoreDialog.ShowDialog(this);
                        Program.Record = true;
                    }
                }
            }
            this.UpdateTime();
        }

        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // TabIndex is 0 to 5 in the designer, matching the switch cases and the sound indexes.
            this.command = (sender as RadioButton).TabIndex;
        }

        private void ToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            if (this.playing && !this.checkBox1.Checked)
            {
                this.StopTimer();
            }
        }

        private void ToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            if (this.playing && !this.checkBox1.Checked)
            {
                this.StartTimer();
            }
        }

        private void unflickerPanel1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Pixel to cell: x is the column and y the row, so cells are read as cells[y][x].
                int x = e.X / 32;
                int y = e.Y / 32;
                // Each case checks money before calling the cell, and && stops early, so a player
                // who cannot pay leaves the cell unchanged; a false or non-positive result means
                // the cell refused, and nothing is charged, shown or played.
                switch (command)
                {
                    case 0:
                        if (money < 50 || !this.cells[y][x].Build())
                        {
                            return;
                        }
                        // Recorded so the next game can clear this cell.
                        this.cageList.Add(new Point(x, y));
                        MinusMoney(50);
                        this.toolStripStatusLabel1.Text = "鳥かごを作った。" + "(-$50)";

                        PlaySound();
                        break;

                    case 1:
                        if (money < 35 || !this.cells[y][x].Birth())
                        {
                            return;
                        }
                        // Only birds in livingList age on the timer.
                        this.livingList.Add(new Point(x, y));
                        MinusMoney(35);
                        this.toolStripStatusLabel1.Text = "ひよこを買った。" + "(-$35)";

                        PlaySound();
                        break;

                    case 2:
                        if (money < 3 || !this.cells[y][x].Feed())
                        {
                            return;
                        }
                        MinusMoney(3);
                        this.toolStripStatusLabel1.Text = "えさを与えた。" + "(-$3)";

                        PlaySound();
                        break;

                    case 3:
                        // Changes no money and sets no status text; only the cell itself changes.
                        if (!this.cells[y][x].Kill())
                        {
                            return;
                        }

                        PlaySound();
                        break;

                    case 4:
                        // Sell returns the price paid; zero or less means nothing was sold.
                        int price = this.cells[y][x].Sell();
                        if (price <= 0)
                        {
                            return;
                        }
                        PlusMoney(price);
                        // Point compares by value, so this removes the matching entry; it does
                        // nothing if the cell is absent.
                        this.livingList.Remove(new Point(x, y));
                        this.toolStripStatusLabel1.Text = "肉を売った。" + "(+$" + price.ToString() + ")";

                        PlaySound();
                        break;

                    case 5:
                        if (money < 15 || !this.cells[y][x].Inject())
                        {
                            return;
                        }
                        MinusMoney(15);
                        this.toolStripStatusLabel1.Text = "注射した。" + "(-$15)";

                        PlaySound();
                        break;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right click cycles forward through the commands, wrapping 5 back to 0.
                if ((this.command += 1) > 5)
                {
                    this.command = 0;
                }
                // Checking the button moves the visible selection, and its CheckedChanged handler
                // sets command again to the same value.
                this.radioButtons[this.command].Checked = true;
            }
            else if (e.Button == MouseButtons.Middle)
            {
                // Middle click cycles backward, wrapping 0 to 5.
                if ((this.command -= 1) < 0)
                {
                    this.command = 5;
                }
                this.radioButtons[this.command].Checked = true;
            }
        }

        private void unflickerPanel1_Paint(object sender, PaintEventArgs e)
        {
            // i is the row and k its y pixel, j the column and l its x pixel, each inset by 2;
            // cells[1][3] is drawn at (98, 34).
            for (int i = 0, k = 2; i < 12; i += 1, k += 32)
            {
                for (int j = 0, l = 2; j < 12; j += 1, l += 32)
                {
                    this.cells[i][j].Draw(e.Graphics, l, k);
                }
            }

            if (this.screenRect.Contains(this.cursorCell))
            {
                // A 31-pixel offset makes a 32-pixel square, matching one cell.
                e.Graphics.DrawRectangle(Pens.Red, new Rectangle(this.cursorCell.X, this.cursorCell.Y, 31, 31));
            }
        }

        private void unflickerPanel2_Paint(object sender, PaintEventArgs e)
        {
            // Redrawn every 10 ms, so the previous cell's text is wiped first.
            e.Graphics.Clear(this.BackColor);

            // While paused the panel stays blank.
            if (!this.pause)
            {
                if (this.screenRect.Contains(this.cursorCell))
                {
                    // Turns the snapped pixel back into indexes: (64, 96) reads cells[3][2].
                    this.cells[this.cursorCell.Y / 32][this.cursorCell.X / 32].DrawStatus(e.Graphics, this.unflickerPanel2.Font);
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Draws using the cursorCell from the previous tick before it is updated.
            this.unflickerPanel1.Refresh();

            this.cursorCell = this.unflickerPanel1.PointToClient(Cursor.Position);
            // C# % keeps the dividend's sign, so adding 32 before the second % snaps down even for
            // negative values: x = 70 gives 70 - 6 = 64, and x = -5 gives -5 - 27 = -32, which is
            // off the grid.
            this.cursorCell.X -= (this.cursorCell.X % 32 + 32) % 32;
            this.cursorCell.Y -= (this.cursorCell.Y % 32 + 32) % 32;

            this.unflickerPanel2.Refresh();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Cells are untouched before the first game, so clearing starts from the second start.
            if (this.first)
            {
                this.first = false;
            }
            else
            {
                for (int i = 0; i < this.cageList.Count; i += 1)
                {
                    this.cells[this.cageList[i].Y][this.cageList[i].X].Clear();
                }
                this.cageList.Clear();
                this.livingList.Clear();
            }
            
            this.toolStripStatusLabel1.Text = "ゲームを開始しました。";
            this.time = 0;
            this.UpdateTime();
            // Zeroing first and then adding 500 sets the start money and updates the money label
            // in one step.
            this.money = 0;
            this.PlusMoney(500);
            this.radioButton1.Checked = true;
            this.unflickerPanel1.Enabled = true;
            this.toolStripMenuItem2.Enabled = false;
            this.toolStripMenuItem3.Enabled = true;
            this.flowLayoutPanel1.Enabled = true;
            this.checkBox1.Enabled = true;
            // Starts both clocks: the 250 ms game clock and the 10 ms redraw timer.
            this.timer.Enabled = true;
            this.timer1.Enabled = true;
            this.playing = true;
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            this.toolStripStatusLabel1.Text = "ゲームを中止しました。";
            this.EndGame();
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            // With an empty table there is nothing to show, so only a message appears.
            if (this.scoreList.Count <= 0)
            {
                this.toolStripStatusLabel1.Text = "スコアが存在しません。";
                return;
            }

            this.scoreDialog = this.scoreDialog ?? new Form3();
            this.scoreDialog.SetScores(this.scoreList.ToArray(), -1);

            // Pauses the clock around the modal dialog unless the player already paused with the
            // pause button.
            if (this.playing && !this.checkBox1.Checked)
            {
                this.StopTimer();
                this.scoreDialog.ShowDialog(this);
                this.StartTimer();
            }
            else
            {
                this.scoreDialog.ShowDialog(this);
            }
        }

        private void toolStripMenuItem9_Click(object sender, EventArgs e)
        {
            this.helpDialog = this.helpDialog ?? new Form2();
            // When the manual is missing, the menu item is disabled for the rest of the session.
            if (!this.helpDialog.IsExist)
            {
                this.toolStripStatusLabel1.Text = "マニュアルが存在しません。";
                this.toolStripMenuItem9.Enabled = false;
                return;
            }

            if (this.playing &&  !this.checkBox1.Checked)
            {
                this.StopTimer();
                this.helpDialog.ShowDialog(this);
                this.StartTimer();
            }
            else
            {
                this.helpDialog.ShowDialog(this);
            }
        }

        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            this.versionDialog = this.versionDialog ?? new Form5();

            if (this.playing && !this.checkBox1.Checked)
            {
                this.StopTimer();
                this.versionDialog.ShowDialog(this);
                this.StartTimer();
            }
            else
            {
                this.versionDialog.ShowDialog(this);
            }
        }
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The pause button stops and restarts the game clock; EndGame also unchecks it.
            if (this.checkBox1.Checked)
            {
                this.StopTimer();
            }
            else
            {
                this.StartTimer();
            }
        }
    }
}
