namespace EoWCompanion.Core.Resources {
    public partial class AppResources {

        public static string DB_MAP_ENTRIES_A_CURIOUS_CHILD_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_A_CURIOUS_CHILD_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_A_MOUNTAINOUS_MYSTERY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_A_MOUNTAINOUS_MYSTERY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_A_RIFT_IN_THE_FARON_WETLANDS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_A_RIFT_IN_THE_FARON_WETLANDS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_A_RIFT_IN_THE_GERUDO_DESERT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_A_RIFT_IN_THE_GERUDO_DESERT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_A_TREAT_FOR_MY_PERSON_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_A_TREAT_FOR_MY_PERSON_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ACORN_GATHERING_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ACORN_GATHERING_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ALBATRAWL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ALBATRAWL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_AN_OUT_THERE_ZOL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_AN_OUT_THERE_ZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCESTORS_CAVE_OF_REST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCESTORS_CAVE_OF_REST_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCESTORS_CAVE_OF_REST_RIFT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCESTORS_CAVE_OF_REST_RIFT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_CHARM_990611201_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_CHARM_990611201_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_CHARM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_CHARM_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__1_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#1_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__4_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#4_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL__6_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANCIENT_ORB_PEDESTAL_#6_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ANUBE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ANUBE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ARMOS_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ARMOS_ECHO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ARURODA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ARURODA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_AUTOMATON_ENGINEER_DAMPÉ_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_AUTOMATON_ENGINEER_DAMPÉ_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BABY_GOHMA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BABY_GOHMA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BALL_AND_CHAIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BALL_AND_CHAIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BARRACKS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BARRACKS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEACH_CAVE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEACH_CAVE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEAKON_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEAKON_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEAMOS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEAMOS_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEETLE_BALLYHOO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEETLE_BALLYHOO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEETLE_MOUND_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEETLE_MOUND_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEETLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEETLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_1_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_4_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BEMPU_HIDING_SPOT_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BIG_SHOT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BIG_SHOT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BIO_DEKU_BABA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BIO_DEKU_BABA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BIRI_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BIRI_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BLASTPOWDER_SOIL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BLASTPOWDER_SOIL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BOMBFISH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BOMBFISH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BOOMERANG_BOARBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BOOMERANG_BOARBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BOOMERANG_BOARBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BOOMERANG_BOARBLIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BOTTOM_OF_THE_WELL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BOTTOM_OF_THE_WELL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BOULDER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BOULDER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BRAZIER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BRAZIER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BUBBLE_KELP_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BUBBLE_KELP_X_10_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BUBBLE_KELP_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BUBBLE_KELP_X_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_BUZZ_BLOB_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_BUZZ_BLOB_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAROMADILLO_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAROMADILLO_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAROMADILLO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAROMADILLO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CARROT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CARROT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAT_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAT_STATUE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAT_SUIT_3605459124_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAT_SUIT_3605459124_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAT_SUIT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAT_SUIT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CAVE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CAVE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHARGING_HORN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHARGING_HORN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHILLY_CACTUS_X_10_3258424205_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHILLY_CACTUS_X_10_3258424205_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHILLY_CACTUS_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHILLY_CACTUS_X_10_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHILLY_CACTUS_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHILLY_CACTUS_X_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHILLY_CACTUS_X10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHILLY_CACTUS_X10_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHOMPFIN_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHOMPFIN_ECHO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CHOP_EM_IN_TWO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CHOP_EM_IN_TWO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLIMBING_BAND_1937578257_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLIMBING_BAND_1937578257_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLIMBING_BAND_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLIMBING_BAND_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLOCKWORK_BANGLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLOCKWORK_BANGLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLOUD_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLOUD_ECHO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLUB_BOARBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLUB_BOARBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CLUB_BOARBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CLUB_BOARBLIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CONDÉS_HOUSE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CONDÉS_HOUSE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_COTTON_CANDY_HUNT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_COTTON_CANDY_HUNT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CRATER_SHORTCUT_CAVE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CRATER_SHORTCUT_CAVE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CRAWLTULA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CRAWLTULA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CROSSFLOWS_PLAZA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CROSSFLOWS_PLAZA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CROW_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CROW_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CUCCO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CUCCO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CURIOUS_CHARM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CURIOUS_CHARM_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CUSTOMARY_ATTIRE_2241323357_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CUSTOMARY_ATTIRE_2241323357_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_CUSTOMARY_ATTIRE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_CUSTOMARY_ATTIRE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DANCING_OUTFIT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DANCING_OUTFIT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DARKNUT_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DARKNUT_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DARKNUT_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DARKNUT_LV_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DARKNUT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DARKNUT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DECORATIVE_SHRUB_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DECORATIVE_SHRUB_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DEKU_BABA_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DEKU_BABA_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DEKU_BABA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DEKU_BABA_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DEKU_SCRUB_LOCKUP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DEKU_SCRUB_LOCKUP_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DELIVER_THE_GRILLED_FISH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DELIVER_THE_GRILLED_FISH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DISGUISE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DISGUISE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DOHNAS_CHALLENGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DOHNAS_CHALLENGE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DRADDS_HUT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DRADDS_HUT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_DRIPPITUNE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_DRIPPITUNE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_EASTERN_TEMPLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_EASTERN_TEMPLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELDIN_TEMPLE_DUNGEON_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELDIN_TEMPLE_DUNGEON_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELDIN_VOLCANO_TRAIL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELDIN_VOLCANO_TRAIL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELECTRIC_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELECTRIC_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELECTRIC_WIZZROBE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELECTRIC_WIZZROBE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELECTRO_APPLE_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELECTRO_APPLE_X_10_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELECTRO_APPLE_X_5_1156811624_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELECTRO_APPLE_X_5_1156811624_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELECTRO_APPLE_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELECTRO_APPLE_X_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELEPHANT_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELEPHANT_STATUE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ELUSIVE_TUMBLEWEED_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ELUSIVE_TUMBLEWEED_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ENDLESS_STOMACH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ENDLESS_STOMACH_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ENERGY_BELT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ENERGY_BELT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_ENERGY_GLOVES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ENERGY_GLOVES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_EXPLOSIONS_GALORE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_EXPLOSIONS_GALORE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_BOTTLE_1299672621_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_BOTTLE_1299672621_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_BOTTLE_3509513310_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_BOTTLE_3509513310_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_BOTTLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_BOTTLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_FLOWER_3553232920_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_FLOWER_3553232920_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_FLOWER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_FLOWER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_FRAGRANCE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_FRAGRANCE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FAIRY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FAIRY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FARON_TEMPLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FARON_TEMPLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FINAL_MASTERY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FINAL_MASTERY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIND_THE_FLYING_PLANT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIND_THE_FLYING_PLANT_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIRE_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIRE_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIRE_OCTO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIRE_OCTO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIRE_WIZZROBE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIRE_WIZZROBE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIREWORK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIREWORK_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FIRST_MASTERY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FIRST_MASTERY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLAG_RACE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLAG_RACE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLORAL_NECTAR_X_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLORAL_NECTAR_X_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLORAL_NECTAR_X_5_3223789413_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLORAL_NECTAR_X_5_3223789413_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLORAL_NECTAR_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLORAL_NECTAR_X_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLORAL_NECTAR_X_8_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLORAL_NECTAR_X_8_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLORAL_SEASHELL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLORAL_SEASHELL_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FLYING_TILE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FLYING_TILE_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FREEZARD_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FREEZARD_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FREEZE_SLUG_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FREEZE_SLUG_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_FRESH_MILK_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_FRESH_MILK_X_10_NAME", resourceCulture);
            }
        }
    }
}
