/*
 * Shows the result of a finished stage, then saves progress and leaves. The constructor writes
 * straight into shared static state on PressStartScreen: it unlocks the following stage and lowers
 * that stage's best time, so Draw later compares stageTime against a best that has already been
 * updated. Update counts the finished field down from seven seconds. Draw reveals the stage label,
 * stars, time, next-star target and a new-best badge as that count crosses fixed thresholds, then
 * forces finished to zero once the outcome is on screen. The single Continue entry first skips the
 * reveal; a later press writes unlock flags and best times through Global.SaveDevice and loads the
 * following screens.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace OCD
{
    /// <summary>
    /// Only levelIndex values 9, 19, 29, 39, 49, 59 and 69 have branches here. For any other value
    /// the constructor changes no unlock or best time. Draw shows only the parts shared by all
    /// stages, and the Continue handler saves but loads no screen, so the player stays here.
    /// </summary>
    class NormalCompleteScreen : MenuScreen
    {
        Song levelCompleteSong;
        Texture2D aSkip;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D newBest;
        Texture2D blank;
        Texture2D saveContinue;

        /// <summary>
        /// Offsets in pixels, each from 0 to 99, picked anew at the start of every Draw and used
        /// only to place the static texture.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;

        /// <summary>
        /// One Random is kept for the life of the screen, so each frame's Next calls continue one
        /// sequence instead of reseeding.
        /// </summary>
        Random tvStaticMove = new Random();

        Texture2D staticOverlay;

        /// <summary>
        /// The time the player took on the stage, set once by the constructor. It feeds the
        /// best-time update, the star thresholds, the next-star branches and the TIME readout.
        /// </summary>
        public TimeSpan stageTime;

        Texture2D noStar;
        Texture2D oneStar;
        Texture2D twoStar;
        Texture2D threeStar;
        Texture2D collectComplete;

        /// <summary>
        /// Plays the spawn animation chosen in LoadContent. Draw renders it at (400, 405) once the
        /// countdown has run for 0.05 seconds.
        /// </summary>
        public AnimationPlayer sprite;
        Animation spawn;

        Texture2D infoBox;
        SpriteFont font;

        /// <summary>
        /// Countdown that drives the reveal, starting at 7 seconds. Update subtracts elapsed game
        /// time every frame and never clamps it, so it can fall below zero. Draw sets it back to
        /// exactly zero on every frame once the stage outcome is shown, and the Continue handler
        /// sets it to zero to skip. A value above zero is the test the Continue handler uses for
        /// "reveal still running".
        /// </summary>
        public TimeSpan finished = TimeSpan.FromSeconds(7.0);

        /// <summary>
        /// Index of the completed level. The handled values map to stages 1 to 7 by index = stage ×
        /// 10 − 1; for example, 29 is stage 3.
        /// </summary>
        int levelIndex;


        /// <summary>
        /// Runs before LoadContent and before any Draw, so the best-time updates made here are
        /// already in place when Draw compares stageTime with them.
        /// </summary>
        public NormalCompleteScreen(int levelIndex, TimeSpan stageTime): base("")
        {
            // The only menu entry. Its handler does two different things depending on whether the
            // reveal has finished.
            MenuEntry continueButton = new MenuEntry("Continue");
            continueButton.Selected += continueMenuEntrySelected; 
            MenuEntries.Add(continueButton);
            // Both transitions are given zero length, so the screen appears and is removed without
            // any timed transition.
            TransitionOnTime = TimeSpan.FromSeconds(0.0);
            TransitionOffTime = TimeSpan.FromSeconds(0.0);
            this.levelIndex = levelIndex;
            this.stageTime = stageTime;
            // These shared flags on PressStartScreen and the base class are all set to false when
            // the results screen is built. What each one governs is decided by the classes that
            // own them.
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.vibration = false;
            MenuScreen.beepOn = false;
      
            //Unlocking

            //Normal Unlocking
            if (levelIndex == 9)
            {
                // Stage 1 finished (index 9): unlock stage2A and keep the faster time. The test is
                // strict, so an equal time leaves the stored best as it was. For example, with
                // stage1ABest at 90 s, a run of 85 s stores 85 s, while a run of 90 s or 95 s
                // changes nothing.
                PressStartScreen.stage2ALocked = false;
                if (stageTime < PressStartScreen.stage1ABest)
                {
                    PressStartScreen.stage1ABest = stageTime;
                }
            }

            if (levelIndex == 19)
            {
                // Stage 2 (index 19) follows the same pattern: it unlocks stage3A and may lower
                // stage2ABest.
                PressStartScreen.stage3ALocked = false;
                if (stageTime < PressStartScreen.stage2ABest)
                {
                    PressStartScreen.stage2ABest = stageTime;
                }
            }

            if (levelIndex == 29)
            {
                // Stage 3 (index 29) unlocks stage4A and may lower stage3ABest.
                PressStartScreen.stage4ALocked = false;
                if (stageTime < PressStartScreen.stage3ABest)
                {
                    PressStartScreen.stage3ABest = stageTime;
                }
            }

            if (levelIndex == 39)
            {
                // Stage 4 (index 39) unlocks stage5A and may lower stage4ABest.
                PressStartScreen.stage5ALocked = false;
                if (stageTime < PressStartScreen.stage4ABest)
                {
                    PressStartScreen.stage4ABest = stageTime;
                }
            }

            if (levelIndex == 49)
            {
                // Stage 5 (index 49) unlocks stage6A and may lower stage5ABest.
                PressStartScreen.stage6ALocked = false;
                if (stageTime < PressStartScreen.stage5ABest)
                {
                    PressStartScreen.stage5ABest = stageTime;
                }
            }

            if (levelIndex == 59)
            {
                // Stage 6 (index 59) unlocks stage7A, the last unlock this screen makes.
                PressStartScreen.stage7ALocked = false;
                if (stageTime < PressStartScreen.stage6ABest)
                {
                    PressStartScreen.stage6ABest = stageTime;
                }
            }

            if (levelIndex == 69)
            {
                // Stage 7 (index 69) unlocks nothing further; only stage7ABest may drop.
                if (stageTime < PressStartScreen.stage7ABest)
                {
                    PressStartScreen.stage7ABest = stageTime;
                }
            }
        }

        public override void LoadContent()
        {
            // Every asset is loaded through the game's shared ContentManager, so repeated loads of
            // the same asset name return the cached object.
            ContentManager content = ScreenManager.Game.Content;
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            blank = content.Load<Texture2D>("LevelSelect/BGWall");
            // The animation is built here because the PlayAnimation call at the end of this method
            // needs it to exist.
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
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            // The song is loaded from the same ContentManager as above, reached directly through
            // ScreenManager.Game.
            levelCompleteSong = ScreenManager.Game.Content.Load<Song>("Sounds/LevelComplete");
            // IsRepeating is cleared first so the song plays once through. Any exception from the
            // media player is swallowed, so a failure to start the music leaves the spawn
            // animation and the rest of the screen unaffected.
            try
            {
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(levelCompleteSong);
            }
            catch { }
            // Started only after all content has loaded. Draw still holds the sprite back until
            // finished has fallen to 6.95 s.
            sprite.PlayAnimation(spawn);
        }

        /// <summary>
        /// A press while the reveal runs (finished above zero) only skips to its end; a press once
        /// finished is zero or below saves and leaves. Example: pressing at finished = 3.1 s sets
        /// it to zero. The next Draw then shows every earned star, the outcome text and the save
        /// prompt, and a second press saves.
        /// </summary>
        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (finished > TimeSpan.Zero)
            {
                finished = TimeSpan.Zero;
            }
            else
            {
                // Everything that can throw, including the save calls and the screen loading, sits
                // inside this try. The catch repeats the same music stop and destinations.
                try
                {
                    // Only the save sits inside this check. The screen change below runs
                    // either way, so a device that is not ready does not keep the player here.
                    if (Global.SaveDevice.IsReady)
                    {
                        // Writes the unlock flags as one bool per line in a fixed order: the
                        // A-suffixed stages first, then the plain ones. The line order is the file
                        // layout, so anything that reads this file must use the same order. The
                        // using disposes the writer, which flushes the text before the delegate
                        // returns.
                        Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_game,
                        delegate(Stream stream)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                // WriteLine(bool) writes the text True or False. Only the A flags
                                // can have been changed by this screen; stage2Locked to
                                // stage7Locked are written back as they stand so the file keeps
                                // all twelve lines.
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

                        // The second save goes to the scores file. It holds sixteen TimeSpan
                        // values, one per line, in this order: A bests for stages 1 to 7, plain
                        // bests for stages 1 to 7, then trialABest and trialBest.
                        Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_scores,
                        delegate(Stream stream)
                        {
                            using (StreamWriter writer = new StreamWriter(stream))
                            {
                                // WriteLine(object) writes the TimeSpan's ToString text in the
                                // constant hh:mm:ss.fffffff form; for example, 85.5 s is written
                                // as 00:01:25.5000000.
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
                        // Stops the results song before handing over to the loading screen. It
                        // runs whether or not the save device was ready.
                        MediaPlayer.Stop();
                        // Each handled index loads its own list of screens through
                        // LoadingScreen.Load, passing ControllingPlayer on. Stages 1 to 6 rebuild
                        // DemoScreen, MainMenuScreen, DifficultyScreen(0) and a
                        // NormalLevelSelectScreen whose argument falls from 6 for stage 1 to 1 for
                        // stage 6.
                        if (levelIndex == 9)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(6));
                        }

                        // Stage 2 passes 5 to NormalLevelSelectScreen, one less than stage 1.
                        if (levelIndex == 19)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(5));
                        }

                        if (levelIndex == 29)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(4));
                        }

                        if (levelIndex == 39)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(3));
                        }

                        if (levelIndex == 49)
                        {
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(2));
                        }

                        if (levelIndex == 59)
                        {
                            // Stage 6 passes 1, the smallest argument in this chain.
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(1));
                        }

                        if (levelIndex == 69)
                        {
                            // After stage 7 the list is CasualEndScreen then GetReadyScreen(100),
                            // instead of the menu chain.
                            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CasualEndScreen(), new GetReadyScreen(100));
                        }
                }
                catch
                {
                    // This is the same navigation as in the try block, kept here so that an
                    // exception anywhere above still moves the player on. The two lists must be
                    // edited together, or a failed save would send the player somewhere different
                    // from a successful one.
                    MediaPlayer.Stop();
                    if (levelIndex == 9)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(6));
                    }

                    if (levelIndex == 19)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(5));
                    }

                    if (levelIndex == 29)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(4));
                    }

                    if (levelIndex == 39)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(3));
                    }

                    if (levelIndex == 49)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(2));
                    }

                    if (levelIndex == 59)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen(), new DifficultyScreen(0), new NormalLevelSelectScreen(1));
                    }

                    if (levelIndex == 69)
                    {
                        LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new CasualEndScreen(), new GetReadyScreen(100));
                    }
                }
            }    
        }

        /// <summary>
        /// Left empty so that cancel input does nothing; Continue is the only way off this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        /// <summary>
        /// The base update always receives false for coveredByOtherScreen, whatever the caller
        /// passes in.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);
            // Counts the reveal down by elapsed game time, about 16.7 ms a frame at 60 fps, so the
            // 5 s threshold is reached 2 s after the screen opens. There is no clamp: the value
            // keeps falling below zero until Draw resets it.
            finished -= gameTime.ElapsedGameTime;
        }

        /// <summary>
        /// Draws from back to front: the wall, the spawn sprite, the info box and stars, the texts,
        /// the prompts, the optional static, and finally the TV frame on top. Draw also writes
        /// finished, setting it to zero once the stage outcome is shown, so it takes part in the
        /// screen's state handling and does not only render.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            Viewport viewport = this.ScreenManager.GraphicsDevice.Viewport;
            // The full viewport rectangle is used for the wall, and its centre places the static
            // overlay.
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            // Builds mm:ss.fff from the TimeSpan components. Minutes runs only from 0 to 59, so
            // hours are dropped. Example: 85.123 s gives TIME: 01:25.123.
            String time = "TIME: " + stageTime.Minutes.ToString("00") + ":"
                                          + stageTime.Seconds.ToString("00") + "."
                                  + stageTime.Milliseconds.ToString("000");

            // Fresh offsets are drawn every frame, even when the static layer is switched off.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            spriteBatch.Begin();            

            // The wall fills the whole viewport beneath everything else.
            spriteBatch.Draw(blank, fullscreen, Color.White);
  

            // Timeline in remaining seconds, counting down from 7: the sprite appears at 6.95, the
            // box, empty star, stage label and skip prompt at 5, the collection graphic at 4.5,
            // the TIME text at 4, and the stars from 3.5 on.
            if (finished <= TimeSpan.FromSeconds(6.95))
            {
                sprite.Draw(gameTime, spriteBatch, new Vector2(400, 405), SpriteEffects.None, Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(5.0))
            {
                // The empty star sits at (641, 340), the same rectangle every later star uses, so
                // each earned star is drawn over the one before it.
                spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), Color.White);
                spriteBatch.Draw(noStar, new Rectangle(641, 340, noStar.Width, noStar.Height), Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(4.5))
            {
                spriteBatch.Draw(collectComplete, new Rectangle(553, 230, collectComplete.Width, collectComplete.Height), Color.White);
            }

            if (finished <= TimeSpan.FromSeconds(4.0))
            {
                // The time readout starts at 4 s, once the box it sits on is already visible.
                spriteBatch.DrawString(font, time, new Vector2(625, 301), Color.White);
            }

            // Stage 1 block. The same structure repeats below for each index and differs only in
            // the label, the best-time field and two thresholds, here 95 s for two stars and 80 s
            // for three.
            if (levelIndex == 9)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    spriteBatch.DrawString(font, "STAGE 1", new Vector2(690, 195), Color.White);
                }

                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    // One star needs stageTime of at most one day, so in practice every finished
                    // run earns it, at 3.5 s.
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    // Two stars appear at 3.25 s for a time of 95 s or less.
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    // Three stars appear at 3 s for a time of 80 s or less. Example: 90 s earns
                    // one and two stars but not three; 75 s earns all three, with the three-star
                    // graphic ending up on top.
                    if (stageTime <= TimeSpan.FromSeconds(80.0))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(95.0))
                    {
                        // The text names the two-star threshold, 95 s written as 01:35. This
                        // string and the number in the test must change together.
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618, 420), Color.White);

                        // The constructor has already stored any faster time, so this holds when
                        // the run beat or tied the previous best. Example: with an old best of 100
                        // s and a run of 97 s, stage1ABest is now 97 s and 97 ≤ 97, so the badge
                        // shows at 2.75 s. With an old best of 90 s the test fails, and the else
                        // ends the reveal at 3.25 s with no badge.
                        if (stageTime <= PressStartScreen.stage1ABest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                // Setting finished to zero ends the reveal. Update pushes it below
                                // zero on every frame and this line puts it back, which keeps the
                                // badge drawn and lets the save prompt's exact-zero test pass.
                                finished = TimeSpan.Zero;
                            }
                        }
                        else
                        {
                            // No new best: the reveal ends at once, with the next-star line
                            // already shown.
                            finished = TimeSpan.Zero;
                        }
                    }
                }

                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95.0) && stageTime > TimeSpan.FromSeconds(80.0))
                    {
                        // The target here is the three-star time, 80 s, written as 01:20.
                        spriteBatch.DrawString(font, "NEXT STAR: 01:20", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage1ABest)
                        {
                            // The badge waits 0.5 s after this line first appears, at 2.5 s
                            // remaining.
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
                    if (stageTime <= TimeSpan.FromSeconds(80.0))
                    {
                        // With all three stars there is no next target, so COMPLETED is drawn in
                        // green beside a shorter label that starts further left.
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage1ABest)
                        {
                            // The last possible badge time is 2.25 s, so every outcome for this
                            // stage has ended the reveal by then.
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

            if (levelIndex == 19)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 2 uses stage2ABest with thresholds of 112 s (01:52) and 95 s (01:35).
                    spriteBatch.DrawString(font, "STAGE 2", new Vector2(690, 195), Color.White);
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
                        spriteBatch.DrawString(font, "NEXT STAR: 01:52", new Vector2(618, 420), Color.White);

                        // The comparison uses the stage 2 best that the constructor may already
                        // have lowered to this very run.
                        if (stageTime <= PressStartScreen.stage2ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage2ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage2ABest)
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

            if (levelIndex == 29)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 3 uses stage3ABest with thresholds of 139 s (02:19) and 117 s (01:57).
                    spriteBatch.DrawString(font, "STAGE 3", new Vector2(690, 195), Color.White);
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
                    // Above 139 s only one star is earned, so the shown target is the two-star
                    // time.
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(139.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 02:19", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage3ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: 01:57", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage3ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage3ABest)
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

            if (levelIndex == 39)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 4 uses stage4ABest with thresholds of 165 s (02:45) and 140 s (02:20).
                    spriteBatch.DrawString(font, "STAGE 4", new Vector2(690, 195), Color.White);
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
                        spriteBatch.DrawString(font, "NEXT STAR: 02:45", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage4ABest)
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
                    // Example: a run of 150 s falls in this range, earns two stars, and shows the
                    // 140 s target at 3 s.
                    if (stageTime <= TimeSpan.FromSeconds(165.0) && stageTime > TimeSpan.FromSeconds(140.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 02:20", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage4ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage4ABest)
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

            if (levelIndex == 49)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 5 uses stage5ABest with thresholds of 235 s (03:55) and 215 s (03:35).
                    spriteBatch.DrawString(font, "STAGE 5", new Vector2(690, 195), Color.White);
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
                        spriteBatch.DrawString(font, "NEXT STAR: 03:55", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage5ABest)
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
                    // This range holds times over 215 s up to 235 s.
                    if (stageTime <= TimeSpan.FromSeconds(235.0) && stageTime > TimeSpan.FromSeconds(215.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 03:35", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage5ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage5ABest)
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

            if (levelIndex == 59)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 6 uses stage6ABest with thresholds of 205 s (03:25) and 180 s (03:00),
                    // both below stage 5's.
                    spriteBatch.DrawString(font, "STAGE 6", new Vector2(690, 195), Color.White);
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
                        spriteBatch.DrawString(font, "NEXT STAR: 03:25", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage6ABest)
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
                    // This range holds times over 180 s up to 205 s, so the shown target is the
                    // three-star time, 03:00.
                    if (stageTime <= TimeSpan.FromSeconds(205.0) && stageTime > TimeSpan.FromSeconds(180.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 03:00", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage6ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage6ABest)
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

            if (levelIndex == 69)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                {
                    // Stage 7 uses stage7ABest with thresholds of 240 s (04:00) and 195 s (03:15).
                    spriteBatch.DrawString(font, "STAGE 7", new Vector2(690, 195), Color.White);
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
                        spriteBatch.DrawString(font, "NEXT STAR: 04:00", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage7ABest)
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
                        spriteBatch.DrawString(font, "NEXT STAR: 03:15", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.stage7ABest)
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
                    // At 195 s or less every star is earned, so this branch shows COMPLETED and
                    // then checks the stage 7 best.
                    if (stageTime <= TimeSpan.FromSeconds(195.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.stage7ABest)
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

            // The skip prompt shows only while the reveal runs with 5 s or less remaining. The
            // save prompt needs finished to be exactly zero, which holds once an outcome branch
            // earlier in this same Draw call has reset it.
            if (finished <= TimeSpan.FromSeconds(5.0) && finished > TimeSpan.Zero)
            {
                spriteBatch.Draw(aSkip, new Rectangle(690, 475, aSkip.Width, aSkip.Height), Color.White);
            }
            else if (finished == TimeSpan.Zero)
            {
                spriteBatch.Draw(saveContinue, new Rectangle(624, 475, saveContinue.Width, saveContinue.Height), Color.White);
            }

            // The static layer is drawn only when the options setting is on. It is the noise
            // texture, then the overlay centred on screen with half its size as the origin; these
            // are integer halves, so an odd width rounds down.
            if (OptionsMenuScreen.staticOn)
            {
                // Drawn at (−X, −Y) at its own size, so it shifts up and left by up to 99 pixels
                // on each frame.
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, center, null, Color.White, 0, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1.0f, 0, 0);
            }

            // The TV frame is drawn last, at its own size from the top-left corner, so it sits
            // above every other layer.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
        }
    }
}
