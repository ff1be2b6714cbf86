/*
 * Runs a console prompt that reads commands in a loop and hands each one to a network routine. The
 * routines are a reverse-DNS sweep of the local subnet on its own thread, a single-client TCP
 * listener on port 8001 with a matching TCP client, a UDP exchange on port 9050 and a registry
 * listing of network card IP settings. Main sets the shared static LocalIP from the first address
 * of the host's DNS entry before the prompt starts, and both TCP routines listen on or connect to
 * that address. The "connect" command first tests TCP port 80 on the configured router address,
 * then starts the subnet sweep and a UDP connect to the configured server address.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Net.NetworkInformation;
using System.Configuration;

namespace SelmeTia
{
    class Program
    {

        /// <summary>
        /// Holds the sweep thread; StartClick builds a new Thread each time it runs and stores it
        /// here, replacing any earlier one.
        /// </summary>
        public static Thread sercher;
        /// <summary>
        /// Stays empty until Main fills it, so "tcp -s" and "tcp -c" rely on Main having run first;
        /// both use it as their address, which keeps server and client on this machine.
        /// </summary>
        public static string LocalIP = "";

        /// <summary>
        /// serverUp and GIN run before the first prompt, and GIN makes a blocking HTTP request, so
        /// the prompt appears only after that request completes or fails. Commands match only as
        /// whole, case-sensitive lines, so "Help" is reported as unknown, and only "exit" leaves
        /// the loop.
        /// </summary>
        static void Main(string[] args)
        {
            Console.Title = "LORVOTEC Server";

            serverUp();
            GIN();

            IPHostEntry host = Dns.GetHostByName(Dns.GetHostName());
            // Only the first entry of AddressList is used, so on a machine with several addresses
            // the result depends on the order DNS returns them.
            LocalIP = host.AddressList[0].ToString();
            Console.WriteLine("Your IP : " + host.AddressList[0].ToString());  
            
            string command = "";
            while (1 == 1)
            {
                Console.Write("[" + Dns.GetHostName() + "]~$ ");
                command = Console.ReadLine();

                // An empty line does nothing and the prompt is shown again.
                if (command == "")
                {
                }
                else if (command == "ipscn")
                {
                    IPScan();
                }
                else if (command == "server")
                {
                    RunServer();
                }
                else if (command == "rrd")
                {
                    GrabCard();
                }
                else if (command == "tcp -s")
                {
                    MainTCPs();
                }
                else if (command == "tcp -c")
                {
                    MainTCPc();
                }
                else if (command == "exit")
                {
                    break;
                }
                else if (command == "connect")
                {
                    // The router address comes from the RouterIP app setting, and the socket
                    // serves only to test that port 80 accepts a connection; it is closed straight
                    // after.
                    IPEndPoint routerEP = new IPEndPoint(System.Net.IPAddress.Parse(ConfigurationManager.AppSettings["RouterIP"]), 80);
                    Socket sock = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);
                    // Connect blocks and throws if nothing listens on port 80; the error is printed
                    // and the prompt comes back.
                    try
                    {
                        sock.Connect(routerEP);
                    }
                    catch (SocketException)
                    {
                        Console.WriteLine("Error - Unable to connect to router");
                        continue;
                    }
                    sock.Close();

                    // StartClick returns almost at once while the sweep continues on its thread,
                    // so ConnectToServer's output can be interleaved with host names from the
                    // sweep.
                    StartClick();
                    ConnectToServer();
                }
                else if (command == "help")
                {
                    Console.WriteLine("");
                    Console.WriteLine("help   : Shows the command list");
                    Console.WriteLine("server : Starts the server");
                    Console.WriteLine("ipscn  : Starts a LAN IP Scan");
                    Console.WriteLine("connect: Connects to a server");
                    Console.WriteLine("clear  : Clears screen");
                    Console.WriteLine("rrd    : ");
                    Console.WriteLine("");
                }
                else if (command == "clear")
                {
                    Console.Clear();
                }


                        
                else
                {
                    // if the input is not a command
                    Console.WriteLine("Unknown command '" + command + "'");
                }


            }
        }

        public static void CheckAvailability()
        {

        }

        /// <summary>
        /// Prints the first address of the local host's DNS entry, the same value Main stores in
        /// LocalIP.
        /// </summary>
        public static void IPScan()
        {
            IPHostEntry host;
            host = Dns.GetHostByName(Dns.GetHostName());
            Console.WriteLine("Local computer IP : " + host.AddressList[0].ToString());

        }

        /// <summary>
        /// The port is 9050, the one RunServer binds, and the address is read from the ServerIP app
        /// setting.
        /// </summary>
        public static void ConnectToServer()
        {
            IPEndPoint ep = new IPEndPoint(IPAddress.Parse(ConfigurationManager.AppSettings["ServerIP"]), 9050);

        try
        {
            // The client is left unbound; Connect sets the server as its peer and, UDP having no
            // handshake, sends nothing.
            UdpClient newsock = new UdpClient();
            newsock.Connect(ep);
            Console.WriteLine("Connected to server");
            newsock.Close();
        }

        catch (SocketException)
        {
            Console.WriteLine("Error - Unable to connect to server");
        }

        }

        
        


        /// <summary>
        /// Serves exactly one client: it binds LocalIP on port 8001, blocks in AcceptSocket until a
        /// connection arrives, then prints each chunk it receives and answers it with a fixed
        /// acknowledgement. Receive takes at most 100 bytes, so a 250-byte message arrives as
        /// chunks of 100, 100 and 50, each acknowledged separately, and the quit test looks at only
        /// one chunk at a time.
        /// </summary>
        public static void MainTCPs()
        {
            TcpListener myList = null;
            Socket s = null;
            try
            {
                IPAddress ipAd = IPAddress.Parse(LocalIP);
                /* Initializes the Listener */
                myList = new TcpListener(ipAd, 8001);


                /* Start Listeneting at the specified port */
                myList.Start();

                Console.WriteLine("The server is running at port 8001...");
                Console.WriteLine("The local End point is  :" +
                                  myList.LocalEndpoint);

                Console.WriteLine("Waiting for a connection.....");

                s = myList.AcceptSocket();
                Console.WriteLine("Connection accepted from " + s.RemoteEndPoint);

                while (true)
                {
                    byte[] b = new byte[100];
                    int k = s.Receive(b);

                    string Message = "";

                    for (int i = 0; i < k; i++)
                    {
                        // Convert.ToChar maps each byte to the char with the same code, so ASCII
                        // text prints just as it was sent.
                        Console.Write(Convert.ToChar(b[i]));
                        Message += Convert.ToChar(b[i]);
                    }

                    // Leaving the loop, or an error, closes the socket and stops the listener, so
                    // the next "tcp -s" must bind port 8001 afresh.
                    if (Message == "quit" || Message == "Quit" || Message == "QUIT")
                        break;


                    ASCIIEncoding asen = new ASCIIEncoding();
                    // One reply per received chunk keeps this side in step with MainTCPc, which
                    // reads one reply after every line it writes.
                    s.Send(asen.GetBytes("The string was recieved by the server."));
                }

            }

            catch (Exception)
            {
                Console.WriteLine("Error..... Could not create the server");
            }
            finally
            {
                if (s != null)
                    s.Close();

                if (myList != null)
                    myList.Stop();
            }
        }

        /// <summary>
        /// Connects to port 8001 on LocalIP, so it needs "tcp -s" already running in another
        /// instance on this machine, because this prompt is blocked while either routine runs. Each
        /// typed line is written and one reply of up to 100 bytes is read before the next prompt.
        /// </summary>
        public static void MainTCPc()
        {
            TcpClient tcpclnt = new TcpClient();
            try
            {
                Console.WriteLine("Connecting.....");

                tcpclnt.Connect(LocalIP, 8001);
                // use the ipaddress as in the server program

                Console.WriteLine("Connected");

                while (true)
                {
                    Console.Write("[" + LocalIP + "]-[" + Dns.GetHostName() + "]: ");

                    String msg = Console.ReadLine();
                    Stream stm = tcpclnt.GetStream();

                    ASCIIEncoding asen = new ASCIIEncoding();
                    byte[] ba = asen.GetBytes(msg);

                    stm.Write(ba, 0, ba.Length);

                    byte[] bb = new byte[100];
                    // On "quit" the server breaks out without replying and closes its socket, so
                    // this Read returns 0 instead of blocking, and the check below then ends the
                    // loop.
                    int k = stm.Read(bb, 0, 100);

                    if (msg == "quit" || msg == "Quit" || msg == "QUIT")
                        break;

                    for (int i = 0; i < k; i++)
                        Console.Write(Convert.ToChar(bb[i]));

                    Console.WriteLine("");
                }

            }

            catch (Exception)
            {
                Console.WriteLine("Error..... Could not connect to the server");
            }
            finally
            {
                tcpclnt.Close();
            }


        }

        public static string searchIP = "";

        /// <summary>
        /// Takes the last local address, checks that it parses, and starts Serche on a new thread.
        /// That thread is not marked as a background thread, so after "exit" the process stays
        /// alive until the sweep finishes.
        /// </summary>
        public static void StartClick()
        {
            IPAddress[] addr = Dns.GetHostByName(Dns.GetHostName()).AddressList;

            for (int i = 0; i < addr.Length; i++)
            {
                // Each pass overwrites searchIP, so the scan uses the last address in AddressList,
                // which can differ from LocalIP (the first entry).
                searchIP = addr[i].ToString();
            }


            // The thread is built before the address check, so if the parse fails it is discarded
            // without ever being started.
            sercher = new Thread(Serche);

            try
            {
                // The parse only checks that searchIP is a valid address before the thread is
                // started.
                IPAddress.Parse(searchIP);
            }
            catch (FormatException)
            {
                return;
            }

            // The title is not set back once the sweep ends.
            Console.Title = "LORVOTEC Server - Network searching thread";

            sercher.Start();

            Console.WriteLine("-->> >>> Please wait while processing is done <<< <<--");
            // The one-millisecond sleep gives the new thread a chance to run before the prompt is
            // printed again.
            Thread.Sleep(1);
        }

        public static void Serche()
        {

            Console.WriteLine("-- >>> >> >>> Found station <<< << <<< -- ");
            int lastDot;
            lastDot = searchIP.LastIndexOf(".");
            string startAt = "1";
            string endAt = "254";
            int found = 0;
            // Debug.WriteLine writes only to attached debug listeners, not to the console.
            System.Diagnostics.Debug.WriteLine(startAt + " " + endAt);
            // The loop probes every host address of searchIP's subnet, from .1 to .254.
            int count = int.Parse(startAt);
                while (count <= int.Parse(endAt))
                {
                    try
                    {
                        string prefix = searchIP.Substring(0, lastDot + 1);
                        System.Diagnostics.Debug.WriteLine(prefix + count);
                        IPHostEntry ipHostInfo = Dns.GetHostByAddress(prefix + count);
                        Console.WriteLine(ipHostInfo.HostName);
                        found++;
                    }
                    catch (SocketException)
                    {
                    }
                    catch (Exception)
                    {
                    }
                    count++;
                }


            Console.WriteLine("All done search retrieved " + found + " working stations.");
        }

        /// <summary>
        /// Binds UDP port 9050 on every interface and waits for a first datagram, which it prints
        /// and answers with a welcome text. Each later round receives a datagram, prints it, echoes
        /// it back, then blocks on a typed line and sends that as well, so each round needs one
        /// datagram and one line of input. Receive overwrites sender, so replies go to whoever sent
        /// most recently. The loop has no exit and ends only when an exception is thrown, for
        /// example when the port is already bound.
        /// </summary>
        public static void RunServer()
        {
            UdpClient newsock = null;

            try
            {
                // This will start a Server

                byte[] bytes;
                IPEndPoint ep = new IPEndPoint(IPAddress.Any, 9050);
                newsock = new UdpClient(ep);
                Console.WriteLine("waiting for a client");
                IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                bytes = newsock.Receive(ref sender);
                Console.WriteLine("Message received from : " + sender.ToString());
                Console.WriteLine(Encoding.ASCII.GetString(bytes, 0, bytes.Length));

                string welcome = "Welcome to HINC Server ";
                bytes = Encoding.ASCII.GetBytes(welcome);
                newsock.Send(bytes, bytes.Length, sender);
                string typed = "";

                while (true)
                {
                    bytes = newsock.Receive(ref sender);
                    Console.WriteLine(Encoding.ASCII.GetString(bytes, 0, bytes.Length));
                    newsock.Send(bytes, bytes.Length, sender);

                    Console.Write("\\SRVR~$ ");
                    typed = Console.ReadLine();
                    // The typed line is sent to the same sender as the reply.
                    bytes = Encoding.ASCII.GetBytes(typed);
                    newsock.Send(bytes, bytes.Length, sender);
                }





            }
            catch (Exception)
            {
                Console.WriteLine("An error was encountered - The server is either running or no network is available");
            } 
            finally
            {
                if (newsock != null)
                    newsock.Close();
            }

    }

        

        /// <summary>
        /// Only prints the result; later commands run whether or not a network was reported.
        /// </summary>
        public static void serverUp()
        {
            bool result = NetworkInterface.GetIsNetworkAvailable();

            if (result == true)
            {
                Console.WriteLine("Network Available .............. [YES]");
            }
            else
            {
                Console.WriteLine("Network Available ............... [NO]");
            }
        }
        /// <summary>
        /// An HTTP error status still produces a response through WebException.Response, so its
        /// status code is printed too. Only failures that bring no response, such as a name that
        /// does not resolve, print nothing.
        /// </summary>
        public static void GIN()
        {
            HttpWebRequest request = WebRequest.Create("http://www.oberon.ch/") as HttpWebRequest;
            HttpWebResponse response;

            try
            {
                response = request.GetResponse() as HttpWebResponse;
            }
            catch (WebException wex)
            {
                if (wex.Response is HttpWebResponse)
                    response = wex.Response as HttpWebResponse;
                else
                    response = null;
            }

            if (response != null)
            {
                Console.WriteLine(response.StatusCode);
                response.Close();
            }
        }
        /// <summary>
        /// Each subkey of NetworkCards stores a ServiceName, and that name selects
        /// SYSTEM\CurrentControlSet\Services\&lt;name&gt;\Parameters\TCPip. That key's IPAddress,
        /// DefaultGateway and SubnetMask values are read as string arrays and printed per card.
        /// </summary>
        public static void GrabCard()
        {
            // Networ Card Analysis

            RegistryKey rKey = Registry.LocalMachine;

            RegistryKey subKey;
            string subKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\NetworkCards";
            string configSubKeyName = @"SYSTEM\CurrentControlSet\Services\";
            string subKeyCompleteName, deviceName, configSubKeyCompleteName;
            RegistryKey configSubKey;

            // Search for all cards
            RegistryKey cardCollectionKey = rKey.OpenSubKey(subKeyName);
            if (cardCollectionKey == null)
            {
                Console.WriteLine("Bad registry key");
                return;
            }

            // foreach card, get service name 
            string[] cardServices = cardCollectionKey.GetSubKeyNames();
            // The subkey names are already copied into the array, so the collection key can be
            // closed before the loop.
            cardCollectionKey.Close();

            foreach (string cardService in cardServices)
            {

                subKeyCompleteName = subKeyName + "\\" + cardService;
                subKey = rKey.OpenSubKey(subKeyCompleteName);
                if (subKey == null)
                {
                    Console.WriteLine("Bad registry key : " + subKeyCompleteName);
                    continue;
                }

                // get service name and construct card configuration query
                string serviceName = (string)subKey.GetValue("ServiceName");
                // RegistryKey.ToString gives the key's full registry path, so that path is what
                // gets printed, not a friendly adapter name.
                deviceName = subKey.ToString();
                Console.WriteLine("\nNetwork card : " + deviceName);
                subKey.Close();
                // If ServiceName is missing, serviceName is null and concatenates as empty, which
                // usually yields a path that does not exist and so the "No IP configuration set"
                // line.
                configSubKeyCompleteName = configSubKeyName + serviceName + @"\Parameters\TCPip";
                configSubKey = rKey.OpenSubKey(configSubKeyCompleteName);

                if (configSubKey == null)
                {
                    Console.WriteLine("\tNo IP configuration set");
                    continue;
                }

                // read data from registry
                string[] IPs = (string[])configSubKey.GetValue("IPAddress");
                string[] defaultGateway = (string[])configSubKey.GetValue("DefaultGateway");
                string[] subnetMask = (string[])configSubKey.GetValue("SubnetMask");

                // A missing value gives null, and is listed as no entries.
                foreach (string IP in IPs ?? new string[0])
                    Console.WriteLine("\t\t*IPs : " + IP);
                foreach (string gateway in defaultGateway ?? new string[0])
                    Console.WriteLine("\t\t*default gateway : " + gateway);
                foreach (string mask in subnetMask ?? new string[0])
                    Console.WriteLine("\t\t*subnet mask : " + mask);

                configSubKey.Close();
            }

            rKey.Close();
        }
    }


}
