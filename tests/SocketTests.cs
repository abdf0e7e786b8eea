/*
 * Each client pushes what the server sends into its own BlockingCollection and the server pushes
 * client messages into another, so Next can wait up to five seconds per message instead of racing
 * the socket reader threads.
 */
using System.Collections.Concurrent;
using System.Threading;
using BE.Camera.Base;
using Xunit;
namespace BE.Camera.Tests
{
    public class SocketTests
    {
        static SocketClient Connect(int port, BlockingCollection<string> received)
        {
            SocketClient client = new SocketClient();
            client.OnServerMsgEvent += msg => received.Add(msg);
            // Start returns before the listener is bound.
            for (int i = 0; i < 50 && !client.Connect(port); i++)
            {
                Thread.Sleep(100);
            }
            // After 50 failed tries, about five seconds, the client comes back unconnected and the
            // later Next calls fail.
            return client;
        }

        static string Next(BlockingCollection<string> received)
        {
            string msg;
            Assert.True(received.TryTake(out msg, 5000), "nothing received");
            return msg;
        }

        [Fact]
        public void ServerAndClientsExchangeMessages()
        {
            SocketServer server = new SocketServer();
            var atServer = new BlockingCollection<string>();
            server.OnClientMsgEvent += msg => atServer.Add(msg);
            server.Start(49990);
            var at1 = new BlockingCollection<string>();
            var at2 = new BlockingCollection<string>();
            SocketClient c1 = Connect(49990, at1);
            SocketClient c2 = Connect(49990, at2);
            try
            {
                // The server's first message to every new client is "welcome".
                Assert.Equal("welcome", Next(at1));
                Assert.Equal("welcome", Next(at2));
                c1.SendMsg("from c1");
                Assert.Equal("from c1", Next(atServer));
                c2.SendMsg("from c2");
                Assert.Equal("from c2", Next(atServer));
                server.SendData("127.0.0.1", "to all");
                Assert.Equal("to all", Next(at1));
                Assert.Equal("to all", Next(at2));
            }
            finally
            {
                c1.Stop();
                c2.Stop();
            }
        }

        [Fact]
        public void ClientErrorPathsDoNotThrow()
        {
            SocketClient client = new SocketClient();
            // Sending before any connection must not throw, and Connect reports a refused port as
            // false.
            client.SendMsg("dropped");
            Assert.False(client.Connect(49991));
        }
    }
}
