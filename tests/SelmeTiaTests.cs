/*
 * Checks the SelmeTia console program end to end. Each SelmeTia object starts the built executable
 * as its own process, writes all of its command lines to standard input at once, and collects
 * standard output as it arrives. Tests then wait for a given text with Prints or for the process
 * to exit with Ends. Disposing an object kills a process that is still running, so a failed
 * assertion does not leave servers holding ports such as 9050 or 80 for the next test.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    public class SelmeTiaTests
    {
        [Fact]
        public void StartUpPrintsNetworkWebStatusAndIpAndExitEndsIt()
        {
            using (SelmeTia selmeTia = new SelmeTia("exit"))
            {
                Assert.True(selmeTia.Ends());
                Assert.Contains("Network Available .............. [YES]", selmeTia.Output);
                // Carriage returns are stripped first, so "OK" followed by a line break matches
                // whatever line ending the captured output contains.
                Assert.Contains("OK\n", selmeTia.Output.Replace("\r", ""));
                Assert.Contains("Your IP : ", selmeTia.Output);
            }
        }

        [Fact]
        public void HelpUnknownEmptyAndIpscn()
        {
            using (SelmeTia selmeTia = new SelmeTia("help", "nosuch", "", "ipscn", "exit"))
            {
                Assert.True(selmeTia.Ends());
                Assert.Contains("ipscn  : Starts a LAN IP Scan", selmeTia.Output);
                Assert.Contains("Unknown command 'nosuch'", selmeTia.Output);
                // The empty line is expected to be skipped quietly rather than reported as an
                // unknown command.
                Assert.DoesNotContain("Unknown command ''", selmeTia.Output);
                Assert.Contains("Local computer IP : ", selmeTia.Output);
            }
        }

        [Fact]
        public void ServerWelcomesTheFirstDatagramAndEchoesTheNextWithTheLineTyped()
        {
            // "my reply" is already queued on standard input when the server starts, so it is
            // there when the server reads its typed line.
            using (SelmeTia server = new SelmeTia("server", "my reply"))
            using (UdpClient client = new UdpClient())
            {
                Assert.True(server.Prints("waiting for a client"));
                client.Client.ReceiveTimeout = 10000;
                client.Connect("127.0.0.1", 9050);
                IPEndPoint from = null;
                client.Send(Encoding.ASCII.GetBytes("hello"), 5);
                // The first datagram is answered with the welcome text; only later ones are
                // echoed.
                Assert.Equal("Welcome to HINC Server ", Encoding.ASCII.GetString(client.Receive(ref from)));
                client.Send(Encoding.ASCII.GetBytes("again"), 5);
                Assert.Equal("again", Encoding.ASCII.GetString(client.Receive(ref from)));
                // After echoing "again", the server sends the line it read from standard input.
                Assert.Equal("my reply", Encoding.ASCII.GetString(client.Receive(ref from)));
                Assert.True(server.Prints("hello"));
            }
        }

        [Fact]
        public void TcpClientLineIsPrintedByTheServerAndQuitEndsBoth()
        {
            // The server's "exit" is read only after its TCP session ends, so the server process
            // ends once the client has quit.
            using (SelmeTia server = new SelmeTia("tcp -s", "exit"))
            {
                Assert.True(server.Prints("Waiting for a connection"));
                // The client starts only after the server has printed that it is waiting, so the
                // connection is not refused.
                using (SelmeTia client = new SelmeTia("tcp -c", "hello", "quit", "exit"))
                {
                    // Both processes must end: the client through quit and then exit, the server
                    // through the closed session and then exit.
                    Assert.True(client.Ends());
                    Assert.True(server.Ends());
                    Assert.Contains("Connected", client.Output);
                    Assert.Contains("The string was recieved by the server.", client.Output);
                    Assert.Contains("hello", server.Output);
                }
            }
        }

        [Fact]
        public void ConnectScansTheSubnetAndConnectsToARunningServerOrPrintsTheRouterError()
        {
            // The loopback listener takes the place of the router on port 80 that connect checks
            // before it scans.
            TcpListener router = new TcpListener(IPAddress.Loopback, 80);
            router.Start();
            try
            {
                using (SelmeTia server = new SelmeTia("server"))
                {
                    Assert.True(server.Prints("waiting for a client"));
                    using (SelmeTia client = new SelmeTia("connect"))
                    {
                        // Prints waits up to 20 seconds, which the scan's 254 reverse lookups fit
                        // in only because of the short DNS timeout set in StandIns.
                        Assert.True(client.Prints("All done search retrieved"));
                        Assert.Matches(@"All done search retrieved \d\d+ working stations", client.Output);
                        Assert.True(client.Prints("Connected to server"));
                        Assert.DoesNotContain("Unable to connect", client.Output);
                    }
                }
            }
            finally
            {
                router.Stop();
            }
            // With the listener stopped, connect is expected to report the router error and not
            // scan, and then exit ends the process.
            using (SelmeTia client = new SelmeTia("connect", "exit"))
            {
                Assert.True(client.Ends());
                Assert.Contains("Error - Unable to connect to router", client.Output);
            }
        }

        [Fact]
        public void RrdPrintsTheCardsTheirMissingValuesAsNoneOrABadKey()
        {
            // Init runs first, so MONO_REGISTRY_PATH is set before the keys are written. The child
            // process inherits that variable and reads the same keys.
            StandIns.Init();
            StandIns.WriteNetworkKeys();
            try
            {
                using (SelmeTia selmeTia = new SelmeTia("rrd", "exit"))
                {
                    Assert.True(selmeTia.Ends());
                    Assert.Contains("Network card : ", selmeTia.Output);
                    Assert.Contains("*IPs : 127.0.0.5", selmeTia.Output);
                    Assert.Contains("*default gateway : 127.0.0.1", selmeTia.Output);
                    Assert.Contains("*subnet mask : 255.0.0.0", selmeTia.Output);
                }
                // Only DefaultGateway is removed, so the next run must drop that line but still
                // print the subnet mask.
                using (RegistryKey tcpip = Registry.LocalMachine.OpenSubKey(StandIns.TcpIp, true))
                    tcpip.DeleteValue("DefaultGateway");
                using (SelmeTia selmeTia = new SelmeTia("rrd", "exit"))
                {
                    Assert.True(selmeTia.Ends());
                    Assert.DoesNotContain("*default gateway", selmeTia.Output);
                    Assert.Contains("*subnet mask : 255.0.0.0", selmeTia.Output);
                }
            }
            finally
            {
                StandIns.RemoveNetworkKeys();
            }
            using (SelmeTia selmeTia = new SelmeTia("rrd", "exit"))
            {
                Assert.True(selmeTia.Ends());
                // With the card list removed, the program is expected to report a bad key instead
                // of listing cards.
                Assert.Contains("Bad registry key", selmeTia.Output);
            }
        }
    }
}
