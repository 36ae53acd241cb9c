namespace EoWCompanion.Core.Resources {
    public partial class AppResources {
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_FIRE_PROOF_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_FIRE-PROOF_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_GLOW_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_GLOW_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_ICE_PROOF_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_ICE-PROOF_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_LIGHTNING_PROOF_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_GRANTS_LIGHTNING-PROOF_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_SWIM_SPEED_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_SWIM_SPEED_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_WALL_CLIMB_SPEED_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_WALL-CLIMB_SPEED_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_WINDING_SPEED_FOR_5_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS_INCREASES_WINDING_SPEED_FOR_5_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_EXTENDS_DIVE_TIME_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_EXTENDS_DIVE_TIME_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_GRANTS_GLOW_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_GRANTS_GLOW_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_GRANTS_GLOW_FOR_3_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_GRANTS_GLOW_FOR_3_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_SWIM_SPEED_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_SWIM_SPEED_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WALL_CLIMB_SPEED_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WALL-CLIMB_SPEED_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WALL_CLIMB_SPEED_FOR_3_MINUTES {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WALL-CLIMB_SPEED_FOR_3_MINUTES", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WINDING_SPEED_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_5_HEARTS_INCREASES_WINDING_SPEED_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_7_HEARTS {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_7_HEARTS", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_EFFECT_RESTORES_7_HEARTS_GRANTS_DAMAGE_REDUCTION_FOR_1_MINUTE {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_EFFECT_RESTORES_7_HEARTS_GRANTS_DAMAGE_REDUCTION_FOR_1_MINUTE", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_ELECTRO_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_ELECTRO_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_BUBBLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_BUBBLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_CHILLY_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_CHILLY_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_CHILLY_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_CHILLY_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_CLIMBING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_CLIMBING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_ELECTRO_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_ELECTRO_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_PIPING_HOT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_PIPING_HOT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_RAPID_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_RAPID_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_SMOOTHIE_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_SMOOTHIE_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_SMOOTHIE_5_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_SMOOTHIE_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_TOUGH_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_TOUGH_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_GOLDEN_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_GOLDEN_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MANGO_CLIMBING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MANGO_CLIMBING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MANGO_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MANGO_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_BUBBLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_BUBBLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_CLIMBING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_CLIMBING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_RAPID_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_RAPID_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_SWEET_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_SWEET_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_TOUGH_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_TOUGH_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MILKY_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MILKY_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_APPLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_APPLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_BUBBLE_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_CLIMBING_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_MILKY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_MILKY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TOUGH_SMOOTHIE_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_MIXED_TWISTY_SMOOTHIE_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_PIPING_HOT_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_PIPING_HOT_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_PUMPKIN_BUBBLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_PUMPKIN_BUBBLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_PUMPKIN_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_PUMPKIN_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RADIANT_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RADIANT_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RADIANT_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RADIANT_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RADIANT_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RADIANT_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_5_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_6_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_6_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_RAPID_SMOOTHIE_7_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_RAPID_SMOOTHIE_7_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MILKY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MILKY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_5_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_MIXED_SMOOTHIE_5_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_REFRESHING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_REFRESHING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_APPLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_APPLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_BUBBLE_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_BUBBLE_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_CACTUS_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_CACTUS_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_CLIMBING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_CLIMBING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_MILKY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_MILKY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_TOUGH_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_TOUGH_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SALTED_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SALTED_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_CLIMBING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_CLIMBING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_RADIANT_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_RADIANT_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_REFRESHING_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_REFRESHING_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_TOUGH_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_TOUGH_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_SWEET_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_SWEET_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_TOUGH_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_TOUGH_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_TOUGH_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_TOUGH_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_TWISTY_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_TWISTY_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_TWISTY_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_TWISTY_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SMOOTHIE_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SMOOTHIE_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SMOOTHIE_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SMOOTHIE_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SPECIAL_1_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SPECIAL_1_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SPECIAL_2_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SPECIAL_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SPECIAL_3_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SPECIAL_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_MIXED_SPECIAL_4_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_MIXED_SPECIAL_4_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_ROCKTATO_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_ROCKTATO_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARM_SMOOTHIE_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARM_SMOOTHIE_NAME", resourceCulture);
            }
        }
        
        public static string DB_SMOOTHIE_WARMING_POTION_NAME {
            get {
                return ResourceManager.GetString("DB_SMOOTHIE_WARMING_POTION_NAME", resourceCulture);
            }
        }
        
        public static string DB_SPEEDRUN_CATEGORY_100_NAME {
            get {
                return ResourceManager.GetString("DB_SPEEDRUN_CATEGORY_100_NAME", resourceCulture);
            }
        }
        
        public static string DB_SPEEDRUN_CATEGORY_ALL_DUNGEONS_NAME {
            get {
                return ResourceManager.GetString("DB_SPEEDRUN_CATEGORY_ALL_DUNGEONS_NAME", resourceCulture);
            }
        }
        
        public static string DB_SPEEDRUN_CATEGORY_ANY_NAME {
            get {
                return ResourceManager.GetString("DB_SPEEDRUN_CATEGORY_ANY_NAME", resourceCulture);
            }
        }
        
        public static string DB_SPEEDRUN_CATEGORY_DEFEAT_GANON_NAME {
            get {
                return ResourceManager.GetString("DB_SPEEDRUN_CATEGORY_DEFEAT_GANON_NAME", resourceCulture);
            }
        }
        
        public static string DB_SPEEDRUN_CATEGORY_GLITCHLESS_NAME {
            get {
                return ResourceManager.GetString("DB_SPEEDRUN_CATEGORY_GLITCHLESS_NAME", resourceCulture);
            }
        }
        
        public static string DogRewardPage_Title {
            get {
                return ResourceManager.GetString("DogRewardPage_Title", resourceCulture);
            }
        }
        
        public static string EchoEntryGroup_enemy {
            get {
                return ResourceManager.GetString("EchoEntryGroup_enemy", resourceCulture);
            }
        }
        
        public static string EchoEntryGroup_object {
            get {
                return ResourceManager.GetString("EchoEntryGroup_object", resourceCulture);
            }
        }
        
        public static string EchoesPage_Title {
            get {
                return ResourceManager.GetString("EchoesPage_Title", resourceCulture);
            }
        }
        
        public static string Enemy_Drops {
            get {
                return ResourceManager.GetString("Enemy_Drops", resourceCulture);
            }
        }
        
        public static string Enemy_HealthPoints {
            get {
                return ResourceManager.GetString("Enemy_HealthPoints", resourceCulture);
            }
        }
        
        public static string Enemy_Locations {
            get {
                return ResourceManager.GetString("Enemy_Locations", resourceCulture);
            }
        }
    }
}
