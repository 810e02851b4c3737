/*
 * Runs the trial build's gameplay over ten levels read from text files, each with a matching
 * background-layer file. On every Update it shakes the TV-static offset, sets rumble from a shared
 * flag, fades the pause dimming, copies the music option into MediaPlayer and, while active, moves
 * the Level forward using the input saved by HandleInput. Deaths cost a life and reload the stage,
 * reaching zero lives pushes a game-over screen, and finishing a level loads the next one until
 * index 9 shows the trial-complete screen. Draw puts the level first, then the optional static,
 * then the TV frame.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    class TrialGameplayScreen : GameScreen
    {

        /// <summary>
        /// Level numbers wrap around with this count, so they always stay between 0 and 9.
        /// </summary>
        const int numberOfLevels = 10;

        #region Fields
        
        private Random tvStaticMove = new Random();
        private Texture2D tV;
        private Texture2D tvStatic;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        private Texture2D staticOverlay;
        private float pauseAlpha;
        SpriteFont hudFont;

        public int levelIndex;
        public Level level;
        public TimeSpan stageTime;
        /// <summary>
        /// The current lives count is passed into every Level that gets built, and it is not reset
        /// when a level is reloaded.
        /// </summary>
        public int lives = 3;

        public int Lives
        {
            get { return lives; }
        }

        private GamePadState gamePadState;
        private KeyboardState keyboardState;

        #endregion

        #region Initialization


        /// <summary>
        /// The index given is the one before the first level to play, because LoadNextLevel adds
        /// one; passing -1 starts at level 0.
        /// </summary>
        public TrialGameplayScreen(int levelIndex)
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            stageTime = TimeSpan.FromMinutes(0.0);
            this.levelIndex = levelIndex;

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
            // The game's elapsed time is reset after loading, so the time the load took does not
            // show up as a huge first frame.
            ScreenManager.Game.ResetElapsedTime();
        }
        #endregion

        #region Update and HandleInput

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                        bool coveredByOtherScreen)
        {
            // Next(0, 100) gives a value from 0 to 99. Draw moves the static texture left and up
            // by that amount each frame.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            // Vibration (XBOX ONLY)
            if (PressStartScreen.vibration)
            {
                // ControllingPlayer.Value throws if no controlling player is set, so this screen
                // needs one. Rumble is full or off depending on PressStartScreen.vibration.
                GamePad.SetVibration(ControllingPlayer.Value, 1.0f, 1.0f);
            }
            else
            {
                GamePad.SetVibration(ControllingPlayer.Value, 0f, 0f);
            }

            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
            {
                // Each Update moves the pause dimming by 1/32, so going from none to full takes 32
                // updates. The value is held between 0 and 1.
                pauseAlpha = Math.Min(pauseAlpha + 1f / 32, 1);
                PressStartScreen.isPlaying = false;
            }
            else
            {
                pauseAlpha = Math.Max(pauseAlpha - 1f / 32, 0);
                PressStartScreen.isPlaying = true;
            }

            // Mute bg music if player turns it off in Options screens
            if (OptionsMenuScreen.bgMusic == false)
            {
                MediaPlayer.IsMuted = true;
            }
            else { MediaPlayer.IsMuted = false; }

            if (IsActive)
            {
                // The keyboard and pad states used here are the ones saved by the last HandleInput
                // call.
                level.Update(gameTime, keyboardState, gamePadState, stageTime);

                // Do not start counting until the level starts.
                if (level.gems.Count > 0) { stageTime += gameTime.ElapsedGameTime; }

                // A death is only acted on after the level's deathTimer has run out.
                if (!level.Player.IsAlive &&
                    level.deathTimer <= TimeSpan.Zero)
                {
                    lives--;
                    ReloadCurrentLevel();
                }

                // This check comes after the reload, so the level is already rebuilt when
                // GameOverScreen is pushed.
                if (lives == 0)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new GameOverScreen(levelIndex), ControllingPlayer);
                }

                // Finishing index 9 ends the trial with the total stageTime. Any other finished
                // level moves on to the next one.
                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 9)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new TrialCompleteScreen(levelIndex, stageTime), ControllingPlayer);
                }
                else if (level.completedTimer <= TimeSpan.Zero && levelIndex != 9)
                {
                    LoadNextLevel();
                }
            }
        }
        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = (int)ControllingPlayer.Value;

            // The states are taken from the controlling player's slot in the arrays.
            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses when the pad is unplugged, but only if it had been connected before;
            // a pad that was never plugged in does not pause it.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
            }
        }
        #endregion
        #region Level Management
        /// <summary>
        /// Called by LoadContent on the first level to load a level and prepare it for start.
        /// </summary>
        private void LoadNextLevel()
        {
            // Find the path of the next level.
            levelIndex = (levelIndex + 1) % numberOfLevels;

            // The paths are built from the index, so index 3 reads Content/TrialLevels/3.txt and
            // Content/TrialBgLayers/3.txt.
            string levelPath = string.Format("Content/TrialLevels/{0}.txt", levelIndex);
            string bgLayerPath = string.Format("Content/TrialBgLayers/{0}.txt", levelIndex);

            // Both streams are closed once the Level constructor returns.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            using (Stream bgFileStream = TitleContainer.OpenStream(bgLayerPath))
                level = new Level(ScreenManager.Game.Services, fileStream, bgFileStream, levelIndex, lives);
        }

        /// <summary>
        /// Restart the current level.
        /// </summary>
        private void ReloadCurrentLevel()
        {
            // Stepping back one and then calling LoadNextLevel loads the same index again: 4
            // becomes 3, then 4. Index 0 becomes -1, then (0) % 10 = 0.
            --levelIndex;
            LoadNextLevel();
        }
        #endregion

        #region Draw

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // This game has a blue background. Why? Because!
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // The level is drawn outside this method's own Begin/End pair.
            level.Draw(gameTime, spriteBatch);
            spriteBatch.Begin();
            if (OptionsMenuScreen.staticOn == true)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-2 - tvStaticMoveX, -2 - tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, new Rectangle(-2, -2, staticOverlay.Width, staticOverlay.Height), Color.White);
            }
            // The TV frame is drawn last, so it sits on top of both the level and the static.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.

            if (TransitionPosition > 0)
            {
                // Lerp with an amount of 0 returns its first argument, so the fade is just 1 -
                // TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0f);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
            else if (pauseAlpha > 0)
            {
                // pauseAlpha / 2 is at most 0.5, so when fully paused the fade lands halfway
                // between 1 - TransitionAlpha and 1.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        /// <summary>
        /// Draw example
        /// </summary>
        private void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font,
                                    string value, Vector2 position, Color color)
        {
            // The black copy is drawn one pixel down and to the right, and drawn first, so the
            // coloured text lands on top of its shadow.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }
        #endregion
    }
}
