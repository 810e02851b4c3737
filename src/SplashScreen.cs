/*
 * A logo splash screen shown for three seconds under jittering TV static and a TV frame, which
 * then hands off to the demo and press-start screens. Update moves the static every frame and
 * counts time only while the screen is active. After three seconds it calls ExitScreen. Once the
 * off transition has finished, it asks LoadingScreen to load the next screens. Draw fades every
 * layer except the TV frame with TransitionAlpha.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    internal class SplashScreen : GameScreen
    {
        const float timeToStayOnScreen = 3f;
        /// <summary>
        /// Seconds spent in the Active state; time spent in transition is not counted.
        /// </summary>
        float timer = 0;
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D blank;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Random tvStaticMove = new Random();
        private Texture2D staticOverlay;

        public SplashScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(.5f);
            TransitionOffTime = TimeSpan.FromSeconds(.5f);
        }

        public override void LoadContent()
        {
            ContentManager content = this.ScreenManager.Game.Content;
            splashTexture = content.Load<Texture2D>("EldeViaLogo");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");

            blank = content.Load<Texture2D>("LevelSelect/BGWall");
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // New random offsets of 0 to 99 pixels on each update make the static texture shake.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            if (ScreenState == ScreenState.Active)
            {
                float delta = (float)gameTime.ElapsedGameTime.TotalSeconds;
                timer += delta;

                if (timer >= timeToStayOnScreen)
                {
                    ExitScreen();
                }
            }
            else if (ScreenState == ScreenState.TransitionOff)
            {
                // Triggers once the off transition has fully completed, after the half-second fade
                // set in the constructor.
                if (TransitionPosition == 1.0f)
                {
                    LoadingScreen.Load(ScreenManager, true, null, new DemoScreen(),new PressStartScreen());
                }
            }
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 logoPosition = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            spriteBatch.Begin();

            // Each layer is tinted grey by TransitionAlpha on all three channels, so it darkens
            // and brightens with the transition.
            spriteBatch.Draw(blank, fullscreen,
                    new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.Draw(splashTexture,
                logoPosition,
                null,
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                0.0f,
                new Vector2(splashTexture.Width / 2, splashTexture.Height / 2),
                1.0f,
                SpriteEffects.None,
                0.0f);

            // The negative offsets shift the static up and left by up to 99 pixels, drawn at its
            // own size.
            spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height),
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.Draw(staticOverlay,
                logoPosition,
                null,
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                0.0f,
                new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2),
                1.0f,
                SpriteEffects.None,
                0.0f);

            // The TV frame is drawn last with plain white, so it stays untinted on top of
            // everything during the fade.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);

            spriteBatch.End();
        }
    }
}
