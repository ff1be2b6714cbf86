/*
 * Drives the JetConsole form through its public entry points (DoCommand, RunServer, StartClick,
 * OpenFromPath) and checks two outputs: the text of its single TextBox, read by Shown, and what
 * the commands write to Console.Out, captured by Printed. Every form comes from Open, which first
 * runs the shared setup in StandIns, so the registry folder, proxy variable and local web server
 * exist before the form's constructor runs. Several tests also take loopback ports, registry keys
 * or Console.In for their duration and restore them in finally blocks, so that later tests start
 * from the same state.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using JetForm = JetConsole.JetConsole;

namespace Tests
{
    /// <summary>
    /// The form's own DoCommand, under xvfb-run with MONO_IOMAP=all, in a folder laid out by
    /// stubs/drive-c.sh (build.sh runs the tests so).
    /// </summary>
    public class JetConsoleTests
    {
        static JetForm Open()
        {
            // Calling Init forces the StandIns static constructor to run before the form is built,
            // so anything the form reads at construction already sees the test environment
            // variables.
            StandIns.Init();
            JetForm form = new JetForm();
            // A form that has been shown is disposed when it closes, which ExitClosesTheWindow
            // relies on. Showing it also creates the window handle that calls marshalled from
            // other threads onto the form need.
            form.Show();
            return form;
        }

        static string Shown(JetForm form)
        {
            // Single throws when the form has no TextBox or more than one, so these tests assume
            // exactly one text box holds all of the console's visible output.
            return form.Controls.OfType<TextBox>().Single().Text;
        }

        static string Printed(Action action)
        {
            // Console.Out is swapped for a StringWriter and restored in finally even if the action
            // throws, so a failing command cannot leave later tests writing into a dead buffer.
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try { action(); }
            finally { Console.SetOut(console); }
            return printed.ToString();
        }

        [Fact]
        public void ExitClosesTheWindow()
        {
            JetForm form = Open();
            form.DoCommand("exit");
            Assert.True(form.IsDisposed);
        }

        [Fact]
        public void ClearEmptiesTheWindow()
        {
            JetForm form = Open();
            Assert.Contains("JetConsole v0.1", Shown(form));
            form.DoCommand("clear");
            Assert.Equal("", Shown(form));
        }

        [Fact]
        public void UnknownCommandIsNotRecognized()
        {
            JetForm form = Open();
            form.DoCommand("nosuch");
            Assert.Contains("'nosuch' is not recognized as a vailid command or batch file", Shown(form));
        }

        [Fact]
        public void ResolveConnectsToPort80AndCountsTheBytesOrPrintsTheError()
        {
            JetForm failing = Open();
            failing.DoCommand("clear");
            failing.DoCommand("resolve no.such.host.invalid");
            failing.DoCommand("resolve 127.0.0.1");
            // The unknown host gives one //ERROR// line. The loopback resolve then prints one line
            // and the address, and, since nothing is listening on port 80 yet, a second //ERROR//
            // line.
            Assert.Matches(new Regex(@"^//ERROR// .+\n.+\n127\.0\.0\.1\n//ERROR// .+\n$"), Shown(failing));
            // The web server now takes port 80, so the second resolve can connect. It is killed in
            // finally so that the sock tests find the port free again.
            Process web = StandIns.Web(80);
            try
            {
                JetForm form = Open();
                form.DoCommand("clear");
                // Whatever resolve writes to the console is swallowed; only the text box is
                // checked: the address, the connected line and a byte count.
                Printed(() => form.DoCommand("resolve 127.0.0.1"));
                Assert.Matches(new Regex(@"^.+\n127\.0\.0\.1\nSocket connected \.\.\. \[OK\]\n\d+ bytes\n$"), Shown(form));
            }
            finally
            {
                web.Kill();
            }
        }

        [Fact]
        public void IpconfigShowsThisComputer()
        {
            JetForm form = Open();
            form.DoCommand("ipconfig");
            Assert.Contains(Dns.GetHostName() + " at ", Shown(form));
        }

        [Fact]
        public void DownSavesIntoDownloadsOrSaysItFailed()
        {
            // The expected file name joins the host and the file name with no separator between
            // them.
            string saved = "C:/JetBrowser4/Downloads/www.oberon.chindex.html";
            // Deleting the file first means the later wait can only succeed on a fresh download.
            File.Delete(saved);
            JetForm form = Open();
            form.DoCommand("down http://www.oberon.ch/index.html");
            Assert.Contains("Download completed sucessfully", Shown(form));
            // The second, asynchronous download writes through the form's message loop.
            Assert.True(StandIns.WaitFor(() => { Application.DoEvents(); try { return File.ReadAllText(saved).Contains("Stand-in page"); } catch (IOException) { return false; } }));
            // Nothing is expected to listen on loopback port 1, so this download fails and the
            // failure message appears.
            form.DoCommand("down http://127.0.0.1:1/nothing");
            Assert.Contains("JetConsole was not able to download the file", Shown(form));
        }

        [Fact]
        public void PingHostAddressAndUnknownName()
        {
            JetForm form = Open();
            form.DoCommand("clear");
            form.DoCommand("ping host");
            form.DoCommand("ping 127.0.0.1");
            form.DoCommand("ping no.such.host.invalid");
            Assert.Matches(new Regex(@"^127\.0\.0\.1\.\.\.\nSuccess - IP Address: 127\.0\.0\.1:\d+\n127\.0\.0\.1\.\.\.\nSuccess - IP Address: 127\.0\.0\.1:\d+\nno\.such\.host\.invalid\.\.\.\nERROR\n$"), Shown(form));
        }

        [Fact]
        public void CardsAndDnsFromTheRegistryOrBadKeys()
        {
            JetForm form = Open();
            // The keys are written after the form is built. The assertions therefore expect crd
            // and dns to read the registry when each command runs.
            StandIns.WriteNetworkKeys();
            try
            {
                form.DoCommand("clear");
                form.DoCommand("crd -g");
                form.DoCommand("dns -f");
                Assert.Equal("\nNetwork card : Test Card\n\tIP Address : 127.0.0.5\n\tSubnet Mask : 255.0.0.0\n\tDefault Gateway : 127.0.0.1\nDNS Servers: 127.0.0.53\n", Shown(form));
                // With DefaultGateway removed, the card is still listed, but the gateway line must
                // disappear while the other two values remain.
                using (RegistryKey tcpip = Registry.LocalMachine.OpenSubKey(StandIns.TcpIp, true))
                    tcpip.DeleteValue("DefaultGateway");
                form.DoCommand("clear");
                form.DoCommand("crd -g");
                Assert.Equal("\nNetwork card : Test Card\n\tIP Address : 127.0.0.5\n\tSubnet Mask : 255.0.0.0\n", Shown(form));
            }
            finally
            {
                // The keys are removed in finally so that a failed assertion cannot leave them for
                // the next test. After removal, both commands must report that their keys cannot
                // be opened.
                StandIns.RemoveNetworkKeys();
            }
            form.DoCommand("clear");
            form.DoCommand("crd -g");
            form.DoCommand("dns -f");
            Assert.Equal("Bad registry key\nUnable to open DNS servers key\n", Shown(form));
        }

        [Fact]
        public void TcpcMessageIsAcknowledgedAndQuitEndsBoth()
        {
            JetForm server = Open();
            // tcps blocks while it waits for a client, so it runs on its own thread. This also
            // means DoCommand is called here from outside the form's thread.
            Thread serving = new Thread(() => server.DoCommand("tcps"));
            serving.Start();
            // The client is opened only after the server reports it is listening; otherwise its
            // connection could be refused.
            Assert.True(StandIns.WaitFor(() => Shown(server).Contains("Waiting for a connection")));
            JetForm client = Open();
            TextReader input = Console.In;
            // tcpc reads what to send from Console.In: "hello" is sent and acknowledged, then
            // "quit" is expected to end both sides.
            Console.SetIn(new StringReader("hello\nquit\n"));
            try { Printed(() => client.DoCommand("tcpc")); }
            finally { Console.SetIn(input); }
            // Join with a 10 second limit turns a server that never ends into a failed assertion
            // rather than a hung test run.
            Assert.True(serving.Join(10000));
            Assert.Contains("The string was recieved by the server.", Shown(client));
            Assert.Contains("hello", Shown(server));
            Assert.DoesNotContain("Error", Shown(server) + Shown(client));
        }

        [Fact]
        public void ServerWelcomesTheFirstDatagramAndEchoesTheNextWithTheLineTyped()
        {
            JetForm form = Open();
            TextReader input = Console.In;
            // The reply line is queued on Console.In before the server thread starts, so it is
            // already there when the server reads it.
            Console.SetIn(new StringReader("my reply\n"));
            Thread serving = new Thread(form.RunServer);
            serving.Start();
            try
            {
                using (UdpClient client = new UdpClient())
                {
                    Assert.True(StandIns.WaitFor(() => Shown(form).Contains("waiting for a client")));
                    // With a receive timeout, a missing reply makes Receive throw after 10 seconds
                    // instead of blocking forever.
                    client.Client.ReceiveTimeout = 10000;
                    client.Connect("127.0.0.1", 9050);
                    IPEndPoint from = null;
                    // All three datagrams are sent before any reply is read. They wait in the
                    // server socket's buffer, and the replies are then read in the asserted order.
                    foreach (string sent in new[] { "hello", "again", "end" })
                        client.Send(System.Text.Encoding.ASCII.GetBytes(sent), sent.Length);
                    Assert.Equal("Welcome to RALROTRA Server ", System.Text.Encoding.ASCII.GetString(client.Receive(ref from)));
                    Assert.Equal("again", System.Text.Encoding.ASCII.GetString(client.Receive(ref from)));
                    Assert.Equal("my reply", System.Text.Encoding.ASCII.GetString(client.Receive(ref from)));
                }
                // With no more typed lines the loop ends, and the server with it.
                Assert.True(serving.Join(10000));
            }
            finally { Console.SetIn(input); }
        }

        [Fact]
        public void SearchScansTheSubnetAndWritesThroughTheFormsThread()
        {
            JetForm form = Open();
            // Turning the check on makes any text-box access from a thread other than the form's
            // throw, so the scan must route its output through the form's thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                Printed(() =>
                {
                    form.StartClick();
                    // DoEvents pumps the form's message queue while waiting, so calls marshalled
                    // from the scanning thread can run; a plain sleep would leave them queued and
                    // "All done" would never appear.
                    Assert.True(StandIns.WaitFor(() => { Application.DoEvents(); return Shown(form).Contains("All done"); }));
                });
            }
            finally { Control.CheckForIllegalCrossThreadCalls = false; }
            // \d\d+ requires at least two digits, so the scan must report 10 or more stations.
            Assert.Matches(@"All done search retrieved \d\d+ working stations", Shown(form));
        }

        [Fact]
        public void AboutAndReadShowTheFiles()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "first\nsecond");
            JetForm form = Open();
            form.DoCommand("clear");
            form.DoCommand("about");
            form.DoCommand("read " + file);
            // The expected text is about's two lines, an empty line, and then the file's two lines
            // followed by two more line breaks.
            Assert.Equal("JetConsole v0.1\nCopyright 2011\n\nfirst\nsecond\n\n", Shown(form));
        }

        [Fact]
        public void ScriptLinesRunAndEchoOffHidesThem()
        {
            // The .jsp suffix is added after the temporary name. The script file is therefore new
            // and separate from the empty file GetTempFileName creates.
            string script = Path.GetTempFileName() + ".jsp";
            File.WriteAllText(script, "ipconfig\n");
            JetForm form = Open();
            form.OpenFromPath(script);
            // With echo on, each script line is shown before its output.
            Assert.Contains("//EXECUTING// [started]\nipconfig\nCurrent computer : ", Shown(form));
            File.WriteAllText(script, "echo off\nipconfig\n");
            form = Open();
            // A fresh form is opened, so the second run's output is not mixed with the first.
            form.OpenFromPath(script);
            Assert.Contains("Current computer : ", Shown(form));
            Assert.DoesNotContain("ipconfig", Shown(form));
            Assert.Contains("//EXECUTING// [final block]", Shown(form));
        }

        [Fact]
        public void ScriptGivenAtStartStartsThePrograms()
        {
            string script = Path.GetTempFileName() + ".jsp";
            // The script runs in a separate JetConsole process given the script path as its
            // argument. Its commands are expected to start three programs whose start messages
            // reach the redirected standard output, and exit ends the process.
            File.WriteAllText(script, "echo off\nnet view\njb\ncmd\nexit\n");
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JetConsole.exe") + "\" " + script)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            Process jetConsole = Process.Start(info);
            // Reading standard output asynchronously before waiting keeps a full output pipe from
            // stalling the child while the test waits for it to exit.
            System.Threading.Tasks.Task<string> reading = jetConsole.StandardOutput.ReadToEndAsync();
            bool ended = jetConsole.WaitForExit(20000);
            // On timeout the process is killed, so it cannot outlive the test run.
            if (!ended)
                jetConsole.Kill();
            Assert.True(ended);
            string printed = reading.Result;
            Assert.Contains("JetSnif.exe (stand-in) started", printed);
            Assert.Contains("CS Tabbed Web Browser.exe (stand-in) started", printed);
            Assert.Contains("cmd.exe (stand-in) started", printed);
        }

        [Fact]
        public void SockConnectsToTheRouterOrPrintsTheError()
        {
            JetForm form = Open();
            TcpListener router = new TcpListener(IPAddress.Loopback, 80);
            router.Start();
            try
            {
                Assert.Contains("Connected to 127.0.0.1:80", Printed(() => form.DoCommand("sock")));
            }
            finally
            {
                router.Stop();
            }
            // Once the listener is stopped, the same connection is refused: the error code and the
            // message are printed on one line each.
            Assert.Matches(new Regex(@"^SocketException ErrorCode : \d+\n.+\n$"), Printed(() => form.DoCommand("sock")));
        }

        [Fact]
        public void SrvrPrintsTheStatusAndServer()
        {
            JetForm form = Open();
            // srvr goes through the http_proxy set by StandIns to the web server on port 8088, so
            // the status and Server header checked here come from that server.
            string printed = Printed(() => form.DoCommand("srvr"));
            Assert.Contains("Status : OK", printed);
            Assert.Contains("Server : SimpleHTTP", printed);
        }
    }
}
