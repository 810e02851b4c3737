/*
 * A credits menu screen with a single Back entry that closes the screen. While the screen is open
 * it clears MenuScreen.beepOn, and OnCancel sets it back to true. Draw stretches a wall texture
 * across the viewport, centres the credits image, optionally adds jittering static, and finishes
 * with the TV frame on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace OCD
{
    class CreditsScreen : MenuScreen
    {
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D blank;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        /// <summary>
        /// Created in the constructor and used only to jitter the static overlay in Draw.
        /// </summary>
        Random tvStaticMove;

        public CreditsScreen()
            : base("")
        {
            tvStaticMove = new Random();
            // Create our menu entries.
            MenuEntry backMenuEntry = new MenuEntry("Back");

            // Hook up menu event handlers.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(backMenuEntry);
            // Cleared as the screen is built; OnCancel below sets it back.
            MenuScreen.beepOn = false;
            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
            
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            splashTexture = content.Load<Texture2D>("Credits");
            tV = content.Load<Texture2D>(@"Backgrounds/TV");
            tvStatic = content.Load<Texture2D>(@"TVStatic");
            staticOverlay = content.Load<Texture2D>(@"StaticOverlay");
            blank = content.Load<Texture2D>(@"LevelSelect/BGWall");
            // Loads the inherited menuBeep sound.
            menuBeep = content.Load<SoundEffect>(@"Sounds/MenuBeep");
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Exits first and then turns beeping back on.
            ExitScreen();
            MenuScreen.beepOn = true;
        }

        public override void Draw(GameTime gameTime)
        {
            // New offsets each frame in [0, 100), applied as negative shifts to the static
            // texture.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            spriteBatch.Begin();
            // The wall texture is stretched over the whole viewport behind the credits and tinted
            // with TransitionAlpha.
            spriteBatch.Draw(blank, fullscreen,
                             new Color(TransitionAlpha, TransitionAlpha,
                                                         TransitionAlpha));
            spriteBatch.Draw(splashTexture, center, null,
                             new Color(TransitionAlpha, TransitionAlpha,
                                                         TransitionAlpha), 0,
                             new Vector2(splashTexture.Width / 2,
                                         splashTexture.Height / 2), 1, 0, 0);
             // The static layers are drawn only when the option is on.
             if (OptionsMenuScreen.staticOn == true)
                {
                    spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                    spriteBatch.Draw(staticOverlay, center, null,
                             new Color(TransitionAlpha, TransitionAlpha,
                                                         TransitionAlpha), 0,
                             new Vector2(staticOverlay.Width / 2,
                                         staticOverlay.Height / 2), 1, 0, 0);
                }
            // Drawn last so the TV frame covers all earlier layers.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }
    }
}
