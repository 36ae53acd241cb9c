namespace EoWCompanion.Core.Resources {
    public partial class AppResources {
        
        public static string TermsOfServicePage_Button_Accept {
            get {
                return ResourceManager.GetString("TermsOfServicePage_Button_Accept", resourceCulture);
            }
        }
        
        public static string ThankYouPage_Label_Final {
            get {
                return ResourceManager.GetString("ThankYouPage_Label_Final", resourceCulture);
            }
        }
        
        public static string ThankYouPage_Label_Primary {
            get {
                return ResourceManager.GetString("ThankYouPage_Label_Primary", resourceCulture);
            }
        }
        
        public static string ThankYouPage_Label_Share {
            get {
                return ResourceManager.GetString("ThankYouPage_Label_Share", resourceCulture);
            }
        }
        
        public static string ThankYouPage_Label_Translate {
            get {
                return ResourceManager.GetString("ThankYouPage_Label_Translate", resourceCulture);
            }
        }
        
        public static string ThankYouPage_Title {
            get {
                return ResourceManager.GetString("ThankYouPage_Title", resourceCulture);
            }
        }
        
        public static string Theme_Dark_Name {
            get {
                return ResourceManager.GetString("Theme_Dark_Name", resourceCulture);
            }
        }
        
        public static string Theme_Default_Name {
            get {
                return ResourceManager.GetString("Theme_Default_Name", resourceCulture);
            }
        }
        
        public static string Theme_Light_Name {
            get {
                return ResourceManager.GetString("Theme_Light_Name", resourceCulture);
            }
        }
        
        public static string TipsAndTricksPage_Title {
            get {
                return ResourceManager.GetString("TipsAndTricksPage_Title", resourceCulture);
            }
        }
        
        public static string Toolbar_Settings {
            get {
                return ResourceManager.GetString("Toolbar_Settings", resourceCulture);
            }
        }
        
        public static string UsedSoftwarePage_Title {
            get {
                return ResourceManager.GetString("UsedSoftwarePage_Title", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Aqua {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Aqua", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Blue {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Blue", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Green {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Green", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Purple {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Purple", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Red {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Red", resourceCulture);
            }
        }
        
        public static string UserMarker_DefaultName_Yellow {
            get {
                return ResourceManager.GetString("UserMarker_DefaultName_Yellow", resourceCulture);
            }
        }
        
        public static string ViewCell_ActiveMode {
            get {
                return ResourceManager.GetString("ViewCell_ActiveMode", resourceCulture);
            }
        }
        
        public static string ViewCell_ActiveSaveSlot {
            get {
                return ResourceManager.GetString("ViewCell_ActiveSaveSlot", resourceCulture);
            }
        }
        
        public static string ViewCell_AddUserMarkerAction {
            get {
                return ResourceManager.GetString("ViewCell_AddUserMarkerAction", resourceCulture);
            }
        }
        
        public static string ViewCell_ChangeAppIcon {
            get {
                return ResourceManager.GetString("ViewCell_ChangeAppIcon", resourceCulture);
            }
        }
        
        public static string ViewCell_ChecklistSummary {
            get {
                return ResourceManager.GetString("ViewCell_ChecklistSummary", resourceCulture);
            }
        }
        
        public static string ViewCell_ChooseLanguage {
            get {
                return ResourceManager.GetString("ViewCell_ChooseLanguage", resourceCulture);
            }
        }
        
        public static string ViewCell_ChoosePlatform {
            get {
                return ResourceManager.GetString("ViewCell_ChoosePlatform", resourceCulture);
            }
        }
        
        public static string ViewCell_ChooseTheme {
            get {
                return ResourceManager.GetString("ViewCell_ChooseTheme", resourceCulture);
            }
        }
        
        public static string ViewCell_Contact {
            get {
                return ResourceManager.GetString("ViewCell_Contact", resourceCulture);
            }
        }
        
        public static string ViewCell_CountKorok2Twice {
            get {
                return ResourceManager.GetString("ViewCell_CountKorok2Twice", resourceCulture);
            }
        }
        
        public static string ViewCell_CrossPlatformSync {
            get {
                return ResourceManager.GetString("ViewCell_CrossPlatformSync", resourceCulture);
            }
        }
        
        public static string ViewCell_DataPrivacySettings {
            get {
                return ResourceManager.GetString("ViewCell_DataPrivacySettings", resourceCulture);
            }
        }
        
        public static string ViewCell_DeleteMapData {
            get {
                return ResourceManager.GetString("ViewCell_DeleteMapData", resourceCulture);
            }
        }
        
        public static string ViewCell_DeleteProgressData {
            get {
                return ResourceManager.GetString("ViewCell_DeleteProgressData", resourceCulture);
            }
        }
        
        public static string ViewCell_DeleteUserMarkers {
            get {
                return ResourceManager.GetString("ViewCell_DeleteUserMarkers", resourceCulture);
            }
        }
        
        public static string ViewCell_DisplayCrosshair {
            get {
                return ResourceManager.GetString("ViewCell_DisplayCrosshair", resourceCulture);
            }
        }
        
        public static string ViewCell_EnableDLC {
            get {
                return ResourceManager.GetString("ViewCell_EnableDLC", resourceCulture);
            }
        }
        
        public static string ViewCell_ExportImport {
            get {
                return ResourceManager.GetString("ViewCell_ExportImport", resourceCulture);
            }
        }
        
        public static string ViewCell_FlowColumnWidth {
            get {
                return ResourceManager.GetString("ViewCell_FlowColumnWidth", resourceCulture);
            }
        }
        
        public static string ViewCell_Imprint {
            get {
                return ResourceManager.GetString("ViewCell_Imprint", resourceCulture);
            }
        }
        
        public static string ViewCell_InAppPurchases {
            get {
                return ResourceManager.GetString("ViewCell_InAppPurchases", resourceCulture);
            }
        }
        
        public static string ViewCell_KeepScreenActive {
            get {
                return ResourceManager.GetString("ViewCell_KeepScreenActive", resourceCulture);
            }
        }
        
        public static string ViewCell_MapInteraction {
            get {
                return ResourceManager.GetString("ViewCell_MapInteraction", resourceCulture);
            }
        }
        
        public static string ViewCell_MapLevelSelector {
            get {
                return ResourceManager.GetString("ViewCell_MapLevelSelector", resourceCulture);
            }
        }
        
        public static string ViewCell_ModeSaveSync {
            get {
                return ResourceManager.GetString("ViewCell_ModeSaveSync", resourceCulture);
            }
        }
        
        public static string ViewCell_OnlyTopMapMarker {
            get {
                return ResourceManager.GetString("ViewCell_OnlyTopMapMarker", resourceCulture);
            }
        }
        
        public static string ViewCell_PrivacyPolicy {
            get {
                return ResourceManager.GetString("ViewCell_PrivacyPolicy", resourceCulture);
            }
        }
        
        public static string ViewCell_RenderMapWithGPU {
            get {
                return ResourceManager.GetString("ViewCell_RenderMapWithGPU", resourceCulture);
            }
        }
        
        public static string ViewCell_RestorePurchases {
            get {
                return ResourceManager.GetString("ViewCell_RestorePurchases", resourceCulture);
            }
        }
        
        public static string ViewCell_ShowActiveQuestOnMap {
            get {
                return ResourceManager.GetString("ViewCell_ShowActiveQuestOnMap", resourceCulture);
            }
        }
        
        public static string ViewCell_ShowAddUserMarker {
            get {
                return ResourceManager.GetString("ViewCell_ShowAddUserMarker", resourceCulture);
            }
        }
        
        public static string ViewCell_ShowGamePositionOnMap {
            get {
                return ResourceManager.GetString("ViewCell_ShowGamePositionOnMap", resourceCulture);
            }
        }
        
        public static string ViewCell_ShowMapSearch {
            get {
                return ResourceManager.GetString("ViewCell_ShowMapSearch", resourceCulture);
            }
        }
        
        public static string ViewCell_ShowMapZoomSlider {
            get {
                return ResourceManager.GetString("ViewCell_ShowMapZoomSlider", resourceCulture);
            }
        }
        
        public static string ViewCell_StoreMapPositions {
            get {
                return ResourceManager.GetString("ViewCell_StoreMapPositions", resourceCulture);
            }
        }
        
        public static string ViewCell_TermsOfService {
            get {
                return ResourceManager.GetString("ViewCell_TermsOfService", resourceCulture);
            }
        }
        
        public static string ViewCell_UseCloudSync {
            get {
                return ResourceManager.GetString("ViewCell_UseCloudSync", resourceCulture);
            }
        }
        
        public static string ViewCell_UsedSoftware {
            get {
                return ResourceManager.GetString("ViewCell_UsedSoftware", resourceCulture);
            }
        }
        
        public static string ViewCell_UseHapticFeedback {
            get {
                return ResourceManager.GetString("ViewCell_UseHapticFeedback", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_ArrowCount {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_ArrowCount", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_AttackPower {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_AttackPower", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Availability {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Availability", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Base {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Base", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Bonus {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Bonus", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Bow {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Bow", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Durability {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Durability", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_ParryPower {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_ParryPower", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_QuickShot {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_QuickShot", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_Range {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_Range", resourceCulture);
            }
        }
        
        public static string WeaponDetails_Label_ThrowDistance {
            get {
                return ResourceManager.GetString("WeaponDetails_Label_ThrowDistance", resourceCulture);
            }
        }
        
        public static string WeaponDetailsArrowPage_Title {
            get {
                return ResourceManager.GetString("WeaponDetailsArrowPage_Title", resourceCulture);
            }
        }
        
        public static string WeaponDetailsBowPage_Title {
            get {
                return ResourceManager.GetString("WeaponDetailsBowPage_Title", resourceCulture);
            }
        }
        
        public static string WeaponDetailShieldPage_Title {
            get {
                return ResourceManager.GetString("WeaponDetailShieldPage_Title", resourceCulture);
            }
        }
        
        public static string WeaponDetailsRootPage_Title {
            get {
                return ResourceManager.GetString("WeaponDetailsRootPage_Title", resourceCulture);
            }
        }
        
        public static string WeaponDetailsWeaponPage_Title {
            get {
                return ResourceManager.GetString("WeaponDetailsWeaponPage_Title", resourceCulture);
            }
        }
        
        public static string WebViewViewModel_ErrorContent_InternetRequired {
            get {
                return ResourceManager.GetString("WebViewViewModel_ErrorContent_InternetRequired", resourceCulture);
            }
        }
        
        public static string WhatsApp {
            get {
                return ResourceManager.GetString("WhatsApp", resourceCulture);
            }
        }
        
        public static string WhatsAppSupportRequest {
            get {
                return ResourceManager.GetString("WhatsAppSupportRequest", resourceCulture);
            }
        }
    }
}
