/*
 * Runs the speedrun timer and leaderboard pages through phone commands, after unlocking the
 * speedrun pages. The timer tests read times off the screen text with the regex helpers at the
 * end. These take the time from the end of a step row or a text line and turn it into seconds, so
 * times can be compared as numbers. Short sleeps check whether the clock moves: it must stand
 * still while paused or finished and advance while running. The leaderboard tests wait for lists
 * to appear, and one points the service at a closed local port to see the error.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using AndroidDevice;
using Xunit;

namespace EoWCompanion.Tests
{
    public class SpeedrunTests
    {
        [Fact]
        public void RunThroughTheStepsWithUndoPauseFinishAndReset()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "speedrun");
            phone.Run("menu");
            // The picker offers three run types, and the 100% run has four steps, read back in
            // screen order by StepNames.
            Assert.Contains("picker: \"Any%\" [Any% | 100% | All dungeons]", phone.Run("tap Speedrun"));
            phone.Run("tap 100%");
            var steps = phone.Run("tap Select run");
            Assert.Contains("button: Start run", steps);
            Assert.Equal(new[] { "Prologue", "All heart pieces", "All echoes", "Defeat Null" }, StepNames(steps));

            // a step card does nothing before the run starts (All echoes comes in its turn below)
            Assert.Contains("button: Start run", phone.Run("tap All echoes"));

            Assert.Contains("button: Next step", phone.Run("tap Start run"));
            // Two Next step taps mark Prologue and then All heart pieces, so the second step's
            // time is above the first's.
            phone.Run("tap Next step");
            var marked = phone.Run("tap Next step");
            Assert.True(Seconds(Time(marked, "Prologue")) > 0);
            Assert.True(Seconds(Time(marked, "All heart pieces")) > Seconds(Time(marked, "Prologue")));
            Assert.Contains("button: Undo\n", marked);

            // Undo takes the second mark back: its step runs again, the step after it has no time
            var undone = phone.Run("tap Undo");
            // After Undo, All heart pieces is the running step again, so its time grows past the
            // mark it had, while All echoes goes back to 0:00.0.
            Assert.True(Seconds(Time(undone, "All heart pieces")) > Seconds(Time(marked, "All heart pieces")));
            Assert.Equal("0:00.0", Time(undone, "All echoes"));

            var paused = phone.Run("tap Pause");
            Assert.Contains("button: Continue", paused);
            // Half a second later, a paused total must still read the same.
            Thread.Sleep(500);
            Assert.Equal(Total(paused), Total(phone.Screen()));
            var continued = phone.Run("tap Continue");
            Assert.Contains("button: Pause", continued);
            Assert.True(Seconds(Total(continued)) > Seconds(Total(paused)));

            // leaving a running run asks first; No stays
            phone.Run("menu");
            Assert.Contains("dialog Confirm: Are you sure? | The run is still going. Open another page anyway? [Yes | No]", phone.Run("tap Download maps"));
            Assert.Contains("(SpeedrunPage)", phone.Run("answer No"));

            // From All heart pieces, one Next step marks it and a second marks All echoes; the
            // last step, Defeat Null, then offers Finish run instead of Next step.
            phone.Run("tap Next step");
            Assert.Contains("button: Finish run", phone.Run("tap Next step"));
            var finished = phone.Run("tap Finish run");
            Assert.Contains("button: Reset run", finished);
            Thread.Sleep(500);
            // A finished run's total stays still, just as a paused one does.
            Assert.Equal(Total(finished), Total(phone.Screen()));

            var reset = phone.Run("tap Reset run");
            Assert.Contains("button: Start run", reset);
            // Reset sets the total and every step time, the last one included, back to 0:00.0.
            Assert.Equal("0:00.0", Total(reset));
            Assert.Equal("0:00.0", Time(reset, "Defeat Null"));

            // a new run, left with Yes: the page asked for opens
            phone.Run("tap Start run");
            phone.Run("menu");
            phone.Run("tap Download maps");
            // Yes drops the running run and opens the page that was asked for.
            Assert.Contains("(MapDownloadPage)", phone.Run("answer Yes"));
        }

        [Fact]
        public void BackDuringARunningRunAsks_NoStays_YesLeaves()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "speedrun");
            phone.Run("menu");
            phone.Run("tap Speedrun");
            phone.Run("tap Select run");
            phone.Run("tap Start run");
            // Back asks with its own wording, which differs from the menu's question about opening
            // another page.
            Assert.Contains("dialog Confirm: Are you sure? | The run is still going. Leave it anyway? [Yes | No]", phone.Run("back"));
            var stayed = phone.Run("answer No");
            Assert.Contains("(SpeedrunPage)", stayed);
            // The run keeps going while the question is open and after No, so the total 200 ms
            // later is higher.
            Thread.Sleep(200);
            Assert.True(Seconds(Total(phone.Screen())) > Seconds(Total(stayed)));
            phone.Run("back");
            Assert.DoesNotContain("(SpeedrunPage)", phone.Run("answer Yes"));

            // a run not started leaves without a question
            phone.Run("menu");
            phone.Run("tap Speedrun");
            // A run that was never started has nothing to lose, so back leaves at once.
            Assert.DoesNotContain("(SpeedrunPage)", phone.Run("back"));
        }

        [Fact]
        public void LeaderboardTabsListTheRunsInTimeOrderAndOpenThem()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "speedrun");
            phone.Run("menu");
            phone.Run("tap Speedrun leaderboard");
            // The list loads in the background, so the test waits for a screen that has an item
            // line.
            var anyPercent = phone.WaitFor("item:");
            Assert.Contains("tabs: [Any%] | 100% | All dungeons", anyPercent);
            // Rows must come in time order, each with its rank, flag images whose paths end in a
            // country code, runner, time and platform.
            Assert.Matches(@"\| 1 \| \[image: \S+/jp\.png\] \| KokiriRunner \| 1h 04m 34s \| \[image: \S+/jp\.png\] \| Nintendo Switch \|[^\n]*\n"
                + @"[^\n]*\| 2 \| \[image: \S+/fr\.png\] \| Impa42 \| 1h 05m 21s \| \[image: \S+/eu\.png\] \| Nintendo Switch Lite \|[^\n]*\n"
                + @"[^\n]*\| 3 \| \[image: \S+/de\.png\] \| Lanayru \| 1h 06m 52s \| \[image: \S+/eu\.png\] \| Nintendo Switch \|", anyPercent);

            // a run with a video opens the video, one without its page on speedrun.com
            Assert.Contains("phone: Browser: https://www.twitch.tv/videos/2290001", phone.Run("tap KokiriRunner"));
            Assert.Contains("phone: Browser: https://www.speedrun.com/o1y9pyk6/run/o2yq8r7k", phone.Run("tap Impa42"));

            // The 100% tab fetches its own list, so the test waits for one of its times before
            // matching the rank order.
            phone.Run("tap 100%");
            Assert.Matches(@"\| 1 \|[^\n]*KokiriRunner \| 5h 59m 00s[^\n]*\n[^\n]*\| 2 \| Dampe \|", phone.WaitFor("5h 59m"));
        }

        [Fact]
        public void LeaderboardTabShowsTheErrorWhenTheServiceIsDown()
        {
            using var phone = TestApp.StartFresh();
            TestApp.Unlock(phone, "speedrun");
            // Binding port 0 takes a free port from the system, and stopping the listener leaves
            // that port closed, so requests to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var closed = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The previous value is put back in finally so later tests use the service set before;
            // if it was null, the variable is removed again.
            var url = Environment.GetEnvironmentVariable("EOW_SPEEDRUN_API_URL");
            Environment.SetEnvironmentVariable("EOW_SPEEDRUN_API_URL", $"http://127.0.0.1:{closed}/api/v1/");
            try
            {
                phone.Run("menu");
                phone.Run("tap Speedrun leaderboard");
                // The error names the host and port it failed to reach, and with no list and no
                // busy indicator the page has stopped loading.
                var screen = phone.WaitFor($"(127.0.0.1:{closed})");
                Assert.DoesNotContain("item:", screen);
                Assert.DoesNotContain("busy", screen);
            }
            finally
            {
                Environment.SetEnvironmentVariable("EOW_SPEEDRUN_API_URL", url);
            }
        }

        /// <summary>
        /// Takes the name from each row of the form image, name, m:ss.f, in screen order; Multiline
        /// makes the anchors match each row on its own.
        /// </summary>
        private static string[] StepNames(string screen) =>
            Regex.Matches(screen, @"^item: \[image: [^\]]*\] \| (.+) \| \d+:\d\d\.\d$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToArray();

        /// <summary>
        /// Escapes the step name so that characters such as % match literally, and returns an empty
        /// string when the step has no row.
        /// </summary>
        private static string Time(string screen, string step) =>
            Regex.Match(screen, @"^item: \[image: [^\]]*\] \| " + Regex.Escape(step) + @" \| (\d+:\d\d\.\d)$", RegexOptions.Multiline).Groups[1].Value;

        /// <summary>
        /// Takes the first text line that holds nothing but a time, which is the run's total.
        /// </summary>
        private static string Total(string screen) => Regex.Match(screen, @"^text: (\d+:\d\d\.\d)$", RegexOptions.Multiline).Groups[1].Value;

        /// <summary>
        /// Parses minutes, seconds and tenths, so 1:05.3 gives 65.3 seconds; an empty string from a
        /// missed match throws a FormatException.
        /// </summary>
        private static double Seconds(string time) => TimeSpan.ParseExact(time, @"m\:ss\.f", null).TotalSeconds;
    }
}
