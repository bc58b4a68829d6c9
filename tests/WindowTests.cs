/*
 * Runs the program in two ways. StartProgram launches LoginQQ.exe under mono with http_proxy aimed
 * at a LocalSite. ShowMain builds the window in this process with the default web proxy aimed
 * there instead. Each test starts from a copy of the shipped X_config.xml, and Dispose closes
 * every open form and removes that copy. Parallel runs are turned off because tests share that
 * file, the process-wide proxy, LoginQQ's static fields and the open forms.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QQ;
using WindowsFormsApplication1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WindowTests : IDisposable
{
    // Under dotnet test, Application.StartupPath is the test host's folder: each test puts the shipped X_config.xml there.
    internal static readonly string Config = Path.Combine(Application.StartupPath, "X_config.xml");
    /// <summary>
    /// This is the copy next to the test assembly that each test starts from.
    /// </summary>
    private static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "X_config.xml");

    internal static void RestoreConfig()
    {
        // When the startup folder is the assembly folder, both paths name the same file, and
        // deleting it would lose the shipped copy.
        if (Path.GetFullPath(Config) != Path.GetFullPath(Shipped))
        {
            File.Delete(Config);
        }
    }

    public WindowTests()
    {
        File.Copy(Shipped, Config, true);
    }

    /// <summary>
    /// Pumps the message loop until the condition holds or the time runs out. Forms, timers and
    /// fades on this thread only advance while it pumps.
    /// </summary>
    private static void Pump(Func<bool> done, int milliseconds)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.ElapsedMilliseconds < milliseconds)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    private static LoginQQ ShowMain(LocalSite site)
    {
        // WebClient and other WebRequest users in this process go through the default proxy, so
        // the window's requests reach the site.
        WebRequest.DefaultWebProxy = new WebProxy(site.Proxy);
        LoginQQ main = new LoginQQ();
        main.Show();
        return main;
    }

    private static Process StartProgram(LocalSite site)
    {
        // MONO_IOMAP=all lets mono resolve the backslash path the program builds for its config.
        // Standard output is redirected so the updater's line can be read.
        ProcessStartInfo start = new ProcessStartInfo("mono", "LoginQQ.exe");
        start.UseShellExecute = false;
        start.RedirectStandardOutput = true;
        start.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
        start.EnvironmentVariables["MONO_IOMAP"] = "all";
        start.EnvironmentVariables["http_proxy"] = site.Proxy;
        return Process.Start(start);
    }

    public void Dispose()
    {
        foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
        {
            form.Dispose();
        }
        RestoreConfig();
    }

    [Fact]
    public void MainOpensLoginQQWhenTheVersionMatches()
    {
        using (LocalSite site = new LocalSite(url => Encoding.UTF8.GetBytes(url == "/hongse/update.aspx" ? "11.0.0.0" : "")))
        using (Process program = StartProgram(site))
        {
            Pump(() => site.Saw("/hongse/gonggao.aspx") || program.HasExited, 30000);
            bool running = !program.HasExited;
            if (running)
            {
                program.Kill();
            }
            Assert.True(running);
            Assert.True(site.Saw("/hongse/gonggao.aspx"));
        }
    }

    [Theory]
    [InlineData("10.0.0.0")]
    [InlineData(null)]
    public void MainStartsTheUpdaterWhenTheVersionDiffersOrTheSiteIsDown(string version)
    {
        // For the null case the site is closed before the program starts, so nothing answers. That
        // stands for a site that is down, and the lambda never runs.
        using (LocalSite site = new LocalSite(url => Encoding.UTF8.GetBytes(version)))
        {
            if (version == null)
            {
                site.Dispose();
            }
            using (Process program = StartProgram(site))
            {
                bool exited = program.WaitForExit(30000);
                if (!exited)
                {
                    program.Kill();
                }
                Assert.True(exited);
                Assert.Contains("Update.exe started", program.StandardOutput.ReadToEnd());
            }
        }
    }

    [Fact]
    public void NoticeFadesInAtTheBottomRightStaysFiveSecondsAfterAClickAndCloses()
    {
        // After full opacity the test waits 2 s and then clicks. The 5 s stay after the click puts
        // closing about 7 s after opacity, and 11 s leaves slack. The click goes through
        // reflection because OnMouseClick is protected.
        using (LocalSite site = new LocalSite(url => Encoding.UTF8.GetBytes(url == "/hongse/gonggao.aspx" ? "公告内容" : "")))
        {
            ShowMain(site);
            guanggao notice = Application.OpenForms.OfType<guanggao>().Single();
            Assert.Equal("公告内容", notice.Controls["textBox1"].Text);
            Pump(() => notice.Opacity >= 1.0, 5000);
            Assert.True(notice.Opacity >= 1.0);
            Stopwatch opaque = Stopwatch.StartNew();
            Assert.Equal(Screen.GetWorkingArea(notice).Width - 300, notice.Location.X);
            Pump(() => false, 2000);
            typeof(Control).GetMethod("OnMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(notice, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            Pump(() => notice.IsDisposed, 15000);
            Assert.True(notice.IsDisposed);
            Assert.InRange(opaque.Elapsed.TotalSeconds, 7.0, 11.0);
        }
    }

    [Fact]
    public void SavedAccountsAreAddedPickedChangedAndDeleted()
    {
        // Empty answers keep the notice window blank while the account buttons run against the
        // copied config.
        using (LocalSite site = new LocalSite(url => new byte[0]))
        {
            LoginQQ main = ShowMain(site);
            Control number = main.Controls["textBox1"];
            Control password = main.Controls["textBox2"];
            ListBox list = (ListBox)main.Controls["listBox1"];
            number.Text = "10001";
            password.Text = "a";
            ((Button)main.Controls["button1"]).PerformClick();
            number.Text = "10002";
            password.Text = "b";
            ((Button)main.Controls["button1"]).PerformClick();
            Assert.Equal(new[] { "10001", "10002" }, list.Items.Cast<string>());
            list.SelectedIndex = 0;
            Assert.Equal("10001", number.Text);
            Assert.Equal("a", password.Text);
            password.Text = "c";
            ((Button)main.Controls["button3"]).PerformClick();
            Assert.Equal("10001|c|,10002|b|,", new XmlRW().ReadUsers(Config));
            ((Button)main.Controls["button2"]).PerformClick();
            Assert.Equal(new[] { "10002" }, list.Items.Cast<string>());
            Assert.Equal("10002|b|,", new XmlRW().ReadUsers(Config));
        }
    }

    [Fact]
    public void LoginSendsTheCodeTypedInTheCaptchaWindowAndShowsTheAnswer()
    {
        // The captcha is a blank 60×20 PNG. Login blocks inside PerformClick, but its DoEvents
        // loop lets the timer find the captcha window and type full-width "ＡＢＣＤ". The code arrives
        // as half-width "ABCD", and the assertions run only after login has returned.
        MemoryStream png = new MemoryStream();
        new Bitmap(60, 20).Save(png, ImageFormat.Png);
        using (LocalSite site = new LocalSite(url => url == "/getimage?uin=10001" ? png.ToArray() : Encoding.UTF8.GetBytes(url.StartsWith("/login") ? "登录成功" : "")))
        {
            LoginQQ main = ShowMain(site);
            main.Controls["textBox1"].Text = "10001";
            main.Controls["textBox2"].Text = "pw";
            Image shown = null;
            System.Windows.Forms.Timer typist = new System.Windows.Forms.Timer();
            typist.Tick += (sender, e) =>
            {
                yzm captcha = Application.OpenForms.OfType<yzm>().FirstOrDefault();
                if (captcha != null)
                {
                    typist.Stop();
                    shown = captcha.pictureBox1.Image;
                    captcha.Controls["textBox1"].Text = "ＡＢＣＤ";
                }
            };
            typist.Start();
            ((Button)main.Controls["button4"]).PerformClick();
            Assert.NotNull(shown);
            Assert.Equal("ABCD", LoginQQ.yzm);
            Assert.True(site.Saw("/login?u=10001&p=pw&verifycode=ABCD"));
            Assert.Equal("登录成功", main.Controls["label3"].Text);
        }
    }
}
