/*
 * Shows a two-page tutorial on a menu screen with a single Continue entry: each Continue press
 * advances pageNumber, the screen exits once it reaches 3, and cancel exits at once. Draw layers
 * the wall background, the current page, TV static when OptionsMenuScreen.staticOn is set, and the
 * TV frame on top. Everything fades with the transition alpha except the moving static layer and
 * the frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace OCD
{
    class TutorialScreen : MenuScreen
    {

        /// <summary>
        /// Created on the first LoadContent and released in UnloadContent, so the textures and the
        /// beep sound last only as long as this screen.
        /// </summary>
        ContentManager content;
        Texture2D tV, tvStatic, page1, page2, bgWall;

        /// <summary>
        /// Supplies new values for tvStaticMoveX and tvStaticMoveY on every Draw call.
        /// </summary>
        Random tvStaticMove = new Random();
        public int tvStaticMoveX, tvStaticMoveY;
        Texture2D staticOverlay;

        /// <summary>
        /// Starts at 1: a value of 1 shows page1, 2 shows page2, and reaching 3 starts ExitScreen.
        /// </summary>
        public float pageNumber;
        public TutorialScreen()
            : base("")
        {
         

            
            MenuEntry continueMenuEntry = new MenuEntry("Continue");

          
            continueMenuEntry.Selected += continueMenuEntrySelected;

           
            MenuEntries.Add(continueMenuEntry);

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            MenuScreen.beepOn = false;
           
            pageNumber = 1;
          

        }
        #region Update

        public override void LoadContent()
        {
            if (content == null)
                content = new ContentManager(ScreenManager.Game.Services, "Content");

                        page1 = content.Load<Texture2D>("LevelSelect/Page1");
                        page2 = content.Load<Texture2D>("LevelSelect/Page2");
                        tV = content.Load<Texture2D>("Backgrounds/TV");
                        tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            bgWall = content.Load<Texture2D>("LevelSelect/BGWall");
                 
                        // Fills the inherited menuBeep field from this screen's content manager,
                        // so the sound is unloaded along with the textures.
                        menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
        }

        public override void UnloadContent()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
          
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }

        private void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            pageNumber ++;
            // The check is for exactly 3. After the exit starts, pageNumber stays at 3, and Draw
            // keeps showing page2 through the transition because it tests for 2 or more.
            if (pageNumber == 3)
            {
                ExitScreen();
            }
            
        }
       
      
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        #endregion

        #region Draw
        
        public override void Draw(GameTime gameTime)
        {
            // Next(0, 100) returns 0 to 99, so each frame the static texture is drawn shifted up
            // and left by a fresh amount of up to 99 pixels, which makes it jump around.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin();
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);


            // Drawn first across the whole viewport so every later layer sits on top of the wall.
            spriteBatch.Draw(bgWall, fullscreen,
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            if (pageNumber == 1)
            {
                spriteBatch.Draw(page1,new Vector2( fullscreen.Center.X, 355), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
            0f, new Vector2(page1.Width/2, page1.Height/2), 1f, SpriteEffects.None, 0);
            }
            if (pageNumber >= 2)
            {
                spriteBatch.Draw(page2, new Vector2(fullscreen.Center.X, 355), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
            0f, new Vector2(page1.Width / 2, page1.Height / 2), 1f, SpriteEffects.None, 0);
            }

            // The static and its overlay are drawn only when the option is on, and always between
            // the page and the TV frame.
            if (OptionsMenuScreen.staticOn == true)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);

                spriteBatch.Draw(staticOverlay, center, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
              0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1f, SpriteEffects.None, 0);


            }


            // Drawn last and in plain white, so the TV frame sits above every other layer and does
            // not fade with the transition.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }

        #endregion
    }
}
