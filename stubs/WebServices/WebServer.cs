// Stand-in for the web servers the app calls (speedrun.com API v1, the maker's web API, the map download host): one HttpListener
// on 127.0.0.1 and a free port that answers from its own data (data.json) and from what it was sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace WebServices
{
	public partial class WebServer : IDisposable
	{
		private record Reply(int Status, string ContentType, byte[] Body);

		private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private readonly object _lock = new object();
		private readonly JsonNode _data;
		private HttpListener _listener;

		public WebServer()
		{
			using (var stream = typeof(WebServer).Assembly.GetManifestResourceStream("WebServices.data.json"))
				_data = JsonNode.Parse(stream);
			AllowSubscriptionTabInfo = (bool)_data["web"]["allowSubscriptionTabInfo"];
			_sponsoringPurchases.AddRange(_data["web"]["sponsorPurchases"].AsArray().Select(p => p.DeepClone().AsObject()));
		}

		public string BaseUrl { get; private set; }
		public string SpeedrunApiUrl => BaseUrl + "speedrun/api/v1/";
		public string WebApiUrl => BaseUrl + "web/v1/";
		public string MapDownloadUrl => BaseUrl + "maps/";

		// The environment variables that point the app's Metadata base URLs at this server.
		public IReadOnlyDictionary<string, string> EnvironmentVariables => new Dictionary<string, string>
		{
			["EOW_SPEEDRUN_API_URL"] = SpeedrunApiUrl,
			["EOW_WEB_API_URL"] = WebApiUrl,
			["EOW_MAP_DOWNLOAD_URL"] = MapDownloadUrl,
		};

		public WebServer Start()
		{
			for (var attempt = 0; ; attempt++)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				var port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				var listener = new HttpListener();
				listener.Prefixes.Add($"http://127.0.0.1:{port}/");
				try
				{
					listener.Start();
				}
				catch (HttpListenerException) when (attempt < 10)
				{
					continue;
				}
				_listener = listener;
				BaseUrl = $"http://127.0.0.1:{port}/";
				Task.Run(() => ServeAsync(listener));
				return this;
			}
		}

		public void Stop()
		{
			_listener?.Close();
			_listener = null;
		}

		public void Dispose() => Stop();

		private async Task ServeAsync(HttpListener listener)
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await listener.GetContextAsync();
				}
				catch (Exception)
				{
					return;
				}
				_ = Task.Run(() => Handle(context));
			}
		}

		private void Handle(HttpListenerContext context)
		{
			var path = context.Request.Url.AbsolutePath;
			string[] After(string prefix) => path.StartsWith(prefix, StringComparison.Ordinal)
				? path.Substring(prefix.Length).Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray() : null;
			Reply reply;
			try
			{
				lock (_lock)
					reply = After("/speedrun/api/v1/") is string[] speedrun ? Speedrun(speedrun)
						: After("/web/v1/") is string[] web ? Web(context.Request, web)
						: After("/maps/") is string[] maps ? Maps(maps)
						: Error(404, "Not found.");
			}
			catch (Exception exception)
			{
				reply = Error(500, exception.Message);
			}
			try
			{
				context.Response.StatusCode = reply.Status;
				context.Response.ContentType = reply.ContentType;
				context.Response.ContentLength64 = reply.Body.Length;
				context.Response.OutputStream.Write(reply.Body);
				context.Response.Close();
			}
			catch (Exception)
			{
				// The client went away.
			}
		}

		private static Reply Json(int status, JsonNode node) =>
			new Reply(status, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(node.ToJsonString(JsonOptions)));

		private static Reply Error(int status, string message) => Json(status, new JsonObject { ["error"] = message });

		private static byte[] ReadBody(HttpListenerRequest request)
		{
			using (var memory = new MemoryStream())
			{
				request.InputStream.CopyTo(memory);
				return memory.ToArray();
			}
		}
	}
}
