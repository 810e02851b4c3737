using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace OCD
{
    /// <summary>
    /// Shown in trial mode; it leaves for the main menu either on cancel or as soon as the game is
    /// detected as bought.
    /// </summary>
    class PurchaseScreen : MenuScreen
    {
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D blank;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        Random tvStaticMove = new Random();
        public bool wasTrial;

        /// <summary>
        /// Constructor creates the purchase menu and remembers
        /// whether the game was in trial mode.
        /// </summary>
        public PurchaseScreen()
            : base("")
        {
            // The trial state is captured when the screen is built, so Update can notice a change
            // from trial to full.
            wasTrial = Guide.IsTrialMode;


            // Create our menu entries.
            MenuEntry purchaseMenuEntry = new MenuEntry("Purchase");

            // Hook up menu event handlers.
            purchaseMenuEntry.Selected += purchaseMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(purchaseMenuEntry);

            // Silences the menu beep while this screen is shown.
            MenuScreen.beepOn = false;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }




        /// <summary>
        /// Load graphics content for the purchase screen.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;

            splashTexture = content.Load<Texture2D>("Purchase");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            blank = content.Load<Texture2D>("LevelSelect/BGWall");
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
        }

        /// <summary>
        /// Start button brings up a purchase dialog.
        /// </summary>
        void purchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            try
            {
                // Opens the system marketplace overlay. The purchase completes outside this
                // screen, and Update picks it up through Guide.IsTrialMode.
                Guide.ShowMarketplace(e.PlayerIndex);
            }
            // In the very unlikely case that the player does not have the
            // Purchase privilege for some reason, show a permission denied
            // dialog instead.
            catch (GamerPrivilegeException)
            {
                // A PurchaseBox is used as the fallback dialog when the player lacks the purchase
                // privilege.
                PurchaseBox purchaseBox = new PurchaseBox(null, false);
                ScreenManager.AddScreen(purchaseBox, e.PlayerIndex);
            }
        }

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            // Cancelling goes back to the demo and main menu whether or not a purchase happened.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen());
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            bool currentTrial = Guide.IsTrialMode;
            if (wasTrial && !currentTrial)
            {
                // This runs every frame while the condition holds, and wasTrial is never cleared,
                // so it depends on the loading screen removing this screen.
                LoadingScreen.Load(ScreenManager, true, ControllingPlayer, new DemoScreen(), new MainMenuScreen());
            }
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }


        /// <summary>
        /// Draw the purchase screen: first background, then splash, static and TV frame.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Move to the TV Static to draw over the screen!
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            // Random offsets of 0–99px each frame make the static jitter. The image is shifted up
            // and left, so it needs to be at least 99px larger than the viewport on each side to
            // avoid gaps.
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);

            spriteBatch.Begin();
            spriteBatch.Draw(blank, fullscreen,
                new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            spriteBatch.Draw(splashTexture, center, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                        0.0f,
                        new Vector2(splashTexture.Width / 2, splashTexture.Height / 2), 1.0f,
                        SpriteEffects.None, 0.0f);
            if (OptionsMenuScreen.staticOn == true)
            {
                // The static is drawn in plain white and ignores TransitionAlpha, so it does not
                // fade with the screen.
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, //add tvStaticMoveX,Y to make moving better as the image starts from top left
            -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, center, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                        0.0f,
                        new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1.0f,
                        SpriteEffects.None, 0.0f);
            }
            // The TV frame is drawn last so it sits over every other layer.
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }
    }
}
