/*
 * Counts the TCP connections made while a call runs against a local listener that closes each
 * connection at once. The call with retries is expected to connect three times and then throw a
 * WebException. The plain call connects once.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using VelriRen.ApiIntegration.Services;
using Xunit;

namespace LeadApi.Tests
{
    public class TransportTests
    {
        /// <summary>
        /// A listener that drops every connection, so each call fails in transport.
        /// </summary>
        static int ConnectionsDuring(System.Action<string> call)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint to
            // build the URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var count = 0;
            var accepting = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        listener.AcceptTcpClient().Close();
                        // Interlocked because the count is written on the accepting thread and
                        // read on the test thread after Join.
                        Interlocked.Increment(ref count);
                    }
                }
                catch (System.Exception)
                {
                    // listener.Stop() ends the accepting; on Mono, by whichever exception fits the moment.
                }
            });
            accepting.Start();
            call("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "//v4_6_release/services/system_io/integration_io.asmx");
            listener.Stop();
            // Joining after Stop ensures every accepted connection has been counted before the
            // count is returned.
            accepting.Join();
            return count;
        }

        [Fact]
        public void ReportsRetryTransportFailuresAndRethrowTheLastWhileOtherActionsTryOnce()
        {
            Assert.Equal(3, ConnectionsDuring(url => Assert.Throws<WebException>(() => new SimpleApiWebService(url).ProcessClientActionWithRetries("<A/>"))));
            Assert.Equal(1, ConnectionsDuring(url => Assert.Throws<WebException>(() => new SimpleApiWebService(url).ProcessClientAction("<A/>"))));
        }
    }
}
