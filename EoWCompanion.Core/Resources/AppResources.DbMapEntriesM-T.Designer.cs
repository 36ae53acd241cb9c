namespace EoWCompanion.Core.Resources
{
    public partial class AppResources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Mothula's Swarm ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_MOTHULA_SWARM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MOTHULA_SWARM_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Music Box Entry ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_MUSIC_BOX_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_MUSIC_BOX_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Needle Flies ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_NEEDLEFLY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_NEEDLEFLY_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_OASIS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_OASIS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Octoroks ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_OCTOROK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_OCTOROK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Old Bed Entry ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_OLD_BED_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_OLD_BED_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die One Soldier Too Many ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ONE_SOLDIER_TOO_MANY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ONE_SOLDIER_TOO_MANY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Out of Bubble Kelp ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_OUT_OF_BUBBLE_KELP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_OUT_OF_BUBBLE_KELP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pathblade ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PATHBLADE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PATHBLADE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Peahats ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PEAHAT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PEAHAT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Performance Artist ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PERFORMANCE_ARTIST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PERFORMANCE_ARTIST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Piranhas ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PIRANHA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PIRANHA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Platboom ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PLATBOOM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PLATBOOM_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Poe ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_POE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_POE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Pot ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_POT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_POT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Precious Treasure ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_PRECIOUS_TREASURE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_PRECIOUS_TREASURE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Questioning the Local Cats ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_QUESTIONING_THE_LOCAL_CATS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_QUESTIONING_THE_LOCAL_CATS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radiant Butter x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RADIANT_BUTTER_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RADIANT_BUTTER_X_5_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radiant Butter x7 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RADIANT_BUTTER_X_7_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RADIANT_BUTTER_X_7_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Radiant Butter x10 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RADIANT_BUTTER_X10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RADIANT_BUTTER_X10_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rampage in Zora Cove ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RAMPAGE_IN_ZORA_COVE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RAMPAGE_IN_ZORA_COVE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Re-Appearing Monster Chest ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RE_APPEARING_MONSTERCHEST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RE_APPEARING_MONSTERCHEST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ready Set Goron ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_READY_SET_GORON_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_READY_SET_GORON_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Recipes Please ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RECIPES_PLEASE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RECIPES_PLEASE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Redeads ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_REDEAD_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_REDEAD_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Refreshing Grape x10 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_REFRESHING_GRAPE_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_REFRESHING_GRAPE_X_10_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Refreshing Grape x3 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_REFRESHING_GRAPE_X_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_REFRESHING_GRAPE_X_3_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rescuing the Hero Link ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RESCUING_THE_HERO_LINK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RESCUING_THE_HERO_LINK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die RibbiTune ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIBBITUNE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIBBITUNE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rift on Holy Mount Lanayru ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIFT_ON_HOLY_MOUNT_LANAYRU_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIFT_ON_HOLY_MOUNT_LANAYRU_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die River Zora Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIVER_ZORA_SHOP_3069963856_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIVER_ZORA_SHOP_3069963856_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die River Zora Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIVER_ZORA_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIVER_ZORA_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die River Zora Village ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIVER_ZORA_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIVER_ZORA_VILLAGE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die River Horse x10 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIVERHORSE_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIVERHORSE_X_10_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die River Horse x7 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RIVERHORSE_X_7_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RIVERHORSE_X_7_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rock ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rock Roast ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCK_ROAST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCK_ROAST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rock Salt x10 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCK_SALT_X_10_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCK_SALT_X_10_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rock Salt x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCK_SALT_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCK_SALT_X_5_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktato ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktato x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATO_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATO_X_5_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktatoe x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATOE_X_5_1577607784_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATOE_X_5_1577607784_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktatoes x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATOE_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATOE_X_5_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktatoes x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATOES_X_5_1151592739_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATOES_X_5_1151592739_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rocktatoes x5 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROCKTATOES_X_5_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROCKTATOES_X_5_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Rope ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROPE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROPE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Royal Travel Attire ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_ROYAL_TRAVEL_ATTIRE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_ROYAL_TRAVEL_ATTIRE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Runaway Horse ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_RUNAWAY_HORSE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_RUNAWAY_HORSE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sand Crabs ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SAND_CRAB_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SAND_CRAB_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sand Piranha ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SAND_PIRANHA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SAND_PIRANHA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scrubton ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SCRUBTON_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SCRUBTON_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sea Urchins ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEA_URCHIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEA_URCHIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sea Zora Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEA_ZORA_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEA_ZORA_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sea Zora Village ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEA_ZORA_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEA_ZORA_VILLAGE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Searching for Everyone ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEARCHING_FOR_EVERYONE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEARCHING_FOR_EVERYONE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Second Mastery ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SECOND_MASTERY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SECOND_MASTERY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Secret Chief Talks ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SECRET_CHIEF_TALKS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SECRET_CHIEF_TALKS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Secret Stash ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SECRET_STASH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SECRET_STASH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seeside Smoothie Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEESYDE_SMOOTHIE_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEESYDE_SMOOTHIE_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seeside Village ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEESYDE_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEESYDE_VILLAGE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seeside Village Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEESYDE_VILLAGE_SHOP_724358889_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEESYDE_VILLAGE_SHOP_724358889_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seeside Village Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEESYDE_VILLAGE_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEESYDE_VILLAGE_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Seismic Talus ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SEISMIC_TALUS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SEISMIC_TALUS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shock ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SHOCK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SHOCK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sign ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SIGN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SIGN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Silk Pajamas ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SILK_PAJAMAS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SILK_PAJAMAS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Silver Brooch ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SILVER_BROOCH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SILVER_BROOCH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slumber Dojo ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SLUMBER_DOJO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SLUMBER_DOJO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Slumber Training ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SLUMBER_TRAINING_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SLUMBER_TRAINING_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Smog ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SMOG_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SMOG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Smoothie Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SMOOTHIE_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SMOOTHIE_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Snake Statue ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SNAKE_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SNAKE_STATUE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Snomaul ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SNOMAUL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SNOMAUL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Snowball Echo ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SNOWBALL_ECHO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SNOWBALL_ECHO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Snowball Magic ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SNOWBALL_MAGIC_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SNOWBALL_MAGIC_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Soft Bed ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SOFT_BED_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SOFT_BED_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Southern Gerudo Desert Rift ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SOUTHERN_GERUDO_DESERT_RIFT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SOUTHERN_GERUDO_DESERT_RIFT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Southern Oasis Ruins Rift ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SOUTHERN_OASIS_RUINS_RIFT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SOUTHERN_OASIS_RUINS_RIFT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spear Moblin Lv 2 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SPEAR_MOBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SPEAR_MOBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spear Moblin ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SPEAR_MOBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SPEAR_MOBLIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spiked Roller ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SPIKED_ROLLER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SPIKED_ROLLER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Spin Brace ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SPIN_BRACE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SPIN_BRACE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stamp ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STAMP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STAMP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stamp Stand ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STAMP_STAND_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STAMP_STAND_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stamp Stand Swallowed ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STAMP_STAND_SWALLOWED_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STAMP_STAND_SWALLOWED_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stamp Suit ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STAMP_SUIT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STAMP_SUIT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Steel Trap ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STEEL_TRAP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STEEL_TRAP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Still Missing ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STILL_MISSING_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STILL_MISSING_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stilled Heart Lake ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STILLED_HEART_LAKE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STILLED_HEART_LAKE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stone Anklet ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STONE_ANKLET_109920117_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STONE_ANKLET_109920117_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stone Anklet ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STONE_ANKLET_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STONE_ANKLET_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Strandtula ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STRANDTULA_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STRANDTULA_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Stuffed Toy ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_STUFFED_TOY_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_STUFFED_TOY_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Summit Cave ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUMMIT_CAVE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUMMIT_CAVE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Survey Binoculars ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SURVEY_BINOCULARS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SURVEY_BINOCULARS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Survey Scope ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SURVEY_SCOPE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SURVEY_SCOPE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Beach ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_BEACH_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_BEACH_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Forest Cave 1 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_1_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_1_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Forest Cave 2 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Forest Cave 3 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_3_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Ruins ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_RUINS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_RUINS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Village ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_VILLAGE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_VILLAGE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Village Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_1647588664_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_1647588664_DESC", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Suthorn Village Shop ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sword Moblin Lv2 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SWORD_MOBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SWORD_MOBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sword Moblin Lv3 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SWORD_MOBLIN_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SWORD_MOBLIN_LV_3_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Sword Moblin ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_SWORD_MOBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_SWORD_MOBLIN_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Table ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TABLE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TABLE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tangler Lv 2 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TANGLER_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TANGLER_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tangler ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TANGLER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TANGLER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tektite Lv2 ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TEKTITE_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TEKTITE_LV_2_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tektite ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TEKTITE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TEKTITE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tellum ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TELLUM_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TELLUM_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Temper Tweelus ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TEMPER_TWEELUS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TEMPER_TWEELUS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Blocked Road ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_BLOCKED_ROAD_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_BLOCKED_ROAD_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Fireworks Artist ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_FIREWORKS_ARTIST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_FIREWORKS_ARTIST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Flames of Fortune ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_FLAMES_OF_FORTUNE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_FLAMES_OF_FORTUNE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Flying Tile ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_FLYING_TILE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_FLYING_TILE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Great Fairy&apos;s Request ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_GREAT_FAIRYS_REQUEST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_GREAT_FAIRYS_REQUEST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Jabul Waters Rift ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_JABUL_WATERS_RIFT_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_JABUL_WATERS_RIFT_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Mysterious Rifts ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_MYSTERIOUS_RIFTS_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_MYSTERIOUS_RIFTS_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Mythical Deku Snake ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_MYTHICAL_DEKU_SNAKE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_MYTHICAL_DEKU_SNAKE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Prime Energy and Null ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_PRIME_ENERGY_AND_NULL_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_PRIME_ENERGY_AND_NULL_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Rain Making Monster ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_RAIN_MAKING_MONSTER_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_RAIN_MAKING_MONSTER_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Rift on Eldin Volcano ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_RIFT_ON_ELDIN_VOLCANO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_RIFT_ON_ELDIN_VOLCANO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Zappy Shipwreck ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_ZAPPY_SHIPWRECK_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_ZAPPY_SHIPWRECK_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die The Zora Childs Fate ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_THE_ZORA_CHILDS_FATE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_THE_ZORA_CHILDS_FATE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Torch Slugs ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TORCH_SLUG_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TORCH_SLUG_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tornado Ghost ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TORNADO_GHOST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TORNADO_GHOST_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tornandos ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TORNANDO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TORNANDO_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Tough Mango Plant Lab ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TOUGH_MANGO_PLANT_LAB_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TOUGH_MANGO_PLANT_LAB_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Trampoline ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TRAMPOLINE_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TRAMPOLINE_NAME", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Treasure Chest ähnelt.
        /// </summary>
        public static string DB_MAP_ENTRIES_TREASURE_CHEST_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_TREASURE_CHEST_NAME", resourceCulture);
            }
        }
    }
}
