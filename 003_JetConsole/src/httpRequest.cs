/*
 * Sends one GET request to a fixed address and prints the status code and Server header of the
 * response, then closes it. A WebException is caught and its Status printed; when the failure
 * still carried an HTTP response, such as an error status, that response's status code is printed
 * as well.
 */
using System;
using System.Net;

namespace JetConsole
{
    /// <summary>
    /// Sends a GET to the site that GIN() checks and prints which server answered.
    /// </summary>
    class httpRequest
    {
        public void mMain()
        {
            HttpWebRequest request = WebRequest.Create("http://www.oberon.ch/") as HttpWebRequest;
            try
            {
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                Console.WriteLine("Status : " + response.StatusCode);
                Console.WriteLine("Server : " + response.Server);
                response.Close();
            }
            catch (WebException wex)
            {
                Console.WriteLine("WebException Status : " + wex.Status);
                if (wex.Response is HttpWebResponse)
                    Console.WriteLine("Status : " + ((HttpWebResponse)wex.Response).StatusCode);
            }
        }
    }
}
