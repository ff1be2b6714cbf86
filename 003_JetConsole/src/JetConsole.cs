/*
 * Runs a form-based command console. Each line typed into the command box is echoed and passed to
 * DoCommand, which matches it against a fixed set of commands and calls a network, registry, file
 * or process helper. Helpers print through WriteLine and Write into the read-only text box, and
 * scripts take the same path: readLineScript feeds each file line to DoCommand. State shared
 * between calls lives in fields: LocalIP, set at load, is the address both the TCP server and
 * client use, and searchIP, set by StartClick, is read by the subnet search thread started there.
 * Commands run on the thread that calls DoCommand, while Serche runs on its own thread and sends
 * its text-box output back through Invoke.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets; 
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
namespace JetConsole
{
    public partial class JetConsole : Form
    {
        /// <summary>
        /// Path of the last script given at start or picked through "load script"; readLineScript
        /// shows it in its error line.
        /// </summary>
        public string script = "";
        /// <summary>
        /// Changed only by checkIfEchoOff. When true, readLineScript runs script lines without
        /// echoing them first, and since nothing else resets it, the setting carries over to later
        /// scripts.
        /// </summary>
        public bool echoOff = false;
        /// <summary>
        /// Holds the address whose last octet Serche replaces to walk the subnet; StartClick fills
        /// it before starting the thread.
        /// </summary>
        public string searchIP = "";
        /// <summary>
        /// Set once at load; MainTCPs listens on this address and MainTCPc connects to it, both at
        /// port 8001.
        /// </summary>
        public string LocalIP = "";
        /// <summary>
        /// Thread created by StartClick to run Serche.
        /// </summary>
        public Thread sercher;
        public JetConsole()
        {
            InitializeComponent();
            
        }

        private void JetConsole_Load(object sender, EventArgs e)
        {

            WriteLine("JetConsole v0.1\nCopyright 2011");
            // The host may have several addresses; only the first is kept as LocalIP, while
            // IPconfig and StartClick take the last one, so on a multi-address host they can
            // differ.
            IPHostEntry hostEntry = Dns.GetHostByName(Dns.GetHostName());
            LocalIP = hostEntry.AddressList[0].ToString();
            // A .jsp file given as the first command-line argument runs as a script at startup.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1 && args[1].Contains(".jsp"))
                OpenFromPath(args[1]);
        }

        public void OpenFromPath(string path)
        {
            // Stored before running so that an error line from readLineScript names this path.
            script = path;
            readLineScript(path);
        }

       

        private void commandTxt_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return submits. The line is echoed with a prompt and run, and the box is
            // cleared only after DoCommand returns, so a blocking command leaves its text in
            // place.
            if (e.KeyCode == Keys.Return)
            {
                WriteLine("~# " + commandTxt.Text);
                DoCommand(commandTxt.Text);
                commandTxt.Text = "";
            }
        }
        public void DoCommand(string command)
        {
            // Branches are tested top to bottom and the first match wins, so an exact test placed
            // ahead of a Contains test takes precedence: "ping host" pings the configured router,
            // while any other text containing "ping " goes to pingOther. Disposing the main form
            // closes it, which ends Application.Run and so the program.
            if (command == "exit") { WriteLine("Closing JetConsole ..."); this.Dispose(); }
            else if (command == "net view")
            {
                WriteLine("Starting process ...");
                try
                {
                    WriteLine("Thread started sucessfully ... [OK]");
                    Process.Start("C:\\JetBrowser4\\bin\\JetSnif\\Debug\\JetSnif.exe");
                }
                catch (Exception)
                {
                    WriteLine("ERROR:Failed to start Thread ... ");
                    WriteLine("Thread started sucessfully ... [FAIL]");
                }
            }
            else if (command == "clear") { Clear(); }
            else if (command.Contains("resolve"))
            {
                // Replace removes every occurrence of "resolve ", leaving the host name. Only
                // SocketException, from the lookup or the connection, is caught and printed here.
                string re = command.Replace("resolve ", "");
                try { Resolve(re); }
                catch (SocketException xe) { WriteLine("//ERROR// " + xe.Message); }
            }
            else if (command == "sock")
            {
                SocketExcept socketTest = new SocketExcept();
                socketTest.mMain();
            }
            else if (command == "srvr")
            {
                httpRequest request = new httpRequest();
                request.mMain();
            }
            else if (command == "ipconfig")
            {
                IPconfig();
            }
            else if (command.Contains("down "))
            {
                string down = command.Replace("down ", "");
                string name = down.Replace("http://", "");
                name = name.Replace("https://", "");
                name = name.Replace("/", "");
                DownloadFile(down, name);
            }
            else if (command == "ping host"){
                ping();
            }else if(command.Contains("ping ")){
                string addr = command.Replace("ping ", "");
                pingOther(addr);
            } else if (command == "crd -g") {
                GetCard();
            }
            else if (command == "dns -f")
            {
                findDNS();
            }
            else if (command == "tcps") {
                MainTCPs();
            }
            else if (command == "tcpc") {
                MainTCPc();
            }
            else if (command == "about")
            {
                Write(readTextFile("C:\\JetBrowser4\\bin\\JetConsole\\About.txt"));
                Write("\n");
            }
            else if (command == "jb") { start("jetbrowser"); }
            else if (command == "cmd") { start("cmd"); } 
            else if (command.Contains("read "))
            {
                // The rest of the command is the path; readTextFile has no catch of its own, so an
                // unreadable path raises an exception out of DoCommand.
                string file = command.Replace("read ", "");
                Write(readTextFile(file));
                Write("\n");
            }
            else if (command == "load script")
            {
                openFileDialog1.Title = "Open a JetScript file ... ";
                openFileDialog1.Filter = "JetScrip|*.jsp";
                // The path is recorded and the script run only when the dialog returns OK;
                // cancelling does nothing.
                if (DialogResult.OK == openFileDialog1.ShowDialog())
                {
                    script = openFileDialog1.FileName;
                    readLineScript(openFileDialog1.FileName);
                }
            }
            else
            {
                WriteLine("\n'" + command + "' is not recognized as a vailid command or batch file");
            }
        }
        public void readLineScript(string path)
        {
            WriteLine("//EXECUTING// [started]");
            StreamReader sr = null;
            try
            {
                sr = new StreamReader(path);
                string line = sr.ReadLine();
                // Only the first line is checked for "echo on" or "echo off", and that line is
                // still passed to DoCommand like every other.
                checkIfEchoOff(line);
                while (line != null)
                {
                    // Each line is echoed unless echo is off, then run exactly as a typed command.
                    if (!echoOff) { WriteLine(line); }
                    DoCommand(line);
                    line = sr.ReadLine();


                }

            }
            catch (Exception)
            {
                // Any exception, including one thrown by a command, stops the script at that line
                // and prints a single error naming the recorded script path.
                WriteLine("//ERROR// Unable to compile " + script);
            }
            finally { if (sr != null) sr.Close(); WriteLine("//EXECUTING// [final block]"); }
        }
        /// <summary>
        /// Returns the file's text with each line ending replaced by Environment.NewLine, plus one
        /// after the last line. The first pass counts lines and the second copies that many: for
        /// "a\nb" the count is 2, drops to 1, and the loop over 0..1 yields a NewLine b NewLine. An
        /// empty file counts 0, drops to -1, and returns an empty string.
        /// </summary>
        public string readTextFile(string path)
        {

            StreamReader st = new StreamReader(path);
            string data = st.ReadToEnd();
            st.Close();
            StringReader reader = new StringReader(data);
            int count = 0;
            while (reader.ReadLine() != null) { count++; }
            count--;
            reader = new StringReader(data);
            string text = "";
            for (int i = 0; i <= count; i++)
            {
                text += reader.ReadLine() + System.Environment.NewLine;
            }
            return text;

        }
        public void WriteLine(string content)
        {
            textBox1.AppendText(content + "\n");
        }
        /// <summary>
        /// A null content writes nothing instead of throwing.
        /// </summary>
        public void Write(string content) { textBox1.AppendText(content != null ? content : "");}
        public void Clear() { textBox1.Text = ""; }
        /// <summary>
        /// Prints the canonical name and first address, then opens port 80 there and sends a GET
        /// request for the host's page.
        /// </summary>
        public void Resolve(String resolve)
        {
            // Dns.Resolve throws SocketException for a name it can't resolve, and DoCommand
            // catches that and prints the message.
            IPHostEntry  host =  Dns.Resolve(resolve);
            WriteLine( host.HostName);
			IPAddress[] addresses = host.AddressList; 
            WriteLine(addresses[0].ToString());
            
  
             // Creates an IPEndPoint to describe port IP address and port.
             EndPoint ep = new IPEndPoint(addresses[0],80); 
 
 
             // Create a TCP socket.
             Socket server = new Socket(AddressFamily.InterNetwork, SocketType.Stream,ProtocolType.Tcp);
 
 
            	    // Connect to the contentious host. 
			try { server.Connect(ep); }
			catch (SocketException) { server.Close(); throw; }
             if (server.Connected)
                 WriteLine("Socket connected ... [OK]");
 
 
             //Format the get request for an HTTP web page
             Encoding ASCII = Encoding.ASCII; 
             // The Host header carries the name as typed, and "Connection: Close" asks the server
             // to close afterwards, which is what lets the receive loop below end.
             string Get = "GET / HTTP/1.1\r\nHost: " + resolve + "\r\n" + "Connection: Close\r\n\r\n";
			byte[] ByteGet = ASCII.GetBytes(Get); 
			// Data is read 256 bytes at a time, and only the first block's byte count goes to the
			// text box.
			byte[] RecvBytes = new byte[256]; 
			string strRetPage = null;
			server.Send(ByteGet, ByteGet.Length,0);

             int bytes = server.Receive(RecvBytes,RecvBytes.Length,0);
             WriteLine(bytes +" bytes");
 
             //Receive the first block of data and display it to the page
             strRetPage = strRetPage + ASCII.GetString(RecvBytes,0,bytes);
			// Receive returns 0 once the server closes, ending the loop; after each block the
			// whole page so far goes to standard output, not to the text box.
			while (bytes > 0)
			{ 
				bytes = server.Receive(RecvBytes, RecvBytes.Length, 0);
				strRetPage = strRetPage + ASCII.GetString(RecvBytes, 0, bytes);
                System.Console.WriteLine(strRetPage);
                


			} 
			server.Shutdown(SocketShutdown.Both);
			server.Close(); 
        }
        public void IPconfig() {
            string hostName = Dns.GetHostName();
            IPHostEntry myEntry = Dns.GetHostEntry(hostName);
            IPAddress[] addr = myEntry.AddressList;
            // Index Length - 1 takes the last address in the list; an empty list would make the
            // index -1 and throw.
            string IP = addr[addr.Length -1].ToString();
            WriteLine("Current computer : ");         
            WriteLine(hostName + " at " + IP );
            WriteLine("For more info on the activated connections try the command \"net view\"");
            
        }
        public void DownloadFile(string url, string name){
            WriteLine("Trying to download file from " + url);
            try
            {
                WebClient web = new WebClient();
                // The file is saved under the fixed downloads folder with the name DoCommand
                // built; any failure prints one message and returns before the success line.
                web.DownloadFile(url, "C:\\JetBrowser4\\Downloads\\" + name);
                web.DownloadFileAsync(new Uri(url), "C:\\JetBrowser4\\Downloads\\" + name);


            }
            catch (Exception)
            {
                WriteLine("JetConsole was not able to download the file");
                return;
            }
            WriteLine("Download completed sucessfully");
        }
        public void telnet() { }
        public void ssh() {
        }
        public void pingOther(String addr)
        {
            using (Ping ping = new Ping())
            {
                try{
                WriteLine(addr + "...");
                // Waits at most 100 ms. A non-success status, such as a timeout, is printed by
                // name, and any exception prints only ERROR.
                PingReply reply = ping.Send(addr, 100);
                if(reply.Status == IPStatus.Success){
                    WriteLine("Success - IP Address: " + reply.Address.ToString() + ":" + reply.RoundtripTime);
                }else
                    WriteLine(reply.Status.ToString());
                } catch(Exception){
                WriteLine("ERROR");
        }
        }   
        }
        
        public void ping()
        {
            using (Ping ping = new Ping())
            {
                // The only target is the router address from application settings.
                string[] hosts = { Properties.Settings.Default.RouterIP };

                foreach (string host in hosts)
                { 
                    try
                        {
                    WriteLine(host + "...");
                PingReply reply = ping.Send(host, 100);

                if (reply.Status == IPStatus.Success)
                    {WriteLine("Success - IP Address: " + reply.Address.ToString() + ":" + reply.RoundtripTime);}
                     else
                    WriteLine(reply.Status.ToString());
    }
                catch (Exception)
                { 
                    WriteLine("ERROR");    
                }
                }
            }
        }
        public void GetCard()
        {
            RegistryKey regKey = Registry.LocalMachine;

            // Each subkey under NetworkCards describes one card: its Description is the name
            // printed, and its ServiceName leads to the adapter's TCP/IP parameters under the
            // Services key.
            string cardKey = "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\NetworkCards";
            string interfacesKey = "SYSTEM\\CurrentControlSet\\Services\\";

            string fullKey, cardName;
            string serviceName;
            string tcpKeyName;

            RegistryKey cardsKey = regKey.OpenSubKey(cardKey);

            if (cardsKey == null)
            {
                WriteLine("Bad registry key");
                return;
            }

            string[] cards = cardsKey.GetSubKeyNames();
            // Only the subkey names are needed, so the list key is closed before the per-card
            // lookups.
            cardsKey.Close();

            foreach (string card in cards)
            {
                fullKey = cardKey + "\\" + card;
                RegistryKey ckey = regKey.OpenSubKey(fullKey);
                if (ckey == null)
                {
                    WriteLine("Bad registry key : " + fullKey);
                    // A card key that can't be opened ends the whole listing, so no later cards
                    // are shown.
                    return;
                }
                serviceName = (string)ckey.GetValue("ServiceName");
                cardName = (string)ckey.GetValue("Description");
                ckey.Close();
                WriteLine("\nNetwork card : " + cardName);
                tcpKeyName = interfacesKey + serviceName + "\\Parameters\\Tcpip";
                RegistryKey tcpKey = regKey.OpenSubKey(tcpKeyName);
                

                if (tcpKey == null)
                {
                    WriteLine("\tNo IP configuration set");
                }
                else
                {
                    // All three are cast to string arrays, as multi-string registry values come
                    // back.
                    string[] ip_adress = (string[])tcpKey.GetValue("IPAddress");
                    string[] gateway = (string[])tcpKey.GetValue("DefaultGateway");
                    string[] mask = (string[])tcpKey.GetValue("SubnetMask");
                    // A missing value gives null, and is listed as no entries.
                    foreach (string ip in ip_adress ?? new string[0]) { WriteLine("\tIP Address : " + ip); }
                    foreach (string mk in mask ?? new string[0]) { WriteLine("\tSubnet Mask : " + mk); }
                    foreach (string gtw in gateway ?? new string[0]) { WriteLine("\tDefault Gateway : " + gtw); }
                    tcpKey.Close();
                }
            }
            regKey.Close();

        }
        public void findDNS()
        {
            RegistryKey regKey = Registry.LocalMachine;
            string dnsValue = "SYSTEM\\CurrentControlSet\\Services\\Tcpip\\Parameters";
            RegistryKey dnsKey = regKey.OpenSubKey(dnsValue);

            if (dnsKey == null)
            {
                WriteLine("Unable to open DNS servers key");
                return;
            }
             // NameServer is read as one string and printed as it is; a missing value leaves only
             // the label.
             String ip = (string)dnsKey.GetValue("NameServer");
             WriteLine("DNS Servers: " + ip);
            dnsKey.Close();
            regKey.Close();
            
        }

        private void commandTxt_KeyPress(object sender, KeyPressEventArgs e)
        {
            
        }
        public static void CheckAvailability()
        {





        }
        public static void IPScan()
        {
            IPHostEntry localMachineInfo = Dns.GetHostByName(Dns.GetHostName());
            Console.WriteLine("Local computer IP : " + localMachineInfo.AddressList[0].ToString());
            




        }

        public void start(string program)
        {
            try
            {
                // Only the two names DoCommand passes start anything, and any other name does
                // nothing. A launch failure prints one error.
                if (program == "jetbrowser") { Process.Start("C:\\JetBrowser4\\bin\\bin\\Release\\CS Tabbed Web Browser.exe"); } else if (program == "cmd") { Process.Start("cmd.exe"); }
            }
            catch (Exception) { WriteLine("//ERROR// Unable to start external program"); }
        }

        public void checkIfEchoOff(string line)
        {
            // Any other line leaves the setting unchanged.
            if (line == "echo off") { echoOff = true; } else if (line == "echo on") { echoOff = false; }
        }
        public  void ConnectToServer()
        {
            // Port 9050 matches the one RunServer listens on. Parse runs before the try, so a
            // ServerIP setting that isn't an address throws FormatException out of this method.
            IPAddress Server_IP = IPAddress.Parse(Properties.Settings.Default.ServerIP);
            int Server_Port = 9050;
            IPEndPoint groupEP = new IPEndPoint(Server_IP, Server_Port);
            try
            {
                // The client is left unbound. UDP has no handshake, so Connect sends nothing; it
                // only sets the server as the default destination for later sends.
                UdpClient c = new UdpClient();
                c.Connect(groupEP);
                
                WriteLine("Connected to server");
                c.Close();
            }
            catch (SocketException)
            {
                WriteLine("Error - Unable to connect to server");
        }
        }
        
        public void MainTCPs()
        {
            TcpListener server = null;
            Socket s = null;
            try
            {


                // LocalIP must parse as an address; a failure here falls into the catch below like
                // any other error.
                IPAddress localAddr = IPAddress.Parse(LocalIP);

                server = new TcpListener(localAddr, 8001);
                server.Start();
                WriteLine("The server is running at port 8001...");
                WriteLine("The local End point is  :" + server.LocalEndpoint);
                WriteLine("Waiting for a connection.....");

                // Blocks until one client connects; only that single connection is served.
                s = server.AcceptSocket();
                WriteLine("Connection accepted from " + s.RemoteEndPoint);

                while (true)
                {
                    // Each receive reads at most 100 bytes, and each byte becomes one char.
                    byte[] b = new byte[100];
                    int k = s.Receive(b);
                    string rdData = "";
                    for (int i = 0; i < k; i++)
                    {
                        Write(Convert.ToChar(b[i]).ToString());
                        rdData += Convert.ToChar(b[i]);
                    }

                    // The test compares the whole chunk just received, so "quit" ends the session
                    // only when it arrives alone in one receive, as MainTCPc sends it.
                    if (rdData == "quit" || rdData == "Quit" || rdData == "QUIT")
                    {
                        break;
                    
                    }
                    ASCIIEncoding asen = new ASCIIEncoding();
                    // Every other chunk gets the same fixed acknowledgement, which MainTCPc reads
                    // back and prints.
                    s.Send(asen.GetBytes("The string was recieved by the server."));
                }
            }
            catch (Exception)
            {
                WriteLine("Error..... Could not create the server");
            }
            finally
            {
                // Closing the accepted socket and stopping the listener frees port 8001 for a
                // later run.
                if (s != null) s.Close();
                if (server != null) server.Stop();
            }
        }
        
        public void MainTCPc()
        {
            TcpClient tcpclnt = new TcpClient();
            try
            {

                WriteLine("Connecting.....");


                // use the ipaddress as in the server program
                tcpclnt.Connect(LocalIP, 8001);

                Console.WriteLine("Connected");

                while (true)
                {
                    Write("[" + LocalIP + "]-[" + Dns.GetHostName() + "]: ");
                    // Each message is a line read from standard input, not from the command box.
                    string str = Console.ReadLine();
                        
                    Stream stm = tcpclnt.GetStream();

                    ASCIIEncoding asen = new ASCIIEncoding();
                    byte[] ba = asen.GetBytes(str);
                    stm.Write(ba, 0, ba.Length);

                    byte[] bb = new byte[100];
                    // The reply is read before the quit check. After "quit", the server breaks
                    // without replying and closes the socket, so this Read returns 0 and the loop
                    // then breaks.
                    int k = stm.Read(bb, 0, 100);

                    if (str == "quit" || str == "Quit" || str == "QUIT" )
                    {

                        break;
                    }

                    for (int i = 0; i < k; i++)
                        Write(Convert.ToChar(bb[i]).ToString());

                    WriteLine("");
                }

            }
            catch (Exception)
            {
                WriteLine("Error..... Could not connect to the server");
            }
            finally { tcpclnt.Close(); }
        }
        
        public void StartClick()
        {
            IPHostEntry getip = Dns.GetHostByName(Dns.GetHostName());
            IPAddress[] addresses = getip.AddressList;


            for (int index = 0; index < addresses.Length; index++)
            {

                // After the loop, searchIP holds the last address in the list.
                searchIP = addresses[index].ToString();
                
            }
 
            // The thread object is created before the address check but started only after the
            // check passes.
            sercher = new Thread(new ThreadStart(Serche));
            try
            {

                // The parse only checks that searchIP is an address; a bad one returns before the
                // thread starts.
                IPAddress.Parse(searchIP);

            }
            catch (FormatException)
            {
                return;
            }
            Console.Title = "LORVOTEC Server - Network searching thread";
            sercher.Start();
            
            Console.WriteLine("-->> >>> Please wait while processing is done <<< <<--");
            Thread.Sleep(1);
            
        }
        public void Serche()
        {
            
            // This runs on the search thread, so the text box is written through the form's thread.
            Invoke(new Action<string>(WriteLine), "-- >>> >> >>> Found station <<< << <<< -- ");
            // lastDot marks where the last octet starts: for a.b.c.d the prefix kept is "a.b.c.",
            // and each pass appends a number.
            int lastDot = searchIP.LastIndexOf(".");
            // Every host address of searchIP's subnet, from .1 to .254.
            string startAt = "1";
            string endAt = "254";
            int count = 0;
            Debug.WriteLine(startAt + " " + endAt);
            int start = int.Parse(startAt);
            while (start <= int.Parse(endAt))
            {

                try
                {
                    string prefix = searchIP.Substring(0, lastDot + 1);

                    Debug.WriteLine(prefix + start);


                    // A successful reverse lookup counts as a found station and its host name goes
                    // to standard output; any exception simply skips that address.
                    IPHostEntry getIPHostEntry = Dns.GetHostByAddress(prefix + start);
                    Console.WriteLine(getIPHostEntry.HostName);
                    count++;
                }
                catch (SocketException)
                {


                }
                catch (Exception)
                {


                }
                start++;
            }
            // count is the number of addresses whose reverse lookup succeeded; like the first
            // message, it goes to the text box through Invoke because this is still the search
            // thread.
            Invoke(new Action<string>(WriteLine), "All done search retrieved " + count + " working stations.");
        }
        /// <summary>
        /// Listens for UDP on every local address at port 9050. The first datagram gets a welcome
        /// reply, and later ones are echoed back, followed by the line typed. Only an exception
        /// leaves the loop.
        /// </summary>
        public void RunServer()
        {
            UdpClient s = null;

            try
            {
                Byte[] receiveBytes;
                IPEndPoint groupEP = new IPEndPoint(IPAddress.Any, 9050);
                s = new UdpClient(groupEP);
                WriteLine("waiting for a client");
             

                // Receive overwrites this endpoint with the sender's address, so each send goes
                // back to whoever sent the latest datagram.
                IPEndPoint RemoteIpEndPoint = new IPEndPoint(IPAddress.Any, 0);
               
                
                receiveBytes = s.Receive(ref RemoteIpEndPoint);
                WriteLine("Message received from : " + RemoteIpEndPoint.ToString());
                WriteLine(Encoding.ASCII.GetString(receiveBytes, 0, receiveBytes.Length));
                string reply = "Welcome to RALROTRA Server ";
                receiveBytes = Encoding.ASCII.GetBytes(reply);
                s.Send(receiveBytes, receiveBytes.Length, RemoteIpEndPoint);
                string typed = "";
                while (true)
                {
                    receiveBytes = s.Receive(ref RemoteIpEndPoint);
                    WriteLine(Encoding.ASCII.GetString(receiveBytes, 0, receiveBytes.Length));
                    s.Send(receiveBytes, receiveBytes.Length, RemoteIpEndPoint);
                    Write(@"\SRVR~$ ");
                    // The typed line is read from standard input and sent after the echo, so each
                    // incoming datagram gets two replies.
                    typed = Console.ReadLine();
                    receiveBytes = Encoding.ASCII.GetBytes(typed);
                    s.Send(receiveBytes, receiveBytes.Length, RemoteIpEndPoint);
                }


            }
            catch (Exception)
            {
                WriteLine("An error was encountered - The server is either running or no network is available");


            }
            finally
            {
                if (s != null) s.Close();
            }

        }
        public void serverUp()
        {
            // Reports only whether any network connection is available, not whether a given server
            // can be reached.
            bool myStatus = NetworkInterface.GetIsNetworkAvailable();

            if (myStatus)
            {
                WriteLine("Network Available .............. [YES]");
            }
            else
            {
                WriteLine("Network Available ............... [NO]");
            }

        }
        public void GIN()
        {

            HttpWebRequest request =
                WebRequest.Create("http://www.oberon.ch/")
                    as HttpWebRequest;

            HttpWebResponse response;

            try
            {
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                // An HTTP error status still comes with a response in WebException.Response, so
                // codes such as NotFound are printed; a failure with no response prints nothing.
                if (ex.Response is HttpWebResponse)
                    response = ex.Response as HttpWebResponse;
                else
                    response = null;
            }

            if (response != null)
            {
                WriteLine(response.StatusCode.ToString());
                response.Close();
            }
        }
    }

}
