/*
 * Shows an intro page: a logo over a wall background and a paragraph revealed like a typewriter,
 * all inside the TV frame with optional static. LoadContent word-wraps the paragraph to the text
 * box width once, and Update counts down a one-second delay while active and then grows the
 * visible prefix with elapsed time. The single Continue entry has two stages: the first press
 * shows the whole text, and the second closes the screen. Draw picks the skip or continue prompt
 * and the partial or full text from the same isDoneDrawing flag Update sets.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    class IntroScreen : MenuScreen
    {
        #region Fields
        /// <summary>
        /// Logo drawn centered horizontally near the top of the screen.
        /// </summary>
        Texture2D splashTexture;
        Texture2D tV;
        Texture2D tvStatic;
        /// <summary>
        /// Prompt shown once the text is complete; aSkip is shown while typing is still running.
        /// </summary>
        Texture2D aContinue;
        Texture2D aSkip;
        Texture2D bgWall;
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        /// <summary>
        /// Wrapping area: parseText wraps to its width and Draw writes text at its top-left corner.
        /// </summary>
        Rectangle textBox;
        SpriteFont font;
        public string text;
        /// <summary>
        /// Wrapped copy of text with inserted line breaks; typedText is always a prefix of it.
        /// </summary>
        public string parsedText;
        public string typedText;
        /// <summary>
        /// A double so fractions of a character build up across frames instead of being lost.
        /// </summary>
        public double typedTextLength;
        /// <summary>
        /// Milliseconds per revealed character; zero means reveal everything at once.
        /// </summary>
        int delayInMilliseconds;
        public bool isDoneDrawing;






        /// <summary>
        /// The typewriter effect waits until this reaches zero.
        /// </summary>
        TimeSpan startTimer;
        Random tvStaticMove = new Random();
        #endregion

        /// <summary>
        /// The menu title is empty; the screen has only its Continue entry.
        /// </summary>
        public IntroScreen() : base("")
        {
            // Create our menu entries.
            MenuEntry continueMenuEntry = new MenuEntry("Continue");

            // Hook up menu event handlers.
            continueMenuEntry.Selected += continueMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(continueMenuEntry);

            TransitionOnTime = TimeSpan.FromSeconds(.5);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
            // Gives one second of active time before any text is typed.
            startTimer = TimeSpan.FromSeconds(1);

            // Clears the shared MenuScreen beep flag while this screen is built.
            MenuScreen.beepOn = false;
            

            

        }

        #region Overriden Methods

        /// <summary>
        /// Loads content for the IntroScreen
        /// </summary>
        public override void LoadContent()
        {

            // Load content belonging to the screen manager.
            ContentManager content = ScreenManager.Game.Content;

            
            // Sets the position, and sizes of the texures
            textBox = new Rectangle(270, 280, 760, 280);
            aContinue = content.Load<Texture2D>("LevelSelect/AContinue");
            aSkip = content.Load<Texture2D>("LevelSelect/ASkip");
            splashTexture = content.Load<Texture2D>("CrapertureLogo");
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            bgWall = content.Load<Texture2D>("LevelSelect/BGWall");
            font = content.Load<SpriteFont>("Fonts/gamefont");


            // Assigns the menuBeep field of the MenuScreen base class.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");

            // Sets the text
            text = "An epidemic has swept across the world, one so severe it claims thousands " +
            "of 'lives' every day. Common symptoms of this illness known as 'Obsessive" +
            " Collecting Disorder' include jumping off buildings for feathers or orbs, shooting " +
            "pigeons in populated areas and even headbutting brick walls hoping for coins." +
            "\n\nHere at Craperture Science we believe this is a serious issue and have" +
            " developed a 7 stage program which will assess the severity of your collecting obsession." +
            " Please refrain from collecting until the tests have begun and remember...WE "+
            "CARE!";
            // Must come after font and textBox are set, since wrapping measures words with this
            // font against the box width.
            parsedText = parseText(text);
            // At 50 ms per character the text appears at 20 characters per second.
            delayInMilliseconds = 50;
            isDoneDrawing = false;
            // Starts as the full text, but Draw hides it until the delay ends, and the first
            // typing step replaces it with a short prefix.
            typedText = parsedText;
        }

        /// <summary>
        /// Updates the intro screen
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // Updates the base Update
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // The delay counts down only while the screen is active, so a covered screen does not
            // start typing.
            if (IsActive)
            {
                startTimer -= gameTime.ElapsedGameTime;
            }

            // Each axis gets a new offset of 0..99 every frame, which Draw uses to jitter the
            // static.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            // Typewriter text effect
            if (startTimer <= TimeSpan.Zero)
            {
                if (!isDoneDrawing)
                {
                    // Checked first so a zero delay shows the text at once instead of dividing by
                    // zero below.
                    if (delayInMilliseconds == 0)
                    {
                        typedText = parsedText;
                        isDoneDrawing = true;
                    }
                    else if (typedTextLength < parsedText.Length)
                    {
                        // Adds elapsed milliseconds divided by the delay; a 16.67 ms frame at a 50
                        // ms delay adds about 0.33 characters.
                        typedTextLength += gameTime.ElapsedGameTime.TotalMilliseconds / delayInMilliseconds;
                        if (typedTextLength >= parsedText.Length)
                        {
                            // Clamped so Substring never asks for more characters than the text
                            // holds.
                            typedTextLength = parsedText.Length;
                            isDoneDrawing = true;
                        }
                        // Truncating to int shows only whole characters; a fractional remainder
                        // carries to the next frame.
                        typedText = parsedText.Substring(0, (int)typedTextLength);
                    }
                }
            }
        }

        /// <summary>
        /// Greedy wrap on spaces: each word is tried on the current line, and if the measured
        /// result is too wide the line is flushed with a newline before the word starts a new one.
        /// Every word keeps a trailing space, and words containing embedded newlines are not split
        /// further.
        /// </summary>
        private string parseText(string text)
        {
            string line = string.Empty;
            string returnString = string.Empty;
            string[] wordArray = text.Split(' ');
            foreach (string word in wordArray)
            {
                // Length() is the Euclidean length of the measured width and height, and that
                // value is compared with the box width.
                if (font.MeasureString(line + word).Length() > textBox.Width)
                {
                    // A word wider than the box on its own still goes on its own line, behind an
                    // extra newline when the line was empty.
                    returnString = returnString + line + '\n';
                    line = string.Empty;
                }

                line = line + word + ' ';
            }

            // The last, partly filled line is added without a trailing newline.
            return returnString + line;
        }

        /// <summary>
        /// Event handler for when the Continue menu entry is selected.
        /// </summary>
        void continueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The first press, even during the start delay, marks the text finished so Draw shows
            // all of it; Update then stops typing.
            if (!isDoneDrawing)
            {
                isDoneDrawing = true;
            }
            else if (isDoneDrawing)
            {
                // Only a press after the text is complete closes the screen.
                ExitScreen();
            }
        }

        /// <summary>
        /// When the user cancels the intro screen, nothing happens.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
        }

        /// <summary>
        /// Background, logo and prompts are tinted by TransitionAlpha so they fade with screen
        /// transitions.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 center = new Vector2(fullscreen.Center.X, fullscreen.Center.Y);
            
            

            spriteBatch.Begin();

            // Draw the background wall
            spriteBatch.Draw(bgWall,
                            fullscreen,
                            new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(splashTexture,
                            new Vector2(fullscreen.Center.X, 200),
                            null,
                            new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                            0,
                            new Vector2(splashTexture.Width / 2, splashTexture.Height / 2),
                            1,
                            SpriteEffects.None,
                            0);

            // One flag picks both which prompt appears and whether the full or partial text is
            // drawn.
            if (isDoneDrawing)
            {
                spriteBatch.DrawString(font,
                           parsedText,
                           new Vector2(textBox.X, textBox.Y),
                           Color.Black);
                //Draws the A button
                spriteBatch.Draw(aContinue,
                    new Rectangle(567, 540, aContinue.Width, aContinue.Height),
                    new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            }
            else if (!isDoneDrawing)
            {
                //Draws the A button
                spriteBatch.Draw(aSkip,
                    new Rectangle(593, 540, aSkip.Width, aSkip.Height),
                    new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                
                // Partial text stays hidden during the one-second delay.
                if (startTimer <= TimeSpan.Zero)
                {
                    spriteBatch.DrawString(font,
                           typedText,
                           new Vector2(textBox.X, textBox.Y),
                           Color.Black);
                }
            
            }

            // Draws the Static if options has it turned on
            if (OptionsMenuScreen.staticOn)
            {
                // Negative offsets of 0..99 shift the oversized static texture a little every
                // frame.
                spriteBatch.Draw(tvStatic,
                       new Rectangle(-tvStaticMoveX,
                           -tvStaticMoveY,
                           tvStatic.Width,
                           tvStatic.Height),
                           Color.White);
                // Overlay centered on the viewport and faded with the transition.
                spriteBatch.Draw(staticOverlay,
                            center,
                            null,
                            new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha),
                            0,
                            new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2),
                            1,
                            SpriteEffects.None,
                            0);
            }

            // Drawn last so the TV frame covers everything under it.
            spriteBatch.Draw(tV,
                new Rectangle(0, 0, tV.Width, tV.Height),
                 Color.White);
            spriteBatch.End();
        }
        #endregion

    }
}
