using System;
using System.Net;
using System.Net.Sockets;

namespace JetConsole
{
    /// <summary>
    /// Opens a TCP socket to the router on port 80 and reports the socket error when it fails.
    /// </summary>
    class SocketExcept
    {
        public void mMain()
        {
            IPEndPoint ep = new IPEndPoint(IPAddress.Parse(Properties.Settings.Default.RouterIP), 80);
            Socket sock = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                sock.Connect(ep);
                Console.WriteLine("Connected to " + ep);
            }
            catch (SocketException se)
            {
                Console.WriteLine("SocketException ErrorCode : " + se.ErrorCode);
                Console.WriteLine(se.Message);
            }
            finally
            {
                sock.Close();
            }
        }
    }
}
