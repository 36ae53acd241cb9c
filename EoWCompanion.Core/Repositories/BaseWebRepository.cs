/*
 * Fetches a URL with a Basic authorization header and a JSON Accept header, then deserializes the
 * body into T on a worker thread.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using EoWCompanion.Core.Helpers;
using Newtonsoft.Json;

namespace EoWCompanion.Core.Repositories
{
    public abstract class BaseWebRepository
    {
        private HttpClient CreateHttpClient()
        {
            var httpClient = HttpClientHelper.GetClient();
            // The header value is the Base64 form of the UTF-8 "user:password" string, as Basic
            // authentication expects.
            httpClient.DefaultRequestHeaders.Authorization =
                new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes("API_USERNAME:API_PASSWORD")));
            httpClient.DefaultRequestHeaders.Accept.Add(
                new MediaTypeWithQualityHeaderValue("application/json"));
            return httpClient;
        }

        protected async Task<T> GetAsync<T>(string url) where T : new()
        {
            var client = CreateHttpClient();

            // Any failure in the download or in deserialization falls through to return a fresh T,
            // so callers get an empty object instead of an exception.
            try
            {
                var response = await client.GetStringAsync(url);
                return await Task.Run(() => JsonConvert.DeserializeObject<T>(response));
            }
            catch
            {
            }
            return new T();
        }
    }
}
