/*
 * Starts the main form unless another process with the same name is already running; then it joins
 * the arguments into one "opencam" message, sends it through SocketClient on port 49999, and
 * exits.
 */
using System;
using System.Windows.Forms;
using BE.Camera.Base;
namespace BE.Camera
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (CheckProcess())
            {
                string sendstr = "opencam ";
                // Each argument is followed by one space, so {"a","","b"} becomes "opencam a  b ",
                // and an empty argument still leaves its space.
                for (int i = 0; i < args.Length; i++)
                {
                    if(args[i] == "")
                    {
                        sendstr += " ";
                        continue;
                    }
                    sendstr = sendstr + args[i] + " ";
                }
                SocketClient sockc = new SocketClient();
                sockc.Connect(49999);
                sockc.SendMsg(sendstr);
                System.Threading.Thread.Sleep(100);
                sockc.Stop();
            }
            else
            {
                Application.Run(new FrmMain(args));
            }
        }
        static bool CheckProcess()
        {
            //获得本程序的实例
            System.Diagnostics.Process instance = System.Diagnostics.Process.GetCurrentProcess();
            System.Diagnostics.Process[] processList = System.Diagnostics.Process.GetProcessesByName(instance.ProcessName);
            // The list includes this process itself, so more than one match means another instance
            // exists.
            if (processList.Length > 1)
            {
                return true;
            }
            else
                return false;
        }
    }
}
