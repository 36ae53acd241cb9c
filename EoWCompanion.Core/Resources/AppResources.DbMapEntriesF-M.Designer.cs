#pragma warning disable 1591

namespace EoWCompanion.Core.Resources {
    public partial class AppResources {
        
        public static string DB_MAP_ENTRIES_FROG_RING_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FROG_RING_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FROM_THE_HEART_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FROM_THE_HEART_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_DESERT_CAVE_1_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_DESERT_CAVE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_DESERT_CAVE_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_DESERT_CAVE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_PALACE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_PALACE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_POT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_POT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_SANCTUM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_SANCTUM_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_SANDALS_881560522_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_SANDALS_881560522_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_SANDALS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_SANDALS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_SHOP_3150573270_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_SHOP_3150573270_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_SHOP_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_TAG_TRAINING_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_TAG_TRAINING_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_TREASURY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_TREASURY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GERUDO_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GERUDO_VILLAGE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GET_RICH_QUICK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GET_RICH_QUICK_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GETTING_IT_TWISTED_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GETTING_IT_TWISTED_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GHINI_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GHINI_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GHINI_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GHINI_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GHIRRO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GHIRRO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GIANT_GOPONGA_FLOWER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GIANT_GOPONGA_FLOWER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GIBDO_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GIBDO_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GIBDO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GIBDO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GLIDE_PATH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GLIDE_PATH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GLIDE_PATH_TRAILBLAZER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GLIDE_PATH_TRAILBLAZER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLD_BROOCH_2189270848_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLD_BROOCH_2189270848_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLD_BROOCH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLD_BROOCH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLD_SASH_2360805117_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLD_SASH_2360805117_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLD_SASH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLD_SASH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLDEN_EGG_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLDEN_EGG_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOLDEN_FAN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOLDEN_FAN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GOO_SPECTER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GOO_SPECTER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GORON_BRACELET_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GORON_BRACELET_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GORON_CITY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GORON_CITY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GREAT_FAIRY_FOUNTAIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GREAT_FAIRY_FOUNTAIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GREEN_TUNIC_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GREEN_TUNIC_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GRILLED_FISH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GRILLED_FISH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GUAY_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GUAY_ECHO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_GUSTMASTER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_GUSTMASTER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HAPPY_CLOVER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HAPPY_CLOVER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HAWK_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HAWK_STATUE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_BARRETTE_3475503612_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_BARRETTE_3475503612_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_BARRETTE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_BARRETTE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_1073851205_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_1073851205_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_1308066943_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_1308066943_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_1890963256_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_1890963256_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_2638094228_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_2638094228_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_291520068_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_291520068_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_576475906_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_576475906_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_977343095_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_977343095_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIECE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIECE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEART_PIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEART_PIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HEIRLOOM_KATANA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HEIRLOOM_KATANA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HOARDER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HOARDER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HOLMILL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HOLMILL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYDROZOL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYDROZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_CASTLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_CASTLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_CASTLE_POT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_CASTLE_POT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_SHOP_461307871_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_SHOP_461307871_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_SHOP_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_HYRULE_RANCH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_HYRULE_RANCH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ICE_BLOCK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ICE_BLOCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ICE_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ICE_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ICE_OCTO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ICE_OCTO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ICE_SPIKES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ICE_SPIKES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ICE_WIZZROBE_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ICE_WIZZROBE_ECHO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_IGNIZOL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_IGNIZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_IMPAS_GIFT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_IMPAS_GIFT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_JABUL_RUINS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_JABUL_RUINS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_KAKARIKO_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_KAKARIKO_VILLAGE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_KAKARIKO_VILLAGE_SHOP_2350325476_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_KAKARIKO_VILLAGE_SHOP_2350325476_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_KAKARIKO_VILLAGE_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_KAKARIKO_VILLAGE_SHOP_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LAKE_HYLIA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LAKE_HYLIA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LANARYU_TEMPLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LANARYU_TEMPLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LANDS_OF_THE_GODDESSES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LANDS_OF_THE_GODDESSES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LANMOLA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LANMOLA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LAVA_ROCK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LAVA_ROCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LAZY_CAT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LAZY_CAT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LEEVER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LEEVER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LETS_PLAY_A_GAME_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LETS_PLAY_A_GAME_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LIZALFOS_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LIZALFOS_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LIZALFOS_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LIZALFOS_LV_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LIZALFOS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LIZALFOS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LOOKING_FOR_BEMPU_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LOOKING_FOR_BEMPU_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LORD_JABU_JABUS_DEN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LORD_JABU_JABUS_DEN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LOST_CAT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LOST_CAT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LOST_HORSE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LOST_HORSE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LOVELY_PENDANT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LOVELY_PENDANT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LUEBURRYS_HOUSE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LUEBURRYS_HOUSE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_LYNEL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_LYNEL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MAGMA_STONE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MAGMA_STONE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MANGO_RUSH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MANGO_RUSH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MEAT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MEAT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_BELL_247854043_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_BELL_247854043_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_BELL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_BELL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_1128896318_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_1128896318_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_1639726083_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_1639726083_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_1684206286_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_1684206286_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_2683848106_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_2683848106_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_2951653746_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_2951653746_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_310307380_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_310307380_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_3331559204_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_3331559204_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_3624799230_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_3624799230_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_386147868_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_386147868_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_4285911242_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_4285911242_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_455772008_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_455772008_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_827576135_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_827576135_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_1908121504_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_1908121504_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_2535607987_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_2535607987_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_3057471824_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_3057471824_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_3319653776_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_3319653776_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_469534001_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_469534001_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_1993825568_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_1993825568_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_4192577596_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_4192577596_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_426425668_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_426425668_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_770234024_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_3_770234024_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X5_1933543984_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X5_1933543984_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MIGHT_CRYSTAL_X5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MIGHT_CRYSTAL_X5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MINI_MOLDERM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MINI_MOLDERM_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MOA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MOBBING_MOTHULAS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOBBING_MOTHULAS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MOGRYPH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOGRYPH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MONSTER_FANG_X_6_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MONSTER_FANG_X_6_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MONSTER_GUTS_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MONSTER_GUTS_X_10_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MONSTER_STONE_204827831_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MONSTER_STONE_204827831_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MONSTER_STONE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MONSTER_STONE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MOTHULA_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOTHULA_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_MOTHULA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOTHULA_NAME", resourceCulture);
            }
        }
    }
}
#pragma warning restore 1591
