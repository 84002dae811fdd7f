// Stand-in for the game's web servers (update check, online switch, new-games list).
// A plain HTTP/1.1 file server on loopback (127.0.0.1, a free port chosen at start) that
// serves the files of one folder: the request path maps to a file under the root folder,
// the query string is ignored, an unknown path gets 404. The engine's WWW stand-in points
// every http address at this server, keeping path and query.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public sealed class FileServer : IDisposable
    {
        readonly string root;
        readonly TcpListener listener;
        readonly CancellationTokenSource stop = new();

        /// <summary>The shipped www folder, copied next to this assembly.</summary>
        public static string DefaultRoot => Path.Combine(
            Path.GetDirectoryName(typeof(FileServer).Assembly.Location) is { Length: > 0 } dir ? dir : AppContext.BaseDirectory,
            "www");

        /// <summary>Base address, e.g. "http://127.0.0.1:54321" (no trailing slash).</summary>
        public string Url { get; }

        public FileServer(string rootFolder)
        {
            root = Path.GetFullPath(rootFolder);
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            _ = AcceptLoop();
        }

        async Task AcceptLoop()
        {
            while (!stop.IsCancellationRequested)
            {
                TcpClient client;
                try { client = await listener.AcceptTcpClientAsync(stop.Token); }
                catch { return; } // stopped
                _ = Task.Run(() => Serve(client));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    string? head = await ReadHead(stream);
                    if (head == null) return;
                    // Request line: METHOD target HTTP/x.y. Taken loosely, so a target holding
                    // raw spaces (an unescaped date in the query) still works.
                    string line = head.Split("\r\n")[0].Trim();
                    int first = line.IndexOf(' '), last = line.LastIndexOf(' ');
                    if (first < 0) { await Reply(stream, 400, "Bad Request", "text/plain", null, false); return; }
                    string method = line[..first];
                    string target = last > first ? line[(first + 1)..last] : line[(first + 1)..];
                    bool isHead = method == "HEAD";
                    if (method != "GET" && !isHead) { await Reply(stream, 405, "Method Not Allowed", "text/plain", null, false); return; }
                    string? file = Map(target);
                    if (file == null) { await Reply(stream, 404, "Not Found", "text/plain", Encoding.UTF8.GetBytes("Not Found"), isHead); return; }
                    await Reply(stream, 200, "OK", ContentType(file), await File.ReadAllBytesAsync(file), isHead);
                }
                catch (IOException) { } // client went away
                catch (SocketException) { }
            }
        }

        // The file under the root that the target's path names, or null.
        string? Map(string target)
        {
            int q = target.IndexOfAny(new[] { '?', '#' });
            string path = q >= 0 ? target[..q] : target;
            if (Uri.TryCreate(path, UriKind.Absolute, out Uri? abs) && abs.Scheme.StartsWith("http")) path = abs.AbsolutePath;
            path = Uri.UnescapeDataString(path).TrimStart('/');
            if (path.Length == 0) return null;
            string full = Path.GetFullPath(Path.Combine(root, path));
            if (!full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal)) return null;
            return File.Exists(full) ? full : null;
        }

        static string ContentType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".png" => "image/png",
            ".php" or ".json" => "application/json; charset=utf-8",
            ".txt" => "text/plain; charset=utf-8",
            _ => "application/octet-stream",
        };

        // Reads up to the blank line ending the request head; null if the client closed first.
        static async Task<string?> ReadHead(NetworkStream stream)
        {
            var bytes = new List<byte>();
            var buffer = new byte[1];
            while (bytes.Count < 65536)
            {
                if (await stream.ReadAsync(buffer) == 0) return null;
                bytes.Add(buffer[0]);
                int n = bytes.Count;
                if (n >= 4 && bytes[n - 4] == '\r' && bytes[n - 3] == '\n' && bytes[n - 2] == '\r' && bytes[n - 1] == '\n') break;
                if (n >= 2 && bytes[n - 2] == '\n' && bytes[n - 1] == '\n') break;
            }
            return Encoding.Latin1.GetString(bytes.ToArray());
        }

        static async Task Reply(NetworkStream stream, int code, string reason, string type, byte[]? body, bool headOnly)
        {
            body ??= Array.Empty<byte>();
            string head = $"HTTP/1.1 {code} {reason}\r\nContent-Type: {type}\r\nContent-Length: {body.Length}\r\n" +
                          "Cache-Control: no-cache\r\nConnection: close\r\n\r\n";
            await stream.WriteAsync(Encoding.ASCII.GetBytes(head));
            if (!headOnly) await stream.WriteAsync(body);
            await stream.FlushAsync();
        }

        public void Dispose()
        {
            if (stop.IsCancellationRequested) return;
            stop.Cancel();
            listener.Stop();
        }
    }
}
