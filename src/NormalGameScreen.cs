/*
 * Plays the normal mode: it owns the current Level, loads level and background-layer text files in
 * sequence, and draws a TV frame with optional moving static over the level. HandleInput stores
 * the controlling player's keyboard and gamepad state, which Update passes to level.Update while
 * the screen is active. Update also keeps a running stage time and reloads the level after the
 * player's death timer runs out. When a level's completion timer runs out, it loads the next level
 * or, after every tenth level, pushes a NormalCompleteScreen. Each update reads or writes shared
 * flags on PressStartScreen and OptionsMenuScreen for vibration, music and play state.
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
    internal class NormalGameScreen : GameScreen
    {
        /// <summary>
        /// Level files are numbered 0 to 69, and LoadNextLevel wraps indices with this count.
        /// </summary>
        private const int numberOfLevels = 70;
        private Texture2D tV;
        private Texture2D tvStatic;

        private Random tvStaticMove = new Random();
        /// <summary>
        /// Each update draws new random offsets from 0 to 99, which Draw uses to shift the static
        /// texture up and left so it flickers.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        private Texture2D staticOverlay;
        private float pauseAlpha;
        private SpriteFont hudFont;
        /// <summary>
        /// Passed unchanged into every Level constructor; nothing in this screen changes it.
        /// </summary>
        public int lives = 0;

        /// <summary>
        /// Holds the index of the loaded level. The constructor's value is one before the first
        /// level shown, because LoadContent calls LoadNextLevel, which increments it: -1 opens
        /// level 0.
        /// </summary>
        public int levelIndex;
        public Level level;

        /// <summary>
        /// Total time across all levels of this run; it is not reset on a level change or reload.
        /// </summary>
        public System.TimeSpan stageTime;

        public int Lives
        {
            get { return lives; }
        }
        private GamePadState gamePadState;
        private KeyboardState keyboardState;

        public NormalGameScreen(int levelIndex)
        {
            this.TransitionOnTime = System.TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = System.TimeSpan.FromSeconds(0.5);
            this.stageTime = System.TimeSpan.FromMinutes(0);
            this.levelIndex = levelIndex;
            // Clears PressStartScreen's shared flags whenever a new game screen is created.
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            PressStartScreen.end = false;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            hudFont = content.Load<SpriteFont>("Fonts/Hud");
            LoadNextLevel();
            // Resets the elapsed-time counter, so time spent loading is not reported as elapsed
            // time on the next update.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            if (PressStartScreen.vibration)
            {
                GamePad.SetVibration(ControllingPlayer.Value, 1.0f, 1.0f);
            }
            else
            {
                GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);
            }

            // Passes false for covered, so the base transition logic does not treat the screen as
            // covered; the pause dimming is handled here through pauseAlpha.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
                // Steps 1/32 per update, so a full fade in or out takes 32 updates; it is clamped
                // to 0..1.
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 32, 1);
                PressStartScreen.isPlaying = false;
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 32, 0);
                PressStartScreen.isPlaying = true;
            }

            if (OptionsMenuScreen.bgMusic == false)
            {
                MediaPlayer.IsMuted = true;
            }
            else
            {
                MediaPlayer.IsMuted = false;
            }
                        


            if (IsActive)
            {
                // Uses the input states saved by HandleInput.
                level.Update(gameTime, keyboardState, gamePadState, stageTime);

                // The clock runs only while the level still has gems, so it stops once all are
                // collected.
                if (level.gems.Count > 0)
                {
                    stageTime += gameTime.ElapsedGameTime;
                }

                //reload if the player died
                if (!level.Player.IsAlive && level.deathTimer <= TimeSpan.Zero)
                {
                    // Reloads only after the level's death timer has also run out, which leaves
                    // time for the death sequence.
                    ReloadCurrentLevel();
                }

                // Indices 9, 19 and so on up to 69 end each group of ten levels. Each stops the
                // music and pushes a NormalCompleteScreen with the index and the accumulated stage
                // time instead of loading the next level.
                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 69)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(69, stageTime), this.ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 59)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(59, stageTime), this.ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 49)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(49, stageTime), this.ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 39)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(39, stageTime), this.ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 29)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(29, stageTime), this.ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 19)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(19, stageTime), this.ControllingPlayer);
                }

                // Only this last check has an else, which loads the next level directly for every
                // other index once the completion timer runs out.
                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 9)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new NormalCompleteScreen(9, stageTime), this.ControllingPlayer);
                }
                else if (level.completedTimer <= TimeSpan.Zero && levelIndex != 9 && levelIndex != 19 && levelIndex != 29 && levelIndex != 39 && levelIndex != 49 && levelIndex != 59 && levelIndex != 69)
                {
                    //load the the next level
                    LoadNextLevel();
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            // A null input throws an ArgumentNullException.
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // Treats a gamepad that was connected earlier but is now disconnected as a pause
            // request.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];
                       
            // The pause menu receives the current levelIndex.
            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
        }

        /// <summary>
        /// Increments with wrap-around, so 0 follows 69. The level file and the background layer
        /// file share the same index.
        /// </summary>
        private void LoadNextLevel()
        {
            // move to the next level
            levelIndex = (levelIndex + 1) % numberOfLevels;

            string levelPath = string.Format("Content/Levels/{0}.txt", levelIndex);
            string bgLayerPath = string.Format("Content/BgLayers/{0}.txt", levelIndex);

            // Load the level and its background layer
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            using (Stream backgroundLayerStream = TitleContainer.OpenStream(bgLayerPath))
            {
                // The using blocks close both streams once the Level constructor returns, so Level
                // must read what it needs during construction.
                level = new Level(ScreenManager.Game.Services, fileStream, backgroundLayerStream, levelIndex, lives);
            }
        }

        private void ReloadCurrentLevel()
        {
            // Decrementing cancels LoadNextLevel's increment so the same index reloads. At 0 it
            // goes to -1, and the modulo brings it back to 0.
            --levelIndex;
            LoadNextLevel();
        }
        public override void Draw(GameTime gameTime)
        {
            // Cornflower blue for the active game.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn first, before this screen's own sprite batch begins.
            level.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();
            if (OptionsMenuScreen.staticOn)
            {
                // Offsets the static by -2 minus the random amounts, so it jitters between -2 and
                // -101 on each axis, while the overlay stays fixed at -2.
                spriteBatch.Draw(tvStatic, new Rectangle((-2 - tvStaticMoveX), (-2 - tvStaticMoveY), tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, new Rectangle(-2, -2, staticOverlay.Width, staticOverlay.Height), Color.White);
            }

            // The TV frame is drawn last, over the level and the static.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0)
            {
                // A Lerp with amount 0 returns its first argument, so the fade equals 1 -
                // TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0f);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
            else if (pauseAlpha > 0)
            {
                // With pauseAlpha at 1 and TransitionAlpha at 1, alpha = Lerp(0, 1, 0.5) = 0.5, so
                // a covered screen dims at most to half black.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Draws a black copy one pixel down and right first, then the coloured text on top, which
        /// leaves a shadow.
        /// </summary>
        private void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font,
                                string value, Vector2 position, Color color)
        {
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }
    }
}
