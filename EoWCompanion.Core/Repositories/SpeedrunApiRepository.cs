/*
 * Downloads leaderboards from the speedrun API over HTTP and turns the raw stubs into
 * SpeedrunLeaderboard objects. For each category it fetches the leaderboard, trims it to the top
 * places, and fetches the category's variables. Then, for every remaining run, it swaps player,
 * platform and region IDs for downloaded records and turns variable IDs into readable name/label
 * pairs. Player, platform and region lookups are cached per call and shared across all requested
 * categories, so each distinct ID is downloaded at most once per call. The synchronous path stops
 * at place 10 and 10 players; the asynchronous path stops at place 25 and 25 players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Model.Data.SpeedrunStubs;
using EoWCompanion.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EoWCompanion.Core.Repositories
{
    /// <summary>
    /// Has no fields; every leaderboard call builds its own WebClient and its own caches.
    /// </summary>
    public class SpeedrunApiRepository : ISpeedrunApiRepository
    {
        /// <summary>
        /// Fetches one category's leaderboard through GetLederboard and returns only its entries.
        /// </summary>
        public SpeedrunEntry[] GetEntries(SpeedrunCategory category)
        {
            return GetLederboard(category).Entries;
        }

        /// <summary>
        /// Delegates to GetLeaderboards with a single category and takes the first result, or null
        /// if the sequence is empty.
        /// </summary>
        public SpeedrunLeaderboard GetLederboard(SpeedrunCategory category)
        {
            return GetLeaderboards(category).FirstOrDefault();
        }

        /// <summary>
        /// Resolves leaderboards for the given categories in the order passed, making several
        /// blocking HTTP requests per category on one WebClient.
        /// </summary>
        public IEnumerable<SpeedrunLeaderboard> GetLeaderboards(params SpeedrunCategory[] categories)
        {
            // These caches live only for this call but are shared by every category in it, so a
            // player appearing in two categories is downloaded once.
            Dictionary<string, SpeedrunPlayerStub> playerCache = new Dictionary<string, SpeedrunPlayerStub>();
            Dictionary<string, SpeedrunPlatformStub> platformCache = new Dictionary<string, SpeedrunPlatformStub>();
            Dictionary<string, SpeedrunRegionStub> regionCache = new Dictionary<string, SpeedrunRegionStub>();
            List<SpeedrunLeaderboardStub> leaderboards = new List<SpeedrunLeaderboardStub>();

            using (WebClient client = new WebClient())
            {
                foreach (SpeedrunCategory category in categories)
                {
                    // Each URL is built by appending the path straight onto
                    // Metadata.SpeedrunApiBaseUrl, so that base must end with a slash.
                    string leaderboardJson = client.DownloadString($"{Metadata.SpeedrunApiBaseUrl}leaderboards/{category.GameID}/category/{category.Key}");
                    // The payload sits under a top-level data property; when it is missing, an
                    // empty object is deserialized instead. The name comes from the category, not
                    // from the response.
                    SpeedrunLeaderboardStub leaderboard = JsonConvert.DeserializeObject<SpeedrunLeaderboardStub>(JObject.Parse(leaderboardJson)["data"]?.ToString() ?? "{}");
                    leaderboard.Name = category.Name;
                    leaderboards.Add(leaderboard);

                    List<SpeedrunRunPlacementStub> runs = leaderboard.Runs.ToList();
                    // Runs are kept up to, but not including, the first one placed past 10. For
                    // places 1 to 12, the run with Place 11 is at index 10, so Take(10) keeps
                    // places 1 to 10. Runs tied at place 10 all stay. If no run passes 10, the
                    // list is left unchanged.
                    SpeedrunRunPlacementStub placementToRemove = runs.FirstOrDefault(r => r.Place > 10);
                    if (!(placementToRemove is null))
                        leaderboard.Runs = runs.Take(runs.IndexOf(placementToRemove)).ToArray();

                    // Variables are fetched once per category and used below to translate each
                    // run's value IDs.
                    string variablesJson = client.DownloadString($"{Metadata.SpeedrunApiBaseUrl}categories/{category.Key}/variables");
                    SpeedrunVariableStub[] variables = JsonConvert.DeserializeObject<SpeedrunVariableStub[]>(JObject.Parse(variablesJson)["data"]?.ToString() ?? "[]");
                    foreach (SpeedrunRunPlacementStub run in leaderboard.Runs)
                    {
                        List<SpeedrunPlayerStub> players = new List<SpeedrunPlayerStub>();

                        // Players with a null or empty ID are left out of the rebuilt list, and at
                        // most 10 players are kept per run.
                        foreach (SpeedrunPlayerStub player in run.Run.Players.Where(p => !string.IsNullOrEmpty(p.ID)))
                        {
                            if (players.Count >= 10)
                                break;

                            // On a cache miss the user is downloaded once; later runs in any
                            // category reuse the same instance.
                            if (!playerCache.ContainsKey(player.ID))
                            {
                                string speedrunUserRequestResult = client.DownloadString($"{Metadata.SpeedrunApiBaseUrl}users/{player.ID}");
                                SpeedrunPlayerStub playerStub = JsonConvert.DeserializeObject<SpeedrunPlayerStub>(JObject.Parse(speedrunUserRequestResult)["data"]?.ToString() ?? "{}");
                                playerCache.Add(player.ID, playerStub);
                            }

                            players.Add(playerCache[player.ID]);
                        }

                        // Replaces the run's player references with the downloaded records, in
                        // their original order.
                        run.Run.Players = players.ToArray();

                        // Platform and region use the same cache-then-assign pattern; an empty ID
                        // leaves the corresponding property untouched.
                        if (!string.IsNullOrEmpty(run.Run.System.PlatformID))
                        {
                            if (!platformCache.ContainsKey(run.Run.System.PlatformID))
                            {
                                string platformJson = client.DownloadString($"{Metadata.SpeedrunApiBaseUrl}platforms/{run.Run.System.PlatformID}");
                                platformCache.Add(run.Run.System.PlatformID, JsonConvert.DeserializeObject<SpeedrunPlatformStub>(JObject.Parse(platformJson)["data"]?.ToString() ?? "{}"));
                            }
                            run.Run.System.Platform = platformCache[run.Run.System.PlatformID];
                        }

                        if (!string.IsNullOrEmpty(run.Run.System.RegionID))
                        {
                            if (!regionCache.ContainsKey(run.Run.System.RegionID))
                            {
                                string regionJson = client.DownloadString($"{Metadata.SpeedrunApiBaseUrl}regions/{run.Run.System.RegionID}");
                                regionCache.Add(run.Run.System.RegionID, JsonConvert.DeserializeObject<SpeedrunRegionStub>(JObject.Parse(regionJson)["data"]?.ToString() ?? "{}"));
                            }
                            run.Run.System.Region = regionCache[run.Run.System.RegionID];
                        }

                        // Run values come as variable ID to value ID and are rebuilt as variable
                        // name to value label. Entries with an unknown variable or value ID are
                        // dropped. If two variables share a name, only the first one seen is kept,
                        // which also keeps Add from throwing on a duplicate key.
                        Dictionary<string, string> filteredValues = new Dictionary<string, string>();

                        foreach (KeyValuePair<string, string> value in run.Run.Values)
                        {
                            SpeedrunVariableStub variable = variables.FirstOrDefault(v => v.ID == value.Key);
                            if (variable != null && variable.Values.Values.ContainsKey(value.Value) && !filteredValues.ContainsKey(variable.Name))
                                filteredValues.Add(variable.Name, variable.Values.Values[value.Value].Label);
                        }

                        run.Run.Values = filteredValues;
                    }
                }

                // Select is deferred: LoadFromLeaderboardStub runs only when the caller enumerates
                // the result, and again on each enumeration.
                return leaderboards.Select(SpeedrunLeaderboard.LoadFromLeaderboardStub);
            }
        }

        /// <summary>
        /// Asynchronous counterpart of GetEntries; ConfigureAwait(false) lets the continuation run
        /// without returning to the caller's context.
        /// </summary>
        public async Task<SpeedrunEntry[]> GetEntriesAsync(SpeedrunCategory category)
        {
            return (await GetLederboardAsync(category).ConfigureAwait(false)).Entries;
        }

        public async Task<SpeedrunLeaderboard> GetLederboardAsync(SpeedrunCategory category)
        {
            return (await GetLeaderboardsAsync(category).ConfigureAwait(false)).FirstOrDefault();
        }

        /// <summary>
        /// Follows GetLeaderboards step by step with awaited downloads, but keeps runs up to place
        /// 25 and up to 25 players per run. Requests are awaited one at a time, never in parallel.
        /// </summary>
        public async Task<IEnumerable<SpeedrunLeaderboard>> GetLeaderboardsAsync(params SpeedrunCategory[] categories)
        {
            Dictionary<string, SpeedrunPlayerStub> playerCache = new Dictionary<string, SpeedrunPlayerStub>();
            Dictionary<string, SpeedrunPlatformStub> platformCache = new Dictionary<string, SpeedrunPlatformStub>();
            Dictionary<string, SpeedrunRegionStub> regionCache = new Dictionary<string, SpeedrunRegionStub>();
            List<SpeedrunLeaderboardStub> leaderboards = new List<SpeedrunLeaderboardStub>();

            using (WebClient client = new WebClient())
            {
                foreach (SpeedrunCategory category in categories)
                {
                    string leaderboardJson = await client.DownloadStringTaskAsync($"{Metadata.SpeedrunApiBaseUrl}leaderboards/{category.GameID}/category/{category.Key}").ConfigureAwait(false);
                    SpeedrunLeaderboardStub leaderboard = JsonConvert.DeserializeObject<SpeedrunLeaderboardStub>(JObject.Parse(leaderboardJson)["data"]?.ToString() ?? "{}");
                    leaderboard.Name = category.Name;
                    leaderboards.Add(leaderboard);

                    List<SpeedrunRunPlacementStub> runs = leaderboard.Runs.ToList();
                    // Same trimming as the synchronous path with a cut-off of 25: the first run
                    // placed past 25 and every run after it are dropped.
                    SpeedrunRunPlacementStub placementToRemove = runs.FirstOrDefault(r => r.Place > 25);
                    if (!(placementToRemove is null))
                        leaderboard.Runs = runs.Take(runs.IndexOf(placementToRemove)).ToArray();

                    string variablesJson = await client.DownloadStringTaskAsync($"{Metadata.SpeedrunApiBaseUrl}categories/{category.Key}/variables").ConfigureAwait(false);
                    SpeedrunVariableStub[] variables = JsonConvert.DeserializeObject<SpeedrunVariableStub[]>(JObject.Parse(variablesJson)["data"]?.ToString() ?? "[]");
                    foreach (SpeedrunRunPlacementStub run in leaderboard.Runs)
                    {
                        List<SpeedrunPlayerStub> players = new List<SpeedrunPlayerStub>();

                        foreach (SpeedrunPlayerStub player in run.Run.Players.Where(p => !string.IsNullOrEmpty(p.ID)))
                        {
                            if (players.Count >= 25)
                                break;

                            if (!playerCache.ContainsKey(player.ID))
                            {
                                string speedrunUserRequestResult = await client.DownloadStringTaskAsync($"{Metadata.SpeedrunApiBaseUrl}users/{player.ID}").ConfigureAwait(false);
                                SpeedrunPlayerStub playerStub = JsonConvert.DeserializeObject<SpeedrunPlayerStub>(JObject.Parse(speedrunUserRequestResult)["data"]?.ToString() ?? "{}");
                                playerCache.Add(player.ID, playerStub);
                            }

                            players.Add(playerCache[player.ID]);
                        }

                        run.Run.Players = players.ToArray();

                        if (!string.IsNullOrEmpty(run.Run.System.PlatformID))
                        {
                            if (!platformCache.ContainsKey(run.Run.System.PlatformID))
                            {
                                string platformJson = await client.DownloadStringTaskAsync($"{Metadata.SpeedrunApiBaseUrl}platforms/{run.Run.System.PlatformID}").ConfigureAwait(false);
                                platformCache.Add(run.Run.System.PlatformID, JsonConvert.DeserializeObject<SpeedrunPlatformStub>(JObject.Parse(platformJson)["data"]?.ToString() ?? "{}"));
                            }
                            run.Run.System.Platform = platformCache[run.Run.System.PlatformID];
                        }

                        if (!string.IsNullOrEmpty(run.Run.System.RegionID))
                        {
                            if (!regionCache.ContainsKey(run.Run.System.RegionID))
                            {
                                string regionJson = await client.DownloadStringTaskAsync($"{Metadata.SpeedrunApiBaseUrl}regions/{run.Run.System.RegionID}").ConfigureAwait(false);
                                regionCache.Add(run.Run.System.RegionID, JsonConvert.DeserializeObject<SpeedrunRegionStub>(JObject.Parse(regionJson)["data"]?.ToString() ?? "{}"));
                            }
                            run.Run.System.Region = regionCache[run.Run.System.RegionID];
                        }

                        Dictionary<string, string> filteredValues = new Dictionary<string, string>();
                        foreach (KeyValuePair<string, string> value in run.Run.Values)
                        {
                            SpeedrunVariableStub variable = variables.FirstOrDefault(v => v.ID == value.Key);
                            if (variable != null && variable.Values.Values.ContainsKey(value.Value) && !filteredValues.ContainsKey(variable.Name))
                                filteredValues.Add(variable.Name, variable.Values.Values[value.Value].Label);
                        }

                        run.Run.Values = filteredValues;
                    }
                }

                // As in the synchronous path, the conversion is deferred until enumeration.
                return leaderboards.Select(SpeedrunLeaderboard.LoadFromLeaderboardStub);
            }
        }
    }
}
