/*
 * Runs FrmMain on its own STA thread with a message loop, waits for it to be shown, then plays
 * later launches by sending opencam messages to port 49999 and reads the panel list back through
 * Invoke, since the controls belong to the UI thread.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BE.Camera.Base;
using Xunit;
namespace BE.Camera.Tests
{
    public class FrmMainTests
    {
        // What a second launch of Program does with its args.
        static void Launch(string sendstr)
        {
            SocketClient sockc = new SocketClient();
            Assert.True(sockc.Connect(49999));
            sockc.SendMsg(sendstr);
            Thread.Sleep(100);
            sockc.Stop();
        }

        [Fact]
        public void OpensCamsFromArgsAndForwardedLaunches()
        {
            // Only one FrmMain per run: its server keeps port 49999.
            FrmMain frm = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                frm = new FrmMain(new string[] { "cam1" });
                frm.Shown += (s, e) => shown.Set();
                Application.Run(frm);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(20000));
            // Controls[0] is flpCams, the only control the form adds.
            Func<string[]> cams = () => (string[])frm.Invoke(new Func<string[]>(() =>
                frm.Controls[0].Controls.OfType<PanelEx>().Select(p => p.ConnectString).ToArray()));
            Assert.Equal(new[] { "cam1" }, cams());

            // Traces: "cam2  c " gives args cam2, "", c and adds cam2; "cam1 " duplicates; " x "
            // has empty args[0]; "" gives no args; closecam lacks the prefix.
            Launch("opencam cam2  c ");
            Launch("opencam cam1 ");
            Launch("opencam  x ");
            Launch("opencam ");
            Launch("closecam cam3 ");
            // OpenCam is queued with BeginInvoke, so the panels appear only after the UI thread
            // runs it.
            Thread.Sleep(500);
            Assert.Equal(new[] { "cam1", "cam2" }, cams());
            frm.Invoke(new Action(frm.Close));
            Assert.True(ui.Join(5000));
        }
    }
}
