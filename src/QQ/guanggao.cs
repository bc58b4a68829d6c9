using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsFormsApplication1;

namespace QQ
{
    public class guanggao : Form
    {
        private bool fadingIn;
        private double shownTime;
        public static string guangMsg = "欢迎使用兄弟连辅助!";
        private IContainer components = null;
        private int screenWidth;
        private int screenHeight;
        private TextBox textBox1;
        private Timer fadeTimer;

        public guanggao()
        {
            this.fadingIn = true;
            this.screenWidth = 0;
            this.screenHeight = 0;
            this.shownTime = 0.0;
            this.InitializeComponent();
            Rectangle workingArea = Screen.GetWorkingArea(this);
            this.screenWidth = workingArea.Width;
            this.screenHeight = workingArea.Height;
            this.fadeTimer.Enabled = true;
            base.Opacity = 0.0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void guanggao_Load(object sender, EventArgs e)
        {
            string notice = LoginQQ.getUrltoHtml("http://www.fansite.example/hongse/gonggao.aspx");
            this.textBox1.Text=notice;
        }

        private void guanggao_MouseClick(object sender, MouseEventArgs e)
        {
            this.shownTime = 0.0;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.fadeTimer = new Timer(this.components);
            this.textBox1 = new TextBox();
            base.SuspendLayout();
            this.fadeTimer.Tick += new EventHandler(this.fadeTimer_Tick);
            this.textBox1.BorderStyle = BorderStyle.None;
            this.textBox1.Font = new Font("宋体", 10.5f, FontStyle.Bold, GraphicsUnit.Point, 0x86);
            this.textBox1.ForeColor = Color.Blue;
            this.textBox1.Location = new Point(0, 2);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(0x123, 0x10f);
            this.textBox1.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            this.BackColor = SystemColors.ActiveCaptionText;
            base.ClientSize = new Size(0x124, 0x111);
            base.Controls.Add(this.textBox1);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "guanggao";
            base.ShowInTaskbar = false;
            this.Text = "公告";
            base.Load += new EventHandler(this.guanggao_Load);
            base.MouseClick += new MouseEventHandler(this.guanggao_MouseClick);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void fadeTimer_Tick(object sender, EventArgs e)
        {
            if (this.fadingIn)
            {
                if (base.Opacity < 1.0)
                {
                    base.Opacity += 0.1;
                }
                else
                {
                    this.shownTime += 0.1;
                    if (this.shownTime >= 5.0)
                    {
                        this.fadingIn = false;
                    }
                }
            }
            else if (base.Opacity > 0.0)
            {
                base.Opacity -= 0.1;
            }
            else
            {
                this.fadeTimer.Enabled = false;
                base.Close();
            }
            if (base.Opacity <= 1.0)
            {
                base.Location = new Point(this.screenWidth - 300, this.screenHeight - System.Convert.ToInt32(160.0 * base.Opacity));
            }
        }
    }
}
