/*
 * Checks that progress, best times and options written as line files into temporary saves are
 * loaded once Press Start is confirmed, that missing or unreadable saves still reach the main
 * menu, and that leaving options writes them back. Each test writes its files with Write, then
 * PressStart shows the demo under Press Start, sends Enter and waits for the main menu. The option
 * flags are static and outlive each test, so Dispose sets both back on before disposing the
 * temporary saves.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static OCD.Tests.Drive;

namespace OCD.Tests
{
    /// <summary>
    /// Saved progress, best times and options: written by one run, read back at Press Start.
    /// </summary>
    [Collection("Game")]
    public class StorageTests : IDisposable
    {
        readonly GameFixture fixture;
        readonly TempSaves saves = new TempSaves();

        public StorageTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        public void Dispose()
        {
            Show(fixture);
            new PressStartScreen();
            OptionsMenuScreen.bgMusic = OptionsMenuScreen.staticOn = true;
            saves.Dispose();
        }

        void Write(string file, params object[] lines)
        {
            // File.WriteAllLines does not create missing folders, so the folder comes first; each
            // argument becomes one line through ToString.
            Directory.CreateDirectory(Path.GetDirectoryName(saves.FileOf(file)));
            File.WriteAllLines(saves.FileOf(file), lines.Select(l => l.ToString()));
        }

        /// <summary>
        /// Press Start over the demo, as the splash screen leaves them; Enter, then the main menu.
        /// </summary>
        MainMenuScreen PressStart()
        {
            Show(fixture, new DemoScreen(), new PressStartScreen());
            Press(fixture, Keys.Enter);
            return Open<MainMenuScreen>(fixture, 120);
        }

        [Fact]
        public void PressStartLoadsProgressBestTimesAndOptionsThenOpensTheMainMenu()
        {
            // By the assertions, index 0 is stage 2A, index 1 stage 3A, indices 6 and 7 stages 2
            // and 3, and index 8 stage 4.
            bool[] locks = { false, true, true, true, true, true, false, false, true, true, true, true };
            Write(Global.fileName_game, locks.Cast<object>().ToArray());
            // Sixteen times of 1 to 16 seconds; the first is expected as stage 1A best, the eighth
            // as stage 1 and the sixteenth as the trial.
            Write(Global.fileName_scores, Enumerable.Range(1, 16).Select(i => (object)TimeSpan.FromSeconds(i)).ToArray());
            // The first line is music and the second static, as the file read at the end of the
            // options test shows.
            Write(Global.fileName_options, false, false);

            PressStart();

            Assert.False(PressStartScreen.stage2ALocked);
            Assert.True(PressStartScreen.stage3ALocked);
            Assert.False(PressStartScreen.stage2Locked);
            Assert.False(PressStartScreen.stage3Locked);
            Assert.True(PressStartScreen.stage4Locked);
            Assert.Equal(TimeSpan.FromSeconds(1), PressStartScreen.stage1ABest);
            Assert.Equal(TimeSpan.FromSeconds(8), PressStartScreen.stage1Best);
            Assert.Equal(TimeSpan.FromSeconds(16), PressStartScreen.trialBest);
            Assert.False(OptionsMenuScreen.bgMusic);
            Assert.False(OptionsMenuScreen.staticOn);
        }

        [Fact]
        public void WithNoSavesPressStartKeepsAllLockedAndOpensTheTrialMainMenu()
        {
            MainMenuScreen menu = PressStart();
            fixture.Game.RunOneFrame();

            Assert.Equal(new[] { "Play Trial", "Unlock Full Game", "Options", "Exit" }, Entries(menu));
            Assert.True(Global.SaveDevice.IsReady);
            Assert.True(PressStartScreen.stage2Locked && PressStartScreen.stage2ALocked);
            // 86400 seconds is one day, the best time expected when no score file exists.
            Assert.Equal(TimeSpan.FromSeconds(86400), PressStartScreen.stage1Best);
        }

        [Fact]
        public void AnUnreadableSaveStillOpensTheMainMenu()
        {
            Write(Global.fileName_game, true, "unlocked");

            PressStart();

            // The test passes only if Press Start leaves the stack within the limit of 60 despite
            // the bad second line.
            Assert.True(Until(fixture, 60, () => !Stack(fixture).Contains(typeof(PressStartScreen))));
        }

        [Fact]
        public void OptionsAreSavedOnBackAndReadAtTheNextStart()
        {
            PressStart();
            Show(fixture, new OptionsMenuScreen());

            // The second entry toggles the TV static; Escape leaves and saves.
            Pick(fixture, 1);
            Press(fixture, Keys.Escape);
            Assert.False(OptionsMenuScreen.staticOn);
            Assert.Equal(new[] { "True", "False" }, File.ReadAllLines(saves.FileOf(Global.fileName_options)));

            // Turning static back on means the false read at the next start can only come from the
            // saved file.
            OptionsMenuScreen.staticOn = true;
            PressStart();
            Assert.False(OptionsMenuScreen.staticOn);
        }
    }
}
