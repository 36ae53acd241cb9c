/*
 * Gives strongly typed access to localized strings. One lazily created ResourceManager reads the
 * embedded resource set named after this class. Each static string property looks up its own key
 * under the culture held in Culture. Setting Culture changes what every later lookup returns, and
 * leaving it null makes the manager fall back to the current UI culture. A key absent from the
 * resource set yields null from GetString rather than an exception.
 */
namespace EoWCompanion.Core.Resources {
    using System.Globalization;
    using System.Resources;

    public partial class AppResources {

        /// <summary>
        /// Cached manager, built on the first read of ResourceManager and reused for every lookup
        /// after that.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Culture passed to every lookup. It is null until set, which makes lookups follow the
        /// thread's current UI culture.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Internal, so no instance can be created outside this assembly; every member shown is
        /// static.
        /// </summary>
        internal AppResources() {
        }

        public static ResourceManager ResourceManager {
            get {
                // ReferenceEquals bypasses any overloaded equality and simply tests whether the
                // cache is still unset.
                if (ReferenceEquals(resourceMan, null)) {
                    // The base name joins namespace and class name and must match the embedded
                    // .resources name; otherwise lookups throw MissingManifestResourceException.
                    resourceMan = new ResourceManager("EoWCompanion.Core.Resources.AppResources", typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the culture for all lookups below. Each property reads it afresh on every
        /// call, so a change applies to the next read without rebuilding the manager.
        /// </summary>
        public static CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                // Only changes the culture passed on later lookups; it neither clears nor reloads
                // the manager's cached resource sets.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each property below is a pass-through lookup whose key is the property's own name.
        /// Renaming a property without renaming the resource entry makes it return null.
        /// </summary>
        public static string ActionSheet_DeleteAll {
            get {
                return ResourceManager.GetString("ActionSheet_DeleteAll", resourceCulture);
            }
        }

        public static string AlertDialog_Action_Cancel {
            get {
                return ResourceManager.GetString("AlertDialog_Action_Cancel", resourceCulture);
            }
        }

        public static string AlertDialog_Action_No {
            get {
                return ResourceManager.GetString("AlertDialog_Action_No", resourceCulture);
            }
        }

        public static string AlertDialog_Action_OK {
            get {
                return ResourceManager.GetString("AlertDialog_Action_OK", resourceCulture);
            }
        }

        public static string AlertDialog_Action_Start {
            get {
                return ResourceManager.GetString("AlertDialog_Action_Start", resourceCulture);
            }
        }

        public static string AlertDialog_Action_Yes {
            get {
                return ResourceManager.GetString("AlertDialog_Action_Yes", resourceCulture);
            }
        }

        public static string AlertDialog_Message_DeleteMapData {
            get {
                return ResourceManager.GetString("AlertDialog_Message_DeleteMapData", resourceCulture);
            }
        }

        /// <summary>
        /// Paired with the next entry: the two hold separate wording for deleting progress, one
        /// named for the cloud case and one for the case without it.
        /// </summary>
        public static string AlertDialog_Message_DeleteProgressDataWithCloud {
            get {
                return ResourceManager.GetString("AlertDialog_Message_DeleteProgressDataWithCloud", resourceCulture);
            }
        }

        public static string AlertDialog_Message_DeleteProgressDataWithoutCloud {
            get {
                return ResourceManager.GetString("AlertDialog_Message_DeleteProgressDataWithoutCloud", resourceCulture);
            }
        }

        public static string AlertDialog_Message_FunctionLocked {
            get {
                return ResourceManager.GetString("AlertDialog_Message_FunctionLocked", resourceCulture);
            }
        }

        public static string AlertDialog_Message_NoMapDownloaded {
            get {
                return ResourceManager.GetString("AlertDialog_Message_NoMapDownloaded", resourceCulture);
            }
        }

        public static string AlertDialog_Message_RestartRequiredGeneric {
            get {
                return ResourceManager.GetString("AlertDialog_Message_RestartRequiredGeneric", resourceCulture);
            }
        }

        public static string AlertDialog_Title_Error {
            get {
                return ResourceManager.GetString("AlertDialog_Title_Error", resourceCulture);
            }
        }

        public static string AlertDialog_Title_FunctionLocked {
            get {
                return ResourceManager.GetString("AlertDialog_Title_FunctionLocked", resourceCulture);
            }
        }

        public static string AlertDialog_Title_RestartRequired {
            get {
                return ResourceManager.GetString("AlertDialog_Title_RestartRequired", resourceCulture);
            }
        }

        public static string AlertDialog_Title_SecurityQuestion {
            get {
                return ResourceManager.GetString("AlertDialog_Title_SecurityQuestion", resourceCulture);
            }
        }

        public static string AlertDialog_Title_State {
            get {
                return ResourceManager.GetString("AlertDialog_Title_State", resourceCulture);
            }
        }

        public static string AlertDialog_Title_Success {
            get {
                return ResourceManager.GetString("AlertDialog_Title_Success", resourceCulture);
            }
        }

        /// <summary>
        /// The Amiibo_HtmlContent_ entries are read like any other string; this code does no HTML
        /// processing on them.
        /// </summary>
        public static string Amiibo_HtmlContent_Drop {
            get {
                return ResourceManager.GetString("Amiibo_HtmlContent_Drop", resourceCulture);
            }
        }

        public static string Amiibo_HtmlContent_PrimaryReward {
            get {
                return ResourceManager.GetString("Amiibo_HtmlContent_PrimaryReward", resourceCulture);
            }
        }

        public static string Amiibo_HtmlContent_Release {
            get {
                return ResourceManager.GetString("Amiibo_HtmlContent_Release", resourceCulture);
            }
        }

        public static string Amiibo_HtmlContent_SecondaryReward {
            get {
                return ResourceManager.GetString("Amiibo_HtmlContent_SecondaryReward", resourceCulture);
            }
        }

        public static string AutomatonsPage_Title {
            get {
                return ResourceManager.GetString("AutomatonsPage_Title", resourceCulture);
            }
        }

        public static string BugreportPage_Title {
            get {
                return ResourceManager.GetString("BugreportPage_Title", resourceCulture);
            }
        }

        public static string CollectableRootPage_Title {
            get {
                return ResourceManager.GetString("CollectableRootPage_Title", resourceCulture);
            }
        }

        public static string ContactFormPage_Title {
            get {
                return ResourceManager.GetString("ContactFormPage_Title", resourceCulture);
            }
        }

        /// <summary>
        /// The CrossPlatformSyncViewModel_ keys carry the view model and method names in the key
        /// itself, so they must stay in step with the resource file.
        /// </summary>
        public static string CrossPlatformSyncViewModel_AlertMessage_KeepTrackOfYourSyncIDInfo {
            get {
                return ResourceManager.GetString("CrossPlatformSyncViewModel_AlertMessage_KeepTrackOfYourSyncIDInfo", resourceCulture);
            }
        }

        public static string CrossPlatformSyncViewModel_AlertMessage_ProgressRestored {
            get {
                return ResourceManager.GetString("CrossPlatformSyncViewModel_AlertMessage_ProgressRestored", resourceCulture);
            }
        }

        public static string CrossPlatformSyncViewModel_OnDownloadCommandExecute_SecurityQuestion {
            get {
                return ResourceManager.GetString("CrossPlatformSyncViewModel_OnDownloadCommandExecute_SecurityQuestion", resourceCulture);
            }
        }
    }
}
