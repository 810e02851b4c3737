/*
 * Shows the end-of-stage results after the last level of a stage, which is levelIndex 9, 19, 29,
 * 39, 49, 59 or 69, and then saves progress and leaves. The constructor clears the next stage's
 * lock flag. It also records stageTime as the stage best if the run is faster. Both values are
 * static fields on PressStartScreen, and both change before anything is drawn. A seven-second
 * countdown in finished, lowered by Update, drives a staged reveal in Draw, and Draw snaps
 * finished to zero once the stars and any record badge are shown. The single Continue entry first
 * skips the reveal; once finished is no longer positive, it writes both save files and hands a new
 * screen list to LoadingScreen.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;

namespace OCD
{
    /// <summary>
    /// A menu screen with an empty title and one entry. Cancel input is ignored, so Continue is the
    /// only way off it.
    /// </summary>
    class LevelCompleteScreen : MenuScreen
    {
        // Declare
        Song levelCompleteSong;
        /// <summary>
        /// Filled in LoadContent. Draw reads the Width and Height of several of these textures, so
        /// Draw depends on LoadContent having run first.
        /// </summary>
        Texture2D aSkip, tV, tvStatic, newBest, blank, saveContinue;
        /// <summary>
        /// Offsets for the static texture, picked again in Draw on every frame in the range 0 to
        /// 99. They are drawn as negative positions, so the static shifts up and left by up to 99
        /// pixels and jitters frame to frame.
        /// </summary>
        public int tvStaticMoveX, tvStaticMoveY;
        Random tvStaticMove = new Random();
        Texture2D staticOverlay;
        /// <summary>
        /// Reveal countdown that starts at seven seconds. Update subtracts the elapsed time every
        /// frame, and Draw compares the result with fixed thresholds to decide what is visible.
        /// Draw and the Continue handler both set it to zero to end the reveal. Exactly zero is the
        /// only value that shows the save prompt.
        /// </summary>
        public TimeSpan finished = TimeSpan.FromSeconds(7);
        /// <summary>
        /// The run's completion time as given to the constructor. It is shown as text, compared
        /// with the star thresholds, and compared with the stored stage best.
        /// </summary>
        public TimeSpan stageTime;
        /// <summary>
        /// The four star images share one rectangle, so a later draw covers an earlier one and the
        /// highest tier earned ends up on top.
        /// </summary>
        Texture2D noStar, oneStar, twoStar, threeStar;
        Texture2D collectComplete;
        /// <summary>
        /// Started on the spawn animation in LoadContent and drawn by Draw once the reveal has run
        /// for 0.05 seconds.
        /// </summary>
        public AnimationPlayer sprite;
        Animation spawn;
        Texture2D infoBox;
        SpriteFont font;
        /// <summary>
        /// Index of the completed level. Only the seven values listed in the overview have
        /// stage-specific effects here. Any other value still draws the shared panel and saves, but
        /// matches no stage block and loads no next screen.
        /// </summary>
        int levelIndex;

        // Initialize the LevelComplete Screen.
        public LevelCompleteScreen(int levelIndex, TimeSpan stageTime)
            : base("")
        {
            // Create Menu
            MenuEntry continueMenuEntry = new MenuEntry("Continue");
            // A press is routed to continueMenuEntrySelected, which either skips the reveal or
            // saves and leaves, depending on finished.
            continueMenuEntry.Selected += continueMenuEntrySelected;
            MenuEntries.Add(continueMenuEntry);

            // Set Fade Timers
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            // Zero transition times make the screen appear and leave at once, with no fade.
            TransitionOffTime = TimeSpan.FromSeconds(0.0);

            this.levelIndex = levelIndex;
            this.stageTime = stageTime;

            // Declare
            PressStartScreen.firstload = false;
            // These shared static flags on other screen classes are cleared as soon as this screen
            // is constructed, before any content is loaded.
            PressStartScreen.isPlaying = false;
            PressStartScreen.vibration = false;
            MenuScreen.beepOn = false;

            // Each block handles the last level of one stage. It unlocks the next stage and
            // replaces the stage best only when this run is strictly faster. For example, with
            // stage1Best at 01:40 and stageTime at 01:30, stage1Best becomes 01:30, while a tie
            // leaves it unchanged. Because this runs before Draw, the later test stageTime <=
            // stage1Best holds exactly when this run set or matched the record.
            if (levelIndex == 9)
            {
                PressStartScreen.stage2Locked = false;
                if (stageTime < PressStartScreen.stage1Best)
                {
                    PressStartScreen.stage1Best = stageTime;
                }
            }
            if (levelIndex == 19)
            {
                PressStartScreen.stage3Locked = false;
                if (stageTime < PressStartScreen.stage2Best)
                {
                    PressStartScreen.stage2Best = stageTime;
                }
            }
            if (levelIndex == 29)
            {
                PressStartScreen.stage4Locked = false;
                if (stageTime < PressStartScreen.stage3Best)
                {
                    PressStartScreen.stage3Best = stageTime;
                }
            }
            if (levelIndex == 39)
            {
                PressStartScreen.stage5Locked = false;
                if (stageTime < PressStartScreen.stage4Best)
                {
                    PressStartScreen.stage4Best = stageTime;
                }
            }
            if (levelIndex == 49)
            {
                PressStartScreen.stage6Locked = false;
                if (stageTime < PressStartScreen.stage5Best)
                {
                    PressStartScreen.stage5Best = stageTime;
                }
            }
            if (levelIndex == 59)
            {
                PressStartScreen.stage7Locked = false;
                if (stageTime < PressStartScreen.stage6Best)
                {
                    PressStartScreen.stage6Best = stageTime;
                }
            }
            // Stage 7 has no further lock flag to clear, so only its best time can change.
            if (levelIndex == 69)
            {
                if (stageTime < PressStartScreen.stage7Best)
                {
                    PressStartScreen.stage7Best = stageTime;
                }
            }
        }

        /// <summary>
        /// Every asset comes from the game's shared ContentManager. The spawn animation and the
        /// song are started last, after the assets they need have been loaded.
        /// </summary>
        public override void LoadContent()
        {
            // Load Content
            ContentManager content = ScreenManager.Game.Content;
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            blank = content.Load<Texture2D>("LevelSelect/BGWall");
            spawn = new Animation(content.Load<Texture2D>("Sprites/Player/SpawnLarge"), 0.1f, false, 18);
            infoBox = content.Load<Texture2D>("LevelSelect/InfoBox");
            font = content.Load<SpriteFont>("Fonts/numbers");
            saveContinue = content.Load<Texture2D>("LevelSelect/SaveContinue");
            aSkip = content.Load<Texture2D>("LevelSelect/ASkipW");

            noStar = content.Load<Texture2D>("LevelSelect/NoStar");
            oneStar = content.Load<Texture2D>("LevelSelect/OneStar");
            twoStar = content.Load<Texture2D>("LevelSelect/TwoStar");
            threeStar = content.Load<Texture2D>("LevelSelect/ThreeStar");

            collectComplete = content.Load<Texture2D>("LevelSelect/CollectComplete");
            newBest = content.Load<Texture2D>("LevelSelect/NewBest");

            // menuBeep is not declared in this class, so this assigns the field inherited from
            // MenuScreen.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");

            levelCompleteSong = ScreenManager.Game.Content.Load<Song>("Sounds/LevelComplete");

            // Any exception from starting playback is swallowed, so the screen still loads without
            // music. With IsRepeating false, the song plays once.
            try
            {
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(levelCompleteSong);
            }
            catch
            { }

            // This has to come after spawn is created above. Draw still keeps the sprite hidden
            // until finished drops to 6.95 seconds.
            sprite.PlayAnimation(spawn);
        }

        // Skips the reveal, or saves and moves on once it is done
        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // While the reveal is still counting down, a press only jumps finished to zero, so the
            // next Draw shows the complete result and nothing is saved yet. A later press, when
            // finished is zero or already pushed below zero by Update, falls through to saving and
            // leaving.
            if (finished > TimeSpan.Zero)
            {
                finished = TimeSpan.Zero;
            }
            else
            {
                // The navigation in the catch mirrors the try block so the player still leaves
                // this screen if saving throws. If the device is merely not ready, the saves are
                // skipped and the player leaves all the same.
                try
                {
                    // Only save if the storage device is ready
                    if (Global.SaveDevice.IsReady)
                    {

                    // Save the scores
                    Global.SaveDevice.SaveAsync(
                    Global.containerName,
                    Global.fileName_game,
                    stream =>
                    {
                        // The order of the WriteLine calls is the file's layout: one value per
                        // line, in a fixed order. Adding, removing or reordering a call shifts
                        // every later line for whatever reads the file back. Disposing the writer
                        // flushes it before the callback returns.
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            // The game file has twelve lines: the six A lock flags for stages 2 to
                            // 7, then the six plain lock flags in the same stage order. The plain
                            // flags are bools and are written as True or False.
                            writer.WriteLine(PressStartScreen.stage2ALocked);
                            writer.WriteLine(PressStartScreen.stage3ALocked);
                            writer.WriteLine(PressStartScreen.stage4ALocked);
                            writer.WriteLine(PressStartScreen.stage5ALocked);
                            writer.WriteLine(PressStartScreen.stage6ALocked);
                            writer.WriteLine(PressStartScreen.stage7ALocked);

                            writer.WriteLine(PressStartScreen.stage2Locked);
                            writer.WriteLine(PressStartScreen.stage3Locked);
                            writer.WriteLine(PressStartScreen.stage4Locked);
                            writer.WriteLine(PressStartScreen.stage5Locked);
                            writer.WriteLine(PressStartScreen.stage6Locked);
                            writer.WriteLine(PressStartScreen.stage7Locked);
                        }
                    });

                    // Save the Stage A Record for Level Select
                    Global.SaveDevice.SaveAsync(
                    Global.containerName,
                    Global.fileName_scores,
                    stream =>
                    {
                        using (StreamWriter writer = new StreamWriter(stream))
                        {
                            // The scores file has sixteen lines: seven A bests, then seven plain
                            // bests for stages 1 to 7, then trialABest and trialBest. The plain
                            // bests are the TimeSpans the constructor may have just lowered,
                            // printed in the standard form, for example 00:01:30.5000000 for 90.5
                            // seconds.
                            writer.WriteLine(PressStartScreen.stage1ABest);
                            writer.WriteLine(PressStartScreen.stage2ABest);
                            writer.WriteLine(PressStartScreen.stage3ABest);
                            writer.WriteLine(PressStartScreen.stage4ABest);
                            writer.WriteLine(PressStartScreen.stage5ABest);
                            writer.WriteLine(PressStartScreen.stage6ABest);
                            writer.WriteLine(PressStartScreen.stage7ABest);

                            writer.WriteLine(PressStartScreen.stage1Best);
                            writer.WriteLine(PressStartScreen.stage2Best);
                            writer.WriteLine(PressStartScreen.stage3Best);
                            writer.WriteLine(PressStartScreen.stage4Best);
                            writer.WriteLine(PressStartScreen.stage5Best);
                            writer.WriteLine(PressStartScreen.stage6Best);
                            writer.WriteLine(PressStartScreen.stage7Best);

                            writer.WriteLine(PressStartScreen.trialABest);
                            writer.WriteLine(PressStartScreen.trialBest);
                        }
                    });
                    }

                    // Stops the level-complete song, if it is still playing, before the next
                    // screens are loaded.
                    MediaPlayer.Stop();

                    // The index tests are mutually exclusive, so at most one load runs. For stages
                    // 1 to 6, the list ends in a LevelSelectScreen whose argument runs from 6 for
                    // index 9 down to 1 for index 59.
                    if (levelIndex == 9)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(6) });
                    }

                    if (levelIndex == 19)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(5) });
                    }

                    if (levelIndex == 29)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(4) });
                    }

                    if (levelIndex == 39)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(3) });
                    }

                    if (levelIndex == 49)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(2) });
                    }

                    if (levelIndex == 59)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(1) });
                    }

                    if (levelIndex == 69)
                    {
                        // After stage 7, the list is HardcoreEndScreen then GetReadyScreen(100),
                        // instead of the menu and level-select path.
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new HardcoreEndScreen(), new GetReadyScreen(100) });
                    }
                }
                catch
                {
                    // These screen lists must stay identical to the ones in the try block;
                    // otherwise, a throw during saving would send the player somewhere different
                    // from a normal exit.
                    MediaPlayer.Stop();

                    if (levelIndex == 9)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(6) });
                    }

                    if (levelIndex == 19)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(5) });
                    }

                    if (levelIndex == 29)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(4) });
                    }

                    if (levelIndex == 39)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(3) });
                    }

                    if (levelIndex == 49)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(2) });
                    }

                    if (levelIndex == 59)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(1), new LevelSelectScreen(1) });
                    }

                    if (levelIndex == 69)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new GameScreen[] { new HardcoreEndScreen(), new GetReadyScreen(100) });
                    }
                }
            }
        }

        /// <summary>
        /// The empty override means a cancel press does nothing, so the player cannot back out of
        /// the results.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        // Counts down the result reveal each frame
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // coveredByOtherScreen is always passed as false, so the base update treats this
            // screen as uncovered even when another screen lies over it.
            base.Update(gameTime, otherScreenHasFocus, false);
            // The countdown is never clamped. After reaching zero it keeps going negative, and the
            // result branches in Draw set it back to zero each frame once they apply. At a steady
            // 60 updates a second, the full seven seconds take about 420 updates.
            finished = finished - gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Draws back to front in a fixed order: wall, sprite, result panel and stars, prompt,
        /// optional static, and the TV frame last. Without a skip, the reveal ends between 3.75 and
        /// 4.75 seconds after opening. The earliest end is a branch zeroing at 3.25 remaining; the
        /// latest is a badge at 2.25 remaining.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Declare
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            // Uses the Minutes component, which runs 0 to 59, so hours are dropped. For example,
            // 95.5 seconds reads TIME: 01:35.500, and 3725 seconds reads TIME: 02:05.000.
            string timeCounter = "TIME: " + stageTime.Minutes.ToString("00") + ":" + stageTime.Seconds.ToString("00") + "." + stageTime.Milliseconds.ToString("000");
            // New offsets on every Draw call make the static jump each frame, independent of the
            // countdown.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            spriteBatch.Begin();

            // The wall is stretched over the whole viewport, whatever its texture size, while the
            // items below use fixed pixel positions that do not follow the viewport.
            spriteBatch.Draw(blank, fullscreen, Color.White);

            if (finished <= TimeSpan.FromSeconds(6.95))
            {
                sprite.Draw(gameTime, spriteBatch, new Vector2(400.0f, 405.0f), SpriteEffects.None, Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(5.0))
            {
                // The panel and an empty star row appear two seconds in. The filled star images
                // drawn later use the same rectangle at 641, 340 and cover this one.
                spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), Color.White);
                spriteBatch.Draw(noStar, new Rectangle(641, 340, noStar.Width, noStar.Height), Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(4.5))
            {
                // The collection banner appears at 2.5 seconds in and the time text at 3 seconds
                // in, each half a second after the previous item.
                spriteBatch.Draw(collectComplete, new Rectangle(553, 230, collectComplete.Width, collectComplete.Height), Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(4.0))
            {
                spriteBatch.DrawString(font, timeCounter, new Vector2(625.0f, 301.0f), Color.White);
            }

            // Stage 1 needs 95 seconds for two stars and 80 for three. One star needs only a time
            // up to one day, so almost any finish earns it. The stars arrive at 3.5, 3.25 and 3.0
            // seconds remaining, each covering the one before.
            if (levelIndex == 9)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 1", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(80.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                // Exactly one of the next three branches matches any stageTime up to a day, since
                // they split it into over 95, over 80 up to 95, and up to 80 seconds. The branch
                // with fewer stars fires earlier, because fewer star images remain to wait for.
                // The NEXT STAR text is a fixed string that must match the threshold it names;
                // 01:35 is 95 seconds.
                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618.0f, 420.0f), Color.White);

                        // Example: 100 seconds shows NEXT STAR: 01:35 at 3.25. If 100 seconds set
                        // or matched stage1Best, the badge follows at 2.75 and the reveal ends;
                        // otherwise the else branch ends it at once.
                        if (stageTime <= PressStartScreen.stage1Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                // Because Update drives finished below zero again every frame,
                                // this branch resets it on each frame, which keeps the save prompt
                                // showing.
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            // Without a record, the reveal ends as soon as the next-star text
                            // appears, with no half-second wait for a badge.
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    // Example: 90 seconds earns two stars but not three, shows NEXT STAR: 01:20 at
                    // 3.0, and, if it is the record, shows the badge at 2.5.
                    if (stageTime <= TimeSpan.FromSeconds(95.0) && stageTime > TimeSpan.FromSeconds(80.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:20", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage1Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    // At or under 80 seconds, all three stars are earned. The label and the green
                    // word COMPLETED are drawn as two strings at their own x positions, starting
                    // further left than the timed messages.
                    if (stageTime <= TimeSpan.FromSeconds(80.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage1Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

            }

            // Stage 2 uses 112 seconds for two stars and 95 for three, with the same timings as
            // stage 1, and compares against stage2Best.
            if (levelIndex == 19)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 2", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(112.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(112.0))
                    {
                        // 01:52 is the 112-second two-star threshold; it has to change along with
                        // the comparison above.
                        spriteBatch.DrawString(font, "NEXT STAR: 01:52", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage2Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(112.0) && stageTime > TimeSpan.FromSeconds(95.0))
                    {
                        // Example: 100 seconds lies between 95 and 112, so it gets two stars and
                        // reads NEXT STAR: 01:35 at 3.0 seconds remaining.
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage2Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage2Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }
            }

            // Stage 3 uses 139 seconds for two stars and 117 for three, against stage3Best.
            if (levelIndex == 29)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 3", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(139.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(117.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(139.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 02:19", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage3Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(139.0) && stageTime > TimeSpan.FromSeconds(117.0))
                    {
                        // Example: 120 seconds is over 117 and at most 139, so two stars appear
                        // and the text reads NEXT STAR: 01:57, which is 117 seconds.
                        spriteBatch.DrawString(font, "NEXT STAR: 01:57", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage3Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(117.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage3Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }
            }

            // Stage 4 uses 165 seconds for two stars and 140 for three, against stage4Best. 02:45
            // and 02:20 below are those values written as minutes and seconds.
            if (levelIndex == 39)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 4", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(165.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(140.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(165.0))
                    {
                        // Example: 170 seconds is over 165, so only one star shows and NEXT STAR:
                        // 02:45 appears at 3.25 seconds remaining.
                        spriteBatch.DrawString(font, "NEXT STAR: 02:45", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage4Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(165.0) && stageTime > TimeSpan.FromSeconds(140.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 02:20", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage4Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(140.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage4Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }
            }

            // Stage 5 uses 235 seconds for two stars and 215 for three, against stage5Best.
            if (levelIndex == 49)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 5", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(235.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(215.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(235.0))
                    {
                        // Example: 250 seconds earns one star and shows NEXT STAR: 03:55; a record
                        // badge would follow half a second later at 2.75.
                        spriteBatch.DrawString(font, "NEXT STAR: 03:55", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage5Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(235.0) && stageTime > TimeSpan.FromSeconds(215.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 03:35", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage5Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(215.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage5Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }
            }

            // Stage 6 uses 205 seconds for two stars and 180 for three, both lower than stage 5,
            // against stage6Best.
            if (levelIndex == 59)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 6", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(205.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(180.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(205.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 03:25", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage6Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(205.0) && stageTime > TimeSpan.FromSeconds(180.0))
                    {
                        // 03:00 is the 180-second three-star threshold and must be kept in step
                        // with the comparisons in this branch.
                        spriteBatch.DrawString(font, "NEXT STAR: 03:00", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage6Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(180.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage6Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }
            }

            // Stage 7 uses 240 seconds for two stars and 195 for three, against stage7Best, with
            // the same branch layout and timings as the stages before.
            if (levelIndex == 69)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 7", new Vector2(690.0f, 195.0f), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(240.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(195.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(240.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 04:00", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage7Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(240.0) && stageTime > TimeSpan.FromSeconds(195.0))
                    {
                        // Example: 200 seconds is over 195 and at most 240, so two stars show and
                        // the text reads NEXT STAR: 03:15.
                        spriteBatch.DrawString(font, "NEXT STAR: 03:15", new Vector2(618.0f, 420.0f), Color.White);

                        if (stageTime <= PressStartScreen.stage7Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(2.75))
                {
                    if (stageTime <= TimeSpan.FromSeconds(195.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586.0f, 420.0f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761.0f, 420.0f), Color.Green);

                        if (stageTime <= PressStartScreen.stage7Best)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            finished = TimeSpan.Zero;
                        }
                    }
                }

            }

            // The skip prompt shows only while the reveal runs after the panel is up. The save
            // prompt shows only when finished is exactly zero. Between 5 and 7 seconds remaining,
            // and whenever finished is still below zero at this point, neither is drawn.
            if (finished <= TimeSpan.FromSeconds(5.0) && finished > TimeSpan.Zero)
            {
                spriteBatch.Draw(aSkip, new Rectangle(690, 475, aSkip.Width, aSkip.Height), Color.White);
            }
            else if (finished == TimeSpan.Zero)
            {
                spriteBatch.Draw(saveContinue, new Rectangle(624, 475, saveContinue.Width, saveContinue.Height), Color.White);
            }

            // The static layer depends on a toggle read from OptionsMenuScreen. The overlay uses
            // half its own size as origin, so it stays centered on the viewport whatever its
            // dimensions.
            if (OptionsMenuScreen.staticOn)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, center, null,
                                 Color.White, 0.0f, new Vector2(staticOverlay.Width / 2,
                                 staticOverlay.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            }

            // The TV frame is drawn last at its own texture size from the top-left corner, so it
            // sits over every other element, the static included.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
        }
    }
}
