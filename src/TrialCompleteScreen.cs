/*
 * Shows the results after a level inside a TV frame and, for level 9, grades the time with stars
 * and records the trial best. The constructor stores the time, updates the static trial best and
 * clears shared static flags; LoadContent loads the art, plays the level-complete song and starts
 * the spawn animation. Update counts the finished field down from seven seconds, and Draw reveals
 * each element once the countdown passes its threshold, sometimes forcing it to zero to end the
 * reveal. The Continue entry first skips the countdown, then on a later press saves unlock and
 * score data through Global.SaveDevice and, for level 9, opens a PurchaseScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO;
using EasyStorage;
using System.IO.IsolatedStorage;

namespace OCD
{
    class TrialCompleteScreen : MenuScreen
    {
        Song levelCompleteSong;
        Texture2D aSkip;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D newBest;
        Texture2D blank;
        Texture2D saveContinue;
        /// <summary>
        /// Picks new static-texture offsets on every Draw call, which makes the static jitter.
        /// </summary>
        Random tvStaticMove = new Random();
        /// <summary>
        /// Both offsets are in the range 0 to 99 and are negated in Draw, shifting the static
        /// texture up and to the left.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        public TimeSpan stageTime;
        /// <summary>
        /// Reveal countdown: it starts at 7 seconds, Update subtracts elapsed time with no lower
        /// bound, and Draw compares it against fixed thresholds; zero means the whole result is
        /// shown.
        /// </summary>
        public TimeSpan finished = TimeSpan.FromSeconds(7.0f);
        Texture2D noStar;
        Texture2D oneStar;
        Texture2D twoStar;
        Texture2D threeStar;
        Texture2D collectComplete;
        public AnimationPlayer sprite;
        Animation spawn;
        Texture2D infoBox;
        SpriteFont font;
        /// <summary>
        /// Level 9 turns on the trial grading, the trial best update and the purchase screen on
        /// Continue.
        /// </summary>
        int levelIndex;

        public TrialCompleteScreen(int levelIndex, TimeSpan stageTime)
            : base("")
        {
            // The only menu entry; its handler serves as both the skip and the save action.
            MenuEntry continueMenuEntry = new MenuEntry("Continue");

            continueMenuEntry.Selected += continueMenuEntrySelected;
            MenuEntries.Add(continueMenuEntry);

            TransitionOnTime = TimeSpan.FromSeconds(0.0f);
            TransitionOffTime = TimeSpan.FromSeconds(0.0f);

            this.levelIndex = levelIndex;

            this.stageTime = stageTime;

            // Resets these shared static flags on PressStartScreen as soon as the results screen
            // is built.
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.vibration = false;

            MenuScreen.beepOn = false;

            // The best is replaced only by a strictly faster time: a best of 1:40 and a run of
            // 1:35 give 1:35. Because this runs before any Draw, Draw's test stageTime <=
            // trialBest is true exactly when this run set or tied the best.
            if (levelIndex == 9)
            {
                if (stageTime < PressStartScreen.trialBest)
                    PressStartScreen.trialBest = stageTime;
            }
        }

        public override void LoadContent()
        {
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

            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");

            levelCompleteSong = ScreenManager.Game.Content.Load<Song>("Sounds/LevelComplete");

            // Any exception from starting playback is swallowed, so the screen works without
            // music.
            try
            {
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(levelCompleteSong);
            }

            catch { }

            // The spawn animation starts here, but Draw shows it only once 0.05 seconds of the
            // countdown have passed.
            sprite.PlayAnimation(spawn);
        }

        /// <summary>
        /// Two-stage press: while the countdown is above zero, a press jumps it to zero so
        /// everything is shown; only a press at zero or below saves and moves on.
        /// </summary>
        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (finished > TimeSpan.Zero)
                finished = TimeSpan.Zero;
            else
            {
                // Any exception in the save block lands in the catch, which stops the music and
                // opens the purchase screen in the same way, so a failed save does not block
                // progress.
                try
                {
                    // When the save device is not ready, both writes are skipped.
                    if (Global.SaveDevice.IsReady)
                    {
                        // Twelve lines: the A-stage lock flags for stages 2 to 7, then the
                        // normal-stage lock flags for stages 2 to 7. The line order is the file
                        // format, so reordering them changes what each line means when it is read
                        // back.
                        Global.SaveDevice.SaveAsync(
                            Global.containerName,
                            Global.fileName_game,
                            stream =>
                            {
                                // Disposing the StreamWriter flushes it and also closes the stream
                                // it was given.
                                using (StreamWriter writer = new StreamWriter(stream))
                                {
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
                            }
                        );

                        // Sixteen lines in a fixed order: A-stage bests for stages 1 to 7, normal
                        // bests for stages 1 to 7, then trialABest and trialBest.
                        Global.SaveDevice.SaveAsync(
                            Global.containerName,
                            Global.fileName_scores,
                            stream =>
                            {
                                using (StreamWriter writer = new StreamWriter(stream))
                                {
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
                            }
                        );
                    }

                    // The purchase screen is opened once both saves have been queued, or at once
                    // when the device is not ready.
                    MediaPlayer.Stop();

                    // Only level 9 pushes a screen; any other level just stops the music here.
                    if (levelIndex == 9)
                        ScreenManager.AddScreen(new PurchaseScreen(), ControllingPlayer);
                }

                catch
                {
                    MediaPlayer.Stop();

                    if (levelIndex == 9)
                        ScreenManager.AddScreen(new PurchaseScreen(), ControllingPlayer);
                }
            }
        }

        /// <summary>
        /// Left empty, so cancel input never closes this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false in place of the received coveredByOtherScreen value, so the base update
            // always runs as if nothing covered this screen.
            base.Update(gameTime, otherScreenHasFocus, false);

            // No floor is applied, so after Draw sets the countdown to zero the next update makes
            // it slightly negative.
            finished -= gameTime.ElapsedGameTime;
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            // Minutes, seconds and milliseconds are zero-padded: a time of 95.25 seconds reads
            // "TIME: 01:35.250".
            string time = ("TIME: " + stageTime.Minutes.ToString("00")) + ":" + stageTime.Seconds.ToString("00") + "." + stageTime.Milliseconds.ToString("000");

            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            spriteBatch.Begin();

            spriteBatch.Draw(blank, fullscreen, Color.White);

            // Reveal order by time elapsed: the sprite at 0.05 s, the info box and empty star
            // frame at 2 s, the collect-complete banner at 2.5 s and the time at 3 s.
            if (finished <= TimeSpan.FromSeconds(6.95))
                sprite.Draw(gameTime, spriteBatch, new Vector2(400f, 405f), SpriteEffects.None, Color.White);
            if (finished <= TimeSpan.FromSeconds(5.0))
            {
                spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), Color.White);
                spriteBatch.Draw(noStar, new Rectangle(641, 340, noStar.Width, noStar.Height), Color.White);
            }
            if (finished <= TimeSpan.FromSeconds(4.5))
                spriteBatch.Draw(collectComplete, new Rectangle(553, 230, collectComplete.Width, collectComplete.Height), Color.White);
            if (finished <= TimeSpan.FromSeconds(4.0))
                spriteBatch.DrawString(font, time, new Vector2(625, 301), Color.White);

            // Star images share the empty frame's rectangle and are drawn over it. One star
            // appears at 3.5 s left for any time up to a day, two at 3.25 s for 110 s or less, and
            // three at 3.0 s for 95 s or less; a 100-second run gets one and then two stars but
            // not three.
            if (levelIndex == 9)
            {
                if (finished <= TimeSpan.FromSeconds(5.0))
                    spriteBatch.DrawString(font, "TRIAL MODE", new Vector2(668, 195), Color.White);
                if (finished <= TimeSpan.FromSeconds(3.5))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                }
                if (finished <= TimeSpan.FromSeconds(3.25))
                {
                    if (stageTime <= TimeSpan.FromSeconds(110.0))
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                }
                if (finished <= TimeSpan.FromSeconds(3.0))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                }
                // Three disjoint time bands follow: over 110 s shows the 01:50 target, over 95 up
                // to 110 s shows 01:35, and 95 s or less shows COMPLETED. Their range tests
                // exclude each other, so only one band draws even after an earlier one has set the
                // countdown to zero.
                if (finished <= TimeSpan.FromSeconds(3.25))
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(110.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:50", new Vector2(618, 420), Color.White);

                        // For a new or tied best, the band waits a further half second and then
                        // draws the new-best badge and ends the countdown. Otherwise it ends the
                        // countdown at once: a 120-second run against a 100-second best stops at
                        // 3.25 s.
                        if (stageTime <= PressStartScreen.trialBest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }

                        else
                            finished = TimeSpan.Zero;
                    }

                if (finished <= TimeSpan.FromSeconds(3.0))
                    if (stageTime <= TimeSpan.FromSeconds(110.0) && stageTime > TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618, 420), Color.White);

                        if (stageTime <= PressStartScreen.trialBest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }

                        else
                            finished = TimeSpan.Zero;
                    }

                if (finished <= TimeSpan.FromSeconds(2.75))
                    if (stageTime <= TimeSpan.FromSeconds(95.0))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586, 420), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761, 420), Color.Green);

                        if (stageTime <= PressStartScreen.trialBest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25))
                            {
                                spriteBatch.Draw(newBest, new Rectangle(825, 335, newBest.Width, newBest.Height), Color.White);
                                finished = TimeSpan.Zero;
                            }
                        }

                        else
                            finished = TimeSpan.Zero;
                    }
            }

            // The skip prompt shows while the countdown is between zero and 5 s. The
            // save-and-continue prompt needs it to be exactly zero, which the band branches above
            // and the Continue handler set directly.
            if (finished <= TimeSpan.FromSeconds(5.0) && finished > TimeSpan.Zero)
                spriteBatch.Draw(aSkip, new Rectangle(690, 475, aSkip.Width, aSkip.Height), Color.White);
            else if (finished == TimeSpan.Zero)
                spriteBatch.Draw(saveContinue, new Rectangle(624, 475, saveContinue.Width, saveContinue.Height), Color.White);

            if (OptionsMenuScreen.staticOn)
            {
                // Drawn at a random negative offset, so a different part of the static texture
                // fills the screen each frame.
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                // The overlay's origin is its own centre, so it is drawn centred on the viewport.
                spriteBatch.Draw(staticOverlay, center, null, Color.White, 0, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1, SpriteEffects.None, 0);
            }

            // The TV frame is drawn last so it sits on top of the static and all the result
            // elements.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
        }
    }
}
