/*
 * Covers the map pages after the first-run download: the download list, the overworld map's start
 * view, search by name, by coordinates and by done state, filter switches and user markers. Most
 * tests begin with StartOnMap and read the phone's text rendering, where each feature appears as
 * name | style | x, y. Done states, filters and markers are checked again after Restart to show
 * they are stored. The marker-limit test writes 128 markers straight into Preferences before
 * trying to add one more.
 */
using System;
using System.Linq;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class MapTests
    {
        // A fresh start that downloads the maps the download page offers and lands on the map of Hyrule.
        private static Phone StartOnMap()
        {
            var phone = TestApp.StartFresh();
            phone.Run("tap Download");
            // The heart piece appears only once the download has finished and the map has drawn
            // its features, so later steps start from a ready map.
            phone.WaitFor("feature: Heart Piece | heart-piece |");
            return phone;
        }

        [Fact]
        public void DownloadOpensTheOverworldMapAndTheMenuDropsTheDownloadEntry()
        {
            using var phone = TestApp.StartFresh();
            var page = phone.Screen();
            // Both map packs are offered with their sizes and are checked by default.
            Assert.Contains("item: Dungeons | 12 MB | [checkbox 12 MB: checked]", page);
            Assert.Contains("item: Hyrule | 38 MB | [checkbox 38 MB: checked]", page);

            var map = phone.Run("tap Download");
            // Run may return before the features are drawn; if the heart piece is missing from its
            // output, WaitFor is used until it appears.
            map = map.Contains("feature: Heart Piece") ? map : phone.WaitFor("feature: Heart Piece");
            Assert.Contains("page: Hyrule (MapPage)", map);
            Assert.Contains("map: eow-hyrule (Hyrule) | centre -2000000, -1000000 | resolution 39135.76", map);
            Assert.Contains("feature: Heart Piece | heart-piece | 1200000, -2500000", map);

            var menu = phone.Run("menu");
            // After the download, the menu lists the map and no longer offers the download page.
            Assert.Contains("| Map", menu);
            Assert.DoesNotContain("Download maps", menu);
        }

        [Fact]
        public void SearchListsTheEntriesOfAName_AndMarkingOneDoneSurvivesARestart()
        {
            using var phone = StartOnMap();
            var results = phone.Run("type Search Stamp Stand");
            // Exactly two result rows for one name, so the list shows every entry with that name,
            // not only the first.
            Assert.Equal(2, results.Split('\n').Count(l => l.StartsWith("item: [image: stamp] | Stamp Stand |")));

            var popup = phone.Run("tap Stamp Stand");
            Assert.Contains("switch Done: off", popup);
            phone.Run("toggle Done");
            // Turning Done on changes the feature's style to stamp_done; WaitFor covers the delay
            // before the map redraws.
            phone.WaitFor("| stamp_done |");

            phone.Restart();
            Assert.Contains("feature: Stamp Stand | stamp_done | -3900000, -2100000", phone.WaitFor("stamp_done"));
        }

        [Fact]
        public void SearchByCoordinatesMovesTheMap_AndANameNoEntryHasAlerts()
        {
            using var phone = StartOnMap();
            // Two numbers separated by a comma are read as coordinates and move the map centre
            // instead of listing results.
            Assert.Contains("map: eow-hyrule (Hyrule) | centre 400064, 1000160 |", phone.Run("type Search 120,300"));

            var alert = phone.Run("type Search Lost Woods");
            // Exactly one dialog line appears for the failed name search.
            Assert.Single(alert.Split('\n'), l => l.StartsWith("dialog"));
            Assert.Contains("dialog Alert: Error | Nothing found for \"Lost Woods\". [OK]", alert);
        }

        // with only search results shown, a done state search stays in the filter: the next filter change still shows the entries
        [Fact]
        public void AFilterChangeAfterADoneStateSearchKeepsTheEntries()
        {
            using var phone = StartOnMap();
            phone.Run("tap Settings.png");
            phone.Run("toggle Show only search results");
            phone.Run("tap Save & close");
            // With only search results shown, a done-state search that matches nothing still
            // raises the not-found alert.
            Assert.Contains("Nothing found for \"!undone\".", phone.Run("type Search !undone"));
            phone.Run("answer OK");

            phone.Run("tap Settings.png");
            phone.Run("toggle Fairies");
            var map = phone.Run("tap Save & close");
            // The fairy filter is turned off here, so fairies vanish while the heart piece, which
            // neither filter hides, stays.
            Assert.Contains("feature: Heart Piece | heart-piece | 1200000, -2500000", map);
            Assert.DoesNotContain("| fairy |", map);
        }

        [Fact]
        public void SwitchingAFilterOffAndSavingHidesItsEntriesAcrossARestart()
        {
            using var phone = StartOnMap();
            // Filters start switched on, and the change is applied when the settings are saved and
            // closed.
            Assert.Contains("switch Treasure chests: on", phone.Run("tap Settings.png"));
            phone.Run("toggle Treasure chests");
            var map = phone.Run("tap Save & close");
            Assert.DoesNotContain("| treasure-chest |", map);
            Assert.Contains("| heart-piece |", map);

            phone.Restart();
            // Waiting for the heart piece makes sure the map is drawn before the chest's absence
            // is checked, so a blank screen cannot pass.
            Assert.DoesNotContain("| treasure-chest |", phone.WaitFor("| heart-piece |"));
        }

        [Fact]
        public void AUserMarkerIsPlacedRenamedAndDeletedAcrossRestarts()
        {
            using var phone = StartOnMap();
            // A coordinate search first moves the map to a known place before the marker is placed
            // with a tap on the map.
            phone.Run("type Search 900,900");
            phone.Run("tap AddUserMarker.png");
            // Picking a colour enters placement mode; the marker is created by the next tap on the
            // map itself.
            Assert.Contains("text: Tap the map to place the marker.", phone.Run("tap usermarker_red.png"));
            Assert.Contains("feature: Red marker | usermarker_red | 3000479, 3000479", phone.Run("tap eow-hyrule"));

            phone.Run("tap Red marker");
            // Typing into EntryName renames the marker, and the restart below shows the new name
            // was stored.
            phone.Run("type EntryName Camp");
            phone.Run("tap Close.png");
            phone.Restart();
            Assert.Contains("feature: Camp | usermarker_red | 3000479, 3000479", phone.WaitFor("Camp"));

            phone.Run("tap Camp");
            // Delete removes the marker from the map at once and, as checked next, after a restart
            // too.
            Assert.DoesNotContain("usermarker_red", phone.Run("tap Delete.png"));
            phone.Restart();
            Assert.DoesNotContain("usermarker_red", phone.WaitFor("| heart-piece |"));
        }

        [Fact]
        public void NoUserMarkerIsPlacedPastTheLimit()
        {
            using var phone = StartOnMap();
            // Builds 128 marker objects as JSON with keys m0 to m127 and distinct longitudes; the
            // doubled braces in the interpolated string produce literal JSON braces.
            var markers = string.Join(",", Enumerable.Range(0, 128).Select(i =>
                $"{{\"key\":\"m{i}\",\"Map\":\"eow-hyrule\",\"Type\":\"usermarker_blue\",\"Mode\":\"normal\",\"IsUserGenerated\":true,\"Longitude\":{i},\"Latitude\":0}}"));
            // Writes the list straight into the UserMarkers preference, so the limit is reached
            // without placing 128 markers by hand.
            phone.Call("Xamarin.Essentials.Preferences", "Set", "UserMarkers", "[" + markers + "]");

            phone.Run("tap AddUserMarker.png");
            // At 128 stored markers, choosing a colour already raises the limit alert.
            Assert.Contains("dialog Alert: Error | You can place at most 128 user markers. [OK]", phone.Run("tap usermarker_red.png"));
            phone.Run("answer OK");
            // After the alert is dismissed, a tap on the map adds no marker.
            Assert.DoesNotContain("usermarker_red", phone.Run("tap eow-hyrule"));
        }
    }
}
