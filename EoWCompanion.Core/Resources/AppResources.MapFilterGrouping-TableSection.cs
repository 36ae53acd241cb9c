/*
 * Exposes localized user-interface text as read-only static string properties on AppResources. The
 * texts cover map filters and tap interactions, the map, master-trial and migration pages, save
 * sync between modes, progress dialogs, purchase and tip products, push messages, recipes,
 * sharing, speedrun timing, sponsoring, statistics and settings sections. Every getter makes the
 * same single call: it passes its key and the class's shared resourceCulture to the shared
 * ResourceManager and returns the result unchanged. Nothing is cached or formatted at this level,
 * so each read reflects whichever culture and resources are in effect at that moment. The quoted
 * key, not the property name, decides which entry is found.
 */
namespace EoWCompanion.Core.Resources {
    public partial class AppResources {

        /// <summary>
        /// Label for the shops filter group. GetString returns null, not an exception, when no
        /// entry with this exact name exists in the chosen culture or any of its fallbacks. A
        /// mistyped key therefore shows up only at run time, as a missing label, and never as a
        /// build error.
        /// </summary>
        public static string MapFilterGrouping_shops {
            get {
                // resourceCulture is read anew on each call, and when it is null the manager uses
                // the calling thread's current UI culture. Lookup walks from the specific culture
                // to the neutral resources. With a culture of fr-CA, for example, an entry absent
                // from fr-CA is taken from fr, then from the neutral resources, and null comes
                // back only if all three lack it.
                return ResourceManager.GetString("MapFilterGrouping_shops", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label for the special filter group. Like its neighbours it carries the
        /// MapFilterGrouping_ prefix, which keeps related keys together in the resource table and
        /// has no effect on lookup.
        /// </summary>
        public static string MapFilterGrouping_special {
            get {
                return ResourceManager.GetString("MapFilterGrouping_special", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label for the user-marker filter group. Here the property name and the key are
        /// identical, so renaming the property alone keeps the lookup working. Changing the quoted
        /// key also requires renaming the entry in every culture's resources.
        /// </summary>
        public static string MapFilterGrouping_usermarkers {
            get {
                return ResourceManager.GetString("MapFilterGrouping_usermarkers", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label for the waypoint filter group, read the same way as the other group names. A new
        /// group gets its own property following the same pattern.
        /// </summary>
        public static string MapFilterGrouping_waypoints {
            get {
                return ResourceManager.GetString("MapFilterGrouping_waypoints", resourceCulture);
            }
        }
        
        /// <summary>
        /// Display names for the three tap kinds: double, long and single. The
        /// MapPage_PlaceUserMarkerInfo entries below use the same three suffixes, so a new tap kind
        /// would take a matching key in both families to keep the pairs aligned.
        /// </summary>
        public static string MapInteraction_DoubleTap_Name {
            get {
                return ResourceManager.GetString("MapInteraction_DoubleTap_Name", resourceCulture);
            }
        }
        
        public static string MapInteraction_LongTap_Name {
            get {
                return ResourceManager.GetString("MapInteraction_LongTap_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Name of the single-tap interaction. With the manager's default settings, lookup matches
        /// letter case exactly, so a key differing only in case would not be found.
        /// </summary>
        public static string MapInteraction_SingleTap_Name {
            get {
                return ResourceManager.GetString("MapInteraction_SingleTap_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Seven MapLevelSelector names follow: None, plus Left and Right, each in Both, Buttons
        /// and Icon forms. Each is a separate entry, so a translation can word the Left and Right
        /// variants differently without any code change.
        /// </summary>
        public static string MapLevelSelector_LeftBoth_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_LeftBoth_Name", resourceCulture);
            }
        }
        
        public static string MapLevelSelector_LeftButtons_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_LeftButtons_Name", resourceCulture);
            }
        }
        
        public static string MapLevelSelector_LeftIcon_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_LeftIcon_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// Name of the None option. The seven selector getters are independent of one another, so
        /// the order in which they appear carries no meaning for lookup.
        /// </summary>
        public static string MapLevelSelector_None_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_None_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// The Right variants mirror the Left ones key for key: RightBoth, RightButtons and
        /// RightIcon pair with LeftBoth, LeftButtons and LeftIcon.
        /// </summary>
        public static string MapLevelSelector_RightBoth_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_RightBoth_Name", resourceCulture);
            }
        }
        
        public static string MapLevelSelector_RightButtons_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_RightButtons_Name", resourceCulture);
            }
        }
        
        public static string MapLevelSelector_RightIcon_Name {
            get {
                return ResourceManager.GetString("MapLevelSelector_RightIcon_Name", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key contains a hyphen, which a C# identifier cannot hold, so the property uses an
        /// underscore in its place. The lookup still uses the hyphenated form. Changing the string
        /// to MapName_eow_hyrule to match the property would find no entry and return null.
        /// </summary>
        public static string MapName_eow_hyrule {
            get {
                return ResourceManager.GetString("MapName_eow-hyrule", resourceCulture);
            }
        }
        
        /// <summary>
        /// Second MapName_ entry. Its key has no characters that need replacing, so the property
        /// name and the key are the same.
        /// </summary>
        public static string MapName_map {
            get {
                return ResourceManager.GetString("MapName_map", resourceCulture);
            }
        }
        
        /// <summary>
        /// Hint text for placing a user marker by double tap. It is one of three variants split by
        /// tap kind, and each is read separately, so the hint shown depends on the caller picking
        /// the matching property.
        /// </summary>
        public static string MapPage_PlaceUserMarkerInfo_DoubleTap {
            get {
                return ResourceManager.GetString("MapPage_PlaceUserMarkerInfo_DoubleTap", resourceCulture);
            }
        }
        
        public static string MapPage_PlaceUserMarkerInfo_LongTap {
            get {
                return ResourceManager.GetString("MapPage_PlaceUserMarkerInfo_LongTap", resourceCulture);
            }
        }
        
        public static string MapPage_PlaceUserMarkerInfo_SingleTap {
            get {
                return ResourceManager.GetString("MapPage_PlaceUserMarkerInfo_SingleTap", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the popup for choosing an entry. The MapPage_Popup_ keys name the popup first
        /// and the element second; for example, MapPage_Popup_MapFilter_Button_Reset is the reset
        /// button of the map-filter popup.
        /// </summary>
        public static string MapPage_Popup_EntrySelection_Title {
            get {
                return ResourceManager.GetString("MapPage_Popup_EntrySelection_Title", resourceCulture);
            }
        }
        
        public static string MapPage_Popup_MapFilter_Button_Reset {
            get {
                return ResourceManager.GetString("MapPage_Popup_MapFilter_Button_Reset", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text for the save-and-close button of the same filter popup. It is stored apart from the
        /// reset button's text, so a culture that translates only one of them falls back to the
        /// neutral text for the other.
        /// </summary>
        public static string MapPage_Popup_MapFilter_Button_SaveAndClose {
            get {
                return ResourceManager.GetString("MapPage_Popup_MapFilter_Button_SaveAndClose", resourceCulture);
            }
        }
        
        public static string MapPage_Popup_MapFilter_Title {
            get {
                return ResourceManager.GetString("MapPage_Popup_MapFilter_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the map page itself, distinct from the titles of its popups above.
        /// </summary>
        public static string MapPage_Title {
            get {
                return ResourceManager.GetString("MapPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message keys for view-model commands follow a Type_Method_Outcome pattern. This one
        /// names MapViewModel, its OnOpenChecklistCommandExecute method and the NoMatchingChecklist
        /// case. The getter knows nothing of the command; it only returns the text stored for that
        /// key.
        /// </summary>
        public static string MapViewModel_OnOpenChecklistCommandExecute_NoMatchingChecklist {
            get {
                return ResourceManager.GetString("MapViewModel_OnOpenChecklistCommandExecute_NoMatchingChecklist", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text for the case where placing a user marker exceeds a limit. The limit itself plays no
        /// part in this lookup.
        /// </summary>
        public static string MapViewModel_OnPlaceUserMarkerCommandExecute_LimitExceeded {
            get {
                return ResourceManager.GetString("MapViewModel_OnPlaceUserMarkerCommandExecute_LimitExceeded", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text for a search that finds no entry, keyed after OnSearchCommandExecute.
        /// </summary>
        public static string MapViewModel_OnSearchCommandExecute_NoEntry {
            get {
                return ResourceManager.GetString("MapViewModel_OnSearchCommandExecute_NoEntry", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the master menu. It is read on each access, so a menu that is rebuilt after a
        /// culture change picks up the new language.
        /// </summary>
        public static string MasterMenu_Title {
            get {
                return ResourceManager.GetString("MasterMenu_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Entry name for the master trial guide. The page labels that follow (enemies, level
        /// structure, strategy and weapons) each have their own key and are read independently.
        /// </summary>
        public static string MasterTrialGuideEntry_Name {
            get {
                return ResourceManager.GetString("MasterTrialGuideEntry_Name", resourceCulture);
            }
        }
        
        public static string MasterTrialGuidePage_Label_Enemies {
            get {
                return ResourceManager.GetString("MasterTrialGuidePage_Label_Enemies", resourceCulture);
            }
        }
        
        public static string MasterTrialGuidePage_Label_LevelStructure {
            get {
                return ResourceManager.GetString("MasterTrialGuidePage_Label_LevelStructure", resourceCulture);
            }
        }
        
        public static string MasterTrialGuidePage_Label_Strategy {
            get {
                return ResourceManager.GetString("MasterTrialGuidePage_Label_Strategy", resourceCulture);
            }
        }
        
        public static string MasterTrialGuidePage_Label_Weapons {
            get {
                return ResourceManager.GetString("MasterTrialGuidePage_Label_Weapons", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the root page of the master trial guide, kept apart from the guide entry name
        /// above.
        /// </summary>
        public static string MasterTrialGuideRootPage_Title {
            get {
                return ResourceManager.GetString("MasterTrialGuideRootPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text for a locked state in the master view model.
        /// </summary>
        public static string MasterViewModel_Locked {
            get {
                return ResourceManager.GetString("MasterViewModel_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        /// Buttons on the migration page, one to migrate and one to skip. Two view-model keys
        /// further down are tied by name to these paths:
        /// MigrationViewModel_BeginMigration_SecurityQuestion and
        /// MigrationViewModel_ConfirmDialog_SkipMigrationWarning.
        /// </summary>
        public static string MigrationPage_Button_Migrate {
            get {
                return ResourceManager.GetString("MigrationPage_Button_Migrate", resourceCulture);
            }
        }
        
        public static string MigrationPage_Button_SkipMigrate {
            get {
                return ResourceManager.GetString("MigrationPage_Button_SkipMigrate", resourceCulture);
            }
        }
        
        /// <summary>
        /// Migration page labels come as five separate keys: additional, description, important,
        /// purchases and required.
        /// </summary>
        public static string MigrationPage_Label_Additional {
            get {
                return ResourceManager.GetString("MigrationPage_Label_Additional", resourceCulture);
            }
        }
        
        public static string MigrationPage_Label_Description {
            get {
                return ResourceManager.GetString("MigrationPage_Label_Description", resourceCulture);
            }
        }
        
        public static string MigrationPage_Label_Important {
            get {
                return ResourceManager.GetString("MigrationPage_Label_Important", resourceCulture);
            }
        }
        
        public static string MigrationPage_Label_Purchases {
            get {
                return ResourceManager.GetString("MigrationPage_Label_Purchases", resourceCulture);
            }
        }
        
        public static string MigrationPage_Label_Required {
            get {
                return ResourceManager.GetString("MigrationPage_Label_Required", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the migration page.
        /// </summary>
        public static string MigrationPage_Title {
            get {
                return ResourceManager.GetString("MigrationPage_Title", resourceCulture);
            }
        }

        /// <summary>
        /// Special-case texts from the migration service, one for the cloud slot and one for
        /// restarting the process. They sit under a MigrationService_ prefix rather than a page or
        /// view-model prefix, but follow the same Type_Purpose key pattern.
        /// </summary>
        public static string MigrationService_Special_CloudSlot {
            get {
                return ResourceManager.GetString("MigrationService_Special_CloudSlot", resourceCulture);
            }
        }
        
        public static string MigrationService_Special_RestartProcess {
            get {
                return ResourceManager.GetString("MigrationService_Special_RestartProcess", resourceCulture);
            }
        }
        
        /// <summary>
        /// Confirmation text asked before migration begins, keyed under the view model's
        /// BeginMigration method.
        /// </summary>
        public static string MigrationViewModel_BeginMigration_SecurityQuestion {
            get {
                return ResourceManager.GetString("MigrationViewModel_BeginMigration_SecurityQuestion", resourceCulture);
            }
        }
        
        public static string MigrationViewModel_ConfirmDialog_SkipMigrationWarning {
            get {
                return ResourceManager.GetString("MigrationViewModel_ConfirmDialog_SkipMigrationWarning", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the minigame page.
        /// </summary>
        public static string MinigamePage_Title {
            get {
                return ResourceManager.GetString("MinigamePage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Copy, move and swap buttons of the mode save sync page. Each action has its own key, so
        /// the three button texts can be translated independently.
        /// </summary>
        public static string ModeSaveSyncPage_Button_Copy {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Button_Copy", resourceCulture);
            }
        }
        
        public static string ModeSaveSyncPage_Button_Move {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Button_Move", resourceCulture);
            }
        }
        
        public static string ModeSaveSyncPage_Button_Swap {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Button_Swap", resourceCulture);
            }
        }
        
        public static string ModeSaveSyncPage_Label_Description {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Label_Description", resourceCulture);
            }
        }
        
        /// <summary>
        /// Labels for the source and target modes. Each getter reads its own key, Label_SourceMode
        /// or Label_TargetMode, spelled exactly as stored.
        /// </summary>
        public static string ModeSaveSyncPage_Label_SourceMode {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Label_SourceMode", resourceCulture);
            }
        }
        
        public static string ModeSaveSyncPage_Label_TargetMode {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Label_TargetMode", resourceCulture);
            }
        }
        
        public static string ModeSaveSyncPage_Title {
            get {
                return ResourceManager.GetString("ModeSaveSyncPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Confirmation message for the save sync view model. It uses the SecurityQuestion naming
        /// also found in the migration and progress-group keys.
        /// </summary>
        public static string ModeSaveSyncViewModel_SecurityQuestion_Message {
            get {
                return ResourceManager.GetString("ModeSaveSyncViewModel_SecurityQuestion_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the online resources page.
        /// </summary>
        public static string OnlineResourcesPage_Title {
            get {
                return ResourceManager.GetString("OnlineResourcesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Confirmation text tied by its key to setting IsDone on ProgressBaseGroup. The key embeds
        /// the member path IsDone_Set, following the Type_Member_Purpose pattern.
        /// </summary>
        public static string ProgressBaseGroup_IsDone_Set_SecurityQuestion {
            get {
                return ResourceManager.GetString("ProgressBaseGroup_IsDone_Set_SecurityQuestion", resourceCulture);
            }
        }
        
        /// <summary>
        /// Texts for progress dialogs. The hide label for the cancel button comes first, followed
        /// by one message each for loading, loading products, migrating data, purchasing a product,
        /// restoring purchases and uploading data.
        /// </summary>
        public static string ProgressDialog_CancelText_Hide {
            get {
                return ResourceManager.GetString("ProgressDialog_CancelText_Hide", resourceCulture);
            }
        }
        
        /// <summary>
        /// Generic loading message. The more specific messages that follow are separate entries,
        /// and none of them falls back to this one when missing.
        /// </summary>
        public static string ProgressDialog_Loading {
            get {
                return ResourceManager.GetString("ProgressDialog_Loading", resourceCulture);
            }
        }
        
        public static string ProgressDialog_LoadingProducts {
            get {
                return ResourceManager.GetString("ProgressDialog_LoadingProducts", resourceCulture);
            }
        }
        
        public static string ProgressDialog_MigrateData {
            get {
                return ResourceManager.GetString("ProgressDialog_MigrateData", resourceCulture);
            }
        }
        
        public static string ProgressDialog_PurchaseProduct {
            get {
                return ResourceManager.GetString("ProgressDialog_PurchaseProduct", resourceCulture);
            }
        }
        
        public static string ProgressDialog_RestoringPurchases {
            get {
                return ResourceManager.GetString("ProgressDialog_RestoringPurchases", resourceCulture);
            }
        }
        
        public static string ProgressDialog_UploadingData {
            get {
                return ResourceManager.GetString("ProgressDialog_UploadingData", resourceCulture);
            }
        }
        
        /// <summary>
        /// Purchase texts use upper-case keys made of PURCHASE_, then an identifier, then _NAME or
        /// _DESCRIPTION, as in PURCHASE_ALLPAGES_NAME and PURCHASE_ALLPAGES_DESCRIPTION. The two
        /// halves of a pair sit side by side here but are fetched by separate calls. One half can
        /// therefore resolve in a translated culture while the other falls back to the neutral
        /// text.
        /// </summary>
        public static string PURCHASE_ALLPAGES_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_ALLPAGES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_ALLPAGES_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_ALLPAGES_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_ARMOR_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_ARMOR_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_ARMOR_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_ARMOR_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Automaton product texts, continuing the same NAME and DESCRIPTION pairing as the dragon
        /// and echo entries that follow.
        /// </summary>
        public static string PURCHASE_AUTOMATONS_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_AUTOMATONS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_AUTOMATONS_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_AUTOMATONS_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_DRAGONS_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_DRAGONS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_DRAGONS_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_DRAGONS_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_ECHOES_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_ECHOES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_ECHOES_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_ECHOES_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Material product texts, followed by the monster and recipe pairs in the same form.
        /// </summary>
        public static string PURCHASE_MATERIAL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_MATERIAL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_MATERIAL_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_MATERIAL_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_MONSTER_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_MONSTER_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_MONSTER_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_MONSTER_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_RECIPES_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_RECIPES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_RECIPES_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_RECIPES_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Texts for the product that removes ads, paired like the others. Nothing here checks
        /// whether the product was bought; the getter only supplies wording.
        /// </summary>
        public static string PURCHASE_REMOVEADS_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_REMOVEADS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_REMOVEADS_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_REMOVEADS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Smoothie recipe product texts, followed by the speedrun pair.
        /// </summary>
        public static string PURCHASE_SMOOTHIERECIPES_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_SMOOTHIERECIPES_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_SMOOTHIERECIPES_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SMOOTHIERECIPES_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SPEEDRUN_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_SPEEDRUN_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_SPEEDRUN_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SPEEDRUN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Subscription names for four periods: half-yearly, monthly, quarterly and yearly. Their
        /// keys put a dot between the product part and the period part, as in
        /// PURCHASE_SUBALLFULLUNLOCK.HALFYEARLY_NAME. A dot cannot appear in a C# identifier, so
        /// the property uses an underscore there, and only the dotted key finds the entry.
        /// </summary>
        public static string PURCHASE_SUBALLFULLUNLOCK_HALFYEARLY_NAME {
            get {
                // Writing this key with an underscore in place of the dot, copied from the
                // property name, would make GetString return null.
                return ResourceManager.GetString("PURCHASE_SUBALLFULLUNLOCK.HALFYEARLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBALLFULLUNLOCK_MONTHLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBALLFULLUNLOCK.MONTHLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBALLFULLUNLOCK_QUARTERLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBALLFULLUNLOCK.QUARTERLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBALLFULLUNLOCK_YEARLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBALLFULLUNLOCK.YEARLY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SUBFULLUNLOCK set repeats the same four periods with the same dotted keys. It
        /// differs from SUBALLFULLUNLOCK only in the product part of the key.
        /// </summary>
        public static string PURCHASE_SUBFULLUNLOCK_HALFYEARLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBFULLUNLOCK.HALFYEARLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBFULLUNLOCK_MONTHLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBFULLUNLOCK.MONTHLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBFULLUNLOCK_QUARTERLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBFULLUNLOCK.QUARTERLY_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBFULLUNLOCK_YEARLY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBFULLUNLOCK.YEARLY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// The SUBGLOBALUNLOCKALL entry has four texts rather than two: description, features,
        /// header and name. Each is read separately, so a screen built from all of them makes four
        /// lookups.
        /// </summary>
        public static string PURCHASE_SUBGLOBALUNLOCKALL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_SUBGLOBALUNLOCKALL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBGLOBALUNLOCKALL_FEATURES {
            get {
                return ResourceManager.GetString("PURCHASE_SUBGLOBALUNLOCKALL_FEATURES", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBGLOBALUNLOCKALL_HEADER {
            get {
                return ResourceManager.GetString("PURCHASE_SUBGLOBALUNLOCKALL_HEADER", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBGLOBALUNLOCKALL_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBGLOBALUNLOCKALL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// SUBUNLOCKALL has the same four parts as SUBGLOBALUNLOCKALL: description, features,
        /// header and name.
        /// </summary>
        public static string PURCHASE_SUBUNLOCKALL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_SUBUNLOCKALL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBUNLOCKALL_FEATURES {
            get {
                return ResourceManager.GetString("PURCHASE_SUBUNLOCKALL_FEATURES", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBUNLOCKALL_HEADER {
            get {
                return ResourceManager.GetString("PURCHASE_SUBUNLOCKALL_HEADER", resourceCulture);
            }
        }
        
        public static string PURCHASE_SUBUNLOCKALL_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_SUBUNLOCKALL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Tip products come in four sizes (big, glorious, small and tiny), each with a name and a
        /// description. The getters are ordered alphabetically by key, not by size, so their order
        /// here says nothing about tip amounts.
        /// </summary>
        public static string PURCHASE_TIPBIG_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_TIPBIG_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPBIG_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_TIPBIG_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPGLORIOUS_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_TIPGLORIOUS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPGLORIOUS_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_TIPGLORIOUS_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPSMALL_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_TIPSMALL_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPSMALL_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_TIPSMALL_NAME", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPTINY_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_TIPTINY_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_TIPTINY_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_TIPTINY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Weapon details product texts, the last NAME and DESCRIPTION pair among the purchase
        /// entries.
        /// </summary>
        public static string PURCHASE_WEAPONDETAILS_DESCRIPTION {
            get {
                return ResourceManager.GetString("PURCHASE_WEAPONDETAILS_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string PURCHASE_WEAPONDETAILS_NAME {
            get {
                return ResourceManager.GetString("PURCHASE_WEAPONDETAILS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        /// Context-action labels for the push message history page, delete and pin, each read by
        /// its own key.
        /// </summary>
        public static string PushMessageHistoryPage_ContextActions_Delete {
            get {
                return ResourceManager.GetString("PushMessageHistoryPage_ContextActions_Delete", resourceCulture);
            }
        }
        
        public static string PushMessageHistoryPage_ContextActions_Pin {
            get {
                return ResourceManager.GetString("PushMessageHistoryPage_ContextActions_Pin", resourceCulture);
            }
        }
        
        /// <summary>
        /// Label for a received message on the history page. It is returned as stored, with no date
        /// or time inserted by the getter.
        /// </summary>
        public static string PushMessageHistoryPage_LabelReceived {
            get {
                return ResourceManager.GetString("PushMessageHistoryPage_LabelReceived", resourceCulture);
            }
        }
        
        public static string PushMessageHistoryPage_Title {
            get {
                return ResourceManager.GetString("PushMessageHistoryPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Fallback title for the push message view model. The getter does not decide when a
        /// fallback is needed; it only supplies the text.
        /// </summary>
        public static string PushMessageViewModel_Title_Fallback {
            get {
                return ResourceManager.GetString("PushMessageViewModel_Title_Fallback", resourceCulture);
            }
        }

        /// <summary>
        /// Ingredients heading for recipe HTML content. The text is returned without any HTML
        /// escaping, so whatever each culture stores reaches the HTML as is unless the caller
        /// escapes it.
        /// </summary>
        public static string Recipe_HtmlContent_Ingredients {
            get {
                return ResourceManager.GetString("Recipe_HtmlContent_Ingredients", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the recipe root page. RecipeRootPage_Title and the RecipesPage_Title that
        /// follows are distinct entries.
        /// </summary>
        public static string RecipeRootPage_Title {
            get {
                return ResourceManager.GetString("RecipeRootPage_Title", resourceCulture);
            }
        }
        
        public static string RecipesPage_Title {
            get {
                return ResourceManager.GetString("RecipesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Placeholder text for the search bar; every use of this property reads the same single
        /// key.
        /// </summary>
        public static string SearchBar_Placeholder {
            get {
                return ResourceManager.GetString("SearchBar_Placeholder", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the settings page.
        /// </summary>
        public static string SettingsPage_Title {
            get {
                return ResourceManager.GetString("SettingsPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Save slot text for the settings view model.
        /// </summary>
        public static string SettingsViewModel_SaveSlotText {
            get {
                return ResourceManager.GetString("SettingsViewModel_SaveSlotText", resourceCulture);
            }
        }
        
        /// <summary>
        /// Buttons on the share-app page: close, copy URL and share. The key
        /// ShareAppPage_Button_CopyURL keeps URL in upper case, and the lookup must match that
        /// spelling.
        /// </summary>
        public static string ShareAppPage_Button_Close {
            get {
                return ResourceManager.GetString("ShareAppPage_Button_Close", resourceCulture);
            }
        }
        
        public static string ShareAppPage_Button_CopyURL {
            get {
                return ResourceManager.GetString("ShareAppPage_Button_CopyURL", resourceCulture);
            }
        }
        
        public static string ShareAppPage_Button_Share {
            get {
                return ResourceManager.GetString("ShareAppPage_Button_Share", resourceCulture);
            }
        }
        
        /// <summary>
        /// Share page labels for the personal link, primary and secondary texts, followed by the
        /// page title.
        /// </summary>
        public static string ShareAppPage_Label_PersonalLink {
            get {
                return ResourceManager.GetString("ShareAppPage_Label_PersonalLink", resourceCulture);
            }
        }
        
        public static string ShareAppPage_Label_Primary {
            get {
                return ResourceManager.GetString("ShareAppPage_Label_Primary", resourceCulture);
            }
        }
        
        public static string ShareAppPage_Label_Secondary {
            get {
                return ResourceManager.GetString("ShareAppPage_Label_Secondary", resourceCulture);
            }
        }
        
        public static string ShareAppPage_Title {
            get {
                return ResourceManager.GetString("ShareAppPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Texts used by the share-app view model: a clipboard label, the share message text and
        /// title, and the title of the share chooser. They are kept apart from the page's own
        /// labels above.
        /// </summary>
        public static string ShareAppViewModel_Clipboard_Label {
            get {
                return ResourceManager.GetString("ShareAppViewModel_Clipboard_Label", resourceCulture);
            }
        }
        
        public static string ShareAppViewModel_ShareMessage_Text {
            get {
                return ResourceManager.GetString("ShareAppViewModel_ShareMessage_Text", resourceCulture);
            }
        }
        
        public static string ShareAppViewModel_ShareMessage_Title {
            get {
                return ResourceManager.GetString("ShareAppViewModel_ShareMessage_Title", resourceCulture);
            }
        }
        
        public static string ShareAppViewModel_ShareOptions_ChooserTitle {
            get {
                return ResourceManager.GetString("ShareAppViewModel_ShareOptions_ChooserTitle", resourceCulture);
            }
        }
        
        /// <summary>
        /// Price text for a smoothie recipe, followed by the title of the smoothie recipes page.
        /// </summary>
        public static string SmoothieRecipe_PriceText {
            get {
                return ResourceManager.GetString("SmoothieRecipe_PriceText", resourceCulture);
            }
        }
        
        public static string SmoothieRecipesPage_Title {
            get {
                return ResourceManager.GetString("SmoothieRecipesPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Relative-date texts for speedrun entries. Singular and plural forms are separate keys,
        /// such as OneDayAgo beside DaysAgo, so choosing between them falls to the caller; each
        /// getter returns only the text for its own key. The set covers just now plus hours, days,
        /// months and years, with a One form for each unit.
        /// </summary>
        public static string SpeedrunEntryWrapperViewModel_Date_DaysAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_DaysAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_HoursAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_HoursAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_JustNow {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_JustNow", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_MonthsAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_MonthsAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_OneDayAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_OneDayAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_OneHourAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_OneHourAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_OneMonthAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_OneMonthAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_OneYearAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_OneYearAgo", resourceCulture);
            }
        }
        
        public static string SpeedrunEntryWrapperViewModel_Date_YearsAgo {
            get {
                return ResourceManager.GetString("SpeedrunEntryWrapperViewModel_Date_YearsAgo", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the speedrun leaderboard root page.
        /// </summary>
        public static string SpeedrunLeaderboardRootPage_Title {
            get {
                return ResourceManager.GetString("SpeedrunLeaderboardRootPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Speedrun page texts: buttons for selecting a run and for undo, the category label and
        /// the page title.
        /// </summary>
        public static string SpeedrunPage_Button_SelectRun {
            get {
                return ResourceManager.GetString("SpeedrunPage_Button_SelectRun", resourceCulture);
            }
        }
        
        public static string SpeedrunPage_Button_Undo {
            get {
                return ResourceManager.GetString("SpeedrunPage_Button_Undo", resourceCulture);
            }
        }
        
        public static string SpeedrunPage_Label_SpeedrunCategory {
            get {
                return ResourceManager.GetString("SpeedrunPage_Label_SpeedrunCategory", resourceCulture);
            }
        }
        
        public static string SpeedrunPage_Title {
            get {
                return ResourceManager.GetString("SpeedrunPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Texts for the speedrun view model's next-step action: finalize, next step, reset run and
        /// start run. The four keys share one NextStepText prefix, and which one is shown is
        /// decided outside these getters.
        /// </summary>
        public static string SpeedrunViewModel_NextStepText_Finalize {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_NextStepText_Finalize", resourceCulture);
            }
        }
        
        public static string SpeedrunViewModel_NextStepText_NextStep {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_NextStepText_NextStep", resourceCulture);
            }
        }
        
        public static string SpeedrunViewModel_NextStepText_ResetRun {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_NextStepText_ResetRun", resourceCulture);
            }
        }
        
        public static string SpeedrunViewModel_NextStepText_StartRun {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_NextStepText_StartRun", resourceCulture);
            }
        }
        
        /// <summary>
        /// Play and pause toggle texts, Continue and Pause. These are two keys, so the button text
        /// changes only when the caller reads the other property.
        /// </summary>
        public static string SpeedrunViewModel_PlayPauseText_Continue {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_PlayPauseText_Continue", resourceCulture);
            }
        }
        
        public static string SpeedrunViewModel_PlayPauseText_Pause {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_PlayPauseText_Pause", resourceCulture);
            }
        }
        
        /// <summary>
        /// Warning messages tied by their keys to the speedrun view model's checks for navigating
        /// back and for navigating to a new page.
        /// </summary>
        public static string SpeedrunViewModel_ShouldNavigateBack_WarningMessage {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_ShouldNavigateBack_WarningMessage", resourceCulture);
            }
        }
        
        public static string SpeedrunViewModel_ShouldNavigateNewPage_WarningMessage {
            get {
                return ResourceManager.GetString("SpeedrunViewModel_ShouldNavigateNewPage_WarningMessage", resourceCulture);
            }
        }

        /// <summary>
        /// Sponsor page labels for all apps, for no data being available, and for this app.
        /// </summary>
        public static string SponsorPage_AllApps {
            get {
                return ResourceManager.GetString("SponsorPage_AllApps", resourceCulture);
            }
        }
        
        public static string SponsorPage_NoDataAvailable {
            get {
                return ResourceManager.GetString("SponsorPage_NoDataAvailable", resourceCulture);
            }
        }
        
        public static string SponsorPage_ThisApp {
            get {
                return ResourceManager.GetString("SponsorPage_ThisApp", resourceCulture);
            }
        }
        
        /// <summary>
        /// Title of the sponsor root page.
        /// </summary>
        public static string SponsorRootPage_Title {
            get {
                return ResourceManager.GetString("SponsorRootPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Message for a download error during the sponsor root view model's Initialize, named
        /// after that method in its key.
        /// </summary>
        public static string SponsorRootViewModel_Initialize_DownloadError_Message {
            get {
                return ResourceManager.GetString("SponsorRootViewModel_Initialize_DownloadError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        /// Text about single purchases on a sponsor entry. The getter returns only the stored
        /// wording, with no count supplied.
        /// </summary>
        public static string SponsorViewModelEntry_SinglePurchasesCount {
            get {
                return ResourceManager.GetString("SponsorViewModelEntry_SinglePurchasesCount", resourceCulture);
            }
        }
        
        /// <summary>
        /// Statistic summary text, followed by the title of the statistics page.
        /// </summary>
        public static string Statistic_Summary {
            get {
                return ResourceManager.GetString("Statistic_Summary", resourceCulture);
            }
        }
        
        public static string StatisticPage_Title {
            get {
                return ResourceManager.GetString("StatisticPage_Title", resourceCulture);
            }
        }
        
        /// <summary>
        /// Section headers for tables: cloud sync, delete, legal, map, other, purchases and
        /// settings, making seven TableSection_ keys in all.
        /// </summary>
        public static string TableSection_CloudSync {
            get {
                return ResourceManager.GetString("TableSection_CloudSync", resourceCulture);
            }
        }
        
        public static string TableSection_Delete {
            get {
                return ResourceManager.GetString("TableSection_Delete", resourceCulture);
            }
        }
        
        public static string TableSection_Legal {
            get {
                return ResourceManager.GetString("TableSection_Legal", resourceCulture);
            }
        }
        
        public static string TableSection_Map {
            get {
                return ResourceManager.GetString("TableSection_Map", resourceCulture);
            }
        }
        
        public static string TableSection_Other {
            get {
                return ResourceManager.GetString("TableSection_Other", resourceCulture);
            }
        }
        
        public static string TableSection_Purchases {
            get {
                return ResourceManager.GetString("TableSection_Purchases", resourceCulture);
            }
        }
        
        /// <summary>
        /// Settings section header, the last getter before the class closes. A new entry follows
        /// the same form: a static getter calling GetString with the exact key and resourceCulture.
        /// </summary>
        public static string TableSection_Settings {
            get {
                return ResourceManager.GetString("TableSection_Settings", resourceCulture);
            }
        }
    }
}
