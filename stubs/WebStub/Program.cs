// Stand-in for the fan site www.fansite.example (update version, notice text) and the QQ sign-in
// (captcha image, login answer), reached through http_proxy=http://127.0.0.1:<port>.
// Usage: WebStub.exe <port> [version] [notice text file]; it checks no password.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;

static class Program
{
    static void Main(string[] args)
    {
        string version = args.Length > 1 ? args[1] : "11.0.0.0";
        string notice = File.ReadAllText(args.Length > 2 ? args[2] : AppDomain.CurrentDomain.BaseDirectory + "gonggao.txt");
        Dictionary<string, string> codes = new Dictionary<string, string>();
        Random random = new Random();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://*:" + args[0] + "/");
        listener.Start();
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string path = context.Request.Url.AbsolutePath;
            string uin = context.Request.QueryString["uin"] ?? context.Request.QueryString["u"] ?? "";
            byte[] body;
            if (path == "/getimage")
            {
                string code = "";
                for (int i = 0; i < 4; i++)
                {
                    code += "ABCDEFGHJKLMNPQRSTUVWXYZ23456789"[random.Next(32)];
                }
                codes[uin] = code;
                using (Bitmap bitmap = new Bitmap(130, 39))
                using (Graphics graphics = Graphics.FromImage(bitmap))
                using (MemoryStream stream = new MemoryStream())
                {
                    graphics.Clear(Color.White);
                    graphics.DrawString(code, new Font(FontFamily.GenericSansSerif, 20f), Brushes.Black, 8f, 2f);
                    bitmap.Save(stream, ImageFormat.Png);
                    body = stream.ToArray();
                }
            }
            else if (path == "/login")
            {
                string code;
                bool ok = codes.TryGetValue(uin, out code) && string.Equals(code, context.Request.QueryString["verifycode"], StringComparison.OrdinalIgnoreCase);
                body = Encoding.UTF8.GetBytes(ok ? "登录成功 " + uin : "验证码错误");
            }
            else
            {
                body = Encoding.UTF8.GetBytes(path == "/hongse/update.aspx" ? version : path == "/hongse/gonggao.aspx" ? notice : "");
                context.Response.StatusCode = body.Length == 0 ? 404 : 200;
            }
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }
    }
}
