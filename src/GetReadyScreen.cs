/*
 * Shows a pre-stage screen that waits for the player to pick its single Continue entry, then
 * counts down three seconds with a beep near each whole second and exits. The constructor stops
 * any playing music and LoadContent picks a looping song from the level index. Update and Draw
 * share the timer and begin fields: the menu handler sets begin, Update lowers timer only after
 * that, and Draw picks the prepare picture or the 3, 2, 1 image from both. A stage label, optional
 * moving static and a TV frame are drawn over the background.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
#endregion

namespace OCD
{
    /// <summary>
    /// The get ready screen is shown before a stage begins. It names the
    /// stage, starts the stage music and counts down before play starts.
    /// </summary>
    internal class GetReadyScreen : MenuScreen
    {
        #region Fields 
        /// <summary>
        /// Remaining countdown; it stays at 3 s until begin is set, which keeps the beeps and
        /// digits below from showing early.
        /// </summary>
        public TimeSpan timer = TimeSpan.FromSeconds(3);
        Song gameSong;
        Song gameSong2;
        Song gameSong3;
        Song gameSong4;
        Texture2D prepare;
        Texture2D three;
        Texture2D two;
        Texture2D one;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D blank;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        Random tvStaticMove = new Random();
        /// <summary>
        /// Set by the Continue entry; starts the countdown in Update and swaps the prepare image
        /// for the digits in Draw.
        /// </summary>
        public bool begin = false;
        private int levelIndex;
        SpriteFont font;
        public SoundEffect beep;
        #endregion

        /// <summary>
        /// A blank-titled menu with one Continue entry, so base menu input is what moves the player
        /// on. Zero transition times make it appear and leave at once, and stopping the media
        /// player leaves levels with no matching song in LoadContent silent.
        /// </summary>
        public GetReadyScreen(int levelIndex)
            : base("")
        {
            MenuEntry Continue = new MenuEntry("Continue");
            Continue.Selected += continueMenuEntrySelected;
            MenuEntries.Add(Continue);

            TransitionOnTime = TimeSpan.FromSeconds(0);
            TransitionOffTime = TimeSpan.FromSeconds(0);
            MenuScreen.beepOn = false;
            this.levelIndex = levelIndex;
            MediaPlayer.Stop();
        }

        /// <summary>
        /// Load graphics content for the screen.
        /// </summary>
        public override void LoadContent()
        {

            ContentManager content = ScreenManager.Game.Content;

            prepare = content.Load<Texture2D>("Backgrounds/Prepare");
            three = content.Load<Texture2D>("Backgrounds/Three");
            two = content.Load<Texture2D>("Backgrounds/Two");
            one = content.Load<Texture2D>("Backgrounds/One");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            blank = content.Load<Texture2D>("LevelSelect/BGWall");
            font = content.Load<SpriteFont>("Fonts/numbers");
            beep = content.Load<SoundEffect>("Sounds/Beep");
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            gameSong = content.Load<Song>("Sounds/Game");
            gameSong2 = content.Load<Song>("Sounds/Game2");
            gameSong3 = content.Load<Song>("Sounds/Game3");
            gameSong4 = content.Load<Song>("Sounds/Game4");

            // Each song repeats and serves a group of indices: -1, 29 and 59 the first, 9 and 39
            // the second, 19 and 49 the third, 100 the fourth; other indices play nothing. Any
            // media player exception is swallowed so the screen runs on without music.
            if (levelIndex == -1 || levelIndex == 29 || levelIndex == 59)
            {

                try
                {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gameSong);
                }
                catch
                {
                }
            }
            else if (levelIndex == 9 || levelIndex == 39)
            {
                try
                {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gameSong2);
                }
                catch
                {
                }
            }
            else if (levelIndex == 19 || levelIndex == 49)
            {
                try
                {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gameSong3);
                }
                catch
                {
                }
            }
            else if (levelIndex == 100)
            {
                try
                {
                    MediaPlayer.IsRepeating = true;
                    MediaPlayer.Play(gameSong4);
                }
                catch
                {
                }
            }
        }

        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            begin = true;
        }


        /// <summary>
        /// Cancel input is ignored on this screen.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
          
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Base update runs first, so a Continue selection this frame starts the countdown in
            // the same frame.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);         

            if (begin)
            {
                timer -= gameTime.ElapsedGameTime;
            }
            // Each beep window sits just under a whole second, so a beep plays only on frames
            // whose remaining time lands inside it. At 60 frames per second the first frame after
            // begin leaves about 2.983 s, inside 2.98–3 s.
            if (timer <= TimeSpan.FromSeconds(3) && begin && timer >= TimeSpan.FromSeconds(2.98))
            {
                beep.Play();
            }
            // This and the next window skip the begin test, since timer only falls after begin is
            // set.
            if (timer <= TimeSpan.FromSeconds(2) && timer >= TimeSpan.FromSeconds(1.99))
            {
                beep.Play();
            }
            if (timer <= TimeSpan.FromSeconds(1) && timer >= TimeSpan.FromSeconds(0.99))
            {
                beep.Play();
            }            
            if(timer <= TimeSpan.Zero)
            { 
                ExitScreen();                
            }
        }

        /// <summary>
        /// Draws the get ready screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 viewportCenter = new Vector2(viewportRect.Center.X, viewportRect.Center.Y);
            // New offsets of 0 to 99 pixels each frame make the static jump around.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            spriteBatch.Begin();

            // Draws run in call order within this batch, so each later image is layered over the
            // background.
            spriteBatch.Draw(blank, viewportRect, Color.White);

            if (!begin)
            {
                // Centred by subtracting half the image size from the viewport centre; a 400-pixel
                // image in a 1280-pixel viewport starts at x = 440.
                spriteBatch.Draw(prepare, new Rectangle(viewportRect.Center.X - prepare.Width / 2,
                    viewportRect.Center.Y - prepare.Height / 2,
                    prepare.Width, prepare.Height), Color.White);
            }         
                     
             // Three shows from 3 s down to 2 s, two between 2 s and 1 s, one at 1 s or less.
             // Three also needs begin, because timer sits at 3 s while the prepare image shows.
             if (timer >= TimeSpan.FromSeconds(2) && begin)
             {
                 spriteBatch.Draw(three, new Rectangle(viewportRect.Center.X - three.Width / 2,
                    viewportRect.Center.Y - three.Height / 2,
                    three.Width, three.Height), Color.White);
             }

             if (timer < TimeSpan.FromSeconds(2) && timer > TimeSpan.FromSeconds(1))
             {
                 spriteBatch.Draw(two, new Rectangle(viewportRect.Center.X - two.Width / 2,
                    viewportRect.Center.Y - two.Height / 2,
                    two.Width, two.Height), Color.White);
             }

             if (timer <= TimeSpan.FromSeconds(1))
             {
                 spriteBatch.Draw(one, new Rectangle(viewportRect.Center.X - one.Width / 2,
                    viewportRect.Center.Y - one.Height / 2,
                    one.Width, one.Height), Color.White);
             }

             // In trial mode index -1 shows TRIAL instead of STAGE 1, 15 pixels further right;
             // each later stage index is ten above the previous.
             if (levelIndex == -1 && !Guide.IsTrialMode)
             {
                 spriteBatch.DrawString(font, "STAGE 1", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == -1 && Guide.IsTrialMode)
             {
                 spriteBatch.DrawString(font, "TRIAL", new Vector2(604, 235), Color.Black);
             }
 
             if (levelIndex == 9)
             {
                 spriteBatch.DrawString(font, "STAGE 2", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 19)
             {
                 spriteBatch.DrawString(font, "STAGE 3", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 29)
             {
                 spriteBatch.DrawString(font, "STAGE 4", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 39)
             {
                 spriteBatch.DrawString(font, "STAGE 5", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 49)
             {
                 spriteBatch.DrawString(font, "STAGE 6", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 59)
             {
                 spriteBatch.DrawString(font, "STAGE 7", new Vector2(589, 235), Color.Black);
             }

             if (levelIndex == 100)
             {
                 spriteBatch.DrawString(font, "THE END", new Vector2(589, 235), Color.Black);
             }

             if (OptionsMenuScreen.staticOn)
             {
                 // The static's corner moves up and left by the random offsets, while the overlay
                 // uses half its size as origin to stay centred.
                 spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                 spriteBatch.Draw(staticOverlay, viewportCenter, null, Color.White, 0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1f, SpriteEffects.None, 0f);
     
             }

             // Drawn last at its own size from the top-left corner, so the TV frame covers
             // everything before it.
             spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
               

           

            spriteBatch.End();
        }
    }
}
