namespace EoWCompanion.Core.Resources {
    using System;
    
    
    public partial class AppResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Binoculars.
        /// </summary>
        public static string DB_ACCESSORY_SURVEY_BINOCULARS_NAME {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_SURVEY_BINOCULARS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to For seeing things far away..
        /// </summary>
        public static string DB_ACCESSORY_SURVEY_SCOPE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_SURVEY_SCOPE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Surveyor&apos;s Scope.
        /// </summary>
        public static string DB_ACCESSORY_SURVEY_SCOPE_NAME {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_SURVEY_SCOPE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Converts sizes of things..
        /// </summary>
        public static string DB_ACCESSORY_ZORA_SCALE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_ZORA_SCALE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zora Scale.
        /// </summary>
        public static string DB_ACCESSORY_ZORA_SCALE_NAME {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_ZORA_SCALE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Essential for strong-arm swimming..
        /// </summary>
        public static string DB_ACCESSORY_ZORAS_FLIPPERS_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_ZORAS_FLIPPERS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Zora&apos;s Flippers.
        /// </summary>
        public static string DB_ACCESSORY_ZORAS_FLIPPERS_NAME {
            get {
                return ResourceManager.GetString("DB_ACCESSORY_ZORAS_FLIPPERS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Taciturn machine..
        /// </summary>
        public static string DB_AUTOMATONS_GIZMOL_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_GIZMOL_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gizmol.
        /// </summary>
        public static string DB_AUTOMATONS_GIZMOL_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_GIZMOL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amiable machine..
        /// </summary>
        public static string DB_AUTOMATONS_GOLDFINCH_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_GOLDFINCH_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Goldfinch.
        /// </summary>
        public static string DB_AUTOMATONS_GOLDFINCH_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_GOLDFINCH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crank-operated machine. Hops..
        /// </summary>
        public static string DB_AUTOMATONS_HIGH_TEKU_BABA_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_HIGH_TEKU_BABA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High-Teku Baba.
        /// </summary>
        public static string DB_AUTOMATONS_HIGH_TEKU_BABA_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_HIGH_TEKU_BABA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crank-operated machine. Can&apos;t help but act tough..
        /// </summary>
        public static string DB_AUTOMATONS_ROBOBLIN_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_ROBOBLIN_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Roboblin.
        /// </summary>
        public static string DB_AUTOMATONS_ROBOBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_ROBOBLIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tough machine..
        /// </summary>
        public static string DB_AUTOMATONS_TECHTITE_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_TECHTITE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Techtite.
        /// </summary>
        public static string DB_AUTOMATONS_TECHTITE_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_TECHTITE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Curmudgeonly machine. Crawls..
        /// </summary>
        public static string DB_AUTOMATONS_TOCKTOROK_DESC {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_TOCKTOROK_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tocktorok.
        /// </summary>
        public static string DB_AUTOMATONS_TOCKTOROK_NAME {
            get {
                return ResourceManager.GetString("DB_AUTOMATONS_TOCKTOROK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fashionable outfit inspired by Zelda..
        /// </summary>
        public static string DB_CLOTHING_BLACK_CAT_CLOTHES_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_BLACK_CAT_CLOTHES_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Black Cat Clothes.
        /// </summary>
        public static string DB_CLOTHING_BLACK_CAT_CLOTHES_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_BLACK_CAT_CLOTHES_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Popular type of Hylian attire..
        /// </summary>
        public static string DB_CLOTHING_BLUE_ATTIRE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_BLUE_ATTIRE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Blue Attire.
        /// </summary>
        public static string DB_CLOTHING_BLUE_ATTIRE_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_BLUE_ATTIRE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Simple attire of covered in cat motifs..
        /// </summary>
        public static string DB_CLOTHING_CAT_CLOTHES_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_CAT_CLOTHES_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cat Clothes.
        /// </summary>
        public static string DB_CLOTHING_CAT_CLOTHES_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_CAT_CLOTHES_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Traditional Hylian attire..
        /// </summary>
        public static string DB_CLOTHING_CUSTOMARY_ATTIRE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_CUSTOMARY_ATTIRE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Customary Attire.
        /// </summary>
        public static string DB_CLOTHING_CUSTOMARY_ATTIRE_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_CUSTOMARY_ATTIRE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Shows off your smooth, sensual grooves. Dances using tombstones..
        /// </summary>
        public static string DB_CLOTHING_DANCING_OUTFIT_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_DANCING_OUTFIT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dancing Outfit.
        /// </summary>
        public static string DB_CLOTHING_DANCING_OUTFIT_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_DANCING_OUTFIT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Perfect disguise to hide from any monster that recognizes people. Mightle be useful for some anglers..
        /// </summary>
        public static string DB_CLOTHING_DISGUISE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_DISGUISE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Disguise.
        /// </summary>
        public static string DB_CLOTHING_DISGUISE_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_DISGUISE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Wound patched up with a single tunic..
        /// </summary>
        public static string DB_CLOTHING_GREEN_TUNIC_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_GREEN_TUNIC_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Green Tunic.
        /// </summary>
        public static string DB_CLOTHING_GREEN_TUNIC_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_GREEN_TUNIC_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Prominent among Hylian attire..
        /// </summary>
        public static string DB_CLOTHING_RED_TUNIC_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_RED_TUNIC_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red Tunic.
        /// </summary>
        public static string DB_CLOTHING_RED_TUNIC_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_RED_TUNIC_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to An elegant outfit befitting of nobility..
        /// </summary>
        public static string DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Royal Travel Attire.
        /// </summary>
        public static string DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Delightfully comfortable. Lowers your defense..
        /// </summary>
        public static string DB_CLOTHING_SILK_PAJAMAS_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_SILK_PAJAMAS_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Silk Pajamas.
        /// </summary>
        public static string DB_CLOTHING_SILK_PAJAMAS_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_SILK_PAJAMAS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stamp themed suit..
        /// </summary>
        public static string DB_CLOTHING_STAMP_SUIT_DESCRIPTION {
            get {
                return ResourceManager.GetString("DB_CLOTHING_STAMP_SUIT_DESCRIPTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stamp Suit.
        /// </summary>
        public static string DB_CLOTHING_STAMP_SUIT_NAME {
            get {
                return ResourceManager.GetString("DB_CLOTHING_STAMP_SUIT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string DB_COMMON_NONE {
            get {
                return ResourceManager.GetString("DB_COMMON_NONE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unknown.
        /// </summary>
        public static string DB_COMMON_UNKNOWN {
            get {
                return ResourceManager.GetString("DB_COMMON_UNKNOWN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Floating remoras and undertow leeches..
        /// </summary>
        public static string DB_ECHO_ALBATRAWL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ALBATRAWL_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Albatrawl.
        /// </summary>
        public static string DB_ECHO_ALBATRAWL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ALBATRAWL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient device that was stolen from Hyrule. Floats slowly in midair..
        /// </summary>
        public static string DB_ECHO_ANCIENT_ORB_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ANCIENT_ORB_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient orb.
        /// </summary>
        public static string DB_ECHO_ANCIENT_ORB_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ANCIENT_ORB_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone guardians. Can move stones aside to block your path..
        /// </summary>
        public static string DB_ECHO_ARMOS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ARMOS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Armos.
        /// </summary>
        public static string DB_ECHO_ARMOS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ARMOS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dries up oasis water sources in the desert..
        /// </summary>
        public static string DB_ECHO_ARURODA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ARURODA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aruroda.
        /// </summary>
        public static string DB_ECHO_ARURODA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ARURODA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gohma spawn that can hitch a ride on anything. Can be vulnerable to bombs in its mouth..
        /// </summary>
        public static string DB_ECHO_BABY_GOHMA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BABY_GOHMA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Baby Gohma.
        /// </summary>
        public static string DB_ECHO_BABY_GOHMA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BABY_GOHMA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bokoblin troops outfitted with tough iron oreclaves. Gets really angry..
        /// </summary>
        public static string DB_ECHO_BALL_AND_CHAIN_TROOPER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BALL-AND-CHAIN_TROOPER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ball-and-chain trooper.
        /// </summary>
        public static string DB_ECHO_BALL_AND_CHAIN_TROOPER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BALL-AND-CHAIN_TROOPER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unusually monstrous lighthouse attendants..
        /// </summary>
        public static string DB_ECHO_BEAKON_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BEAKON_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beakon.
        /// </summary>
        public static string DB_ECHO_BEAKON_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BEAKON_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone monument pelted by arrows. Can rapidly fire arrows in your direction in return..
        /// </summary>
        public static string DB_ECHO_BEAMOS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BEAMOS_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beamos.
        /// </summary>
        public static string DB_ECHO_BEAMOS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BEAMOS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beetle.
        /// </summary>
        public static string DB_ECHO_BEETLE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BEETLE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Mass of sand hiding a aggressive hornet family. Stop being mean to it..
        /// </summary>
        public static string DB_ECHO_BEETLE_MOUND_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BEETLE_MOUND_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beetle Mound.
        /// </summary>
        public static string DB_ECHO_BEETLE_MOUND_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BEETLE_MOUND_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Beetle.
        /// </summary>
        public static string DB_ECHO_BEETLE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BEETLE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Super tough byproduct of lake experiments by royal scientists. Sometimes just burrows..
        /// </summary>
        public static string DB_ECHO_BIO_DEKU_BABA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BIO_DEKU_BABA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bio Deku Baba.
        /// </summary>
        public static string DB_ECHO_BIO_DEKU_BABA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BIO_DEKU_BABA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electrically charged flying insects. Likes shocking you on contact..
        /// </summary>
        public static string DB_ECHO_BIRI_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BIRI_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Biri.
        /// </summary>
        public static string DB_ECHO_BIRI_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BIRI_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Water organism that flys around. Hits people who are close..
        /// </summary>
        public static string DB_ECHO_BOMBFISH_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BOMBFISH_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bombfish.
        /// </summary>
        public static string DB_ECHO_BOMBFISH_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BOMBFISH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grumpy monster that can be a little tricky to beat. Can throw boomerangs..
        /// </summary>
        public static string DB_ECHO_BOOMERANG_BOARBLIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BOOMERANG_BOARBLIN_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grumpy monster that can be a little tricky to beat. Can throw boomerangs..
        /// </summary>
        public static string DB_ECHO_BOOMERANG_BOARBLIN_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BOOMERANG_BOARBLIN_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boomerang Boarblin.
        /// </summary>
        public static string DB_ECHO_BOOMERANG_BOARBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BOOMERANG_BOARBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boomerang Boarblin.
        /// </summary>
        public static string DB_ECHO_BOOMERANG_BOARBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BOOMERANG_BOARBLIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone Guardian. Useful for making new paths..
        /// </summary>
        public static string DB_ECHO_BOULDER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BOULDER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Boulder.
        /// </summary>
        public static string DB_ECHO_BOULDER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BOULDER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Burns mercilessly.
        /// </summary>
        public static string DB_ECHO_BRAZIER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BRAZIER_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_BRAZIER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BRAZIER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electrically charged amoeba. Connect to it for power..
        /// </summary>
        public static string DB_ECHO_BUZZ_BLOB_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_BUZZ_BLOB_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Buzz Blob.
        /// </summary>
        public static string DB_ECHO_BUZZ_BLOB_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_BUZZ_BLOB_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carnivorous reptilian creature. Likes grabbing and then eating their prey..
        /// </summary>
        public static string DB_ECHO_CAROMADILLO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CAROMADILLO_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carnivorous reptilian creature. Likes grabbing and then eating their prey..
        /// </summary>
        public static string DB_ECHO_CAROMADILLO_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CAROMADILLO_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caromadillo.
        /// </summary>
        public static string DB_ECHO_CAROMADILLO_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CAROMADILLO_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Caromadillo.
        /// </summary>
        public static string DB_ECHO_CAROMADILLO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CAROMADILLO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pumps up nearby creatures..
        /// </summary>
        public static string DB_ECHO_CARROT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CARROT_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carrot.
        /// </summary>
        public static string DB_ECHO_CARROT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CARROT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone Guardian. Useful for pressing down switches..
        /// </summary>
        public static string DB_ECHO_CAT_STATUE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CAT_STATUE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cat Statue.
        /// </summary>
        public static string DB_ECHO_CAT_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CAT_STATUE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ugly green fish monster one wouldn&apos;t wish to get bitten by. Swim and be swim..
        /// </summary>
        public static string DB_ECHO_CHOMPFIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CHOMPFIN_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Chompfin.
        /// </summary>
        public static string DB_ECHO_CHOMPFIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CHOMPFIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Spiky missle that floats in the midair. Might misfire in the boss directions.
        /// </summary>
        public static string DB_ECHO_CLOUD_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CLOUD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cloud.
        /// </summary>
        public static string DB_ECHO_CLOUD_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CLOUD_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grumpy monster that can be a little tricky to beat. Can throw clubs..
        /// </summary>
        public static string DB_ECHO_CLUB_BOARBLIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CLUB_BOARBLIN_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grumpy monster that can be a little tricky to beat. Can throw clubs..
        /// </summary>
        public static string DB_ECHO_CLUB_BOARBLIN_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CLUB_BOARBLIN_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Club Boarblin.
        /// </summary>
        public static string DB_ECHO_CLUB_BOARBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CLUB_BOARBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Club Boarblin.
        /// </summary>
        public static string DB_ECHO_CLUB_BOARBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CLUB_BOARBLIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Big-headed ground digging insect. Can be hard to catch..
        /// </summary>
        public static string DB_ECHO_CRAWLTULA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CRAWLTULA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crawltula.
        /// </summary>
        public static string DB_ECHO_CRAWLTULA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CRAWLTULA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Harmless bird that greets people in the morning..
        /// </summary>
        public static string DB_ECHO_CROW_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_CROW_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Crow.
        /// </summary>
        public static string DB_ECHO_CROW_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_CROW_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tough moblin that is regular strong..
        /// </summary>
        public static string DB_ECHO_DARKNUT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Tough moblin that is regular strong. Has shield, spear, sword..
        /// </summary>
        public static string DB_ECHO_DARKNUT_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Darknut.
        /// </summary>
        public static string DB_ECHO_DARKNUT_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Highest rank of the Darkhammer race. Has shield, spear, sword, hammer, club..
        /// </summary>
        public static string DB_ECHO_DARKNUT_LV_3_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_LV_3_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to King Darknut.
        /// </summary>
        public static string DB_ECHO_DARKNUT_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_LV_3_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Darknut.
        /// </summary>
        public static string DB_ECHO_DARKNUT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DARKNUT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ornamental. Lured away by the scent of Stickleleaf..
        /// </summary>
        public static string DB_ECHO_DECORATIVE_SHRUB_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DECORATIVE_SHRUB_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Decorative Shrub.
        /// </summary>
        public static string DB_ECHO_DECORATIVE_SHRUB_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DECORATIVE_SHRUB_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carnivorous plant. Roams the trees..
        /// </summary>
        public static string DB_ECHO_DEKU_BABA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DEKU_BABA_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Carnivorous plant. Roams the trees..
        /// </summary>
        public static string DB_ECHO_DEKU_BABA_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DEKU_BABA_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deku Baba.
        /// </summary>
        public static string DB_ECHO_DEKU_BABA_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DEKU_BABA_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Deku Baba.
        /// </summary>
        public static string DB_ECHO_DEKU_BABA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DEKU_BABA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Amphibians that find your musical ability pleasing..
        /// </summary>
        public static string DB_ECHO_DRIPPITUNE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_DRIPPITUNE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Drippitune.
        /// </summary>
        public static string DB_ECHO_DRIPPITUNE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_DRIPPITUNE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electrically charged bat. Hard to notice at sea..
        /// </summary>
        public static string DB_ECHO_ELECTRIC_KEESE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ELECTRIC_KEESE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electric Keese.
        /// </summary>
        public static string DB_ECHO_ELECTRIC_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ELECTRIC_KEESE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magical creatures that like drawing lightning down from the skies..
        /// </summary>
        public static string DB_ECHO_ELECTRIC_WIZZROBE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ELECTRIC_WIZZROBE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Electric Wizzrobe.
        /// </summary>
        public static string DB_ECHO_ELECTRIC_WIZZROBE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ELECTRIC_WIZZROBE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone Guardian. Makes for smart construction equipment..
        /// </summary>
        public static string DB_ECHO_ELEPHANT_STATUE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ELEPHANT_STATUE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Elephant Statue.
        /// </summary>
        public static string DB_ECHO_ELEPHANT_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ELEPHANT_STATUE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bat lured back by the memory of its favorite wick..
        /// </summary>
        public static string DB_ECHO_FIRE_KEESE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_KEESE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fire Keese.
        /// </summary>
        public static string DB_ECHO_FIRE_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_KEESE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Octorok lured back by memory of hunger..
        /// </summary>
        public static string DB_ECHO_FIRE_OCTO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_OCTO_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fire Octo.
        /// </summary>
        public static string DB_ECHO_FIRE_OCTO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_OCTO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Magical creatures that like lighting things on fire..
        /// </summary>
        public static string DB_ECHO_FIRE_WIZZROBE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_WIZZROBE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fire Wizzrobe.
        /// </summary>
        public static string DB_ECHO_FIRE_WIZZROBE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FIRE_WIZZROBE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Once used for celebrations and combat. Explodes when shot..
        /// </summary>
        public static string DB_ECHO_FIREWORK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FIREWORK_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firework.
        /// </summary>
        public static string DB_ECHO_FIREWORK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FIREWORK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Aniclent sliding tile monster. Good at blue saber..
        /// </summary>
        public static string DB_ECHO_FLYING_TILE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FLYING_TILE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Flying Tile.
        /// </summary>
        public static string DB_ECHO_FLYING_TILE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FLYING_TILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Yellow monster that freezes you touched. Drops ice pellets when defeated..
        /// </summary>
        public static string DB_ECHO_FREEZARD_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FREEZARD_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freezard.
        /// </summary>
        public static string DB_ECHO_FREEZARD_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FREEZARD_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Slug frozen solid. Can be broken with a sword..
        /// </summary>
        public static string DB_ECHO_FREEZE_SLUG_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_FREEZE_SLUG_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Freeze Slug.
        /// </summary>
        public static string DB_ECHO_FREEZE_SLUG_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_FREEZE_SLUG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Single granite construct that falls from the sky with a loud boom..
        /// </summary>
        public static string DB_ECHO_GERUDO_POT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GERUDO_POT_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gerudo Pot.
        /// </summary>
        public static string DB_ECHO_GERUDO_POT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GERUDO_POT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ghost that looks to play a prank or a good scare..
        /// </summary>
        public static string DB_ECHO_GHINI_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GHINI_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ghost that looks to play a prank or a good scare..
        /// </summary>
        public static string DB_ECHO_GHINI_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GHINI_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ghini.
        /// </summary>
        public static string DB_ECHO_GHINI_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GHINI_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ghini.
        /// </summary>
        public static string DB_ECHO_GHINI_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GHINI_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Icy Ghini that can make things slippery..
        /// </summary>
        public static string DB_ECHO_GHIRRO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GHIRRO_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ghirro.
        /// </summary>
        public static string DB_ECHO_GHIRRO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GHIRRO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Giant scaly venus flytrap..
        /// </summary>
        public static string DB_ECHO_GIANT_GOPONGA_FLOWER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GIANT_GOPONGA_FLOWER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Giant Goponga Flower.
        /// </summary>
        public static string DB_ECHO_GIANT_GOPONGA_FLOWER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GIANT_GOPONGA_FLOWER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dungeon monsters that can be a little tricky to beat. Flies and can shoot fire..
        /// </summary>
        public static string DB_ECHO_GIBDO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GIBDO_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Dungeon monsters that can be a little tricky to beat. Flies and can shoot fire..
        /// </summary>
        public static string DB_ECHO_GIBDO_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GIBDO_LV_2_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gibdo.
        /// </summary>
        public static string DB_ECHO_GIBDO_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GIBDO_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gibdo.
        /// </summary>
        public static string DB_ECHO_GIBDO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GIBDO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Red goo settled in hot springs. Burns upon contact..
        /// </summary>
        public static string DB_ECHO_GOO_SPECTER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GOO_SPECTER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Goo Specter.
        /// </summary>
        public static string DB_ECHO_GOO_SPECTER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GOO_SPECTER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Stuffed with hylian rice..
        /// </summary>
        public static string DB_ECHO_GRILLED_FISH_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GRILLED_FISH_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Grilled Fish.
        /// </summary>
        public static string DB_ECHO_GRILLED_FISH_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GRILLED_FISH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Undersea jellyfish that suck. You should move away when you see them..
        /// </summary>
        public static string DB_ECHO_GUAY_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GUAY_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Guay.
        /// </summary>
        public static string DB_ECHO_GUAY_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GUAY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Demonic monster taking advantage of Hyrule&apos;s breezes..
        /// </summary>
        public static string DB_ECHO_GUSTMASTER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_GUSTMASTER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gustmaster.
        /// </summary>
        public static string DB_ECHO_GUSTMASTER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_GUSTMASTER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ancient stone devise. Unable to get past..
        /// </summary>
        public static string DB_ECHO_HAWK_STATUE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_HAWK_STATUE_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hawk Statue.
        /// </summary>
        public static string DB_ECHO_HAWK_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_HAWK_STATUE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hooks up and down..
        /// </summary>
        public static string DB_ECHO_HOARDER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_HOARDER_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hoarder.
        /// </summary>
        public static string DB_ECHO_HOARDER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_HOARDER_NAME", resourceCulture);
            }
        }
    }
}
