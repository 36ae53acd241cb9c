-- EoW Companion content database (Database.Data).
-- Names, descriptions and other texts are AppResources keys (DB_*, MapFilterEntry_*, ...), resolved by the app.
-- Booleans are INTEGER 0/1; enums are INTEGER ordinals (EnemyKind: 0 Normal, 1 Boss; GroupDisplay: 0 List, 1 Grouped).
-- "mode" columns list the mode keys a row belongs to, separated by ';'.
-- Coordinates (longitude/latitude, polygons, map start) share the projected plane of the MBTiles maps.
-- Rebuild the database: sqlite3 eowcompanion_data.db < eowcompanion_data.sql

PRAGMA foreign_keys = OFF;
BEGIN TRANSACTION;

-- Modes: the first row is the default mode.
CREATE TABLE modes (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT
);
INSERT INTO modes (key, name) VALUES
    ('normal', 'DB_MODES_NORMAL_NAME'),
    ('hero', 'DB_MODES_HERO_NAME');

-- Maps: one MBTiles file each; "tag" is the download package (DB_MAPS_{tag}_TAG names it).
CREATE TABLE maps (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    type TEXT,
    key TEXT,
    file TEXT,
    level INTEGER,
    mode TEXT,
    tag TEXT,
    start_longitude REAL,
    start_latitude REAL,
    start_resolution REAL,
    rotation REAL,
    level_down TEXT,
    level_up TEXT,
    extension TEXT,
    "primary" INTEGER
);
INSERT INTO maps (type, key, file, level, mode, tag, start_longitude, start_latitude, start_resolution, rotation, level_down, level_up, extension, "primary") VALUES
    ('Overworld', 'eow-hyrule', 'eow-hyrule.mbtiles', 0, 'normal;hero', 'EOWHYRULE', -2000000.0, -1000000.0, 39135.76, 0.0, 'eow-still-world', NULL, NULL, 1),
    ('Underworld', 'eow-still-world', 'eow-still-world.mbtiles', -1, 'normal;hero', 'EOWHYRULE', -2000000.0, -1000000.0, 39135.76, 0.0, NULL, 'eow-hyrule', NULL, 0),
    ('Dungeon', 'eow-suthorn-ruins', 'eow-suthorn-ruins.mbtiles', 0, 'normal;hero', 'EOWDUNGEONS', 0.0, 0.0, 9783.94, 0.0, NULL, NULL, NULL, 0);

CREATE TABLE map_theme_colors (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    theme TEXT,
    map TEXT,
    color TEXT
);
INSERT INTO map_theme_colors (theme, map, color) VALUES
    ('System', 'eow-hyrule', '#FF2E4A2B'),
    ('Default', 'eow-hyrule', '#FF2E4A2B'),
    ('Dark', 'eow-hyrule', '#FF101810'),
    ('Light', 'eow-hyrule', '#FFDDE8D0'),
    ('System', 'eow-still-world', '#FF2A2438'),
    ('Dark', 'eow-still-world', '#FF120F1A'),
    ('System', 'eow-suthorn-ruins', '#FF3B3326'),
    ('Dark', 'eow-suthorn-ruins', '#FF17130E');

-- Map files known to be outdated: a downloaded file whose MD5 equals one of these is offered for re-download.
CREATE TABLE maps_outdated (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    file TEXT,
    md5 TEXT
);
INSERT INTO maps_outdated (file, md5) VALUES
    ('eow-hyrule.mbtiles', '5f0c9a1e33b7d2c48e6a91f0b2d7c4e1'),
    ('eow-suthorn-ruins.mbtiles', 'a41d7e9c0b6f3382d5e1c7a94f20b8d6');

-- Map entries. "key" is not unique: entries with the same key share their progress (an echo learnable at two places).
-- additional_data: JSON object of resource keys or texts; "map" is the target map of navigation markers.
-- description of a navigation marker: either a DB_ key or the start position on the target map (JSON).
-- map_filter_rule: assigned_to:{entry key} | requires_filter:{filter key} | {special filter key}:{value}.
-- guide: http(s) address or an app link (mvx://..., e.g. the image viewer: image = a database image, caption = base64).
CREATE TABLE map_entries (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    map TEXT,
    map_group TEXT,
    type TEXT,
    mode TEXT,
    region TEXT,
    description TEXT,
    image TEXT,
    longitude REAL,
    latitude REAL,
    additional_data TEXT,
    map_filter_rule TEXT,
    guide TEXT
);
INSERT INTO map_entries (key, name, map, map_group, type, mode, region, description, image, longitude, latitude, additional_data, map_filter_rule, guide) VALUES
    -- Hyrule: collectables
    ('1073851205', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'eow-hyrule', 'eow-hyrule', 'heart-piece', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_HEART_PIECE_1073851205_DESC', 'MapEntry_HeartPiece.png', -4200000.0, -1500000.0, NULL, NULL, NULL),
    ('1308066943', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'eow-hyrule', 'eow-hyrule', 'heart-piece', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_HEART_PIECE_1308066943_DESC', 'MapEntry_HeartPiece.png', 1200000.0, -2500000.0, '{"DB_MAP_ENTRIES_ADDITIONAL_REQUIRES":"DB_ECHO_WATER_BLOCK_NAME"}', NULL, 'https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/pieces-of-heart/'),
    ('1890963256', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'eow-hyrule', 'eow-hyrule', 'heart-piece', 'normal;hero', 'MapFilterEntry_region_filter_eldin', 'DB_MAP_ENTRIES_HEART_PIECE_1890963256_DESC', NULL, 1500000.0, 3000000.0, NULL, NULL, NULL),
    ('2085348949', 'DB_MAP_ENTRIES_20_RUPEES_NAME', 'eow-hyrule', 'eow-hyrule', 'rupees', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_20_RUPEES_2085348949_DESC', NULL, -3500000.0, -2600000.0, NULL, NULL, NULL),
    ('2434151584', 'DB_MAP_ENTRIES_50_RUPEES_NAME', 'eow-hyrule', 'eow-hyrule', 'rupees', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_50_RUPEES_2434151584_DESC', NULL, 400000.0, -600000.0, NULL, NULL, NULL),
    ('310307380', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_NAME', 'eow-hyrule', 'eow-hyrule', 'might-crystal', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_310307380_DESC', NULL, -5100000.0, 800000.0, NULL, NULL, NULL),
    ('1908121504', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_NAME', 'eow-hyrule', 'eow-hyrule', 'might-crystal', 'normal;hero', 'MapFilterEntry_region_filter_eldin', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_X_2_1908121504_DESC', NULL, 2200000.0, 4100000.0, NULL, NULL, NULL),
    ('3509513310', 'DB_MAP_ENTRIES_FAIRY_BOTTLE_NAME', 'eow-hyrule', 'eow-hyrule', 'fairy-bottle', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_FAIRY_BOTTLE_3509513310_DESC', NULL, 2600000.0, -3100000.0, NULL, NULL, NULL),
    ('3605459124', 'DB_MAP_ENTRIES_CAT_SUIT_NAME', 'eow-hyrule', 'eow-hyrule', 'clothing', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_CAT_SUIT_3605459124_DESC', NULL, -300000.0, 300000.0, NULL, NULL, NULL),
    ('990611201', 'DB_MAP_ENTRIES_ANCIENT_CHARM_NAME', 'eow-hyrule', 'eow-hyrule', 'treasure-chest', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_ANCIENT_CHARM_990611201_DESC', NULL, -2400000.0, -3300000.0, NULL, NULL, NULL),
    ('1937578257', 'DB_MAP_ENTRIES_CLIMBING_BAND_NAME', 'eow-hyrule', 'eow-hyrule', 'treasure-chest', 'normal;hero', 'MapFilterEntry_region_filter_eldin', 'DB_MAP_ENTRIES_CLIMBING_BAND_1937578257_DESC', NULL, 900000.0, 2500000.0, NULL, NULL, NULL),
    ('stamp-suthorn-village', 'DB_MAP_ENTRIES_STAMP_STAND_NAME', 'eow-hyrule', 'eow-hyrule', 'stamp', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_STAMP_SUTHORN_VILLAGE_DESC', NULL, -3900000.0, -2100000.0, NULL, NULL, NULL),
    ('stamp-castle-town', 'DB_MAP_ENTRIES_STAMP_STAND_NAME', 'eow-hyrule', 'eow-hyrule', 'stamp', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_STAMP_CASTLE_TOWN_DESC', NULL, 100000.0, 600000.0, NULL, NULL, NULL),
    -- Hyrule: echoes (the Old Bed can be learned at two places: two entries, one key)
    ('echo-old-bed', 'DB_MAP_ENTRIES_OLD_BED_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_ECHO_OLD_BED_DESC', NULL, 200000.0, 700000.0, NULL, NULL, 'mvx://echoes/?entry=old-bed'),
    ('echo-old-bed', 'DB_MAP_ENTRIES_OLD_BED_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_ECHO_OLD_BED_DESC', NULL, -4000000.0, -2000000.0, NULL, NULL, 'mvx://echoes/?entry=old-bed'),
    ('echo-boulder', 'DB_MAP_ENTRIES_BOULDER_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_ECHO_BOULDER_DESC', NULL, -4600000.0, -600000.0, NULL, NULL, 'mvx://echoes/?entry=boulder'),
    ('echo-water-block', 'DB_MAP_ENTRIES_WATER_BLOCK_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_ECHO_WATER_BLOCK_DESC', NULL, 1800000.0, -1200000.0, NULL, NULL, 'mvx://echoes/?entry=water-block'),
    ('echo-octorok', 'DB_MAP_ENTRIES_OCTOROK_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_ECHO_OCTOROK_DESC', NULL, 2900000.0, -3700000.0, NULL, NULL, 'mvx://echoes/?entry=octorok'),
    ('echo-crow', 'DB_MAP_ENTRIES_CROW_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_ECHO_CROW_DESC', NULL, -1800000.0, -900000.0, NULL, NULL, 'mvx://echoes/?entry=crow'),
    ('echo-albatrawl', 'DB_MAP_ENTRIES_ALBATRAWL_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_eldin', 'DB_ECHO_ALBATRAWL_DESC', NULL, 300000.0, 3500000.0, NULL, NULL, 'mvx://echoes/?entry=albatrawl'),
    ('echo-zol', 'DB_MAP_ENTRIES_ZOL_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_ECHO_ZOL_DESC', NULL, -600000.0, -1800000.0, NULL, NULL, 'mvx://echoes/?entry=zol'),
    ('echo-club-boarblin', 'DB_MAP_ENTRIES_CLUB_BOARBLIN_NAME', 'eow-hyrule', 'eow-hyrule', 'echo', 'normal;hero', 'MapFilterEntry_region_filter_eldin', 'DB_ECHO_CLUB_BOARBLIN_DESC', NULL, 1300000.0, 1700000.0, NULL, NULL, 'mvx://echoes/?entry=club-boarblin'),
    -- Hyrule: quests (one side quest has its route as a bound line; Automaton Engineer Dampé is the automatons' quest)
    ('the-mysterious-rifts', 'DB_MAP_ENTRIES_THE_MYSTERIOUS_RIFTS_NAME', 'eow-hyrule', 'eow-hyrule', 'main-quest', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_THE_MYSTERIOUS_RIFTS_DESC', NULL, 0.0, 900000.0, NULL, NULL, NULL),
    ('a-rift-in-the-faron-wetlands', 'DB_MAP_ENTRIES_A_RIFT_IN_THE_FARON_WETLANDS_NAME', 'eow-hyrule', 'eow-hyrule', 'main-quest', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_A_RIFT_IN_THE_FARON_WETLANDS_DESC', NULL, 2400000.0, -2200000.0, NULL, NULL, NULL),
    ('cuccos-on-the-loose', 'DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_NAME', 'eow-hyrule', 'eow-hyrule', 'side-quest', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_DESC', NULL, -3700000.0, -2300000.0, '{"DB_MAP_ENTRIES_ADDITIONAL_REWARD":"DB_MAP_ENTRIES_50_RUPEES_NAME"}', NULL, 'https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/cuccos-on-the-loose/'),
    ('automaton-engineer-dampe', 'DB_MAP_ENTRIES_AUTOMATON_ENGINEER_DAMPÉ_NAME', 'eow-hyrule', 'eow-hyrule', 'side-quest', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_AUTOMATON_ENGINEER_DAMPÉ_DESC', NULL, -800000.0, 200000.0, NULL, NULL, NULL),
    -- Hyrule: locations (the dungeon entrance leads to the dungeon map; two waypoints share a name)
    ('suthorn-ruins', 'DB_MAP_ENTRIES_SUTHORN_RUINS_NAME', 'eow-hyrule', 'eow-hyrule', 'dungeon', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', '{"Longitude":0.0,"Latitude":-500000.0,"Resolution":9783.94}', NULL, -4800000.0, -3000000.0, '{"map":"eow-suthorn-ruins"}', NULL, NULL),
    ('waypoint-suthorn-village', 'DB_MAP_ENTRIES_WAYPOINT_NAME', 'eow-hyrule', 'eow-hyrule', 'waypoint', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_SUTHORN_VILLAGE_NAME', NULL, -3800000.0, -2000000.0, NULL, NULL, NULL),
    ('waypoint-castle-town', 'DB_MAP_ENTRIES_WAYPOINT_NAME', 'eow-hyrule', 'eow-hyrule', 'waypoint', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', 'DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_NAME', NULL, 0.0, 500000.0, NULL, NULL, NULL),
    ('suthorn-forest-cave-1', 'DB_MAP_ENTRIES_SUTHORN_FOREST_CAVE_1_NAME', 'eow-hyrule', 'eow-hyrule', 'cave', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', NULL, NULL, -4400000.0, -2700000.0, NULL, NULL, NULL),
    ('condes-house', 'DB_MAP_ENTRIES_CONDÉS_HOUSE_NAME', 'eow-hyrule', 'eow-hyrule', 'house', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', NULL, NULL, -3850000.0, -2200000.0, NULL, NULL, NULL),
    ('1647588664', 'DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_NAME', 'eow-hyrule', 'eow-hyrule', 'shop', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', 'DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_1647588664_DESC', NULL, -3750000.0, -1950000.0, NULL, NULL, NULL),
    ('seesyde-smoothie-shop', 'DB_MAP_ENTRIES_SEESYDE_SMOOTHIE_SHOP_NAME', 'eow-hyrule', 'eow-hyrule', 'smoothie-shop', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', NULL, NULL, 2800000.0, -3400000.0, NULL, NULL, NULL),
    ('great-fairy-fountain', 'DB_MAP_ENTRIES_GREAT_FAIRY_FOUNTAIN_NAME', 'eow-hyrule', 'eow-hyrule', 'great-fairy', 'normal;hero', 'MapFilterEntry_region_filter_eldin', NULL, NULL, 2000000.0, 2000000.0, NULL, NULL, NULL),
    ('fairy-great-fairy-fountain', 'DB_MAP_ENTRIES_FAIRY_NAME', 'eow-hyrule', 'eow-hyrule', 'fairy', 'normal', 'MapFilterEntry_region_filter_eldin', NULL, NULL, 2050000.0, 1950000.0, NULL, 'assigned_to:great-fairy-fountain', NULL),
    ('flag-race', 'DB_MAP_ENTRIES_FLAG_RACE_NAME', 'eow-hyrule', 'eow-hyrule', 'minigame', 'normal;hero', 'MapFilterEntry_region_filter_hyrule-field', NULL, NULL, 1000000.0, -200000.0, NULL, NULL, NULL),
    ('rock-salt-suthorn', 'DB_MAP_ENTRIES_ROCK_SALT_X_5_NAME', 'eow-hyrule', 'eow-hyrule', 'ingredient', 'normal;hero', 'MapFilterEntry_region_filter_suthorn', NULL, NULL, -3300000.0, -3500000.0, NULL, 'requires_filter:smoothie-shop', NULL),
    -- Hyrule: labels (types of map_labels)
    ('label-suthorn-village', 'DB_MAP_ENTRIES_SUTHORN_VILLAGE_NAME', 'eow-hyrule', 'eow-hyrule', 'label_location', 'normal;hero', NULL, NULL, NULL, -3800000.0, -1800000.0, NULL, NULL, NULL),
    ('label-hyrule-castle-town', 'DB_MAP_ENTRIES_HYRULE_CASTLE_TOWN_NAME', 'eow-hyrule', 'eow-hyrule', 'label_location', 'normal;hero', NULL, NULL, NULL, 0.0, 700000.0, NULL, NULL, NULL),
    ('label-lake-hylia', 'DB_MAP_ENTRIES_LAKE_HYLIA_NAME', 'eow-hyrule', 'eow-hyrule', 'label_region', 'normal;hero', NULL, NULL, NULL, 2200000.0, -2800000.0, NULL, NULL, NULL),
    -- Still World
    ('2638094228', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'eow-still-world', 'eow-still-world', 'heart-piece', 'normal;hero', 'MapFilterEntry_region_filter_rift-suthorn', 'DB_MAP_ENTRIES_HEART_PIECE_2638094228_DESC', NULL, -3000000.0, -1500000.0, NULL, NULL, NULL),
    ('455772008', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_NAME', 'eow-still-world', 'eow-still-world', 'might-crystal', 'normal;hero', 'MapFilterEntry_region_filter_rift-suthorn', 'DB_MAP_ENTRIES_MIGHT_CRYSTAL_455772008_DESC', NULL, -2500000.0, -500000.0, NULL, NULL, NULL),
    ('stamp-still-world', 'DB_MAP_ENTRIES_STAMP_STAND_NAME', 'eow-still-world', 'eow-still-world', 'stamp', 'hero', NULL, 'DB_MAP_ENTRIES_STAMP_STILL_WORLD_DESC', NULL, 500000.0, 500000.0, NULL, NULL, NULL),
    -- Suthorn Ruins (dungeon)
    ('mothula', 'DB_MAP_ENTRIES_MOTHULA_NAME', 'eow-suthorn-ruins', 'eow-suthorn-ruins', 'boss', 'normal;hero', NULL, 'DB_MAP_ENTRIES_MOTHULA_DESC', NULL, 0.0, 1500000.0, NULL, NULL, 'https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/suthorn-ruins/'),
    ('precious-treasure-suthorn-ruins', 'DB_MAP_ENTRIES_PRECIOUS_TREASURE_NAME', 'eow-suthorn-ruins', 'eow-suthorn-ruins', 'treasure-chest', 'normal;hero', NULL, NULL, NULL, -800000.0, 600000.0, NULL, NULL, NULL),
    ('291520068', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'eow-suthorn-ruins', 'eow-suthorn-ruins', 'heart-piece', 'normal;hero', NULL, 'DB_MAP_ENTRIES_HEART_PIECE_291520068_DESC', NULL, 900000.0, 300000.0, NULL, NULL, 'mvx://imageviewer/?image=Guide_Suthorn_Ruins.jpg&caption=VGhlIGVhc3QgaGFsbCBvZiB0aGUgU3V0aG9ybiBSdWlucw=='),
    ('suthorn-ruins-exit', 'DB_MAP_ENTRIES_EXIT_NAME', 'eow-suthorn-ruins', 'eow-suthorn-ruins', 'exit', 'normal;hero', NULL, '{"Longitude":-4800000.0,"Latitude":-3000000.0,"Resolution":19567.88}', NULL, 0.0, -1800000.0, '{"map":"eow-hyrule"}', NULL, NULL);

-- Lines: "key" is the map entry a line belongs to (bound_to_entry = 1: hidden while a search filters the entries).
CREATE TABLE map_lines (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    map TEXT,
    type TEXT,
    start_long REAL,
    start_lat REAL,
    end_long REAL,
    end_lat REAL,
    mode TEXT,
    bound_to_entry INTEGER
);
INSERT INTO map_lines (key, name, map, type, start_long, start_lat, end_long, end_lat, mode, bound_to_entry) VALUES
    ('cuccos-on-the-loose', 'DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_NAME', 'eow-hyrule', 'side-quest', -3700000.0, -2300000.0, -3400000.0, -2500000.0, 'normal;hero', 1),
    ('cuccos-on-the-loose', 'DB_MAP_ENTRIES_CUCCOS_ON_THE_LOOSE_NAME', 'eow-hyrule', 'side-quest', -3400000.0, -2500000.0, -3100000.0, -2200000.0, 'normal;hero', 1),
    ('border-suthorn-hyrule-field', 'DB_MAP_LINES_REGION_BORDER_NAME', 'eow-hyrule', 'region_border', -1000000.0, -4000000.0, -1000000.0, 4000000.0, 'normal;hero', 0),
    ('border-hyrule-field-eldin', 'DB_MAP_LINES_REGION_BORDER_NAME', 'eow-hyrule', 'region_border', -1000000.0, 1000000.0, 3000000.0, 1000000.0, 'normal;hero', 0);

CREATE TABLE map_line_colors (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    map TEXT,
    type TEXT,
    color TEXT
);
INSERT INTO map_line_colors (map, type, color) VALUES
    ('eow-hyrule', 'side-quest', '#FFF2B705'),
    ('eow-hyrule', 'region_border', '#99FFFFFF'),
    ('eow-still-world', 'region_border', '#99B8A6FF');

-- Label styles: map entries of these types are drawn as text.
CREATE TABLE map_labels (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    type TEXT,
    fontsize INTEGER,
    forecolor TEXT,
    halocolor TEXT,
    min_visible REAL,
    max_visible REAL
);
INSERT INTO map_labels (type, fontsize, forecolor, halocolor, min_visible, max_visible) VALUES
    ('label_region', 16, '#FFFFFFFF', '#FF000000', 19567.88, 999999999.0),
    ('label_location', 12, '#FFFFF4D6', '#FF2B1E0A', 0.0, 39135.76);

-- Markers: one per map entry type (collectable = has progress, navigation = opens additional_data.map).
CREATE TABLE map_marker (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    drawing_order INTEGER,
    type TEXT,
    collectable INTEGER,
    popup INTEGER,
    navigation INTEGER,
    min_visible REAL,
    max_visible REAL
);
INSERT INTO map_marker (drawing_order, type, collectable, popup, navigation, min_visible, max_visible) VALUES
    (10, 'heart-piece', 1, 1, 0, 0.0, 999999999.0),
    (9, 'might-crystal', 1, 1, 0, 0.0, 999999999.0),
    (8, 'fairy-bottle', 1, 1, 0, 0.0, 999999999.0),
    (8, 'clothing', 1, 1, 0, 0.0, 999999999.0),
    (7, 'treasure-chest', 1, 1, 0, 0.0, 78271.52),
    (6, 'rupees', 1, 1, 0, 0.0, 39135.76),
    (7, 'stamp', 1, 1, 0, 0.0, 999999999.0),
    (7, 'echo', 1, 1, 0, 0.0, 999999999.0),
    (12, 'main-quest', 1, 1, 0, 0.0, 999999999.0),
    (11, 'side-quest', 1, 1, 0, 0.0, 999999999.0),
    (12, 'boss', 1, 1, 0, 0.0, 999999999.0),
    (5, 'minigame', 1, 1, 0, 0.0, 999999999.0),
    (4, 'waypoint', 0, 1, 0, 0.0, 999999999.0),
    (13, 'dungeon', 0, 1, 1, 0.0, 999999999.0),
    (13, 'exit', 0, 1, 1, 0.0, 999999999.0),
    (4, 'cave', 0, 1, 0, 0.0, 999999999.0),
    (3, 'house', 0, 1, 0, 0.0, 39135.76),
    (4, 'shop', 0, 1, 0, 0.0, 999999999.0),
    (4, 'smoothie-shop', 0, 1, 0, 0.0, 999999999.0),
    (5, 'great-fairy', 0, 1, 0, 0.0, 999999999.0),
    (3, 'fairy', 0, 1, 0, 0.0, 999999999.0),
    (2, 'ingredient', 0, 1, 0, 0.0, 39135.76),
    (20, 'usermarker_red', 0, 1, 0, 0.0, 999999999.0),
    (20, 'usermarker_blue', 0, 1, 0, 0.0, 999999999.0),
    (20, 'usermarker_green', 0, 1, 0, 0.0, 999999999.0),
    (20, 'usermarker_yellow', 0, 1, 0, 0.0, 999999999.0),
    (20, 'usermarker_purple', 0, 1, 0, 0.0, 999999999.0),
    (20, 'usermarker_aqua', 0, 1, 0, 0.0, 999999999.0);

-- Map filter: groups (MapFilterGrouping_{group_key}) and their entries (MapFilterEntry_{type}).
CREATE TABLE map_filter_groups_order (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    group_key TEXT,
    group_order INTEGER,
    show_title INTEGER
);
INSERT INTO map_filter_groups_order (group_key, group_order, show_title) VALUES
    ('special', 0, 0),
    ('collectibles', 1, 1),
    ('quests', 2, 1),
    ('location', 3, 1),
    ('shops', 4, 1),
    ('enemies', 5, 1),
    ('other', 6, 1),
    ('usermarkers', 7, 1);

CREATE TABLE map_filter_groups (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    group_key TEXT,
    type TEXT,
    type_order INTEGER,
    default_value INTEGER
);
INSERT INTO map_filter_groups (group_key, type, type_order, default_value) VALUES
    ('special', 'set_all', 0, 1),
    ('special', 'show_done', 1, 0),
    ('special', 'region_filter', 2, 0),
    ('special', 'search_filter', 3, 0),
    ('special', 'zoomfilter', 4, 1),
    ('collectibles', 'heart-piece', 0, 1),
    ('collectibles', 'might-crystal', 1, 1),
    ('collectibles', 'treasure-chest', 2, 1),
    ('collectibles', 'fairy-bottle', 3, 1),
    ('collectibles', 'clothing', 4, 1),
    ('collectibles', 'rupees', 5, 1),
    ('collectibles', 'stamp', 6, 1),
    ('collectibles', 'echo', 7, 1),
    ('quests', 'main-quest', 0, 1),
    ('quests', 'side-quest', 1, 1),
    ('quests', 'show_overwrite', 2, 0),
    ('location', 'waypoint', 0, 1),
    ('location', 'dungeon', 1, 1),
    ('location', 'exit', 2, 1),
    ('location', 'cave', 3, 1),
    ('location', 'house', 4, 0),
    ('location', 'region_border', 5, 1),
    ('shops', 'shop', 0, 1),
    ('shops', 'smoothie-shop', 1, 1),
    ('enemies', 'boss', 0, 1),
    ('other', 'great-fairy', 0, 1),
    ('other', 'fairy', 1, 1),
    ('other', 'minigame', 2, 1),
    ('other', 'ingredient', 3, 0),
    ('usermarkers', 'usermarker_red', 0, 1),
    ('usermarkers', 'usermarker_blue', 1, 1),
    ('usermarkers', 'usermarker_green', 2, 1),
    ('usermarkers', 'usermarker_yellow', 3, 1),
    ('usermarkers', 'usermarker_purple', 4, 1),
    ('usermarkers', 'usermarker_aqua', 5, 1);

-- Special filter entries: "key" is the filter entry (map_filter_groups.type), "type" names its values.
-- region_filter takes its values from region_filter (of the shown map).
CREATE TABLE map_filter_special (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    type TEXT,
    key TEXT,
    default_value TEXT
);
INSERT INTO map_filter_special (type, key, default_value) VALUES
    ('show_done', 'show_done', 'All'),
    ('show_overwrite', 'show_overwrite', 'ByFilter'),
    ('region', 'region_filter', '');

CREATE TABLE map_filter_special_values (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    type TEXT,
    value TEXT
);
INSERT INTO map_filter_special_values (type, value) VALUES
    ('show_done', 'All'),
    ('show_done', 'Undone'),
    ('show_done', 'Done'),
    ('show_overwrite', 'ByFilter'),
    ('show_overwrite', 'Always');

-- Regions: closed polygons [[x,y],...] (first point = last point); named MapFilterEntry_region_filter_{key}.
CREATE TABLE region_filter (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    map TEXT,
    polygon TEXT
);
INSERT INTO region_filter (key, map, polygon) VALUES
    ('suthorn', 'eow-hyrule', '[[-6000000.0,-4000000.0],[-1000000.0,-4000000.0],[-1000000.0,4000000.0],[-6000000.0,4000000.0],[-6000000.0,-4000000.0]]'),
    ('hyrule-field', 'eow-hyrule', '[[-1000000.0,-4000000.0],[3000000.0,-4000000.0],[3000000.0,1000000.0],[-1000000.0,1000000.0],[-1000000.0,-4000000.0]]'),
    ('eldin', 'eow-hyrule', '[[-1000000.0,1000000.0],[3000000.0,1000000.0],[3000000.0,5000000.0],[-1000000.0,5000000.0],[-1000000.0,1000000.0]]'),
    ('rift-suthorn', 'eow-still-world', '[[-4000000.0,-2500000.0],[-1500000.0,-2500000.0],[-1500000.0,0.0],[-4000000.0,0.0],[-4000000.0,-2500000.0]]');

-- Checklist: tabs (display) and the map entry types in them. group_order > 3 goes to the "More" tab.
-- display: 0 List, 1 Grouped (group_by: mode | region | type | map_group | property:{MapEntry property}, else map).
-- Texts: CollectablePage_{group_key}_Title, header/footer are resource keys; icon Tab_{group_key}.png.
CREATE TABLE collectable_groups_display (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    group_key TEXT,
    display INTEGER,
    group_by TEXT,
    group_order INTEGER,
    header TEXT,
    footer TEXT,
    filter_by TEXT,
    filter_value TEXT,
    sort_by TEXT
);
INSERT INTO collectable_groups_display (group_key, display, group_by, group_order, header, footer, filter_by, filter_value, sort_by) VALUES
    ('heartpieces', 0, NULL, 0, 'CollectablePage_heartpieces_Header', NULL, NULL, NULL, NULL),
    ('mightcrystals', 1, 'region', 1, NULL, NULL, NULL, NULL, 'title'),
    ('quests', 1, 'type', 2, NULL, 'CollectablePage_quests_Footer', NULL, NULL, 'title'),
    ('echoes', 0, NULL, 3, NULL, NULL, NULL, NULL, NULL),
    ('chests', 1, 'map', 4, NULL, NULL, 'map', 'eow-hyrule|eow-suthorn-ruins', 'map'),
    ('stamps', 1, 'mode', 5, NULL, NULL, NULL, NULL, NULL),
    ('rupees', 0, NULL, 6, NULL, NULL, NULL, NULL, NULL),
    ('bosses', 0, NULL, 7, NULL, NULL, 'type', 'boss', NULL);

CREATE TABLE collectable_groups (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    group_key TEXT,
    type TEXT,
    type_order INTEGER,
    combine_keys INTEGER
);
INSERT INTO collectable_groups (group_key, type, type_order, combine_keys) VALUES
    ('heartpieces', 'heart-piece', 0, 0),
    ('mightcrystals', 'might-crystal', 0, 0),
    ('quests', 'main-quest', 0, 0),
    ('quests', 'side-quest', 1, 0),
    ('echoes', 'echo', 0, 1),
    ('chests', 'treasure-chest', 0, 0),
    ('chests', 'fairy-bottle', 1, 0),
    ('chests', 'clothing', 2, 0),
    ('stamps', 'stamp', 0, 0),
    ('rupees', 'rupees', 0, 0),
    ('bosses', 'boss', 0, 0);

-- Echoes: type enemy | object (EchoEntryGroup_{type}); map_entry_key shares progress with that map entry.
CREATE TABLE echo (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    image TEXT,
    type TEXT,
    cost INTEGER,
    description TEXT,
    map_entry_key TEXT
);
INSERT INTO echo (key, name, image, type, cost, description, map_entry_key) VALUES
    ('old-bed', 'DB_ECHO_OLD_BED_NAME', 'Echo_Old_Bed.png', 'object', 1, 'DB_ECHO_OLD_BED_DESC', 'echo-old-bed'),
    ('boulder', 'DB_ECHO_BOULDER_NAME', 'Echo_Boulder.png', 'object', 2, 'DB_ECHO_BOULDER_DESC', 'echo-boulder'),
    ('water-block', 'DB_ECHO_WATER_BLOCK_NAME', 'Echo_Water_Block.png', 'object', 2, 'DB_ECHO_WATER_BLOCK_DESC', 'echo-water-block'),
    ('trampoline', 'DB_ECHO_TRAMPOLINE_NAME', 'Echo_Trampoline.png', 'object', 2, 'DB_ECHO_TRAMPOLINE_DESC', NULL),
    ('firework', 'DB_ECHO_FIREWORK_NAME', 'Echo_Firework.png', 'object', 1, 'DB_ECHO_FIREWORK_DESC', NULL),
    ('octorok', 'DB_ECHO_OCTOROK_NAME', 'Echo_Octorok.png', 'enemy', 2, 'DB_ECHO_OCTOROK_DESC', 'echo-octorok'),
    ('crow', 'DB_ECHO_CROW_NAME', 'Echo_Crow.png', 'enemy', 1, 'DB_ECHO_CROW_DESC', 'echo-crow'),
    ('albatrawl', 'DB_ECHO_ALBATRAWL_NAME', 'Echo_Albatrawl.png', 'enemy', 3, 'DB_ECHO_ALBATRAWL_DESC', 'echo-albatrawl'),
    ('zol', 'DB_ECHO_ZOL_NAME', 'Echo_Zol.png', 'enemy', 1, 'DB_ECHO_ZOL_DESC', 'echo-zol'),
    ('club-boarblin', 'DB_ECHO_CLUB_BOARBLIN_NAME', 'Echo_Club_Boarblin.png', 'enemy', 2, 'DB_ECHO_CLUB_BOARBLIN_DESC', 'echo-club-boarblin'),
    ('baby-gohma', 'DB_ECHO_BABY_GOHMA_NAME', 'Echo_Baby_Gohma.png', 'enemy', 2, 'DB_ECHO_BABY_GOHMA_DESC', NULL),
    ('caromadillo', 'DB_ECHO_CAROMADILLO_NAME', 'Echo_Caromadillo.png', 'enemy', 2, 'DB_ECHO_CAROMADILLO_DESC', NULL),
    ('darknut', 'DB_ECHO_DARKNUT_NAME', 'Echo_Darknut.png', 'enemy', 3, 'DB_ECHO_DARKNUT_DESC', NULL);

-- Items: category accessory | clothing | other (ItemEntryGroup_{category}).
CREATE TABLE items (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    image TEXT,
    category TEXT,
    description TEXT
);
INSERT INTO items (key, name, image, category, description) VALUES
    ('zora-scale', 'DB_ACCESSORY_ZORA_SCALE_NAME', 'Item_Zora_Scale.png', 'accessory', 'DB_ACCESSORY_ZORA_SCALE_DESCRIPTION'),
    ('zoras-flippers', 'DB_ACCESSORY_ZORAS_FLIPPERS_NAME', 'Item_Zoras_Flippers.png', 'accessory', 'DB_ACCESSORY_ZORAS_FLIPPERS_DESCRIPTION'),
    ('survey-scope', 'DB_ACCESSORY_SURVEY_SCOPE_NAME', 'Item_Survey_Scope.png', 'accessory', 'DB_ACCESSORY_SURVEY_SCOPE_DESCRIPTION'),
    ('survey-binoculars', 'DB_ACCESSORY_SURVEY_BINOCULARS_NAME', 'Item_Survey_Binoculars.png', 'accessory', NULL),
    ('cat-clothes', 'DB_CLOTHING_CAT_CLOTHES_NAME', 'Item_Cat_Clothes.png', 'clothing', 'DB_CLOTHING_CAT_CLOTHES_DESCRIPTION'),
    ('green-tunic', 'DB_CLOTHING_GREEN_TUNIC_NAME', 'Item_Green_Tunic.png', 'clothing', 'DB_CLOTHING_GREEN_TUNIC_DESCRIPTION'),
    ('royal-travel-attire', 'DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_NAME', 'Item_Royal_Travel_Attire.png', 'clothing', 'DB_CLOTHING_ROYAL_TRAVEL_ATTIRE_DESCRIPTION'),
    ('monster-stone', 'DB_OTHER_MONSTER_STONE_NAME', 'Item_Monster_Stone.png', 'other', 'DB_OTHER_MONSTER_STONE_DESCRIPTION'),
    ('magma-stone', 'DB_OTHER_MAGMA_STONE_NAME', 'Item_Magma_Stone.png', 'other', 'DB_OTHER_MAGMA_STONE_DESCRIPTION'),
    ('steel-trap', 'DB_OTHER_STEEL_TRAP_NAME', 'Item_Steel_Trap.png', 'other', 'DB_OTHER_STEEL_TRAP_DESCRIPTION');

-- Automatons: quest = map entry key; echoes_required / items_required = echo / item keys separated by ';'.
CREATE TABLE automatons (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    image TEXT,
    description TEXT,
    quest TEXT,
    echoes_required TEXT,
    items_required TEXT,
    repair_cost_rupee INTEGER,
    repair_cost_monster_stone INTEGER,
    health INTEGER,
    attack INTEGER
);
INSERT INTO automatons (key, name, image, description, quest, echoes_required, items_required, repair_cost_rupee, repair_cost_monster_stone, health, attack) VALUES
    ('tocktorok', 'DB_AUTOMATONS_TOCKTOROK_NAME', 'Automaton_Tocktorok.png', 'DB_AUTOMATONS_TOCKTOROK_DESC', 'automaton-engineer-dampe', 'octorok', 'monster-stone', 100, 2, 12, 4),
    ('goldfinch', 'DB_AUTOMATONS_GOLDFINCH_NAME', 'Automaton_Goldfinch.png', 'DB_AUTOMATONS_GOLDFINCH_DESC', 'automaton-engineer-dampe', 'crow;albatrawl', 'steel-trap;monster-stone', 150, 3, 8, 3),
    ('gizmol', 'DB_AUTOMATONS_GIZMOL_NAME', 'Automaton_Gizmol.png', 'DB_AUTOMATONS_GIZMOL_DESC', 'automaton-engineer-dampe', 'zol', 'magma-stone', 80, 1, 6, 2),
    ('roboblin', 'DB_AUTOMATONS_ROBOBLIN_NAME', 'Automaton_Roboblin.png', 'DB_AUTOMATONS_ROBOBLIN_DESC', 'automaton-engineer-dampe', 'club-boarblin;darknut', 'monster-stone', 200, 5, 20, 6);

-- Smoothies: ingredient_one / ingredient_two = ingredients.key.
CREATE TABLE ingredients (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    image TEXT
);
INSERT INTO ingredients (key, name, image) VALUES
    ('electro-apple', 'DB_INGREDIENT_ELECTRO_APPLE_NAME', 'Ingredient_Electro_Apple.png'),
    ('fresh-milk', 'DB_INGREDIENT_FRESH_MILK_NAME', 'Ingredient_Fresh_Milk.png'),
    ('warm-pepper', 'DB_INGREDIENT_WARM_PEPPER_NAME', 'Ingredient_Warm_Pepper.png'),
    ('chilly-cactus', 'DB_INGREDIENT_CHILLY_CACTUS_NAME', 'Ingredient_Chilly_Cactus.png'),
    ('bubble-kelp', 'DB_INGREDIENT_BUBBLE_KELP_NAME', 'Ingredient_Bubble_Kelp.png'),
    ('golden-egg', 'DB_INGREDIENT_GOLDEN_EGG_NAME', 'Ingredient_Golden_Egg.png'),
    ('radiant-butter', 'DB_INGREDIENT_RADIANT_BUTTER_NAME', 'Ingredient_Radiant_Butter.png'),
    ('rock-salt', 'DB_INGREDIENT_ROCK_SALT_NAME', 'Ingredient_Rock_Salt.png');

CREATE TABLE smoothie_recipes (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    image TEXT,
    ingredient_one TEXT,
    ingredient_two TEXT,
    effect TEXT,
    price INTEGER
);
INSERT INTO smoothie_recipes (key, name, image, ingredient_one, ingredient_two, effect, price) VALUES
    ('apple-smoothie', 'DB_SMOOTHIE_APPLE_SMOOTHIE_NAME', 'Smoothie_Apple.png', 'electro-apple', 'electro-apple', 'DB_SMOOTHIE_EFFECT_RESTORES_2_HEARTS_GRANTS_LIGHTNING-PROOF_FOR_1_MINUTE', 20),
    ('milky-smoothie', 'DB_SMOOTHIE_MILKY_SMOOTHIE_NAME', 'Smoothie_Milky.png', 'fresh-milk', 'fresh-milk', 'DB_SMOOTHIE_EFFECT_RESTORES_10_HEARTS', 30),
    ('warm-smoothie', 'DB_SMOOTHIE_WARM_SMOOTHIE_NAME', 'Smoothie_Warm.png', 'warm-pepper', 'warm-pepper', 'DB_SMOOTHIE_EFFECT_GRANTS_CHILL-PROOF_FOR_5_MINUTES', 40),
    ('cactus-smoothie', 'DB_SMOOTHIE_CACTUS_SMOOTHIE_1_NAME', 'Smoothie_Cactus.png', 'chilly-cactus', 'rock-salt', 'DB_SMOOTHIE_EFFECT_GRANTS_FIRE-PROOF_FOR_5_MINUTES', 40),
    ('bubble-smoothie', 'DB_SMOOTHIE_BUBBLE_SMOOTHIE_NAME', 'Smoothie_Bubble.png', 'bubble-kelp', 'fresh-milk', 'DB_SMOOTHIE_EFFECT_EXTENDS_DIVE_TIME_FOR_5_MINUTES', 50),
    ('golden-smoothie', 'DB_SMOOTHIE_GOLDEN_SMOOTHIE_1_NAME', 'Smoothie_Golden.png', 'golden-egg', 'radiant-butter', 'DB_SMOOTHIE_EFFECT_RESTORES_20_HEARTS', 80);

-- Guides: content_file = embedded guide (EoWCompanion.Resources Guides/, "{lang}.{file}" first) or an http(s) address.
-- echo_locations.html is sold (guide:echo_locations.html in Metadata.InAppPurchaseUnlockMapping).
CREATE TABLE guides (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    icon TEXT,
    title TEXT,
    description TEXT,
    "group" TEXT,
    content_file TEXT,
    mode TEXT
);
INSERT INTO guides (key, name, icon, title, description, "group", content_file, mode) VALUES
    ('beginner-tips', 'DB_GUIDES_BEGINNER_TIPS_TITLE', 'Guide_Tips.png', 'DB_GUIDES_BEGINNER_TIPS_TITLE', 'DB_GUIDES_BEGINNER_TIPS_DESC', 'DB_GUIDES_GROUP_GENERAL', 'beginner_tips.html', 'normal;hero'),
    ('echo-locations', 'DB_GUIDES_ECHO_LOCATIONS_TITLE', 'Guide_Echoes.png', 'DB_GUIDES_ECHO_LOCATIONS_TITLE', 'DB_GUIDES_ECHO_LOCATIONS_DESC', 'DB_GUIDES_GROUP_ECHOES', 'echo_locations.html', 'normal;hero'),
    ('hero-mode', 'DB_GUIDES_HERO_MODE_TITLE', 'Guide_Tips.png', 'DB_GUIDES_HERO_MODE_TITLE', 'DB_GUIDES_HERO_MODE_DESC', 'DB_GUIDES_GROUP_GENERAL', 'hero_mode.html', 'hero'),
    ('boss-mothula', 'DB_GUIDES_BOSS_MOTHULA_TITLE', 'Guide_Boss.png', 'DB_GUIDES_BOSS_MOTHULA_TITLE', 'DB_GUIDES_BOSS_MOTHULA_DESC', 'DB_GUIDES_GROUP_BOSSES', 'https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/suthorn-ruins/', 'normal;hero');

-- Speedrun: key / game_id are speedrun.com ids; steps by category_key in "order".
CREATE TABLE speedrun_categories (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    game_id TEXT,
    name TEXT,
    icon TEXT,
    mode TEXT
);
INSERT INTO speedrun_categories (key, game_id, name, icon, mode) VALUES
    ('wkpq608d', 'o1y9pyk6', 'DB_SPEEDRUN_CATEGORY_ANY_NAME', 'Speedrun_Any.png', 'normal;hero'),
    ('7dgrrxk4', 'o1y9pyk6', 'DB_SPEEDRUN_CATEGORY_100_NAME', 'Speedrun_100.png', 'normal'),
    ('xd1rxxrk', 'o1y9pyk6', 'DB_SPEEDRUN_CATEGORY_ALL_DUNGEONS_NAME', 'Speedrun_Dungeons.png', 'normal;hero');

CREATE TABLE speedrun_steps (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    category_key TEXT,
    "order" INTEGER,
    name TEXT,
    icon TEXT
);
INSERT INTO speedrun_steps (category_key, "order", name, icon) VALUES
    ('wkpq608d', 1, 'DB_SPEEDRUN_STEP_PROLOGUE_NAME', 'Speedrun_Step_Prologue.png'),
    ('wkpq608d', 2, 'DB_SPEEDRUN_STEP_SUTHORN_RUINS_NAME', 'Speedrun_Step_Dungeon.png'),
    ('wkpq608d', 3, 'DB_SPEEDRUN_STEP_ELDIN_TEMPLE_NAME', 'Speedrun_Step_Dungeon.png'),
    ('wkpq608d', 4, 'DB_SPEEDRUN_STEP_HYRULE_CASTLE_NAME', 'Speedrun_Step_Dungeon.png'),
    ('wkpq608d', 5, 'DB_SPEEDRUN_STEP_DEFEAT_NULL_NAME', 'Speedrun_Step_Boss.png'),
    ('7dgrrxk4', 1, 'DB_SPEEDRUN_STEP_PROLOGUE_NAME', 'Speedrun_Step_Prologue.png'),
    ('7dgrrxk4', 2, 'DB_SPEEDRUN_STEP_ALL_HEART_PIECES_NAME', 'Speedrun_Step_Collect.png'),
    ('7dgrrxk4', 3, 'DB_SPEEDRUN_STEP_ALL_ECHOES_NAME', 'Speedrun_Step_Collect.png'),
    ('7dgrrxk4', 4, 'DB_SPEEDRUN_STEP_DEFEAT_NULL_NAME', 'Speedrun_Step_Boss.png'),
    ('xd1rxxrk', 1, 'DB_SPEEDRUN_STEP_SUTHORN_RUINS_NAME', 'Speedrun_Step_Dungeon.png'),
    ('xd1rxxrk', 2, 'DB_SPEEDRUN_STEP_ELDIN_TEMPLE_NAME', 'Speedrun_Step_Dungeon.png'),
    ('xd1rxxrk', 3, 'DB_SPEEDRUN_STEP_HYRULE_CASTLE_NAME', 'Speedrun_Step_Dungeon.png');

-- Statistics: name is a resource key; assigned_types = map entry types separated by ',' or ';'.
CREATE TABLE statistics (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    icon TEXT,
    name TEXT,
    assigned_types TEXT,
    sort_order INTEGER
);
INSERT INTO statistics (icon, name, assigned_types, sort_order) VALUES
    ('heart-piece', 'DB_STATISTICS_HEART_PIECES_NAME', 'heart-piece', 0),
    ('might-crystal', 'DB_STATISTICS_MIGHT_CRYSTALS_NAME', 'might-crystal', 1),
    ('treasure-chest', 'DB_STATISTICS_TREASURES_NAME', 'treasure-chest;fairy-bottle;clothing', 2),
    ('side-quest', 'DB_STATISTICS_QUESTS_NAME', 'main-quest,side-quest', 3),
    ('stamp', 'DB_STATISTICS_STAMPS_NAME', 'stamp', 4);

-- Enemies: kind 0 Normal, 1 Boss; category/locations/drops are resource keys (';' joins several).
CREATE TABLE enemies (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    type TEXT,
    kind INTEGER,
    category TEXT,
    description TEXT,
    image TEXT,
    hp INTEGER,
    melee_attack INTEGER,
    range_attack INTEGER,
    locations TEXT,
    drops TEXT,
    mode TEXT
);
INSERT INTO enemies (key, name, type, kind, category, description, image, hp, melee_attack, range_attack, locations, drops, mode) VALUES
    ('octorok', 'DB_ENEMIES_OCTOROK_NAME', 'octorok', 0, 'DB_ENEMIES_CATEGORY_AQUATIC', 'DB_ENEMIES_OCTOROK_DESC', 'Echo_Octorok.png', 4, 1, 2, 'MapFilterEntry_region_filter_hyrule-field', 'DB_OTHER_MONSTER_STONE_NAME', 'normal;hero'),
    ('club-boarblin', 'DB_ENEMIES_CLUB_BOARBLIN_NAME', 'boarblin', 0, 'DB_ENEMIES_CATEGORY_BEASTS', 'DB_ENEMIES_CLUB_BOARBLIN_DESC', 'Echo_Club_Boarblin.png', 8, 2, 0, 'MapFilterEntry_region_filter_suthorn;MapFilterEntry_region_filter_eldin', 'DB_OTHER_MONSTER_STONE_NAME;DB_INGREDIENT_MONSTER_FANG_NAME', 'normal;hero'),
    ('crow', 'DB_ENEMIES_CROW_NAME', 'crow', 0, 'DB_ENEMIES_CATEGORY_BEASTS', 'DB_ENEMIES_CROW_DESC', 'Echo_Crow.png', 2, 1, 0, 'MapFilterEntry_region_filter_suthorn', NULL, 'normal;hero'),
    ('zol', 'DB_ENEMIES_ZOL_NAME', 'zol', 0, 'DB_ENEMIES_OTHER_CATEGORY', 'DB_ENEMIES_ZOL_DESC', 'Echo_Zol.png', 2, 1, 0, 'MapFilterEntry_region_filter_hyrule-field', NULL, 'normal;hero'),
    ('mothula', 'DB_ENEMIES_MOTHULA_NAME', 'mothula', 1, 'DB_ENEMIES_CATEGORY_DUNGEON_BOSSES', 'DB_ENEMIES_MOTHULA_DESC', 'Enemy_Mothula.png', 40, 4, 2, 'DB_MAP_ENTRIES_SUTHORN_RUINS_NAME', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'normal;hero'),
    ('seismic-talus', 'DB_ENEMIES_SEISMIC_TALUS_NAME', 'talus', 1, 'DB_ENEMIES_CATEGORY_DUNGEON_BOSSES', 'DB_ENEMIES_SEISMIC_TALUS_DESC', 'Enemy_Seismic_Talus.png', 60, 6, 0, 'DB_MAP_ENTRIES_ELDIN_TEMPLE_DUNGEON_NAME', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'hero');

CREATE TABLE strategies (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    image TEXT,
    note TEXT
);
INSERT INTO strategies (key, name, image, note) VALUES
    ('mothula-strategy', 'DB_STRATEGIES_MOTHULA_NAME', 'Enemy_Mothula.png', 'DB_STRATEGIES_MOTHULA_NOTE'),
    ('seismic-talus-strategy', 'DB_STRATEGIES_SEISMIC_TALUS_NAME', 'Enemy_Seismic_Talus.png', 'DB_STRATEGIES_SEISMIC_TALUS_NOTE');

-- Amiibos: an amiibo without key cannot be tracked; release_date is yyyy-MM-dd.
CREATE TABLE amiibos (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    image TEXT,
    collection TEXT,
    release_date TEXT,
    description TEXT,
    primary_reward TEXT,
    secondary_reward TEXT,
    "drop" TEXT
);
INSERT INTO amiibos (key, name, image, collection, release_date, description, primary_reward, secondary_reward, "drop") VALUES
    ('zelda-eow', 'DB_AMIIBOS_ZELDA_EOW_NAME', 'Amiibo_Zelda_EoW.png', 'DB_AMIIBOS_COLLECTION_ZELDA', '2024-09-26', 'DB_AMIIBOS_ZELDA_EOW_DESC', 'DB_ECHO_OLD_BED_NAME', 'DB_MAP_ENTRIES_50_RUPEES_NAME', 'DB_INGREDIENT_FRESH_MILK_NAME'),
    ('link-botw', 'DB_AMIIBOS_LINK_BOTW_NAME', 'Amiibo_Link_BotW.png', 'DB_AMIIBOS_COLLECTION_ZELDA', '2017-03-03', 'DB_AMIIBOS_LINK_BOTW_DESC', 'DB_MAP_ENTRIES_20_RUPEES_NAME', NULL, 'DB_INGREDIENT_ROCK_SALT_NAME'),
    ('zelda-ssbu', 'DB_AMIIBOS_ZELDA_SSBU_NAME', 'Amiibo_Zelda_SSBU.png', 'DB_AMIIBOS_COLLECTION_SMASH', '2018-12-07', 'DB_AMIIBOS_ZELDA_SSBU_DESC', 'DB_MAP_ENTRIES_20_RUPEES_NAME', NULL, NULL),
    (NULL, 'DB_AMIIBOS_GANONDORF_SSBU_NAME', 'Amiibo_Ganondorf_SSBU.png', 'DB_AMIIBOS_COLLECTION_SMASH', '2019-01-11', 'DB_AMIIBOS_GANONDORF_SSBU_DESC', NULL, NULL, NULL);

CREATE TABLE tips_and_tricks (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    icon TEXT,
    content TEXT
);
INSERT INTO tips_and_tricks (key, name, icon, content) VALUES
    ('rupee-farming', 'DB_TIPS_RUPEE_FARMING_NAME', 'Tip_Rupee.png', 'DB_TIPS_RUPEE_FARMING_CONTENT'),
    ('echo-stacking', 'DB_TIPS_ECHO_STACKING_NAME', 'Tip_Echo.png', 'DB_TIPS_ECHO_STACKING_CONTENT'),
    ('smoothie-effects', 'DB_TIPS_SMOOTHIE_EFFECTS_NAME', 'Tip_Smoothie.png', 'DB_TIPS_SMOOTHIE_EFFECTS_CONTENT');

-- Important items: map_entries_regex matches the map entry keys that belong to the item.
CREATE TABLE important_items (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT,
    name TEXT,
    image TEXT,
    source TEXT,
    trackable INTEGER,
    map_entries_regex TEXT
);
INSERT INTO important_items (key, name, image, source, trackable, map_entries_regex) VALUES
    ('heart-pieces', 'DB_MAP_ENTRIES_HEART_PIECE_NAME', 'MapEntry_HeartPiece.png', 'DB_IMPORTANT_ITEMS_HEART_PIECES_SOURCE', 1, '^[0-9]+$'),
    ('tri-rod', 'DB_IMPORTANT_ITEMS_TRI_ROD_NAME', 'Item_Tri_Rod.png', 'DB_IMPORTANT_ITEMS_TRI_ROD_SOURCE', 0, NULL);

CREATE TABLE materials (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    category TEXT,
    "group" TEXT,
    image TEXT,
    sell_price INTEGER,
    buy_price INTEGER,
    hp_recovery REAL,
    fuse_attack INTEGER,
    availability TEXT
);
INSERT INTO materials (key, name, category, "group", image, sell_price, buy_price, hp_recovery, fuse_attack, availability) VALUES
    ('rock-salt', 'DB_INGREDIENT_ROCK_SALT_NAME', 'DB_MATERIALS_CATEGORY_INGREDIENTS', 'ingredients', 'Ingredient_Rock_Salt.png', 5, 20, 0.5, 0, 'DB_MAP_ENTRIES_SUTHORN_VILLAGE_SHOP_NAME'),
    ('monster-stone', 'DB_OTHER_MONSTER_STONE_NAME', 'DB_MATERIALS_CATEGORY_MONSTER_PARTS', 'monster-parts', 'Item_Monster_Stone.png', 30, 0, 0.0, 2, NULL);

-- Online resources (OnlineResourcesViewModel): language is a two-letter code, url opens in the browser.
CREATE TABLE online_resources (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    key TEXT UNIQUE,
    name TEXT,
    language TEXT,
    url TEXT
);
INSERT INTO online_resources (key, name, language, url) VALUES
    ('zelda-wiki', 'DB_ONLINE_RESOURCES_ZELDA_WIKI_NAME', 'en', 'https://zeldawiki.wiki/wiki/The_Legend_of_Zelda:_Echoes_of_Wisdom'),
    ('zeldadungeon-walkthrough', 'DB_ONLINE_RESOURCES_ZELDADUNGEON_NAME', 'en', 'https://www.zeldadungeon.net/echoes-of-wisdom-walkthrough/'),
    ('zeldaeurope-de', 'DB_ONLINE_RESOURCES_ZELDAEUROPE_NAME', 'de', 'https://www.zeldaeurope.de/echoes-of-wisdom/'),
    ('puissance-zelda-fr', 'DB_ONLINE_RESOURCES_PUISSANCE_ZELDA_NAME', 'fr', 'https://www.puissance-zelda.com/echoes-of-wisdom/');

-- Images shown through DatabaseImage (image/icon columns) and the guides' "database-image:" placeholders.
CREATE TABLE images (
    id INTEGER PRIMARY KEY AUTOINCREMENT,
    name TEXT,
    width INTEGER,
    height INTEGER,
    data BLOB
);
INSERT INTO images (name, width, height, data) VALUES
    ('Amiibo_Ganondorf_SSBU.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D8DF9BFB1F1933902E0000C28F2B816187A9200000000049454E44AE426082'),
    ('Amiibo_Link_BotW.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63907E96F21F1933902E000003BF2641A938E2770000000049454E44AE426082'),
    ('Amiibo_Zelda_EoW.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63E077DDFB1F1933902E0000484021010DCFEF840000000049454E44AE426082'),
    ('Amiibo_Zelda_SSBU.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6330ABE1FF8F8C1948170000A9011C01A9A39F0C0000000049454E44AE426082'),
    ('Automaton_Gizmol.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D87F36F33F3266205D0000443E2F418C9053D40000000049454E44AE426082'),
    ('Automaton_Goldfinch.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63706E2DFA8F8C1948170000A8982391D860B53A0000000049454E44AE426082'),
    ('Automaton_Roboblin.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63089B1CF41F1933902E0000ADF023A1995E1B850000000049454E44AE426082'),
    ('Automaton_Tocktorok.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6310AFB7F98F8C1948170000C8E91D115E5F539E0000000049454E44AE426082'),
    ('Echo_Albatrawl.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D8AE38FB3F3266205D0000283F2721BC54254F0000000049454E44AE426082'),
    ('Echo_Baby_Gohma.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F8D03AEF3F3266205D000084AE31219DD35F710000000049454E44AE426082'),
    ('Echo_Boulder.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63E0BDB6E23F3266205D0000508F28A16F6146E80000000049454E44AE426082'),
    ('Echo_Caromadillo.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63C8FDFFEF3F3266205D0000322536917A7B31E00000000049454E44AE426082'),
    ('Echo_Club_Boarblin.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6370F410F88F8C1948170000536119819094B8050000000049454E44AE426082'),
    ('Echo_Crow.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63B83A67DD7F64CC40BA00009BDE31E1FECE53510000000049454E44AE426082'),
    ('Echo_Darknut.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D8F04AF93F3266205D0000CEDF2BC1301E8F320000000049454E44AE426082'),
    ('Echo_Firework.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63B8F023FE3F3266205D0000B1BE3261B841E8C50000000049454E44AE426082'),
    ('Echo_Octorok.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6350CF89FA8F8C194817000002501EC1ECF9DE4F0000000049454E44AE426082'),
    ('Echo_Old_Bed.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63389828F21F1933902E0000ADB82351C25193B20000000049454E44AE426082'),
    ('Echo_Trampoline.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6358F62EE73F3266205D00005A362FF17B9CD2610000000049454E44AE426082'),
    ('Echo_Water_Block.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63B0D83AE53F3266205D00003EEF2801E236DE050000000049454E44AE426082'),
    ('Echo_Zol.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6330D0C9F98F8C1948170000B1E91C7168EDA5880000000049454E44AE426082'),
    ('Enemy_Mothula.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63A8705FFC1F1933902E0000FF182611692204E50000000049454E44AE426082'),
    ('Enemy_Seismic_Talus.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F04839FC1F1933902E0000162F26E129457CEA0000000049454E44AE426082'),
    ('Guide_Boss.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F0FCCAF61F1933902E0000C548243198B3FE1F0000000049454E44AE426082'),
    ('Guide_Echoes.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6338E425F91F1933902E000088D02241E1F1911B0000000049454E44AE426082'),
    ('Guide_Suthorn_Ruins.jpg', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D0D6CDF98F8C1948170000A8F91C311BC4CB050000000049454E44AE426082'),
    ('Guide_Tips.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6378C4EAFE1F1933902E00009B5822D1F5E43BB50000000049454E44AE426082'),
    ('Icon_Fallback.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63B8713AFF3F3266205D000083F631115189C8A10000000049454E44AE426082'),
    ('Ingredient_Bubble_Kelp.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F816F9F93F3266205D0000E5163411F7AA679D0000000049454E44AE426082'),
    ('Ingredient_Chilly_Cactus.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6330F317FA8F8C19481700004E41196194DEDAA50000000049454E44AE426082'),
    ('Ingredient_Electro_Apple.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63888C8EFC8F8C19481700004A8020C1DE14294C0000000049454E44AE426082'),
    ('Ingredient_Fresh_Milk.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63581BF5E73F3266205D0000581E30215A3F6CAD0000000049454E44AE426082'),
    ('Ingredient_Golden_Egg.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63E04E90F98F8C194817000028711861422598900000000049454E44AE426082'),
    ('Ingredient_Radiant_Butter.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6360CE71FC8F8C19481700007E091AF112C04E450000000049454E44AE426082'),
    ('Ingredient_Rock_Salt.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6338C571F53F3266205D000095EF2A6101C2F0240000000049454E44AE426082'),
    ('Ingredient_Warm_Pepper.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63305ABDF43F3266205D00003FA728115F8A2C540000000049454E44AE426082'),
    ('Item_Cat_Clothes.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63E82DFFFB1F1933902E000051BE300125CAA9640000000049454E44AE426082'),
    ('Item_Green_Tunic.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6328496DFF8F8C1948170000FC4825F1C6F9C2370000000049454E44AE426082'),
    ('Item_Magma_Stone.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63707BDAF61F1933902E0000A82F2B01A11833440000000049454E44AE426082'),
    ('Item_Monster_Stone.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63B09EFCF63F3266205D0000B69F2BA11C2E30800000000049454E44AE426082'),
    ('Item_Royal_Travel_Attire.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA634834D1FD8F8C1948170000ABF91C11340867680000000049454E44AE426082'),
    ('Item_Steel_Trap.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA637011B9FA1F1933902E0000867022C1246A559E0000000049454E44AE426082'),
    ('Item_Survey_Binoculars.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6328E50AFA8F8C1948170000CB411D018137DA460000000049454E44AE426082'),
    ('Item_Survey_Scope.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6378BE59FF3F3266205D0000EB6F2C81F1A1FAD90000000049454E44AE426082'),
    ('Item_Tri_Rod.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6350939AF21F1933902E0000C8A91D31DAFAE81B0000000049454E44AE426082'),
    ('Item_Zora_Scale.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6328E23BF01F1933902E0000B39823F105C0F40C0000000049454E44AE426082'),
    ('Item_Zoras_Flippers.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F8B0ABEB3F3266205D0000CD163331D9237B960000000049454E44AE426082'),
    ('MapEntry_HeartPiece.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6388B1DDFC1F1933902E0000CCE824B1CDAEB6B70000000049454E44AE426082'),
    ('Smoothie_Apple.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6388660DFC8F8C194817000084B11B010AC0E1DF0000000049454E44AE426082'),
    ('Smoothie_Bubble.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63909928FE1F1933902E0000AD591C31EED3CC140000000049454E44AE426082'),
    ('Smoothie_Cactus.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F0DAD2FD1F1933902E000051DF28819F2938CE0000000049454E44AE426082'),
    ('Smoothie_Golden.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D8D7DAFF1F1933902E0000F6472D117763588B0000000049454E44AE426082'),
    ('Smoothie_Milky.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63A8A978F11F1933902E000002362DB140534C2A0000000049454E44AE426082'),
    ('Smoothie_Warm.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA634890BFFC1F1933902E0000D8182511D264EA7B0000000049454E44AE426082'),
    ('Speedrun_100.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6338967FE63F3266205D0000585E300166EC14A10000000049454E44AE426082'),
    ('Speedrun_Any.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA635825FEF93F3266205D0000AE172B3120CF55D20000000049454E44AE426082'),
    ('Speedrun_Dungeons.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA6368ED32F88F8C1948170000BBA023E1EB04FCDE0000000049454E44AE426082'),
    ('Speedrun_Step_Boss.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F851BBEF3F3266205D0000C82E3321FC9233F00000000049454E44AE426082'),
    ('Speedrun_Step_Collect.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63D07EB4E63F3266205D0000B55F2B81025CA3F40000000049454E44AE426082'),
    ('Speedrun_Step_Dungeon.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA635866FAED3F3266205D0000EC2F2D01B95688590000000049454E44AE426082'),
    ('Speedrun_Step_Prologue.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63602B8AF88F8C1948170000C1C91CF1E578F2A60000000049454E44AE426082'),
    ('Tip_Echo.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63C88FDEF81F1933902E0000339F27A160F5B0CC0000000049454E44AE426082'),
    ('Tip_Rupee.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63F8FFB7FA3F3266205D00005F7D37612BC21F3D0000000049454E44AE426082'),
    ('Tip_Smoothie.png', 4, 4, X'89504E470D0A1A0A0000000D4948445200000004000000040806000000A9F19E7E000000124944415478DA63E898FDFC3F3266205D000066363091ED4F46270000000049454E44AE426082');

COMMIT;

