/*
 * Runs a TCP server on the local loopback address that greets each client and passes text both
 * ways. Start runs Listen on a background thread, which accepts clients one at a time, sends each
 * a welcome, adds it to a shared list and starts a reader thread for it. Each reader raises
 * OnClientMsgEvent with the UTF-8 text it receives and removes its client from the list when the
 * connection ends. SendData writes to every connected client in the list, and every access to the
 * list holds a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace BE.Camera.Base
{
    public class SocketServer
    {
        public event OnMsgRecieveEvent OnClientMsgEvent;
        private TcpListener _listener;
        private List<TcpClient> _lstClient = new List<TcpClient>();

        public void Start(int port)
        {
            _listener = new TcpListener(new IPEndPoint(IPAddress.Parse("127.0.0.1"), port));
            Thread th = new Thread(Listen);
            // The listener never returns, so it must not keep the process alive.
            th.IsBackground = true;
            th.Start();
        }
        public void Listen()
        {
            // The port is bound here on the listener thread, so a port already in use fails here
            // rather than in Start.
            _listener.Start();
            while (true)
            {
                //获取一个连接到服务端的客户端实例
                TcpClient remoteClient = _listener.AcceptTcpClient();
                //发送数据到客户端
                try
                {
                    SendWelcome(remoteClient);
                }
                catch (Exception ex)
                {
                    // A client gone before its welcome is dropped, and the listener goes on.
                    remoteClient.Close();
                    continue;
                }
                //将当前连接到服务端的放到List
                lock (_lstClient)
                {
                    // Only a client whose welcome write succeeded is added to the list.
                    _lstClient.Add(remoteClient);
                }
                //开启一个线程 用来接收数据
                ParameterizedThreadStart pts = new ParameterizedThreadStart(ReadData);
                Thread th = new Thread(pts);
                th.Start(remoteClient);
            }
        }
        public void ReadData(object client)
        {
            TcpClient remoteClient = client as TcpClient;
            NetworkStream stream = remoteClient.GetStream();
            byte[] buffer = new byte[1024];
            while (true)
            {
                try
                {
                    // The buffer is reused across reads, and only the first count bytes are
                    // decoded, so bytes left over from a longer earlier read are ignored.
                    int count = stream.Read(buffer, 0, buffer.Length);//读取数据
                    // Zero means the client closed the connection; this thread then ends and the
                    // client leaves the list.
                    if (count == 0)
                    {
                        break;
                    }
                    string content = Encoding.UTF8.GetString(buffer, 0, count);
                    Console.WriteLine("server recieve:" + content);
                    if (OnClientMsgEvent != null)
                    {
                        // Handlers run on each client's own reader thread, so with several clients
                        // they can be called concurrently.
                        OnClientMsgEvent(content);
                    }
                }
                catch (Exception ex)
                {
                    break;
                }
            }
            lock (_lstClient)
            {
                _lstClient.Remove(remoteClient);
            }
            remoteClient.Close();
        }
        public void SendData(string ip, string msg)
        {
            // Holding the lock for the whole loop stops the accept and reader threads from adding
            // or removing clients during the enumeration, which would make foreach throw.
            lock (_lstClient)
            {
                foreach (var item in this._lstClient)
                {
                    // A failed write to one client is ignored, so the remaining clients still get
                    // the message.
                    try
                    {
                        if (item.Connected)
                        {
                            NetworkStream stream = item.GetStream();//获取用于通信的流
                            byte[] data = Encoding.UTF8.GetBytes(msg);
                            stream.Write(data, 0, data.Length);
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
        }
        public void SendWelcome(TcpClient remoteClient)
        {
            string dataContent = "welcome";
            NetworkStream stream = remoteClient.GetStream();//获取用于通信的流
            byte[] data = Encoding.UTF8.GetBytes(dataContent);
            stream.Write(data, 0, data.Length);
        }
    }
}
