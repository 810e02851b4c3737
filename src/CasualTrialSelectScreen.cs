/*
 * Shows the casual trial stage list and starts Stage 1. The seven menu entries sit in MenuEntries
 * in the order Stage 1, then Stage 7 down to Stage 2. Draw chooses the arrow position, info box
 * image and label from the inherited selectedEntry index. Only the Stage 1 entry starts anything:
 * it hands a gameplay screen and its lead-in screens to LoadingScreen, while the other handlers
 * are empty and their info box shows the locked image. For Stage 1, Draw also reads the shared
 * PressStartScreen.trialABest time to print a personal best and choose a star rating.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class CasualTrialSelectScreen : MenuScreen
    {
        /// <summary>
        /// selectedEntry is an index into MenuEntries in the order they are added below, so 0
        /// highlights Stage 1 and 1 highlights Stage 7.
        /// </summary>
        public CasualTrialSelectScreen(int selectedEntry)
            : base("")
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // These are created out of stage order; the MenuEntries.Add order below, not this one,
            // fixes each entry's index.
            MenuEntry stage_0 = new MenuEntry("Stage 1");
            MenuEntry stage_6 = new MenuEntry("Stage 7");
            MenuEntry stage_5 = new MenuEntry("Stage 6");
            MenuEntry stage_4 = new MenuEntry("Stage 5");
            MenuEntry stage_3 = new MenuEntry("Stage 4");
            MenuEntry stage_2 = new MenuEntry("Stage 3");
            MenuEntry stage_1 = new MenuEntry("Stage 2");



            // Hook up menu event handlers.
            stage_0.Selected += stage0MenuEntrySelected;
            stage_6.Selected += stage6MenuEntrySelected;
            stage_5.Selected += stage5MenuEntrySelected;
            stage_4.Selected += stage4MenuEntrySelected;
            stage_3.Selected += stage3MenuEntrySelected;
            stage_2.Selected += stage2MenuEntrySelected;
            stage_1.Selected += stage1MenuEntrySelected;



            // Add entries to the menu.
            MenuEntries.Add(stage_0);
            // Index 1 is Stage 7 and index 6 is Stage 2; the selectedEntry checks in Draw rely on
            // this order.
            MenuEntries.Add(stage_6);
            MenuEntries.Add(stage_5);
            MenuEntries.Add(stage_4);
            MenuEntries.Add(stage_3);
            MenuEntries.Add(stage_2);
            MenuEntries.Add(stage_1);

            this.selectedEntry = selectedEntry;
            // Turns the menu beep on and clears PressStartScreen's firstload and isPlaying static
            // flags; CasualEndScreen sets isPlaying back to true.
            MenuScreen.beepOn = true;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;

        }
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D bgWall;
        /// <summary>
        /// Rerolled on every Draw, giving offsets from 0 to 99 for the static texture.
        /// </summary>
        Random tvStaticMove = new Random();
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;

        Texture2D arrow;
        Texture2D stageList;
        Texture2D infoBox;
        Texture2D buttons;
        Texture2D locked;
        Texture2D stage1;
        Texture2D casual;

        /// <summary>
        /// Star images. noStar is always drawn first for Stage 1, and a rating image, if there is
        /// one, is drawn over it in the same rectangle.
        /// </summary>
        Texture2D noStar;
        Texture2D oneStar;
        Texture2D twoStar;
        Texture2D threeStar;

        SpriteFont font;

        /// <summary>
        /// Loads graphics content for this screen. This uses the shared ContentManager
        /// provided by the Game class, so the content will remain loaded forever.
        /// Whenever a subsequent MenuScreen tries to load this same content,
        /// it will just get back another reference to the already loaded data.
        /// </summary>
        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            tV = content.Load<Texture2D>("Backgrounds/TV");
            tvStatic = content.Load<Texture2D>("TVStatic");
            staticOverlay = content.Load<Texture2D>("StaticOverlay");
            bgWall = content.Load<Texture2D>("LevelSelect/BGWall");
            buttons = content.Load<Texture2D>("LevelSelect/Buttons");
            arrow = content.Load<Texture2D>("LevelSelect/Arrow");
            stageList = content.Load<Texture2D>("LevelSelect/StageList");
            infoBox = content.Load<Texture2D>("LevelSelect/InfoBox");
            locked = content.Load<Texture2D>("LevelSelect/Locked");
            // The texture held in stage1 is CasualTrialMode; it covers the info box when Stage 1
            // is selected.
            stage1 = content.Load<Texture2D>("LevelSelect/CasualTrialMode");
            casual = content.Load<Texture2D>("LevelSelect/Casual");
            noStar = content.Load<Texture2D>("LevelSelect/NoStar");
            oneStar = content.Load<Texture2D>("LevelSelect/OneStar");
            twoStar = content.Load<Texture2D>("LevelSelect/TwoStar");
            threeStar = content.Load<Texture2D>("LevelSelect/ThreeStar");

            // menuBeep is a field of the base class, assigned here along with the rest of the
            // content.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            font = content.Load<SpriteFont>("Fonts/stage");
        }


        /// <summary>
        /// Event handler for when the Stage 1 menu entry is selected.
        /// </summary>
        void stage0MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Hands four screens to LoadingScreen in one call, with the gameplay screen first and
            // IntroScreen last, and passes -1 to both the gameplay and get-ready screens.
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                                        new CasualTrialGameplayScreen(-1),
                                        new GetReadyScreen(-1),
                                        new TutorialScreen(),
                                        new IntroScreen());
        }

        /// <summary>
        /// The Stage 7 to Stage 2 entries have empty handlers, so selecting one leaves the menu as
        /// it is; Draw shows them with the locked image.
        /// </summary>
        void stage6MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }
        void stage5MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        void stage4MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        void stage3MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        void stage2MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }

        void stage1MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
        }


        /// <summary>
        /// Only defers to MenuScreen's cancel behaviour.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            base.OnCancel(playerIndex);
        }

        /// <summary>
        /// Draws the menu.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // The static offsets are rerolled here in Draw rather than in Update, so the jitter
            // changes once per drawn frame.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle screen = new Rectangle(0, 0, viewport.Width, viewport.Height);

            // Screen center, used as the draw position for the static overlay.
            Vector2 center = new Vector2(screen.Center.X, screen.Center.Y);
            
                

            spriteBatch.Begin();
            // Each panel is tinted by TransitionAlpha on all three colour channels, so it darkens
            // toward black during a transition.
            spriteBatch.Draw(bgWall, screen, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(stageList, new Rectangle(360, 175, stageList.Width, stageList.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(buttons, new Rectangle(358, 530, buttons.Width, buttons.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(casual, new Rectangle(956, 175, casual.Width, casual.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

            // Stage 1 is the only entry with real content: its mode image, a personal best and a
            // star rating.
            if (selectedEntry == 0)//Stage 1
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 472, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(stage1, new Rectangle(530, 175, stage1.Width, stage1.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 1", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                TimeSpan trialABestTotal = PressStartScreen.trialABest;
                // Built from Minutes, Seconds and Milliseconds; for example, 100.5 seconds gives
                // PERSONAL BEST: 01:40.500.
                string trialABestString = "PERSONAL BEST: " + trialABestTotal.Minutes.ToString("00") + ":" + trialABestTotal.Seconds.ToString("00") + "." + trialABestTotal.Milliseconds.ToString("000");   
                // A best time of one day or more is treated as no recorded time, and dashes are
                // printed instead.
                if (PressStartScreen.trialABest < TimeSpan.FromDays(1))
                {
                    spriteBatch.DrawString(font, trialABestString, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha)); 
                }
                else
                {
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                
                // Ratings for a best time t: over 110 s and under one day gives one star, over 95
                // s up to 110 s gives two, and 95 s or less gives three. So 120 s shows one star,
                // 100 s two and 90 s three, while a best of one day or more leaves only noStar.
                // Every rating image is sized with noStar's width and height.
                if (PressStartScreen.trialABest > TimeSpan.FromSeconds(110.0) && PressStartScreen.trialABest < TimeSpan.FromDays(1))
                { 
                    //less than 1 star time if under one day
                    spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                else if (PressStartScreen.trialABest <= TimeSpan.FromSeconds(110.0) && PressStartScreen.trialABest > TimeSpan.FromSeconds(95.0))
                {
                    //less than 2 star time
                    spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }

                else if (PressStartScreen.trialABest <= TimeSpan.FromSeconds(95.0))
                {
                    //less than 3 star time
                    spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                }
                
            }

            // The other entries share one layout: the arrow moves to that entry's row, the stage
            // label is written, and the locked image covers the info box. Arrow y runs from 184
            // for Stage 7 down the list to 422 for Stage 2, with Stage 1 lowest at 472.
            if (selectedEntry == 1)//Stage 7
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 184, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 7", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            if (selectedEntry == 2)//Stage 6
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 234, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 6", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            if (selectedEntry == 3)//Stage 5
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 282, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 5", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            if (selectedEntry == 4)//Stage 4
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 328, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 4", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            if (selectedEntry == 5)//Stage 3
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 375, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 3", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            if (selectedEntry == 6)//Stage 2
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 422, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 2", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            // The static is shifted up and left by the random offsets, and the overlay is centred
            // on screen with its origin at half its size. The TV frame is drawn untinted at the
            // end so it frames everything.
            if (OptionsMenuScreen.staticOn)
            {
                spriteBatch.Draw(tvStatic, new Rectangle(-tvStaticMoveX, -tvStaticMoveY, tvStatic.Width, tvStatic.Height), Color.White);
                spriteBatch.Draw(staticOverlay, center, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0f, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1.0f, SpriteEffects.None, 0f);
            }
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }



    }
}
