using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WindowsFormsApplication1;

public class yzm : Form
{
    private IContainer components = null;
    public PictureBox pictureBox1;
    private TextBox textBox1;

    public yzm()
    {
        this.InitializeComponent();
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
        this.pictureBox1 = new PictureBox();
        this.textBox1 = new TextBox();
        ((ISupportInitialize)this.pictureBox1).BeginInit();
        base.SuspendLayout();
        this.pictureBox1.Location = new Point(5, 8);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new Size(130, 0x27);
        this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
        this.pictureBox1.TabIndex = 0;
        this.pictureBox1.TabStop = false;
        this.textBox1.Font = new Font("宋体", 18f, FontStyle.Regular, GraphicsUnit.Point, 0x86);
        this.textBox1.Location = new Point(5, 0x3a);
        this.textBox1.Multiline = true;
        this.textBox1.Name = "textBox1";
        this.textBox1.Size = new Size(130, 0x20);
        this.textBox1.TabIndex = 1;
        this.textBox1.TextChanged += new EventHandler(this.textBox1_TextChanged);
        base.AutoScaleDimensions = new SizeF(6f, 12f);
        base.ClientSize = new Size(140, 0x63);
        base.Controls.Add(this.textBox1);
        base.Controls.Add(this.pictureBox1);
        base.MaximizeBox = false;
        base.Name = "yzm";
        this.Text = "验证码";
        base.TopMost = true;
        base.Load += new EventHandler(this.yzm_Load);
        ((ISupportInitialize)this.pictureBox1).EndInit();
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private void confirm_Click(object sender, EventArgs e)
    {
        LoginQQ.yzm = this.textBox1.Text.Trim();
        base.Close();
    }

    public void SubmitCode()
    {
        LoginQQ.yzm = ToDBC(this.textBox1.Text.Trim());
        LoginQQ.lgtime = 400000;
        base.Close();
    }

    public void ShowCaptchaImage()
    {
        using (System.Drawing.Image image = System.Drawing.Image.FromStream(LoginQQ.captchaStream))
        {
            this.pictureBox1.Image = new Bitmap(image);
        }
        LoginQQ.captchaStream.Close();
    }

    private void textBox1_TextChanged(object sender, EventArgs e)
    {
        if (this.textBox1.Text.Length == 4)
        {
            this.SubmitCode();
        }
    }
    public static string ToDBC(string input)
    {
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 12288)
            {
                c[i] = (char)32;
                continue;
            }
            if (c[i] > 65280 && c[i] < 65375)
                c[i] = (char)(c[i] - 65248);
        }
        return new string(c);
    }

    public static string ToSBC(string input)
    {
        char[] c = input.ToCharArray();
        for (int i = 0; i < c.Length; i++)
        {
            if (c[i] == 32)
            {
                c[i] = (char)12288;
                continue;
            }
            if (c[i] < 127)
                c[i] = (char)(c[i] + 65248);
        }
        return new string(c);
    }

    private void yzm_Load(object sender, EventArgs e)
    {
        this.ShowCaptchaImage();
    }
}
