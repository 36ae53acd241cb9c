// The client of the maker's web API (cross platform sync, support requests, sponsors) at Metadata.WebApiBaseUrl.
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

using EoWCompanion.Core.DependencyServices;
using EoWCompanion.Core.Model.Data;
using EoWCompanion.Resources;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(EoWCompanion.Droid.DependencyServices.HttpClientService))]

namespace EoWCompanion.Droid.DependencyServices
{
    /// <summary>
    /// Each public call maps to one path under Metadata.WebApiBaseUrl. SendAsync returns a success
    /// flag and a body, and RequestAsync turns a failure into an HttpRequestException. Callers
    /// therefore differ in whether errors throw, come back as false, or come back as text.
    /// </summary>
    public class HttpClientService : IHttpClientService
    {
        /// <summary>
        /// Shared across all calls and instances, so connections are reused.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        public async Task<int> GetAffiliateCount(string uniqueID)
        {
            // Throws when the request fails; on success it reads the count field of the JSON body.
            return JObject.Parse(await RequestAsync(HttpMethod.Get, "affiliates/" + Uri.EscapeDataString(uniqueID)).ConfigureAwait(false))["count"].Value<int>();
        }

        public async Task<bool> VerifyUniqueID(string uniqueID)
        {
            // Uses the same path as GetAffiliateCount, but any non-success status here simply
            // yields false; network failures still throw from the client.
            return (await SendAsync(HttpMethod.Get, "affiliates/" + Uri.EscapeDataString(uniqueID)).ConfigureAwait(false)).Success;
        }

        public async Task<string> DownloadProgressDataAsync(string code)
        {
            var (success, body) = await SendAsync(HttpMethod.Get, "sync/" + Uri.EscapeDataString(code)).ConfigureAwait(false);
            // Errors are returned in-band, so callers must check for the ERROR: prefix rather than
            // catch an exception.
            return success ? body : "ERROR: " + body;
        }

        public async Task<string> UploadProgressDataAsync(string data, string code = null)
        {
            var content = new StringContent(data, Encoding.UTF8, "application/json");
            // Without a code, a new record is created by POST; with a code, that record is
            // replaced by PUT. Both answer with JSON that carries an id.
            var (success, body) = string.IsNullOrEmpty(code)
                ? await SendAsync(HttpMethod.Post, "sync", content).ConfigureAwait(false)
                : await SendAsync(HttpMethod.Put, "sync/" + Uri.EscapeDataString(code), content).ConfigureAwait(false);
            // On success the body's id is returned, for example the new code after a POST; a
            // failure returns the same ERROR: prefixed text as the download.
            return success ? JObject.Parse(body)["id"].Value<string>() : "ERROR: " + body;
        }

        public async Task<bool> AllowShowSubscriptionTabInfo()
        {
            return JObject.Parse(await RequestAsync(HttpMethod.Get, "subscription-tab-info").ConfigureAwait(false))["allow"].Value<bool>();
        }

        public Task SubmitSupportRequestDataAsync(string supportID, string contactType)
        {
            // Adds the package name, version and platform to the contact type, so the server can
            // tell which app build sent the request.
            var data = new { ContactType = contactType, App = AppInfo.PackageName, Version = AppInfo.VersionString, Platform = DeviceInfo.Platform.ToString() };
            return RequestAsync(HttpMethod.Post, "support/" + Uri.EscapeDataString(supportID), Json(data));
        }

        public Task SubmitSupportRequestLogsAsync(string supportID, string zipFile)
        {
            // Reads the whole zip into memory before sending; a missing file throws before any
            // request is made.
            var content = new ByteArrayContent(File.ReadAllBytes(zipFile));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
            return RequestAsync(HttpMethod.Put, $"support/{Uri.EscapeDataString(supportID)}/logs", content);
        }

        public Task ReportSponsoringPurchase(string name, string mail, string purchaseID, double price, string currencyCode)
        {
            var purchase = new { Name = name, Mail = mail, App = AppInfo.PackageName, Platform = DeviceInfo.Platform.ToString(), PurchaseID = purchaseID, Price = price, CurrencyCode = currencyCode };
            // A failed post surfaces as an HttpRequestException through RequestAsync.
            return RequestAsync(HttpMethod.Post, "sponsors", Json(purchase));
        }

        public async Task<Sponsor[]> GetSponsors()
        {
            // Deserialized straight into Sponsor[]; a failed request throws before any parsing
            // happens.
            return JsonConvert.DeserializeObject<Sponsor[]>(await RequestAsync(HttpMethod.Get, "sponsors").ConfigureAwait(false));
        }

        /// <summary>
        /// Serializes with default Json.NET settings, so property names go out exactly as written,
        /// such as ContactType.
        /// </summary>
        private static StringContent Json(object value) => new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");

        // The body of a successful answer, or the error text the server gave.
        private static async Task<(bool Success, string Body)> SendAsync(HttpMethod method, string path, HttpContent content = null)
        {
            // The request message is built on every call, because an HttpRequestMessage cannot be
            // sent twice.
            using (var response = await Client.SendAsync(new HttpRequestMessage(method, Metadata.WebApiBaseUrl + path) { Content = content }).ConfigureAwait(false))
            {
                // The body is read before the status check, so an error body can be passed on.
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (response.IsSuccessStatusCode)
                    return (true, body);
                // For a body starting with a brace, the error field is used. Otherwise, or when
                // that field is missing, the text falls back to status code and reason, for
                // example "404 Not Found".
                return (false, (body.StartsWith("{") ? JObject.Parse(body)["error"]?.Value<string>() : null) ?? $"{(int)response.StatusCode} {response.ReasonPhrase}");
            }
        }

        private static async Task<string> RequestAsync(HttpMethod method, string path, HttpContent content = null)
        {
            var (success, body) = await SendAsync(method, path, content).ConfigureAwait(false);
            // A throw expression, so every caller of RequestAsync sees a failure as an
            // HttpRequestException carrying the server's message.
            return success ? body : throw new HttpRequestException(body);
        }
    }
}
