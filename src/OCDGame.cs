using Microsoft.Xna.Framework;

namespace OCD
{
    /// <summary>
    /// The game: a 1280x720 window whose screens are run by the ScreenManager, starting with
    /// the splash screen.
    /// </summary>
    internal class OCDGame : Game
    {
        #region Fields

        GraphicsDeviceManager graphics;
        ScreenManager screenManager;

        #endregion

        #region Initialization

        public OCDGame()
        {
            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            screenManager = new ScreenManager(this);
            Components.Add(screenManager);

            AudioManager.Initialize(this);

            screenManager.AddScreen(new SplashScreen(), null);
        }

        #endregion

        #region Draw

        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The screens draw through the ScreenManager component.
            base.Draw(gameTime);
        }

        #endregion
    }
}
