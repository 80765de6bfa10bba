// Stand-in for the servers the game talks to: the asset CDN (MissionDBManager.assetUrl) and the
// ad-configuration server (AdNetworkServerAdapter.GetURL). Their hosts don't exist here; this
// answers on 127.0.0.1 from a data folder (ServerData beside the binaries by default):
//   .../get_ads/format/json/game/{game}/platform/{platform}  -> the entry for that game and
//                                                               platform in ads.json
//   any other path                                           -> the file at cdn/{path}
// Start it, then point the code's hosts at it with the UNITY_HOST_MAP setting (HostMap gives it).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace StandInServers
{
    public sealed class StandInServer : IDisposable
    {
        readonly HttpListener mListener = new HttpListener();
        readonly string mRoot;

        public int Port { get; }

        /// <summary>The UNITY_HOST_MAP value that points the given hosts at this server.</summary>
        public string HostMap(params string[] hosts) { return string.Join(";", hosts.Select(h => h + "=127.0.0.1:" + Port)); }

        public StandInServer(string root = null)
        {
            mRoot = root ?? Path.Combine(AppContext.BaseDirectory, "ServerData");
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            mListener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            mListener.Start();
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (mListener.IsListening)
            {
                HttpListenerContext context;
                try { context = await mListener.GetContextAsync(); }
                catch (Exception) { return; }
                try { Answer(context); }
                catch (Exception) { context.Response.StatusCode = 500; }
                finally { context.Response.Close(); }
            }
        }

        void Answer(HttpListenerContext context)
        {
            string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
            string[] parts = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
            int at = Array.IndexOf(parts, "get_ads");
            byte[] body = at >= 0 ? AdConfig(Segment(parts, "game"), Segment(parts, "platform")) : CdnFile(parts);
            if (body == null)
            {
                context.Response.StatusCode = 404;
                return;
            }
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }

        static string Segment(string[] parts, string name)
        {
            int i = Array.IndexOf(parts, name);
            return i >= 0 && i + 1 < parts.Length ? parts[i + 1] : null;
        }

        byte[] AdConfig(string game, string platform)
        {
            string file = Path.Combine(mRoot, "ads.json");
            if (game == null || platform == null || !File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllBytes(file)))
            {
                if (!doc.RootElement.TryGetProperty(game, out JsonElement byGame) || !byGame.TryGetProperty(platform, out JsonElement answer)) return null;
                return Encoding.UTF8.GetBytes(answer.GetRawText());
            }
        }

        byte[] CdnFile(string[] parts)
        {
            if (parts.Any(p => p == "..")) return null;
            string file = Path.Combine(new[] { mRoot, "cdn" }.Concat(parts).ToArray());
            return File.Exists(file) ? File.ReadAllBytes(file) : null;
        }

        public void Dispose()
        {
            mListener.Stop();
            mListener.Close();
        }
    }
}
