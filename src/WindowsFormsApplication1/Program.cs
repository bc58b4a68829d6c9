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
                    System.IO.Stream s = wResp.GetResponseStream();

                    System.IO.StreamReader sr = new System.IO.StreamReader(s, System.Text.Encoding.UTF8);
                    return sr.ReadToEnd();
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
            string text = "11.0.0.0"; string text1 = getUrltoHtml("http://www.fansite.example/hongse/update.aspx");

            if (text == text1)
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
