/*
 * Checks a version number fetched from a server against the built-in version and, when the
 * server's is higher, notifies the user, starts WebUrl and an updater beside the executable, then
 * exits. CheckUpdate drives the flow, GetUrlText fetches the version text and Execute launches the
 * updater without waiting for it. A failed fetch yields an empty string, which fails parsing and
 * also ends the program.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace BizQQSend.Update
{
    public class TUpdate
    {
        /// <summary>
        /// The server's number must exceed this to trigger an update: 3.4 does, while 3.3 or lower
        /// does nothing.
        /// </summary>
        public const double Var = 3.3; // 当前版本 

        private static string GetUrlText(Uri Uri, Encoding Coding, int TimeOut)
        {
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(Uri);
                // TimeOut is in seconds and converted to milliseconds, so 30 becomes 30000.
                req.Timeout = TimeOut * 1000;
                using (StreamReader reader = new StreamReader(req.GetResponse().GetResponseStream(),
                                                              Coding))
                {
                    return reader.ReadToEnd();
                }
            }
            catch
            {
                // Any request or read failure becomes an empty string rather than an exception.
                return "";
            }
        }


        private static void Execute(string cmd, string arg, string confirm)
        {
            try
            {
                Process p = new Process();
                p.StartInfo.FileName = cmd;
                p.StartInfo.Arguments = arg;
                // 指定程式執行時的引數
                p.StartInfo.UseShellExecute = false;
                // 是否使用系統殼層啟動
                p.StartInfo.RedirectStandardInput = false;
                // 接受來自呼叫程式的輸入資訊
                p.StartInfo.RedirectStandardOutput = false;
                // 由呼叫程式獲取輸出資訊
                p.StartInfo.RedirectStandardError = false;
                // 重定向標準錯誤輸出
                p.StartInfo.CreateNoWindow = true;
                // 不顯示程式視窗
                p.Start();
                // Close only releases this handle without waiting, so the started process keeps
                // running.
                p.Close();
            }
            catch
            {
            }
        }


        public static void CheckUpdate(int AppID, string WebUrl)
        {
            string pageCode = GetUrlText(new Uri("http://validate.vendor.example/ver.asp?softid=qiyeqq"), Encoding.Default, 30);
            double ver;
            // Invariant culture makes "3.4" parse the same whatever the machine's decimal
            // separator.
            if (double.TryParse(pageCode, NumberStyles.Float, CultureInfo.InvariantCulture, out ver))
            {
                if (ver > Var)
                {
                    MessageBox.Show(string.Format("软件已升级到 {0:F1} 版，点击确定后软件将自动升级到最新版本。", ver));
                    try
                    {
                        Process.Start(WebUrl);
                    }
                    catch
                    {
                    }
                    // The single argument joins the download URL and this executable's file name
                    // with a pipe.
                    Execute(Application.StartupPath + "\\update.exe", "http://download.vendor.example/qyqqqf_update.rar|" + Path.GetFileName(Application.ExecutablePath), null);
                    Environment.Exit(0);
                }
            }
            else
            {
                // Reached both when the server is unreachable and when its reply is not a number.
                MessageBox.Show("不能连接到服务器,请联系管理员", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(0);
            }
        }
    }
}
