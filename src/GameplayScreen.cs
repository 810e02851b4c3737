/*
 * Hosts play of a sequence of 70 levels on a screen with TV static and a TV frame over it.
 * LoadContent loads the art and calls LoadNextLevel, which advances levelIndex and builds a Level
 * from the text files for that index. Each active Update passes the cached input to the level and
 * adds to the stage time while gems remain. It takes a life and reloads the level after a death,
 * and it moves on or shows a completion screen when the level's completion timer runs out. Static
 * flags from other screens control vibration, music muting and the static overlay.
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
    internal class GameplayScreen : GameScreen
    {
        /// <summary>
        /// Levels are numbered 0 to 69; the modulo in LoadNextLevel wraps back to 0 after 69.
        /// </summary>
        const int numberOfLevels = 70;

        private System.Random tvStaticMove = new System.Random();
        Texture2D tV;
        Texture2D tvStatic;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        float pauseAlpha;
        SpriteFont hudFont;
        public int levelIndex;
        public Level level;
        /// <summary>
        /// Lives are handed to each new Level and taken away here after a death.
        /// </summary>
        public int lives = 3;
        public int Lives { get { return lives; } }
        /// <summary>
        /// Counts only time spent while gems remain, and carries across levels until it is passed
        /// to a completion screen.
        /// </summary>
        public TimeSpan stageTime = TimeSpan.FromMinutes(0);
        GamePadState gamePadState;
        KeyboardState keyboardState;

        public GameplayScreen(int levelIndex)
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(0.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            // LoadContent advances the index before loading, so passing n starts play at level n +
            // 1. For example, −1 starts level 0.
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

            // Resets elapsed time so the time spent loading is not counted by the first update.
            ScreenManager.Game.ResetElapsedTime();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // New random offsets of 0 to 99 pixels each update make the static texture jitter.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            if (PressStartScreen.vibration)
            {
                GamePad.SetVibration(ControllingPlayer.Value, 1, 1);
            }
            else
            {
                GamePad.SetVibration(ControllingPlayer.Value, 0, 0);
            }

            // Passing false for covered keeps the base transition from treating this screen as
            // covered; the coveredByOtherScreen flag is handled below instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
                // The pause dim moves in steps of 1/32 per update, so it takes 32 updates to fully
                // dim or clear.
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 32, 1);
                PressStartScreen.isPlaying = false;
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f/32, 0);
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
                level.Update(gameTime, keyboardState, gamePadState, stageTime);
                if (level.gems.Count > 0)
                {
                    // The timer runs only while gems remain in the level, which stops the stage
                    // time once the last gem is taken.
                    stageTime += gameTime.ElapsedGameTime;
                }

                // The reload waits until the level's death timer runs out, so the death plays out
                // before the restart.
                if (!level.Player.IsAlive && level.deathTimer <= TimeSpan.Zero)
                {
                    lives--;
                    ReloadCurrentLevel();
                }

                if (lives == 0)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new GameOverScreen(levelIndex), ControllingPlayer);
                }

                // Indices 9, 19 up to 69, every tenth level, end a block of levels with a
                // LevelCompleteScreen instead of loading the next one.
                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 69)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(69, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 59)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(59, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 49)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(49, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 39)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(39, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 29)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(29, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 19)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(19, stageTime), ControllingPlayer);
                }

                if (level.completedTimer <= TimeSpan.Zero && levelIndex == 9)
                {
                    MediaPlayer.Stop();
                    ScreenManager.AddScreen(new LevelCompleteScreen(9, stageTime), ControllingPlayer);
                }

                else if (level.completedTimer <= TimeSpan.Zero && levelIndex != 9 && levelIndex != 19 && levelIndex != 29
                    && levelIndex != 39 && levelIndex != 49 && levelIndex != 59 && levelIndex != 69)
                {
                    LoadNextLevel();
                }
            }
        }

        public override void HandleInput(InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            int playerIndex = (int)ControllingPlayer.Value;

            // Cached so Update can pass this controller's input to the level.
            keyboardState = input.CurrentKeyboardStates[playerIndex];
            gamePadState = input.CurrentGamePadStates[playerIndex];

            // Counts as a disconnect only when the pad was connected before and is not connected
            // now.
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            if (input.IsPauseGame(ControllingPlayer) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(levelIndex), ControllingPlayer);
            }
        }

        private void LoadNextLevel()
        {
            // Advances and wraps: for example, 69 goes to 0.
            levelIndex = (levelIndex + 1) % numberOfLevels;
            
            string levelPath = string.Format("Content/Levels/{0}.txt", levelIndex);
            string bgLayersPath = string.Format("Content/BgLayers/{0}.txt", levelIndex);
            // Both streams are closed once the Level has been built from them.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            using (Stream bgLayersStream = TitleContainer.OpenStream(bgLayersPath))
                level = new Level(ScreenManager.Game.Services, fileStream, bgLayersStream, levelIndex, lives);

        }

        /// <summary>
        /// Steps back one so that LoadNextLevel loads the same index again. For example, 0 becomes
        /// −1, which LoadNextLevel turns back into 0.
        /// </summary>
        private void ReloadCurrentLevel()
        {
            --levelIndex;
            LoadNextLevel();
        }

        public override void Draw(GameTime gameTime)
        {
            this.ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                              Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            level.Draw(gameTime, spriteBatch);
            spriteBatch.Begin();
            if (OptionsMenuScreen.staticOn == true)
            {
                // The static is drawn two pixels plus the random offset up and left, so it shifts
                // by up to about 100 pixels a frame. The TV frame is drawn last, on top of both
                // layers.
                spriteBatch.Draw(tvStatic, new Rectangle(-2 - tvStaticMoveX, -2 - tvStaticMoveY,
                   tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, new Rectangle(-2, -2,
                   staticOverlay.Width, staticOverlay.Height), Color.White);
            }
            spriteBatch.Draw(tV, new Rectangle(0, 0,
               tV.Width, tV.Height), Color.White);
            spriteBatch.End();

            if (TransitionPosition > 0 )
            {
                // With an amount of 0, Lerp returns its first argument, so the fade is simply 1 −
                // TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, 0);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
            else if (pauseAlpha > 0)
            {
                // Halving pauseAlpha caps the pause dim at half way. For example, with
                // TransitionAlpha 1 and pauseAlpha 1, the fade is 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        void DrawShadowedString(SpriteBatch spriteBatch,
                                SpriteFont font, string value, Vector2 position, Color color)
        {
            // A black copy offset by one pixel down and right is drawn first, so it sits under the
            // coloured text as a shadow.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }
    }
}
