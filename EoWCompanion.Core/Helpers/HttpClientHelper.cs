using System;
using System.Net.Http;

namespace EoWCompanion.Core.Helpers
{
    public static class HttpClientHelper
    {
        // one client per caller: callers set its default headers
        public static HttpClient GetClient()
        {
            // Requests running past 30 seconds are cancelled with a TaskCanceledException.
            return new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        }
    }
}
