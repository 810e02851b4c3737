/*
 * Drives the game's real screen stack through its menus, the trial flow, pause, results and end
 * screens, using the Drive helpers to press keys on the top screen and to run whole game frames
 * until an expected screen is on top. Much of the state involved is static, such as
 * PressStartScreen's best times and locks, DifficultyScreen.difficulty, OptionsMenuScreen.bgMusic
 * and Guide.IsTrialMode, so it is reset around each test, and TempSaves points saving at a folder
 * of its own. Tests compare the stack, bottom first, with Stack, and check written files through
 * saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;
using static OCD.Tests.Drive;

namespace OCD.Tests
{
    /// <summary>
    /// The screens, run by the game's own ScreenManager: keys go to the top screen as the manager
    /// would give them, and the game runs frame by frame until the next screen opens.
    /// </summary>
    [Collection("Game")]
    public class ScreenTests : IDisposable
    {
        readonly GameFixture fixture;
        /// <summary>
        /// A field initializer runs before the constructor body, so every test saves into a fresh
        /// folder, even one that never reaches a saving screen.
        /// </summary>
        readonly TempSaves saves = new TempSaves();

        /// <summary>
        /// Each test starts from the defaults a new Press Start sets, in trial mode, saving to a
        /// temporary folder; afterwards the stack is emptied and the trial check is back on.
        /// </summary>
        public ScreenTests(GameFixture fixture)
        {
            this.fixture = fixture;
            // The screen is discarded; only the defaults its constructor sets are wanted.
            new PressStartScreen();
            Guide.IsTrialMode = true;
        }

        public void Dispose()
        {
            Guide.IsTrialMode = true;
            // Show with no screens empties the stack for the next test.
            Show(fixture);
            new PressStartScreen();
            // saves goes last, putting the old save folder and device back once the screens are
            // gone.
            saves.Dispose();
        }

        #region Start and menu rules

        [Fact]
        public void SplashGivesWayToTheDemoUnderPressStart()
        {
            Show(fixture);
            // The splash alone is put on an empty stack.
            Manager(fixture).AddScreen(new SplashScreen(), null);

            // 400 frames, under seven seconds, bound how long the splash may take.
            Open<PressStartScreen>(fixture, 400);

            // The splash has removed itself, leaving the demo under Press Start.
            Assert.Equal(new[] { typeof(DemoScreen), typeof(PressStartScreen) }, Stack(fixture));
        }

        [Fact]
        public void MenuSelectionMovesOneStepAndWrapsAtBothEnds()
        {
            MainMenuScreen menu = MainMenu(fixture);

            // The trial menu has four entries, 0 to 3: Down from 0 gives 1, two Ups wrap from 0 to
            // 3, and Down from 3 wraps back to 0.
            Press(fixture, Keys.Down);
            Assert.Equal(1, Selected(menu));
            Press(fixture, Keys.Up);
            Press(fixture, Keys.Up);
            Assert.Equal(3, Selected(menu));
            Press(fixture, Keys.Down);
            Assert.Equal(0, Selected(menu));
        }

        [Theory]
        [InlineData(typeof(DifficultyScreen), 0)]
        [InlineData(typeof(DifficultyScreen), 2)]
        [InlineData(typeof(OptionsMenuScreen), 0)]
        [InlineData(typeof(OptionsMenuScreen), 4)]
        public void CancelOrBackLeavesAMenuForTheOneBelow(Type screen, int back)
        {
            MainMenu(fixture);
            // Entry 0 of the trial menu is Play Trial, which opens the difficulty screen; entry 2
            // is Options.
            Pick(fixture, screen == typeof(DifficultyScreen) ? 0 : 2);
            Assert.IsType(screen, Top(fixture));

            // back 0 means cancel with Escape; otherwise the number is the menu's own back entry,
            // 2 on the difficulty screen and 4 in options.
            if (back == 0)
                Press(fixture, Keys.Escape);
            else
                Pick(fixture, back);

            // The closing menu transitions off first, so frames run until it leaves the stack.
            Assert.True(Until(fixture, 60, () => !Stack(fixture).Contains(screen)));
            Assert.IsType<MainMenuScreen>(Top(fixture));
        }

        [Fact]
        public void CancelOnTheMainMenuGoesBackToPressStartWhichIgnoresIt()
        {
            MainMenu(fixture);

            Press(fixture, Keys.Escape);
            // Press Start comes back over the demo; a second Escape and 40 frames must leave it
            // there.
            PressStartScreen pressStart = Open<PressStartScreen>(fixture, 60);
            Press(fixture, Keys.Escape);
            Frames(fixture, 40);

            Assert.Same(pressStart, Top(fixture));
            Assert.Equal(new[] { typeof(DemoScreen), typeof(PressStartScreen) }, Stack(fixture));
        }

        #endregion

        #region Trial

        [Theory]
        [InlineData(0, typeof(CasualTrialSelectScreen), typeof(CasualTrialGameplayScreen))]
        [InlineData(1, typeof(TrialSelectScreen), typeof(TrialGameplayScreen))]
        public void PlayTrialGoesThroughDifficultyAndStageSelectToTrialPlay(int difficulty, Type select, Type gameplay)
        {
            MainMenu(fixture);

            Pick(fixture, 0);
            Assert.IsType<DifficultyScreen>(Top(fixture));
            Pick(fixture, difficulty);
            Assert.IsType(select, Top(fixture));
            // The stored difficulty is one more than the row picked.
            Assert.Equal(difficulty + 1, DifficultyScreen.difficulty);
            // Entry 0 of the select screen starts the first trial stage.
            Pick(fixture, 0);

            Open<IntroScreen>(fixture);
            // Play and its lead-in screens are pushed together, with the intro on top and the
            // tutorial, countdown and play under it.
            Assert.Equal(new[] { gameplay, typeof(GetReadyScreen), typeof(TutorialScreen), typeof(IntroScreen) }, Stack(fixture));
            // The countdown is played in full here.
            PlayIntroAndCountdown(fixture, true);
            Assert.IsType(gameplay, Top(fixture));
            Assert.True(Top(fixture).IsActive);
        }

        [Fact]
        public void EscapePausesPlayAndResumeGoesBack()
        {
            TrialGameplayScreen game = new TrialGameplayScreen(-1);
            Show(fixture, game);
            Frames(fixture, 2);
            Assert.True(game.IsActive);

            Press(fixture, Keys.Escape);
            // Escape pauses at once: the pause menu is on top within one frame.
            PauseMenuScreen pause = Open<PauseMenuScreen>(fixture, 1);
            Frames(fixture, 2);
            // stageTime is read once the pause has settled and must not move during ten more
            // frames.
            TimeSpan paused = game.stageTime;
            Frames(fixture, 10);
            Assert.False(game.IsActive);
            Assert.Equal(paused, game.stageTime);

            // Pause entry 1 opens options, whose entry 4 goes back to the same pause menu object.
            Pick(fixture, 1);
            Assert.IsType<OptionsMenuScreen>(Top(fixture));
            Pick(fixture, 4);
            Assert.Same(pause, Open<PauseMenuScreen>(fixture, 60));

            // Up and Enter come in one input: the selection moves from entry 1 up to entry 0 and
            // is chosen, so play becomes active again.
            Press(fixture, Keys.Up, Keys.Enter);
            Assert.True(Until(fixture, 30, () => game.IsActive));
            Assert.Equal(new[] { typeof(TrialGameplayScreen) }, Stack(fixture));
        }

        [Theory]
        [InlineData(typeof(TrialGameplayScreen))]
        [InlineData(typeof(CasualTrialGameplayScreen))]
        [InlineData(typeof(GameplayScreen))]
        [InlineData(typeof(NormalGameScreen))]
        public void PlayDimsBehindThePauseMenu(Type gameplay)
        {
            Show(fixture, (GameScreen)Activator.CreateInstance(gameplay, -1));
            Assert.True(Until(fixture, 300, () => Top(fixture).ScreenState == ScreenState.Active));
            // The top of the view, as the manager draws it: play shows there, the pause box does not.
            Func<int> top = () => Picture(fixture, () => Manager(fixture).Draw(new GameTime(TimeSpan.Zero, Levels.Frame)))
                .Take(1280 * 60).Sum(c => c.R + c.G + c.B);
            int playing = top();

            Press(fixture, Keys.Escape);
            Open<PauseMenuScreen>(fixture, 1);
            Frames(fixture, 40);

            int paused = top();
            // Play must not be black, and the pause must dim those rows below three quarters of
            // their brightness during play.
            Assert.True(playing > 0 && paused < playing * 3 / 4, playing + " then " + paused);
        }

        [Theory]
        [InlineData(2, typeof(RestartBoxScreen), typeof(GetReadyScreen))]
        [InlineData(3, typeof(MessageBoxScreen), typeof(MainMenuScreen))]
        public void PauseRestartAndQuitAskFirst(int entry, Type box, Type next)
        {
            // Difficulty 2 makes the restart rebuild TrialGameplayScreen.
            DifficultyScreen.difficulty = 2;
            Show(fixture, new TrialGameplayScreen(4));
            Press(fixture, Keys.Escape);

            // Cancel closes the box; select on the same entry opens it again and accepts it.
            Pick(fixture, entry);
            // Entry 2 opens the restart box and entry 3 the quit box.
            Assert.IsType(box, Top(fixture));
            Press(fixture, Keys.Escape);
            Assert.IsType<PauseMenuScreen>(Top(fixture));
            // The first Enter picks the same entry again and reopens the box; the second accepts
            // it.
            Press(fixture, Keys.Enter);
            Press(fixture, Keys.Enter);
            Open(fixture, next);

            // Restart rebuilds play under a countdown; quit goes back to the main menu over the
            // demo.
            Type[] expected = next == typeof(GetReadyScreen)
                ? new[] { typeof(TrialGameplayScreen), typeof(GetReadyScreen) }
                : new[] { typeof(DemoScreen), typeof(MainMenuScreen) };
            Assert.Equal(expected, Stack(fixture));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TrialResultsSaveAndOfferThePurchase(bool casual)
        {
            TimeSpan time = TimeSpan.FromSeconds(100);
            // Building the results screen stores the time as the best at once, before any key or
            // frame.
            Show(fixture, casual ? new CasualTrialComplete(9, time) : (GameScreen)new TrialCompleteScreen(9, time));
            Assert.Equal(time, casual ? PressStartScreen.trialABest : PressStartScreen.trialBest);

            // The first Enter does not move on; a frame later a second Enter opens the purchase
            // screen, by which time both files are written.
            Press(fixture, Keys.Enter);
            Frames(fixture, 1);
            Assert.IsNotType<PurchaseScreen>(Top(fixture));
            Press(fixture, Keys.Enter);

            Assert.IsType<PurchaseScreen>(Top(fixture));
            Assert.True(saves.Saved(Global.fileName_game) && saves.Saved(Global.fileName_scores));
            Press(fixture, Keys.Enter);
            // Enter on the purchase screen opens the purchase box, and the game stays a trial.
            Assert.IsType<PurchaseBox>(Top(fixture));
            Assert.True(Guide.IsTrialMode);
            // Two cancels close the box and the purchase screen, leaving the main menu over the
            // demo.
            Press(fixture, Keys.Escape);
            Press(fixture, Keys.Escape);
            Open<MainMenuScreen>(fixture);
            Assert.Equal(new[] { typeof(DemoScreen), typeof(MainMenuScreen) }, Stack(fixture));
        }

        [Theory]
        [InlineData(typeof(CasualTrialComplete), typeof(PurchaseScreen))]
        [InlineData(typeof(TrialCompleteScreen), typeof(PurchaseScreen))]
        [InlineData(typeof(NormalCompleteScreen), typeof(NormalLevelSelectScreen))]
        [InlineData(typeof(LevelCompleteScreen), typeof(LevelSelectScreen))]
        public void ResultsMoveOnWithoutSavingWhileTheDeviceIsNotReady(Type results, Type next)
        {
            // Trial mode is on only for the two trial results, which lead to the purchase screen.
            Guide.IsTrialMode = next == typeof(PurchaseScreen);
            // A device that was never selected is not ready.
            Global.SaveDevice = new SharedSaveDevice();
            Show(fixture, (GameScreen)Activator.CreateInstance(results, 9, TimeSpan.FromSeconds(100)));

            Press(fixture, Keys.Enter);
            Frames(fixture, 1);
            Press(fixture, Keys.Enter);

            Open(fixture, next);
            // Moving on does not wait for the device, and no file appears in the temporary folder.
            Assert.False(saves.Saved(Global.fileName_game) || saves.Saved(Global.fileName_scores));
        }

        [Theory]
        [InlineData(1, typeof(CasualTrialGameplayScreen))]
        [InlineData(2, typeof(TrialGameplayScreen))]
        public void GameOverContinueRestartsTheTrialAndCancelQuits(int difficulty, Type gameplay)
        {
            // Difficulty 1 restarts the casual trial and 2 the hard one.
            DifficultyScreen.difficulty = difficulty;
            Show(fixture, new GameOverScreen(5));

            // Continue rebuilds that trial under a countdown.
            Press(fixture, Keys.Enter);
            Open<GetReadyScreen>(fixture);
            Assert.Equal(new[] { gameplay, typeof(GetReadyScreen) }, Stack(fixture));

            // A fresh game-over screen is shown so that cancel can be checked: it quits to the
            // main menu.
            Show(fixture, new GameOverScreen(5));
            Press(fixture, Keys.Escape);
            Open<MainMenuScreen>(fixture);
        }

        #endregion

        #region Main menu entries

        [Fact]
        public void UnlockFullGameShowsThePurchaseBoxAndTheGameStaysATrial()
        {
            MainMenu(fixture);

            Pick(fixture, 1);
            Assert.IsType<PurchaseBox>(Top(fixture));
            Press(fixture, Keys.Enter);
            Frames(fixture, 2);

            Assert.True(Guide.IsTrialMode);
            // The trial menu keeps all four entries, Unlock Full Game included.
            Assert.Equal(new[] { "Play Trial", "Unlock Full Game", "Options", "Exit" }, Entries((MenuScreen)Top(fixture)));
        }

        [Fact]
        public void OptionsToggleAndOpenHowToPlayOverTwoPagesAndCredits()
        {
            // bgMusic is static, so its value is kept here and put back in finally whatever
            // happens.
            bool music = OptionsMenuScreen.bgMusic;
            try
            {
                MainMenu(fixture);
                Pick(fixture, 2);
                OptionsMenuScreen options = (OptionsMenuScreen)Top(fixture);
                // Entry 0 toggles the music and rewrites its own text to offer the opposite
                // setting.
                Pick(fixture, 0);
                Assert.Equal(!music, OptionsMenuScreen.bgMusic);
                Assert.Equal("Background Music: " + (music ? "off" : "on"), Entries(options)[0]);

                Pick(fixture, 2);
                ControlsScreen controls = Assert.IsType<ControlsScreen>(Top(fixture));
                // How To Play has two pages: the first Enter turns to page 2 and stays, the second
                // goes back to options.
                Press(fixture, Keys.Enter);
                Assert.Same(controls, Top(fixture));
                Assert.Equal(2f, controls.pageNumber);
                Press(fixture, Keys.Enter);
                Assert.Same(options, Open<OptionsMenuScreen>(fixture, 60));

                // Entry 3 opens the credits; one Enter returns to the same options screen.
                Pick(fixture, 3);
                Assert.IsType<CreditsScreen>(Top(fixture));
                Press(fixture, Keys.Enter);
                Assert.Same(options, Open<OptionsMenuScreen>(fixture, 60));
            }
            finally
            {
                OptionsMenuScreen.bgMusic = music;
            }
        }

        [Fact]
        public void ExitAsksForConfirmation()
        {
            MainMenu(fixture);

            // Entry 3 is Exit; cancel on its box leaves the main menu on top.
            Pick(fixture, 3);
            Assert.IsType<ExitBoxScreen>(Top(fixture));
            Press(fixture, Keys.Escape);

            Assert.IsType<MainMenuScreen>(Top(fixture));
        }

        #endregion

        #region Full game (a test's own switch past the trial check)

        [Theory]
        [InlineData(0, typeof(NormalLevelSelectScreen), typeof(NormalGameScreen))]
        [InlineData(1, typeof(LevelSelectScreen), typeof(GameplayScreen))]
        public void PaidMainMenuPlaysTheFullGameFromStageOne(int difficulty, Type select, Type gameplay)
        {
            // With the trial check off the main menu offers three entries.
            Guide.IsTrialMode = false;
            MainMenuScreen menu = MainMenu(fixture);
            Assert.Equal(new[] { "Play Game", "Options", "Exit" }, Entries(menu));

            Pick(fixture, 0);
            // Row 0 is casual, with its own select and play screens; row 1 is the hard game.
            Pick(fixture, difficulty);
            Assert.IsType(select, Top(fixture));
            // Stage 2 is locked and does nothing; one more step down wraps round to Stage 1.
            Pick(fixture, 6);
            Assert.IsType(select, Top(fixture));
            Press(fixture, Keys.Down, Keys.Enter);

            Open<IntroScreen>(fixture);
            Assert.Equal(new[] { gameplay, typeof(GetReadyScreen), typeof(TutorialScreen), typeof(IntroScreen) }, Stack(fixture));
            // The countdown is cut short here.
            PlayIntroAndCountdown(fixture, false);
            Assert.IsType(gameplay, Top(fixture));
        }

        [Theory]
        [InlineData(typeof(NormalGameScreen), typeof(NormalCompleteScreen), typeof(NormalLevelSelectScreen))]
        [InlineData(typeof(GameplayScreen), typeof(LevelCompleteScreen), typeof(LevelSelectScreen))]
        public void FinishingAStageUnlocksTheNextAndKeepsTheBestTime(Type gameplay, Type results, Type select)
        {
            bool casual = gameplay == typeof(NormalGameScreen);
            Guide.IsTrialMode = false;
            Show(fixture, (GameScreen)Activator.CreateInstance(gameplay, 8));
            Frames(fixture, 2);
            // Field reads public fields only, so the level is taken from the play screen's public
            // level field.
            Level level = Field<Level>(Top(fixture), "level");
            // Every gem but the first is removed, so collecting that one finishes the stage.
            level.gems.RemoveRange(1, level.gems.Count - 1);
            // The player steps up to the last gem from the left.
            level.Player.Position = level.gems[0].Position - new Vector2(20, 0);

            // The results screen carries the stage time in its public stageTime field.
            TimeSpan time = Field<TimeSpan>(Open(fixture, results), "stageTime");
            Assert.True(time > TimeSpan.Zero);
            // Finishing stage 1 unlocks stage 2 only; stage 3 stays locked, and the time becomes
            // stage 1's best.
            Assert.False(casual ? PressStartScreen.stage2ALocked : PressStartScreen.stage2Locked);
            Assert.True(casual ? PressStartScreen.stage3ALocked : PressStartScreen.stage3Locked);
            Assert.Equal(time, casual ? PressStartScreen.stage1ABest : PressStartScreen.stage1Best);

            Press(fixture, Keys.Enter);
            Frames(fixture, 1);
            Press(fixture, Keys.Enter);
            // Back on the select screen, entry 6, stage 2, is selected.
            Assert.Equal(6, Selected((MenuScreen)Open(fixture, select)));
            Assert.True(saves.Saved(Global.fileName_game) && saves.Saved(Global.fileName_scores));

            // Stage 2, now unlocked, plays from level 10.
            Press(fixture, Keys.Enter);
            // Enter starts stage 2 under a countdown, and the play screen at the bottom of the
            // stack holds levelIndex 10.
            Open<GetReadyScreen>(fixture);
            Assert.Equal(10, Field<int>(Manager(fixture).GetScreens()[0], "levelIndex"));
        }

        [Theory]
        [InlineData(1, typeof(CasualEndScreen))]
        [InlineData(2, typeof(HardcoreEndScreen))]
        public void ClearingTheLastStageOpensTheEndScreen(int difficulty, Type end)
        {
            Guide.IsTrialMode = false;
            DifficultyScreen.difficulty = difficulty;
            TimeSpan time = TimeSpan.FromMinutes(3);
            // Results built with 69 store the time as stage 7's best as soon as they are made.
            Show(fixture, difficulty == 1 ? new NormalCompleteScreen(69, time) : (GameScreen)new LevelCompleteScreen(69, time));
            Assert.Equal(time, difficulty == 1 ? PressStartScreen.stage7ABest : PressStartScreen.stage7Best);

            Press(fixture, Keys.Enter);
            Frames(fixture, 1);
            Press(fixture, Keys.Enter);
            // Moving on from the last stage puts the end screen under a countdown and sets
            // PressStartScreen.end.
            Open<GetReadyScreen>(fixture);
            Assert.Equal(new[] { end, typeof(GetReadyScreen) }, Stack(fixture));
            Assert.True(PressStartScreen.end);

            // The countdown starts and is then cut to a tenth of a second.
            Press(fixture, Keys.Enter);
            ((GetReadyScreen)Top(fixture)).timer = TimeSpan.FromSeconds(0.1);
            Assert.True(Until(fixture, 60, () => Top(fixture).GetType() == end));
            Frames(fixture, 30);
            // Thirty more frames let the end screen finish coming on.
            Assert.True(Top(fixture).IsActive);

            // The end level is played: held keys reach its player.
            Player player = ((Level)end.GetField("level", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Top(fixture))).Player;
            float start = player.Position.X;
            // Right is pressed anew each frame through HandleInput, then a whole game frame runs,
            // so the end level's player must cover over 40 pixels in 20 frames.
            for (int i = 0; i < 20; i++)
            {
                Press(fixture, Keys.Right);
                fixture.Game.RunOneFrame();
            }
            Assert.True(player.Position.X > start + 40);
        }

        #endregion
    }
}
