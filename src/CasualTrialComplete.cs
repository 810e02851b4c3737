/*
 * A level-complete results screen that reveals the run's time and star rating on a timed sequence
 * and then saves progress. The constructor records a new trial best for level 9 before anything is
 * drawn, so Draw's new-best checks compare against the already-updated value. Update counts
 * finished down from 7 s, and Draw uses that single countdown to decide which elements appear;
 * some Draw branches also set it to zero to end the reveal. The Continue entry first skips the
 * reveal, then on a later press writes both save files and, for level 9, opens the purchase
 * screen.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;

namespace OCD
{
    class CasualTrialComplete : MenuScreen
    {
        #region Fields

        Song levelCompleteSong;

        Texture2D aSkip;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D newBest;
        Texture2D blank;
        Texture2D saveContinue;
        public int tvStaticMoveX, tvStaticMoveY;
        /// <summary>
        /// Supplies a fresh 0–99 pixel offset each frame to jitter the static texture.
        /// </summary>
        Random tvStaticMove = new Random();
        Texture2D staticOverlay;

        public TimeSpan stageTime;

        Texture2D noStar, oneStar, twoStar, threeStar, collectComplete;

        /// <summary>
        /// Reveal countdown. It starts at 7 s, Update subtracts frame time with no floor, and zero
        /// marks the reveal as over.
        /// </summary>
        public TimeSpan finished = TimeSpan.FromSeconds(7.0f);

        public AnimationPlayer sprite;
        Animation spawn;
        Texture2D infoBox;
        SpriteFont font;

        int levelIndex;

        #endregion

        public CasualTrialComplete(int levelIndex, TimeSpan stageTime)
            : base("")
        {
            // Create our menu entries.
            MenuEntry continueMenuEntry = new MenuEntry("Continue");

            // Hook up menu event handlers.
            continueMenuEntry.Selected += continueMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(continueMenuEntry);



            TransitionOnTime = TimeSpan.FromSeconds(0.0f);
            TransitionOffTime = TimeSpan.FromSeconds(0.0f);
            
            this.levelIndex = levelIndex;
            this.stageTime = stageTime;

            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.vibration = false;
            beepOn = false;


            // Level 9 is the trial stage. Updating the best here, before Draw runs, means Draw's
            // stageTime <= trialABest test is true exactly when this run tied or beat the previous
            // best.
            if (levelIndex == 9)
            {
                //if it's better, keep it as the best time
                if (stageTime < PressStartScreen.trialABest)
                {
                    PressStartScreen.trialABest = stageTime;

                }
            }
        }

        #region Load Content

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            //load in all the textures and animations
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
            // Any playback exception is swallowed so the screen still loads without the song.
            try
            {
                MediaPlayer.IsRepeating = false;
                MediaPlayer.Play(levelCompleteSong);
            }
            catch{}

            // Starts the non-looping 18-frame spawn animation at 0.1 s per frame. Draw only shows
            // it once finished drops 0.05 s below 7.
            sprite.PlayAnimation(spawn);
        }

        #endregion



        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A press during the reveal only skips it by setting finished to zero. The save runs
            // on a later press, once finished is zero or below.
            if (finished > TimeSpan.Zero)
            {
                finished = TimeSpan.Zero;
            }
            else
            {
            	// Both saves are queued only when the device reports ready; otherwise nothing is
            	// written.
            	try
            	{
            	    // Check to see if the save device is ready
            	    if (Global.SaveDevice.IsReady)
            	    {
            	        // Save the file asynchronously
            	        Global.SaveDevice.SaveAsync(
            	            Global.containerName,
            	            Global.fileName_game,
            	            stream =>
            	            {
            	                // Twelve lines, one lock flag each: the A-series stages 2 to 7,
            	                // then stages 2 to 7. Each line's meaning comes only from its
            	                // position.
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
            	            });
            
            	    // Save the file asynchronously
            	        Global.SaveDevice.SaveAsync(
            	            Global.containerName,
            	            Global.fileName_scores,
            	            stream =>
            	            {
            	                // Sixteen lines by position: A-series bests for stages 1 to 7,
            	                // bests for stages 1 to 7, then trialABest and trialBest.
            	                // trialABest is a TimeSpan, so it is written in its default text
            	                // form, e.g. 00:01:42.5000000.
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
            	            });
            	    }
            				
            				// This runs whether or not the device was ready, and does not wait for the
            				// saves to complete. Only the trial stage goes on to the purchase
            				// screen.
            				MediaPlayer.Stop();
            				if(levelIndex == 9)
            				{
            					this.ScreenManager.AddScreen(new PurchaseScreen(), ControllingPlayer);
            				}
            	}
            	catch{
            		MediaPlayer.Stop();
            					if(levelIndex == 9)
            				{
            					this.ScreenManager.AddScreen(new PurchaseScreen(), ControllingPlayer);
            				}
            	}
            }
        }



        /// <summary>
        /// An empty override means the cancel input has no effect, so Continue is the only way
        /// forward.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            //do nothing
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // false is passed for coveredByOtherScreen whatever the real value is.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Not floored: after finished reaches zero it keeps going negative until Draw or the
            // Continue handler resets it.
            finished -= gameTime.ElapsedGameTime;
        }


        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport view = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, view.Width, view.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            // Uses the Minutes component, not TotalMinutes, so a 1:02:03.5 run shows TIME:
            // 02:03.500.
            string time = "TIME: " + stageTime.Minutes.ToString("00") + ":" +  stageTime.Seconds.ToString("00") + "." + stageTime.Milliseconds.ToString("000");

             tvStaticMoveX = tvStaticMove.Next(0, 100);
             tvStaticMoveY = tvStaticMove.Next(0, 100);

            spriteBatch.Begin();

            spriteBatch.Draw(blank, fullscreen, Color.White);
            // Reveal order as finished counts down from 7: the spawn animation after 0.05 s, the
            // info box and empty star rating at 5 s, the collect panel at 4.5 s, and the time at 4
            // s.
            if (finished <= TimeSpan.FromSeconds(7.0f - 0.05f))
            {
                sprite.Draw(gameTime, spriteBatch, new Vector2(400f, 405f), SpriteEffects.None, Color.White);
            }
            if (finished <= TimeSpan.FromSeconds(5.0f))
            {
                spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), Color.White);
                spriteBatch.Draw(noStar, new Rectangle(641, 340, noStar.Width, noStar.Height), Color.White);
            }
            if (finished <= TimeSpan.FromSeconds(4.5f))
            {
                spriteBatch.Draw(collectComplete, new Rectangle(553, 230, collectComplete.Width, collectComplete.Height), Color.White);
            }
            if (finished <= TimeSpan.FromSeconds(4.0f))
            {
            	spriteBatch.DrawString(font, time, new Vector2(625f, 301f), Color.White);
            }
            // Stars are drawn over the empty rating in the same rectangle, each later one covering
            // the last. One star appears at 3.5 s for any run under a day, two at 3.25 s for 110 s
            // or less, and three at 3.0 s for 95 s or less.
            if (levelIndex == 9)
            {
                if (finished <= TimeSpan.FromSeconds(5.0f))
                {
                    spriteBatch.DrawString(font, "TRIAL MODE", new Vector2(668f, 195f), Color.White);
                }
                if (finished <= TimeSpan.FromSeconds(3.5f))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0))
                    {
                        spriteBatch.Draw(oneStar, new Rectangle(641, 340, oneStar.Width, oneStar.Height), Color.White);
                    }
                }
                if (finished <= TimeSpan.FromSeconds(3.25f))
                {
                    if (stageTime <= TimeSpan.FromSeconds(110))
                    {
                        spriteBatch.Draw(twoStar, new Rectangle(641, 340, twoStar.Width, twoStar.Height), Color.White);
                    }
                }
                if (finished <= TimeSpan.FromSeconds(3.0f))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95))
                    {
                        spriteBatch.Draw(threeStar, new Rectangle(641, 340, threeStar.Width, threeStar.Height), Color.White);
                    }
                }
                // Each hint branch ends the reveal by zeroing finished, at once when the run is
                // not a new best, or 0.5 s later after showing the new-best badge. Because Update
                // then pushes finished below zero, the matching branch re-zeroes it every frame,
                // keeping the badge and the save prompt drawn.
                if (finished <= TimeSpan.FromSeconds(3.25f))
                {
                    if (stageTime <= TimeSpan.FromDays(1.0) && stageTime > TimeSpan.FromSeconds(110))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:50", new Vector2(618f, 420f), Color.White);
                        if (stageTime <= PressStartScreen.trialABest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.75f))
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
                // Covers runs over 95 s and up to 110 s (01:35 to 01:50). For example, a 100 s run
                // shows two stars and then this 01:35 hint at 3.0 s.
                if (finished <= TimeSpan.FromSeconds(3.0f))
                {
                    if (stageTime <= TimeSpan.FromSeconds(110) && stageTime > TimeSpan.FromSeconds(95))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: 01:35", new Vector2(618f, 420f), Color.White);
                        if (stageTime <= PressStartScreen.trialABest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.5f))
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
                // A run of 95 s or less already has all three stars, so the hint reads COMPLETED
                // in green.
                if (finished <= TimeSpan.FromSeconds(2.75f))
                {
                    if (stageTime <= TimeSpan.FromSeconds(95))
                    {
                        spriteBatch.DrawString(font, "NEXT STAR: ", new Vector2(586f, 420f), Color.White);
                        spriteBatch.DrawString(font, "COMPLETED", new Vector2(761f, 420f), Color.Green);
                        if (stageTime <= PressStartScreen.trialABest)
                        {
                            if (finished <= TimeSpan.FromSeconds(2.25f))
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

            // The skip prompt shows while the reveal runs. The save prompt needs finished to be
            // exactly zero, which for level 9 the hint branches restore each frame.
            if (finished <= TimeSpan.FromSeconds(5.0f) && finished > TimeSpan.FromSeconds(0.0f))
            {
                spriteBatch.Draw(aSkip, new Rectangle(690, 475, aSkip.Width, aSkip.Height), Color.White);
            }
            else if(finished == TimeSpan.Zero)
            {
                spriteBatch.Draw(saveContinue, new Rectangle(624, 475, saveContinue.Width, saveContinue.Height), Color.White);
            }

            // Static is drawn at a negative offset of 0–99 px, so it shifts up and left each
            // frame. The TV frame is drawn last so it sits on top of everything.
            if(OptionsMenuScreen.staticOn)
            {
				spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);

                spriteBatch.Draw(staticOverlay, center, null, Color.White, 0.0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1.0f, 0, 0.0f);

			}
			spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
        }
    }
}
