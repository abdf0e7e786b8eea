/*
 * Extends the WinForms panel with a settable connection string and native handle.
 */
using System;
using System.Windows.Forms;
namespace BE.Camera
{
    public class PanelEx : System.Windows.Forms.Panel
    {
        public string ConnectString { get; set; }

        public System.IntPtr ProcessHandler { get; set; }
    }
}
