using System;
using System.Collections.Generic;
using System.Linq;

namespace EoWCompanion.Resources
{
    /// <summary>
    /// Fixed data of the app: products and what they unlock, languages, alternative icons and themes,
    /// and the base addresses of the web services the app calls.
    /// </summary>
    public static class Metadata
    {
        public enum AdMobType
        {
            Banner,
            Interstitial
        }

        /// <summary>
        /// Every product id is this prefix plus a suffix; changing it changes every store id below.
        /// </summary>
        private const string ProductPrefix = "com.zalvavex.eowcompanion.";

        /// <summary>
        /// Declared before SubscriptionUnlocks because static initialisers run in text order;
        /// placed after it, this array would still be null there and the type would fail to load.
        /// </summary>
        private static readonly string[] AllPagesUnlocks =
        {
            "viewModel:AutomatonsViewModel",
            "viewModel:SmoothieRecipesViewModel",
            "viewModel:SpeedrunViewModel",
            "viewModel:SpeedrunLeaderboardRootViewModel",
            "viewModel:EnemyRootViewModel",
            "guide:echo_locations.html"
        };

        /// <summary>
        /// 6 + 2 = 8 unlocks, the same array for all eight subscriptions.
        /// </summary>
        private static readonly string[] SubscriptionUnlocks = AllPagesUnlocks.Concat(new[] { "special:RemoveAds", "saveslots:10" }).ToArray();

        #region Web services

        /// <summary>
        /// speedrun.com API v1; the environment variable EOW_SPEEDRUN_API_URL overrides it.
        /// </summary>
        public static string SpeedrunApiBaseUrl => GetBaseUrl("EOW_SPEEDRUN_API_URL", "https://www.speedrun.com/api/v1/");

        /// <summary>
        /// The maker's web API (sponsors, cross platform sync, support requests); the environment variable EOW_WEB_API_URL overrides it.
        /// </summary>
        public static string WebApiBaseUrl => GetBaseUrl("EOW_WEB_API_URL", "https://api.zalvavex.com/eowcompanion/v1/");

        /// <summary>
        /// The host of the map packages (MBTiles files by download tag); the environment variable EOW_MAP_DOWNLOAD_URL overrides it.
        /// </summary>
        public static string MapDownloadBaseUrl => GetBaseUrl("EOW_MAP_DOWNLOAD_URL", "https://maps.zalvavex.com/eowcompanion/");

        #endregion

        #region App

        /// <summary>
        /// Name of the file holding the device identifier; also the passphrase of exported data.
        /// </summary>
        public static string Identifier => "eowcompanion.identifier";

        /// <summary>
        /// Link to share the app, {0} is the device identifier.
        /// </summary>
        public static string ShareAppUrlTemplate => "https://www.zalvavex.com/eowcompanion/share/?ref={0}";

        public static string TranslatorsContent => "<b>Translations</b><br />English: ZalvaVex";

        public static string[] FullySupportedLanguages { get; } = { "en" };

        /// <summary>
        /// Languages the user may choose whose texts are not all translated: a text missing in the language is shown in English.
        /// </summary>
        public static string[] PartialSupportedLanguages { get; } = { "de", "fr" };

        /// <summary>
        /// en, de, fr in this order; it has to stay after the two arrays it joins.
        /// </summary>
        public static string[] SupportedLanguages { get; } = FullySupportedLanguages.Concat(PartialSupportedLanguages).ToArray();

        public static string GetAdMobSecret(string platform, AdMobType type)
        {
            // no ad unit ids are shipped
            return string.Empty;
        }

        #endregion

        #region In-app purchases

        /// <summary>
        /// These ids also key InAppPurchaseUnlockMapping, whose ToDictionary throws on a duplicate,
        /// so none may equal a one-off product id. SubscriptionGrouping splits them 4 and 4 by
        /// prefix; neither prefix starts the other.
        /// </summary>
        public static string[] InAppPurchaseSubscriptionProductIdentifiers { get; } =
        {
            ProductPrefix + "subfullunlock.monthly",
            ProductPrefix + "subfullunlock.quarterly",
            ProductPrefix + "subfullunlock.halfyearly",
            ProductPrefix + "subfullunlock.yearly",
            ProductPrefix + "suballfullunlock.monthly",
            ProductPrefix + "suballfullunlock.quarterly",
            ProductPrefix + "suballfullunlock.halfyearly",
            ProductPrefix + "suballfullunlock.yearly"
        };

        public static string[] InAppPurchaseTipProductIdentifiers { get; } =
        {
            ProductPrefix + "tiptiny",
            ProductPrefix + "tipsmall",
            ProductPrefix + "tipbig",
            ProductPrefix + "tipglorious"
        };

        /// <summary>
        /// The same array instance as the tips, so a change to one shows in both.
        /// </summary>
        public static string[] InAppPurchaseConsumableProductIdentifiers { get; } = InAppPurchaseTipProductIdentifiers;

        /// <summary>
        /// 7 one-off ids, 4 tips and 8 subscriptions make 19; the tip and subscription arrays must
        /// be initialised above this.
        /// </summary>
        public static string[] InAppPurchaseAllProductIdentifiers { get; } = new[]
        {
            ProductPrefix + "removeads",
            ProductPrefix + "allpages",
            ProductPrefix + "automatons",
            ProductPrefix + "smoothierecipes",
            ProductPrefix + "speedrun",
            ProductPrefix + "monster",
            ProductPrefix + "echoes"
        }.Concat(InAppPurchaseTipProductIdentifiers).Concat(InAppPurchaseSubscriptionProductIdentifiers).ToArray();

        /// <summary>
        /// Subscription group (its id names the PURCHASE_*_HEADER/_FEATURES texts) → the subscriptions in it.
        /// </summary>
        public static IDictionary<string, string[]> SubscriptionGrouping { get; } = new Dictionary<string, string[]>
        {
            { ProductPrefix + "subunlockall", InAppPurchaseSubscriptionProductIdentifiers.Where(p => p.StartsWith(ProductPrefix + "subfullunlock.")).ToArray() },
            { ProductPrefix + "subglobalunlockall", InAppPurchaseSubscriptionProductIdentifiers.Where(p => p.StartsWith(ProductPrefix + "suballfullunlock.")).ToArray() }
        };

        /// <summary>
        /// Product → the unlocks it grants (special:RemoveAds, viewModel:{type name}, mode:{key}, saveslots:{n}, guide:{content file}).
        /// </summary>
        public static IDictionary<string, string[]> InAppPurchaseUnlockMapping { get; } = new Dictionary<string, string[]>
        {
            { ProductPrefix + "removeads", new[] { "special:RemoveAds" } },
            { ProductPrefix + "allpages", AllPagesUnlocks },
            { ProductPrefix + "automatons", new[] { "viewModel:AutomatonsViewModel" } },
            { ProductPrefix + "smoothierecipes", new[] { "viewModel:SmoothieRecipesViewModel" } },
            { ProductPrefix + "speedrun", new[] { "viewModel:SpeedrunViewModel", "viewModel:SpeedrunLeaderboardRootViewModel" } },
            { ProductPrefix + "monster", new[] { "viewModel:EnemyRootViewModel" } },
            { ProductPrefix + "echoes", new[] { "guide:echo_locations.html" } }
        }.Concat(InAppPurchaseSubscriptionProductIdentifiers.Select(p => new KeyValuePair<string, string[]>(p, SubscriptionUnlocks)))
            .ToDictionary(p => p.Key, p => p.Value);

        /// <summary>
        /// Unlock → the single product that grants it, so that an owned unlock brings the other unlocks of its product along.
        /// </summary>
        public static IDictionary<string, string> InAppPurchaseReverseUnlockMapping { get; } = new Dictionary<string, string>
        {
            { "special:RemoveAds", ProductPrefix + "removeads" },
            { "viewModel:AutomatonsViewModel", ProductPrefix + "automatons" },
            { "viewModel:SmoothieRecipesViewModel", ProductPrefix + "smoothierecipes" },
            { "viewModel:SpeedrunViewModel", ProductPrefix + "speedrun" },
            { "viewModel:EnemyRootViewModel", ProductPrefix + "monster" },
            { "guide:echo_locations.html", ProductPrefix + "echoes" }
        };

        /// <summary>
        /// The view models that are sold: locked until a viewModel:{name} unlock is owned.
        /// </summary>
        public static HashSet<string> GetDefaultLockedViewModels()
        {
            // "viewModel:AutomatonsViewModel" becomes "AutomatonsViewModel"; the guide entry is
            // dropped, leaving 5 names. A new set is built on each call, so callers may change it.
            return new HashSet<string>(AllPagesUnlocks.Where(u => u.StartsWith("viewModel:")).Select(u => u.Substring("viewModel:".Length)));
        }

        /// <summary>
        /// The modes that are locked until a mode:{key} unlock is owned (none).
        /// </summary>
        public static HashSet<string> GetDefaultLockedModes()
        {
            // A new empty set on each call.
            return new HashSet<string>();
        }

        #endregion

        #region Alternative icons and themes

        public static IEnumerable<string> AlternativeAppIconsFree { get; } = new[] { "Icon_Link" };

        public static IDictionary<string, int> AlternativeAppIconsWithUnlockRequirement { get; } = new Dictionary<string, int>
        {
            { "Icon_Korok", 1 },
            { "Icon_SwordRune", 3 },
            { "Icon_ZonaiRune", 5 }
        };

        public static IDictionary<string, string> AlternativeAppIconsWithSpecificUnlockRequirement { get; } = new Dictionary<string, string>
        {
            { "Icon_Special", "viewModel:SpeedrunViewModel" }
        };

        /// <summary>
        /// UWPInspired is not free; it is listed in AlternativeAppThemesWithUnlockRequirement
        /// below.
        /// </summary>
        public static IEnumerable<Theme> AlternativeAppThemesFree { get; } = new[] { Theme.System, Theme.Dark, Theme.Light };

        public static IDictionary<Theme, int> AlternativeAppThemesWithUnlockRequirement { get; } = new Dictionary<Theme, int>
        {
            { Theme.UWPInspired, 1 }
        };

        public static IDictionary<Theme, string> AlternativeAppThemesWithSpecificUnlockRequirement { get; } = new Dictionary<Theme, string>();

        #endregion

        private static string GetBaseUrl(string environmentVariable, string defaultUrl)
        {
            // Read on each access, so a change to the variable takes effect on the next call.
            var url = Environment.GetEnvironmentVariable(environmentVariable);
            // An unset or empty variable gives the built-in default.
            return string.IsNullOrEmpty(url) ? defaultUrl : url;
        }
    }
}
