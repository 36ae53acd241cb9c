// The maker's web API of the stand-in web server: cross platform sync (progress data by ID), the subscription tab setting,
// support requests (data and log zip per ticket), sponsoring purchases and the sponsor list computed from them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace WebServices
{
	public partial class WebServer
	{
		public class SupportRequest
		{
			public JsonObject Data { get; set; }
			public byte[] Logs { get; set; }
		}

		private readonly Dictionary<string, string> _progressData = new Dictionary<string, string>();
		private readonly Dictionary<string, SupportRequest> _supportRequests = new Dictionary<string, SupportRequest>();
		private readonly List<JsonObject> _sponsoringPurchases = new List<JsonObject>();

		// What GET subscription-tab-info answers; seeded from data.json, tests may set it.
		public bool AllowSubscriptionTabInfo { get; set; }

		public IReadOnlyDictionary<string, string> ProgressData { get { lock (_lock) return new Dictionary<string, string>(_progressData); } }

		public IReadOnlyDictionary<string, SupportRequest> SupportRequests { get { lock (_lock) return new Dictionary<string, SupportRequest>(_supportRequests); } }

		// The stand-in's own purchases (data.json) followed by the reported ones.
		public IReadOnlyList<JsonObject> SponsoringPurchases { get { lock (_lock) return _sponsoringPurchases.ToList(); } }

		private Reply Web(HttpListenerRequest request, string[] path)
		{
			switch ((request.HttpMethod, path.Length, path[0]))
			{
				case ("POST", 1, "sync"):
					string id;
					do
						id = RandomNumberGenerator.GetString("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 10);
					while (_progressData.ContainsKey(id));
					_progressData[id] = Encoding.UTF8.GetString(ReadBody(request));
					return Json(201, new JsonObject { ["id"] = id });
				case ("PUT", 2, "sync"):
					_progressData[SyncKey(path[1])] = Encoding.UTF8.GetString(ReadBody(request));
					return Json(200, new JsonObject { ["id"] = SyncKey(path[1]) });
				case ("GET", 2, "sync"):
					return _progressData.TryGetValue(SyncKey(path[1]), out var data)
						? new Reply(200, "application/json; charset=utf-8", Encoding.UTF8.GetBytes(data))
						: Error(404, $"No progress data is stored under the ID {path[1]}.");
				case ("GET", 1, "subscription-tab-info"):
					return Json(200, new JsonObject { ["allow"] = AllowSubscriptionTabInfo });
				case ("POST", 2, "support"):
					SupportRequestFor(path[1]).Data = JsonNode.Parse(ReadBody(request)).AsObject();
					return new Reply(204, null, Array.Empty<byte>());
				case ("PUT", 3, "support") when path[2] == "logs":
					SupportRequestFor(path[1]).Logs = ReadBody(request);
					return new Reply(204, null, Array.Empty<byte>());
				case ("POST", 1, "sponsors"):
					var purchase = JsonNode.Parse(ReadBody(request)).AsObject();
					if (_data["web"]["usdPerUnit"][(string)purchase["CurrencyCode"] ?? ""] == null)
						return Error(400, $"Unknown currency \"{purchase["CurrencyCode"]}\".");
					_sponsoringPurchases.Add(purchase);
					return new Reply(204, null, Array.Empty<byte>());
				case ("GET", 1, "sponsors"):
					return Json(200, Sponsors());
				case ("GET", 2, "avatars"):
					var size = int.TryParse(request.QueryString["s"], out var s) ? Math.Clamp(s, 1, 512) : 80;
					return new Reply(200, "image/png", CreatePng(size, Convert.ToUInt32(path[1].Substring(0, 6), 16)));
				default:
					return Error(404, "Not found.");
			}
		}

		// Sync IDs are compared without case and separators: the app shows "ABCDE-12345" for "ABCDE12345".
		private static string SyncKey(string code) => new string(code.Where(char.IsLetterOrDigit).ToArray()).ToUpperInvariant();

		private SupportRequest SupportRequestFor(string ticketID)
		{
			if (!_supportRequests.TryGetValue(ticketID, out var supportRequest))
				_supportRequests[ticketID] = supportRequest = new SupportRequest();
			return supportRequest;
		}

		// One sponsor per mail address: its latest name, an avatar made from the address' hash, one entry per purchase in US dollars.
		private JsonArray Sponsors() => new JsonArray(_sponsoringPurchases
			.GroupBy(purchase => ((string)purchase["Mail"] ?? "").Trim().ToLowerInvariant())
			.Select(sponsor => (JsonNode)new JsonObject
			{
				["Name"] = sponsor.Last()["Name"]?.DeepClone(),
				["ImageUrl"] = $"{WebApiUrl}avatars/{Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(sponsor.Key)))}?d=color",
				["Data"] = new JsonArray(sponsor.Select(purchase => (JsonNode)new JsonObject
				{
					["App"] = purchase["App"]?.DeepClone(),
					["Platform"] = purchase["Platform"]?.DeepClone(),
					["Value"] = Math.Round((double)purchase["Price"] * (double)_data["web"]["usdPerUnit"][(string)purchase["CurrencyCode"]], 2),
				}).ToArray()),
			}).ToArray());
	}
}
