/*
 * Runs a level by itself behind the title screen as a demo. LoadContent builds the first demo
 * Level from text files and starts the looping title song. Update advances that Level each frame,
 * re-rolls the static jitter, syncs muting with the options flag, and rebuilds the level once it
 * reports completion. Draw renders the Level, layers the title, optional static, TV frame and
 * studio line over it, then fades during transitions.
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

/// <summary>
/// Demo Screen, is a simple title screen that descibes the the game
/// </summary>
namespace OCD
{
    internal class DemoScreen : GameScreen
    {
        /// <summary>
        /// With one level, the modulo in LoadNextLevel always yields index 0, so the demo replays
        /// the same files.
        /// </summary>
        private const int numberOfLevels = 1;

        private Color color = new Color(120, 120, 120);

        private Song titleSong;

        /// <summary>
        /// Starts at -1 so the first LoadNextLevel call advances it to 0.
        /// </summary>
        private int levelIndex = -1;

        private SpriteFont linkFont;
        private Texture2D titles, tV;

        private Texture2D tvStatic;
        public int tvStaticMoveX = 0;
        public int tvStaticMoveY = 0;
        private Random tvStaticMove = new Random();

        private Texture2D staticOverlay;

        private Level level;
        private int lives;
        private TimeSpan stageTime;

        private GamePadState gamePadState;
        private KeyboardState keyboardState;

        public DemoScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            lives = 1;
            stageTime = TimeSpan.Zero;
            PressStartScreen.end = false;
        }


        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            
            LoadNextLevel();
            linkFont = content.Load<SpriteFont>("Fonts/gamefont");
            titles = content.Load<Texture2D>("Titles");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");

            titleSong = content.Load<Song>("Sounds/Title");
            // MediaPlayer failures are swallowed so the screen still loads without music.
            try
            {
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Play(titleSong);
            }
            catch
            {

            }
            ScreenManager.Game.ResetElapsedTime();
        }


        public override void Update(GameTime gameTime,
                                           bool otherScreenHasFocus,
                                           bool coveredByOtherScreen)
        {


            // Passes false for coveredByOtherScreen whatever the caller says, so the base screen
            // updates as if nothing covered it.
            base.Update(gameTime, otherScreenHasFocus, false);

            level.Update(gameTime, keyboardState, gamePadState, stageTime);

            // New offsets from 0 to 99 each frame make the static jump; Draw shifts it up and left
            // by these plus 2 pixels.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            if (OptionsMenuScreen.bgMusic != true)
            {
                MediaPlayer.IsMuted = true;
            }
            else
            {
                MediaPlayer.IsMuted = false;
            }

            // The demo restarts only once the exit is reached and the completion timer is at or
            // below zero.
            if (level.ReachedExit && level.demoCompletedTimer <= TimeSpan.Zero)
            {
                LoadNextLevel();
            }
        }

        private void LoadNextLevel()
        {
            // Example: -1 becomes (0) % 1 = 0; later calls give (1) % 1 = 0 again.
            levelIndex = (levelIndex + 1) % numberOfLevels;

            string levelPath = string.Format("Content/Demo/{0}.txt", levelIndex);
            string bgLayersPath = string.Format("Content/DemoBgLayers/{0}.txt", levelIndex);

            // Both streams are disposed when the Level constructor returns, so Level must read
            // them during construction.
            using (Stream fileStream = TitleContainer.OpenStream(levelPath))
            using (Stream bgLayersStream = TitleContainer.OpenStream(bgLayersPath))
                level = new Level(ScreenManager.Game.Services, fileStream, bgLayersStream, levelIndex, lives);
        }

        private void ReloadCurrentLevel()
        {
            // Stepping back one makes LoadNextLevel land on the same index, e.g. 0 to -1 then back
            // to 0.
            --levelIndex;
            LoadNextLevel();
        }



        public override void Draw(GameTime gameTime)
        {


            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                    Color.CornflowerBlue, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            level.Draw(gameTime, spriteBatch);

            spriteBatch.Begin();

            spriteBatch.Draw(titles, new Rectangle(640 - titles.Width / 2, 140, titles.Width, titles.Height), Color.White);

            // Static goes beneath the TV frame, and the studio line is drawn last, on top.
            if (OptionsMenuScreen.staticOn == true)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-2 - tvStaticMoveX, -2 - tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, new Rectangle(-2, -2, staticOverlay.Width, staticOverlay.Height), Color.White);
            }

            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.DrawString(linkFont, "A HOLLOWBROOK STUDIO GAME", new Vector2(503, 603), color);

            spriteBatch.End();

            // If the game is transitioning between screens, this will
            // fade the current screen down to black.
            if (TransitionPosition > 0)
            {
                // Lerp with amount 0 returns its first argument, so alpha is 1 - TransitionAlpha;
                // TransitionAlpha 0.25 gives 0.75.
                float alpha =
                        MathHelper.Lerp(1f - TransitionAlpha, 1f, 0);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
    }

}
