using System;
using System.Windows.Forms;
using BE.Camera.Base;
namespace BE.Camera
{
    /// <summary>
    /// Main window: one panel per open camera, and a server on 49999 that takes the "opencam"
    /// messages a second launch forwards.
    /// </summary>
    public partial class FrmMain : Form
    {
        private SocketServer _server = new SocketServer();

        public FrmMain(string[] args)
        {
            InitializeComponent();
            _server.OnClientMsgEvent += new OnMsgRecieveEvent(server_OnClientMsgEvent);
            _server.Start(49999);
            OpenCam(args);
        }
        void server_OnClientMsgEvent(string msg)
        {
            if (!msg.StartsWith("opencam "))
            {
                return;
            }
            // Each arg was sent followed by one space, so the last piece of the split is no arg.
            string[] parts = msg.Substring("opencam ".Length).Split(' ');
            string[] args = new string[parts.Length - 1];
            Array.Copy(parts, args, args.Length);
            // The server raises this on its reader thread.
            this.BeginInvoke(new Action<string[]>(OpenCam), new object[] { args });
        }
        void OpenCam(string[] args)
        {
            if (args.Length == 0 || args[0] == "")
            {
                return;
            }
            foreach (PanelEx item in flpCams.Controls)
            {
                if (item.ConnectString == args[0])
                {
                    return;
                }
            }
            PanelEx panel = new PanelEx();
            panel.ConnectString = args[0];
            Label label = new Label();
            label.Text = args[0];
            panel.Controls.Add(label);
            flpCams.Controls.Add(panel);
        }
    }
}
