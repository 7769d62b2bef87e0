// Stands in for the internet time server that Wangluoshijian.timeURL names: a small HTTP server on
// 127.0.0.1 (a free port) answering every GET with the current time as "Y-M-D h:m:s"
// (e.g. "2025-12-14 10:09:30"), the reply Wangluoshijian.SplitTime reads the day from.
// Whatever runs the game starts it and points the scene's timeURL at the URL Start returns.
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace StandIn
{
    public static class TimeServer
    {
        static readonly object s_lock = new object();
        static TcpListener s_listener;
        static string s_url;
        static Func<DateTime> s_clock = () => DateTime.Now;

        /// <summary>Starts the server on the machine's clock (if not running) and returns its URL.</summary>
        public static string Start()
        {
            return Start(() => DateTime.Now);
        }

        /// <summary>As Start(), with the clock the server reads (a test may give another day).</summary>
        public static string Start(Func<DateTime> clock)
        {
            lock (s_lock)
            {
                s_clock = clock;
                if (s_listener != null) return s_url;
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                s_listener = listener;
                s_url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/time";
                Task.Run(() => AcceptLoop(listener));
                return s_url;
            }
        }

        public static void Stop()
        {
            lock (s_lock)
            {
                if (s_listener == null) return;
                s_listener.Stop();
                s_listener = null;
                s_url = null;
            }
        }

        static async Task AcceptLoop(TcpListener listener)
        {
            while (true)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; } // stopped
                _ = Task.Run(() => Answer(client));
            }
        }

        static async Task Answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    // Read the request head up to its blank line; the path and headers do not matter.
                    var head = new StringBuilder();
                    var buf = new byte[1024];
                    while (head.ToString().IndexOf("\r\n\r\n", StringComparison.Ordinal) < 0)
                    {
                        int n = await stream.ReadAsync(buf, 0, buf.Length);
                        if (n == 0) return;
                        head.Append(Encoding.ASCII.GetString(buf, 0, n));
                        if (head.Length > 16384) return;
                    }
                    byte[] body = Encoding.UTF8.GetBytes(s_clock().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                    byte[] header = Encoding.ASCII.GetBytes(
                        "HTTP/1.1 200 OK\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " +
                        body.Length + "\r\nConnection: close\r\n\r\n");
                    await stream.WriteAsync(header, 0, header.Length);
                    await stream.WriteAsync(body, 0, body.Length);
                }
                catch (Exception) { } // the client went away
            }
        }
    }
}
