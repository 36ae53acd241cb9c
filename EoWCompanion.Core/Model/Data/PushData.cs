/*
 * PushData records a received push notification. FromPushNotification builds it from the raw
 * payload by taking the title and message from known keys and copying the whole payload into
 * CustomData, where Icon is read. DoesMatch offers a case-insensitive substring search for the
 * list filter. The class is serialized with Json.NET.
 */
namespace EoWCompanion.Core.Model.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using JetBrains.Annotations;
    using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

    using Newtonsoft.Json;

    using SQLite;

    [Serializable]
    public class PushData : ISearchable
    {
        public string UniqueID { get; set; }

        /// <summary>
        /// Exposes UniqueID under the name ISearchable expects. It is ignored by SQLite and JSON.
        /// </summary>
        [Ignore, JsonIgnore]
        public string Key => this.UniqueID;

        public Dictionary<string, string> CustomData { get; set; }

        [JsonIgnore]
        public string Icon
        {
            get
            {
                // Returns null when the payload carried no "icon" entry.
                if (!this.CustomData.ContainsKey("icon"))
                {
                    return null;
                }

                return this.CustomData["icon"];
            }
        }

        [JsonIgnore]
        public bool HasIcon => !string.IsNullOrEmpty(this.Icon);

        public string Title { get; set; }

        public string Message { get; set; }

        public bool Sticky { get; set; }

        public DateTime Received { get; set; }

        /// <summary>
        /// Starts with an empty dictionary, so FromPushNotification and Icon can use it
        /// immediately.
        /// </summary>
        public PushData()
        {
            this.CustomData = new Dictionary<string, string>();
        }

        [NotNull]
        public static PushData FromPushNotification([NotNull]IDictionary<string, string> input)
        {
            var title = input.ContainsKey("title") ? input["title"] : string.Empty;
            // Falls back from "message" to "body" to an empty string. For example, {"body":"Hi"}
            // gives Message "Hi".
            var message = input.ContainsKey("message") ? input["message"] : (input.ContainsKey("body") ? input["body"] : string.Empty);

            var result = new PushData
                             {
                                 UniqueID = $"{Guid.NewGuid()}",
                                 Title = title,
                                 Message = message,
                                 Received = DateTime.Now
                             };

            if (input.Any())
            {
                // Every payload entry is copied, including title and message.
                foreach (var entry in input)
                {
                    result.CustomData.Add(entry.Key, entry.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// An empty filter matches everything. Otherwise the filter is searched as a lowercase
        /// substring of the title, message, received time and custom data values; keys are left
        /// out.
        /// </summary>
        public bool DoesMatch(string filter)
        {
            if (string.IsNullOrEmpty(filter))
            {
                return true;
            }

            var builder = new StringBuilder();
            builder.AppendLine(this.Title);
            builder.AppendLine(this.Message);
            // "r" is the RFC 1123 pattern, so day and month names appear in English regardless of
            // culture.
            builder.AppendLine(this.Received.ToString("r"));

            if (this.CustomData != null && this.CustomData.Any())
            {
                foreach (var entry in this.CustomData)
                {
                    builder.AppendLine(entry.Value);
                }
            }

            return builder.ToString().ToLower().Contains(filter.ToLower());
        }
    }
}
