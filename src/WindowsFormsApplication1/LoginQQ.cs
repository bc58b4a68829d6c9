/*
 * A Windows Forms window keeps saved QQ accounts in X_config.xml beside the executable through
 * XmlRW, and signs one of them in. On load it opens a guanggao window and fills the list with
 * account numbers. Picking a number fills both boxes, and the add, delete and change buttons write
 * the file and then rebuild the list. Login stores the captcha image in the static captchaStream
 * and opens a yzm window. It then spins on the UI thread until lgtime reaches 400000, and finally
 * sends the number, password and the static yzm code.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using QQ;

namespace WindowsFormsApplication1
{
    public class LoginQQ : Form
    {
        public static string GmKey;
        public static string yzm;
        public static int lgtime;
        public static Stream captchaStream;
        private IContainer components = null;
        private string configPath = Application.StartupPath + @"\X_config.xml";
        private XmlRW xml = new XmlRW();
        private ListBox listBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox textBox1;
        private TextBox textBox2;
        private Button button1;
        private Button button2;
        private Button button3;
        private Button button4;

        public LoginQQ()
        {
            this.InitializeComponent();
        }

        public static string getUrltoHtml(string Url)
        {
            return Program.getUrltoHtml(Url);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new ListBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.button1 = new Button();
            this.button2 = new Button();
            this.button3 = new Button();
            this.button4 = new Button();
            base.SuspendLayout();
            this.listBox1.ItemHeight = 12;
            this.listBox1.Location = new Point(12, 12);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(120, 160);
            this.listBox1.TabIndex = 0;
            this.listBox1.SelectedIndexChanged += new EventHandler(this.listBox1_SelectedIndexChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(145, 15);
            this.label1.Name = "label1";
            this.label1.Text = "QQ号码";
            this.textBox1.Location = new Point(200, 12);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new Size(130, 21);
            this.textBox1.TabIndex = 1;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(145, 42);
            this.label2.Name = "label2";
            this.label2.Text = "密码";
            this.textBox2.Location = new Point(200, 39);
            this.textBox2.Name = "textBox2";
            this.textBox2.PasswordChar = '*';
            this.textBox2.Size = new Size(130, 21);
            this.textBox2.TabIndex = 2;
            this.button1.Location = new Point(145, 70);
            this.button1.Name = "button1";
            this.button1.Size = new Size(60, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "添加";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button2.Location = new Point(210, 70);
            this.button2.Name = "button2";
            this.button2.Size = new Size(60, 23);
            this.button2.TabIndex = 4;
            this.button2.Text = "删除";
            this.button2.Click += new EventHandler(this.button2_Click);
            this.button3.Location = new Point(275, 70);
            this.button3.Name = "button3";
            this.button3.Size = new Size(60, 23);
            this.button3.TabIndex = 5;
            this.button3.Text = "修改密码";
            this.button3.Click += new EventHandler(this.button3_Click);
            this.button4.Location = new Point(145, 100);
            this.button4.Name = "button4";
            this.button4.Size = new Size(190, 23);
            this.button4.TabIndex = 6;
            this.button4.Text = "登录";
            this.button4.Click += new EventHandler(this.button4_Click);
            this.label3.Location = new Point(145, 130);
            this.label3.Name = "label3";
            this.label3.Size = new Size(190, 42);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.ClientSize = new Size(345, 185);
            base.Controls.Add(this.listBox1);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBox2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.button2);
            base.Controls.Add(this.button3);
            base.Controls.Add(this.button4);
            base.Controls.Add(this.label3);
            base.MaximizeBox = false;
            base.Name = "LoginQQ";
            this.Text = "QQ登录";
            base.Load += new EventHandler(this.LoginQQ_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void LoginQQ_Load(object sender, EventArgs e)
        {
            new guanggao().Show();
            this.ShowUsers();
        }

        private void ShowUsers()
        {
            this.listBox1.Items.Clear();
            // ReadUsers gives records such as "10001|a|,10002|b|,". Splitting on commas with
            // RemoveEmptyEntries drops the empty piece after the trailing comma, and the text
            // before the first '|' is the number, so "10001" and "10002" are listed.
            foreach (string user in this.xml.ReadUsers(this.configPath).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                this.listBox1.Items.Add(user.Split('|')[0]);
            }
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBox1.SelectedItem != null)
            {
                this.textBox1.Text = this.listBox1.SelectedItem.ToString();
                // ReadPasswords gives the password followed by '|' (for example "b|"), so the
                // first piece is "b".
                this.textBox2.Text = this.xml.ReadPasswords(this.configPath, this.textBox1.Text).Split('|')[0];
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.xml.WriteXML(this.configPath, this.textBox1.Text, this.textBox2.Text);
            this.ShowUsers();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.xml.DeleteNode(this.configPath, this.textBox1.Text);
            this.ShowUsers();
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.xml.ChangeUserPassword(this.configPath, this.textBox1.Text, this.textBox2.Text);
            this.ShowUsers();
        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The captcha bytes are held in memory in a static field, where the yzm window opened
            // next can read them.
            LoginQQ.captchaStream = new MemoryStream(new WebClient().DownloadData("http://captcha.qq.com/getimage?uin=" + this.textBox1.Text));
            LoginQQ.lgtime = 0;
            new global::yzm().Show();
            // This click handler blocks the UI thread. DoEvents keeps the captcha window and
            // timers running meanwhile. If nothing else raises lgtime, 40000 steps of 10 ms end it
            // after about 400 seconds.
            while (LoginQQ.lgtime < 400000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
                LoginQQ.lgtime += 10;
            }
            // The response text of the login request is shown in label3 as it is.
            this.label3.Text = getUrltoHtml("http://ptlogin2.qq.com/login?u=" + this.textBox1.Text + "&p=" + this.textBox2.Text + "&verifycode=" + LoginQQ.yzm);
        }
    }
}
