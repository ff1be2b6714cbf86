/*
 * Sets up what both test classes share. The assembly attribute runs tests one at a time, since
 * they contend for fixed ports, Console streams and one registry folder. Touching StandIns, which
 * Init exists to do, runs its static constructor once. That sets MONO_REGISTRY_PATH, http_proxy
 * and RES_OPTIONS for this process and for every child it later starts, and launches the web
 * server on port 8088. WriteNetworkKeys and RemoveNetworkKeys lay out and clear one network card's
 * registry values, WaitFor polls a condition, and SelmeTia wraps one run of the console program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What every test runs with: a registry folder of the tests' own, and the web stand-in on
    /// port 8088 with http_proxy pointing at it. Both are set before anything reads them.
    /// </summary>
    static class StandIns
    {
        /// <summary>
        /// Root is the first directory at or above the test binaries that contains stubs; relative
        /// script paths such as stubs/web.py resolve against it.
        /// </summary>
        public static readonly string Root = FindRoot();
        public const string Proxy = "http://127.0.0.1:8088";

        static StandIns()
        {
            // The process id in the folder name gives each test run its own registry, so runs
            // neither share nor overwrite each other's keys.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "toolset-tests-registry-" + Process.GetCurrentProcess().Id));
            Environment.SetEnvironmentVariable("http_proxy", Proxy);
            // This machine's name server stalls now and then; a LAN scan makes 254 reverse lookups.
            Environment.SetEnvironmentVariable("RES_OPTIONS", "timeout:1 attempts:1");
            // The server on 8088 lives as long as the test domain; unloading the domain kills it.
            Process web = Web(8088);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => web.Kill();
        }

        /// <summary>
        /// The body is empty on purpose: any call makes the runtime run the static constructor
        /// first.
        /// </summary>
        public static void Init() { }

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        /// <summary>Starts the web stand-in on a port and waits until it answers.</summary>
        public static Process Web(int port)
        {
            // The script path is relative, so WorkingDirectory must be Root.
            Process web = Process.Start(new ProcessStartInfo("python3", "stubs/web.py " + port) { WorkingDirectory = Root, UseShellExecute = false, RedirectStandardError = true });
            // The loop tries to connect up to 50 times, 100 ms apart, so it waits about 5 seconds
            // at most. The process is returned even if it never answered.
            for (int i = 0; i < 50; i++)
            {
                try { new System.Net.Sockets.TcpClient("127.0.0.1", port).Close(); break; }
                catch (System.Net.Sockets.SocketException) { Thread.Sleep(100); }
            }
            return web;
        }

        public const string Cards = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkCards";
        public const string Dns = @"SYSTEM\CurrentControlSet\Services\Tcpip\Parameters";
        /// <summary>
        /// This path's service name, testsvc, matches the ServiceName written under the card, which
        /// is how a card's key leads to its TCP/IP values.
        /// </summary>
        public const string TcpIp = @"SYSTEM\CurrentControlSet\Services\testsvc\Parameters\Tcpip";

        /// <summary>Writes one card, its TCP/IP values and a name server as Windows keeps them.</summary>
        public static void WriteNetworkKeys()
        {
            // Card number 7 is arbitrary; only its ServiceName and Description are read back by
            // the tests' assertions.
            RegistryKey card = Registry.LocalMachine.CreateSubKey(Cards + @"\7");
            card.SetValue("ServiceName", "testsvc");
            card.SetValue("Description", "Test Card");
            card.Close();
            RegistryKey tcpip = Registry.LocalMachine.CreateSubKey(TcpIp);
            // Passing string arrays stores multi-string values, the form the address, mask and
            // gateway lists take.
            tcpip.SetValue("IPAddress", new[] { "127.0.0.5" });
            tcpip.SetValue("SubnetMask", new[] { "255.0.0.0" });
            tcpip.SetValue("DefaultGateway", new[] { "127.0.0.1" });
            tcpip.Close();
            RegistryKey dns = Registry.LocalMachine.CreateSubKey(Dns);
            dns.SetValue("NameServer", "127.0.0.53");
            dns.Close();
        }

        public static void RemoveNetworkKeys()
        {
            // The second argument, false, means a tree that is already gone is not an error, so
            // this can run after a partially failed write.
            Registry.LocalMachine.DeleteSubKeyTree(Cards, false);
            Registry.LocalMachine.DeleteSubKeyTree(Dns, false);
        }

        /// <summary>Waits until the condition holds, at most 20 seconds.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            // The condition is checked up to 200 times, 100 ms apart. The result of one final
            // check is returned, so the wait lasts about 20 seconds at most.
            for (int i = 0; i < 200 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }
    }

    /// <summary>The built SelmeTia.exe under Mono, its commands on standard input.</summary>
    class SelmeTia : IDisposable
    {
        readonly Process process;
        /// <summary>
        /// Output arrives on a thread-pool thread through OutputDataReceived, so every read and
        /// write of the builder takes its lock.
        /// </summary>
        readonly StringBuilder output = new StringBuilder();

        public SelmeTia(params string[] lines)
        {
            StandIns.Init();
            ProcessStartInfo info = new ProcessStartInfo("mono", "SelmeTia.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            process = Process.Start(info);
            // Each event carries one line without its terminator, so AppendLine adds one back. The
            // end of the stream arrives as null data and adds an empty line.
            process.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // All lines are written at once; the program consumes them as it reads its commands.
            foreach (string line in lines)
                process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        public string Output { get { lock (output) return output.ToString(); } }

        public bool Prints(string text) { return StandIns.WaitFor(() => Output.Contains(text)); }

        public bool Ends()
        {
            // When the timed wait succeeds, the untimed WaitForExit also waits for the
            // asynchronous output events to finish, so Output is complete once Ends returns true.
            bool ended = process.WaitForExit(20000);
            if (ended)
                process.WaitForExit();
            return ended;
        }

        public void Dispose()
        {
            // Only a process still running is killed, so a test that already saw Ends return true
            // does not fail here.
            if (!process.HasExited)
                process.Kill();
        }
    }
}
