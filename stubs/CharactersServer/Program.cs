// Stands in for the characters server at Connect's URL: reached as an HTTP proxy on 127.0.0.1, it keeps per device key the characters unlocked by action=unlock and answers every request with that key's status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class CharactersServer : IDisposable
{
    // Status names in the order of the reply; Connect sends a character= value in lower case, as it reads these names.
    public static readonly string[] Names = { "ac", "ti", "mel", "chupper", "floff", "lordfear", "mrsha" };

    private readonly TcpListener listener;
    private readonly Dictionary<string, HashSet<string>> unlocked = new Dictionary<string, HashSet<string>>();

    public int Port { get; private set; }

    private CharactersServer(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(Accept);
    }

    // Starts serving on 127.0.0.1:port (0 picks a free port, see Port); Dispose stops it.
    public static CharactersServer Start(int port = 8099)
    {
        return new CharactersServer(port);
    }

    public void Dispose()
    {
        listener.Stop();
    }

    // The JSON reply for that key: [{"ac":"1","ti":"0",...}].
    public string Status(string key)
    {
        lock (unlocked)
        {
            HashSet<string> set;
            unlocked.TryGetValue(key ?? "", out set);
            return "[{" + string.Join(",", Names.Select(n => "\"" + n + "\":\"" + (set != null && set.Contains(n) ? 1 : 0) + "\"")) + "}]";
        }
    }

    // Handles a request target (absolute URL or path) and returns the reply body.
    public string Handle(string target)
    {
        Dictionary<string, string> q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        int i = target.IndexOf('?');
        foreach (string part in i < 0 ? new string[0] : target.Substring(i + 1).Split('#')[0].Split('&'))
        {
            string[] kv = part.Split(new[] { '=' }, 2);
            q[Decode(kv[0])] = kv.Length > 1 ? Decode(kv[1]) : "";
        }
        string key, action, character;
        key = q.TryGetValue("key", out key) ? key : "";
        if (q.TryGetValue("action", out action) && action.ToLowerInvariant() == "unlock" && q.TryGetValue("character", out character)
            && Names.Contains(character))
        {
            lock (unlocked)
            {
                HashSet<string> set;
                if (!unlocked.TryGetValue(key, out set))
                {
                    unlocked[key] = set = new HashSet<string>();
                }
                set.Add(character);
            }
        }
        return Status(key);
    }

    private static string Decode(string s)
    {
        return Uri.UnescapeDataString(s.Replace('+', ' '));
    }

    private async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await listener.AcceptTcpClientAsync();
            }
            catch (Exception)
            {
                return;
            }
            _ = Task.Run(() => Serve(client));
        }
    }

    private void Serve(TcpClient client)
    {
        using (client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] line = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine()))
                {
                }
                byte[] body = Encoding.UTF8.GetBytes(line.Length > 1 ? Handle(line[1]) : Status(null));
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: application/json\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                if (line[0] != "HEAD")
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

public static class Program
{
    // Usage: CharactersServer [port] (default 8099).
    public static void Main(string[] args)
    {
        using (CharactersServer server = CharactersServer.Start(args.Length > 0 ? int.Parse(args[0]) : 8099))
        {
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
