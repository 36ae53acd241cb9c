// speedrun.com API v1 of the stand-in web server: the game's leaderboards (places computed from the runs' primary times),
// category variables, users, platforms and regions, each wrapped in {"data": ...}; unknown ids get a 404 error body.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace WebServices
{
	public partial class WebServer
	{
		private Reply Speedrun(string[] path)
		{
			var api = _data["speedrun"];
			var categories = api["categories"];
			if (path.Length == 4 && path[0] == "leaderboards" && path[2] == "category")
			{
				if (path[1] != (string)api["game"])
					return SpeedrunError($"Game \"{path[1]}\" could not be found.");
				return categories[path[3]] is JsonNode category ? Data(Leaderboard(path[1], path[3], category)) : SpeedrunError($"Category \"{path[3]}\" could not be found.");
			}
			if (path.Length == 3 && path[0] == "categories" && path[2] == "variables")
				return categories[path[1]] is JsonNode category
					? Data(new JsonArray(category["variables"].AsArray().Select(Variable).ToArray()))
					: SpeedrunError($"Category \"{path[1]}\" could not be found.");
			if (path.Length != 2 || !new[] { "users", "platforms", "regions" }.Contains(path[0]))
				return SpeedrunError("The requested resource could not be found.");
			var item = api[path[0]][path[1]];
			if (item == null)
				return SpeedrunError($"The {path[0].TrimEnd('s')} \"{path[1]}\" could not be found.");
			// Users, platforms and regions carry only an id and names here (users also a
			// location); speedrun.com's resources also carry fields such as weblink and links.
			return Data(path[0] switch
			{
				"users" => new JsonObject
				{
					["id"] = path[1],
					["names"] = new JsonObject { ["international"] = item["name"]?.DeepClone(), ["japanese"] = item["japanese"]?.DeepClone() },
					["location"] = item["country"] == null ? null : new JsonObject
					{
						["country"] = new JsonObject { ["code"] = item["country"].DeepClone(), ["names"] = new JsonObject { ["international"] = item["countryName"]?.DeepClone() } },
					},
				},
				"platforms" => new JsonObject { ["id"] = path[1], ["name"] = item["name"]?.DeepClone(), ["released"] = item["released"]?.DeepClone() },
				_ => new JsonObject { ["id"] = path[1], ["name"] = item.DeepClone() },
			});
		}

		private static Reply Data(JsonNode data) => Json(200, new JsonObject { ["data"] = data });

		private static Reply SpeedrunError(string message) => Json(404, new JsonObject { ["status"] = 404, ["message"] = message });

		private static double Time(JsonNode run) => (double)run["time"];

		private JsonObject Leaderboard(string game, string categoryID, JsonNode category)
		{
			var runs = category["runs"].AsArray().OrderBy(Time).ToList();
			return new JsonObject
			{
				["game"] = game,
				["category"] = categoryID,
				["runs"] = new JsonArray(runs.Select(run => (JsonNode)new JsonObject
				{
					["place"] = runs.Count(other => Time(other) < Time(run)) + 1,
					["run"] = Run(game, categoryID, run),
				}).ToArray()),
			};
		}

		/// <summary>
		/// Every run is reported as verified, with its submission time as the verify-date, and with
		/// a real time equal to its primary time and loadless and in-game times fixed at 0;
		/// speedrun.com reports each run's own status and measured times.
		/// </summary>
		private JsonObject Run(string game, string categoryID, JsonNode run) => new JsonObject
		{
			["id"] = run["id"]?.DeepClone(),
			["game"] = game,
			["category"] = categoryID,
			["videos"] = run["video"] == null ? null : new JsonObject { ["links"] = new JsonArray(new JsonObject { ["uri"] = run["video"].DeepClone() }) },
			["comment"] = run["comment"]?.DeepClone(),
			["status"] = new JsonObject { ["status"] = "verified", ["verify-date"] = run["submitted"]?.DeepClone() },
			["players"] = new JsonArray(run["players"].AsArray().Select(player => (JsonNode)(player is JsonValue
				? new JsonObject { ["rel"] = "user", ["id"] = player.DeepClone(), ["uri"] = SpeedrunApiUrl + "users/" + (string)player }
				: new JsonObject { ["rel"] = "guest", ["name"] = player["name"]?.DeepClone() })).ToArray()),
			["date"] = run["date"]?.DeepClone(),
			["submitted"] = run["submitted"]?.DeepClone(),
			["times"] = new JsonObject { ["primary_t"] = Time(run), ["realtime_t"] = Time(run), ["realtime_noloads_t"] = 0, ["ingame_t"] = 0 },
			["system"] = new JsonObject { ["platform"] = run["platform"]?.DeepClone(), ["emulated"] = run["emulated"]?.DeepClone(), ["region"] = run["region"]?.DeepClone() },
			["values"] = run["values"]?.DeepClone(),
		};

		private static JsonNode Variable(JsonNode variable) => new JsonObject
		{
			["id"] = variable["id"]?.DeepClone(),
			["name"] = variable["name"]?.DeepClone(),
			["values"] = new JsonObject
			{
				["values"] = new JsonObject(variable["values"].AsObject().Select(value =>
					KeyValuePair.Create(value.Key, (JsonNode)new JsonObject { ["label"] = value.Value?.DeepClone(), ["rules"] = null }))),
			},
		};
	}
}
