namespace EoWCompanion.Core.Resources {
    
    
    public partial class AppResources {
        
        public static string DB_ECHO_HOLMILL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_HOLMILL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_HOLMILL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_HOLMILL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_HYDROZOL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_HYDROZOL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_HYDROZOL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_HYDROZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_HYRULE_CASTLE_POT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_HYRULE_CASTLE_POT_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_HYRULE_CASTLE_POT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_HYRULE_CASTLE_POT_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_BLOCK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_BLOCK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_BLOCK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_BLOCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_KEESE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_KEESE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_OCTO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_OCTO_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_OCTO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_OCTO_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_WIZZROBE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_WIZZROBE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ICE_WIZZROBE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ICE_WIZZROBE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_IGNIZOL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_IGNIZOL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_IGNIZOL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_IGNIZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_KEESE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_KEESE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_KEESE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_KEESE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LAVA_ROCK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LAVA_ROCK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LAVA_ROCK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LAVA_ROCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LEEVER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LEEVER_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LEEVER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LEEVER_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_LV_3_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_LV_3_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_LV_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LIZALFOS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LIZALFOS_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LYNEL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_LYNEL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_LYNEL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_LYNEL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MEAT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_MEAT_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MEAT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_MEAT_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MINI_MOLDORM_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_MINI-MOLDORM_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MINI_MOLDORM_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_MINI-MOLDORM_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_MOA_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_MOA_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOTHULA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_MOTHULA_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOTHULA_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_MOTHULA_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOTHULA_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_MOTHULA_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_MOTHULA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_MOTHULA_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_NEEDLEFLY_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_NEEDLEFLY_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_NEEDLEFLY_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_NEEDLEFLY_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_OCTOROK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_OCTOROK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_OCTOROK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_OCTOROK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_OLD_BED_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_OLD_BED_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_OLD_BED_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_OLD_BED_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PATHBLADE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_PATHBLADE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PATHBLADE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_PATHBLADE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PEAHAT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_PEAHAT_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PEAHAT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_PEAHAT_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PIRANHA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_PIRANHA_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PIRANHA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_PIRANHA_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PLATBOOM_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_PLATBOOM_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_PLATBOOM_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_PLATBOOM_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_POE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_POE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_POE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_POE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_POT_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_POT_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_POT_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_POT_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_REDEAD_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_REDEAD_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_REDEAD_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_REDEAD_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_RIBBITUNE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_RIBBITUNE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_RIBBITUNE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_RIBBITUNE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROCK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ROCK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROCK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ROCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROCK_ROAST_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ROCK_ROAST_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROCK_ROAST_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ROCK_ROAST_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROPE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ROPE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ROPE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ROPE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SAND_CRAB_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SAND_CRAB_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SAND_CRAB_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SAND_CRAB_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SAND_PIRANHA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SAND_PIRANHA_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SAND_PIRANHA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SAND_PIRANHA_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SEA_URCHIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SEA_URCHIN_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SEA_URCHIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SEA_URCHIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SIGN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SIGN_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SIGN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SIGN_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNAKE_STATUE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SNAKE_STATUE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNAKE_STATUE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SNAKE_STATUE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNOMAUL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SNOMAUL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNOMAUL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SNOMAUL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNOWBALL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SNOWBALL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SNOWBALL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SNOWBALL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SOFT_BED_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SOFT_BED_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SOFT_BED_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SOFT_BED_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPARK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SPARK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPARK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SPARK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPEAR_MOBLIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SPEAR_MOBLIN_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPEAR_MOBLIN_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SPEAR_MOBLIN_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPEAR_MOBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SPEAR_MOBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPEAR_MOBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SPEAR_MOBLIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPIKED_ROLLER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SPIKED_ROLLER_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SPIKED_ROLLER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SPIKED_ROLLER_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_STRANDTULA_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_STRANDTULA_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_STRANDTULA_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_STRANDTULA_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_STUFFED_TOY_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_STUFFED_TOY_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_STUFFED_TOY_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_STUFFED_TOY_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_LV_3_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_LV_3_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_LV_3_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_LV_3_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_SWORD_MOBLIN_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_SWORD_MOBLIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TABLE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TABLE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TABLE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TABLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TANGLER_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TANGLER_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TANGLER_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TANGLER_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TANGLER_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TANGLER_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TANGLER_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TANGLER_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEKTITE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TEKTITE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEKTITE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TEKTITE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEKTITE_LV_2_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TEKTITE_LV_2_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEKTITE_LV_2_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TEKTITE_LV_2_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEMPER_TWEELUS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TEMPER_TWEELUS_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TEMPER_TWEELUS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TEMPER_TWEELUS_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TORCH_SLUG_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TORCH_SLUG_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TORCH_SLUG_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TORCH_SLUG_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TORNANDO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TORNANDO_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TORNANDO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TORNANDO_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TRAMPOLINE_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TRAMPOLINE_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TRAMPOLINE_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TRAMPOLINE_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TWEELUS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_TWEELUS_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_TWEELUS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_TWEELUS_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WATER_BLOCK_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_WATER_BLOCK_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WATER_BLOCK_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_WATER_BLOCK_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WHITE_WOLFOS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_WHITE_WOLFOS_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WHITE_WOLFOS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_WHITE_WOLFOS_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WIND_CANNON_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_WIND_CANNON_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WIND_CANNON_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_WIND_CANNON_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WOLFOS_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_WOLFOS_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WOLFOS_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_WOLFOS_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WOODEN_BOX_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_WOODEN_BOX_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_WOODEN_BOX_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_WOODEN_BOX_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZELDAS_BED_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ZELDAS_BED_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZELDAS_BED_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ZELDAS_BED_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZIRRO_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ZIRRO_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZIRRO_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ZIRRO_NAME", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZOL_DESC {
            get {
                return ResourceManager.GetString("DB_ECHO_ZOL_DESC", resourceCulture);
            }
        }
        
        public static string DB_ECHO_ZOL_NAME {
            get {
                return ResourceManager.GetString("DB_ECHO_ZOL_NAME", resourceCulture);
            }
        }
        
        public static string DB_ENEMIES_OTHER_CATEGORY {
            get {
                return ResourceManager.GetString("DB_ENEMIES_OTHER_CATEGORY", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_BUBBLE_KELP_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_BUBBLE_KELP_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_CHILLY_CACTUS_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_CHILLY_CACTUS_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_ELECTRO_APPLE_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_ELECTRO_APPLE_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_FLORAL_NECTAR_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_FLORAL_NECTAR_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_FRESH_MILK_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_FRESH_MILK_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_GOLDEN_EGG_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_GOLDEN_EGG_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_MONSTER_FANG_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_MONSTER_FANG_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_MONSTER_GUTS_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_MONSTER_GUTS_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_RADIANT_BUTTER_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_RADIANT_BUTTER_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_REFRESHING_GRAPES_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_REFRESHING_GRAPES_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_RIVERHORSE_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_RIVERHORSE_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_ROCK_SALT_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_ROCK_SALT_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_ROCKTATO_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_ROCKTATO_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_TOUGH_MANGO_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_TOUGH_MANGO_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_TWISTED_PUMPKIN_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_TWISTED_PUMPKIN_NAME", resourceCulture);
            }
        }
        
        public static string DB_INGREDIENT_WARM_PEPPER_NAME {
            get {
                return ResourceManager.GetString("DB_INGREDIENT_WARM_PEPPER_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_100_RUPEES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_100_RUPEES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_20_RUPEES_2085348949_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_20_RUPEES_2085348949_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_20_RUPEES_2504409255_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_20_RUPEES_2504409255_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_20_RUPEES_3498194019_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_20_RUPEES_3498194019_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_20_RUPEES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_20_RUPEES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_3X_ROCKTATO_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_3X_ROCKTATO_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_5_RUPEES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_5_RUPEES_NAME", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_50_RUPEES_2434151584_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_50_RUPEES_2434151584_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_50_RUPEES_2768673019_DESC {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_50_RUPEES_2768673019_DESC", resourceCulture);
            }
        }
        
        public static string DB_MAP_ENTRIES_50_RUPEES_NAME {
            get {
                return ResourceManager.GetString("DB_MAP_ENTRIES_50_RUPEES_NAME", resourceCulture);
            }
        }
    }
}
