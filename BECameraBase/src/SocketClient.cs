/*
 * Connects over TCP to a server on the local loopback address and exchanges UTF-8 text with it.
 * Connect opens the socket and hands it to a reader thread that raises OnServerMsgEvent for each
 * block received. SendMsg writes on the same socket, and Stop closes it, which also ends the
 * reader.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BE.Camera.Base
{
    public class SocketClient
    {
        private Socket _socketClient;
        private Thread th;
        public event OnMsgRecieveEvent OnServerMsgEvent;
        public string Name { get; set; }
        /// <summary>
        /// Returns true once the socket is connected and its reader thread has started; any failure
        /// along the way returns false instead of throwing.
        /// </summary>
        public bool Connect(int port)
        {
            try
            {
                _socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                IPEndPoint ipEnd = new IPEndPoint(IPAddress.Parse("127.0.0.1"), port);
                _socketClient.Connect(ipEnd);
                // The socket is passed as the thread argument, so ReadData keeps reading this
                // connection even if a later Connect replaces the field.
                ParameterizedThreadStart pts = new ParameterizedThreadStart(ReadData);
                th = new Thread(pts);
                th.Start(_socketClient);
                return true;
            }
            catch (Exception ex)
            {
                _socketClient.Close();
                return false;
            }
        }
        public void Stop()
        {
            try
            {
                if (th != null)
                {
                    // Closing the socket first wakes the reader from its blocked Receive, which
                    // then throws and ends its loop.
                    _socketClient.Close();
                    if (th.ThreadState != ThreadState.Aborted)
                    {
                        th.Abort();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        public void ReadData(object client)
        {
            Socket st = client as Socket;
            while (true)
            {
                try
                {
                    byte[] buffer = new byte[1024];
                    // Each pass reads at most 1024 bytes, so a longer message arrives as several
                    // events, and two short ones sent close together can arrive as one.
                    int count = st.Receive(buffer);
                    if (count == 0)
                    {
                        break;
                    }
                    string content = Encoding.UTF8.GetString(buffer, 0, count);
                    // Handlers run on this reader thread, not on the thread that called Connect.
                    if (OnServerMsgEvent != null)
                    {
                        OnServerMsgEvent(content);
                    }
                    Console.WriteLine("client " + Name + " recieve:" + content);
                }
                catch (Exception ex)
                {
                    // A reset or closed connection throws on every pass, so the reader stops here.
                    break;
                }
            }
        }
        public void SendMsg(string msg)
        {
            try
            {
                // Before a connection is made, or after it drops, the message is skipped without
                // any error.
                if (_socketClient != null && _socketClient.Connected)
                {
                    _socketClient.Send(Encoding.UTF8.GetBytes(msg));
                }
            }
            catch (Exception ex)
            {

            }
        }

    }
}
