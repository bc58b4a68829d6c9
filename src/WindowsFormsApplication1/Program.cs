using System;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Text;
using WindowsFormsApplication1;

namespace WindowsFormsApplication1
{
    static class Program
    {
        public static string getUrltoHtml(string Url)
        {
            try
            {
                System.Net.WebRequest wReq = System.Net.WebRequest.Create(Url);
                using (System.Net.WebResponse wResp = wReq.GetResponse())
                {
                    System.IO.Stream stream = wResp.GetResponseStream();

                    System.IO.StreamReader reader = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8);
                    return reader.ReadToEnd();
                }
            }
            catch
            {
                return "";
            }
        }
        [STAThread]
        static void Main()
        {
            string version = "11.0.0.0"; string siteVersion = getUrltoHtml("http://www.fansite.example/hongse/update.aspx");

            if (version == siteVersion)
            {
                LoginQQ.GmKey = "";
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new LoginQQ());
            }
            else
            {

                StartUpdater();
                return;
            }

        }

        public static void StartUpdater()
        {
            System.Diagnostics.Process.Start(Application.StartupPath + "\\\\" + "Update.exe");
            Application.DoEvents();
            Application.ExitThread();
        }
    }
}
