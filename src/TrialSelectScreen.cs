/*
 * Shows the trial-mode stage list on a TV-styled background and starts a trial run when the first
 * entry is chosen. The constructor builds seven menu entries: entry 0 is Stage 1 and the rest run
 * from Stage 7 down to Stage 2. Each entry is wired to its own handler, but only the Stage 1
 * handler loads anything. Draw reads the inherited selectedEntry to place the arrow and fill the
 * info box. For Stage 1 it also shows the personal best and a star rating from
 * PressStartScreen.trialBest. When static is switched on in the options, a randomly offset static
 * texture and a centred overlay are drawn, then the TV frame goes on top.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class TrialSelectScreen : MenuScreen
    {
        Texture2D tV;
        Texture2D tvStatic;
        Texture2D bgWall;
        /// <summary>
        /// Offsets from 0 to 99, rolled again on every Draw, that shift the static texture up and
        /// left by a new amount each frame.
        /// </summary>
        public int tvStaticMoveX;
        public int tvStaticMoveY;
        Texture2D staticOverlay;
        Texture2D arrow;
        Texture2D stageList;
        Texture2D infoBox;
        Texture2D buttons;
        Texture2D locked;
        Texture2D stage1;
        Texture2D hardcore;
        Texture2D noStar;
        Texture2D oneStar;
        Texture2D twoStar;
        Texture2D threeStar;
        Random tvStaticMove = new Random();
        SpriteFont font;

        /// <summary>
        /// The given index is copied into the base class's selection, so the arrow starts on that
        /// entry.
        /// </summary>
        public TrialSelectScreen(int selectedEntry)
            : base("")
        {
            // Half-second fades both ways. TransitionAlpha, which tints most draws below, follows
            // these fades.
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            var stage0MenuEntry = new MenuEntry("Stage 1");
            var stage6MenuEntry = new MenuEntry("Stage 7");
            var stage5MenuEntry = new MenuEntry("Stage 6");
            var stage4MenuEntry = new MenuEntry("Stage 5");
            var stage3MenuEntry = new MenuEntry("Stage 4");
            var stage2MenuEntry = new MenuEntry("Stage 3");
            var stage1MenuEntry = new MenuEntry("Stage 2");

            stage0MenuEntry.Selected += stage0MenuEntrySelected;
            stage6MenuEntry.Selected += stage6MenuEntrySelected;
            stage5MenuEntry.Selected += stage5MenuEntrySelected;
            stage4MenuEntry.Selected += stage4MenuEntrySelected;
            stage3MenuEntry.Selected += stage3MenuEntrySelected;
            stage2MenuEntry.Selected += stage2MenuEntrySelected;
            stage1MenuEntry.Selected += stage1MenuEntrySelected;

            // Add order sets the index Draw sees: Stage 1 is 0, Stage 7 is 1, and so on down to
            // Stage 2 at 6. The arrow Y values run from 184 for index 1 to 472 for index 0, so
            // Stage 1 is the lowest drawn row.
            MenuEntries.Add(stage0MenuEntry);
            MenuEntries.Add(stage6MenuEntry);
            MenuEntries.Add(stage5MenuEntry);
            MenuEntries.Add(stage4MenuEntry);
            MenuEntries.Add(stage3MenuEntry);
            MenuEntries.Add(stage2MenuEntry);
            MenuEntries.Add(stage1MenuEntry);

            this.selectedEntry = selectedEntry;
            // Sets shared static flags: menu beeps on, and both of PressStartScreen's flags
            // cleared.
            MenuScreen.beepOn = true;
            PressStartScreen.firstload = false;
            PressStartScreen.isPlaying = false;
            
        }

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
            stage1 = content.Load<Texture2D>("LevelSelect/TrialMode");
            hardcore = content.Load<Texture2D>("LevelSelect/Hardcore");
            noStar = content.Load<Texture2D>("LevelSelect/NoStar");
            oneStar = content.Load<Texture2D>("LevelSelect/OneStar");
            twoStar = content.Load<Texture2D>("LevelSelect/TwoStar");
            threeStar = content.Load<Texture2D>("LevelSelect/ThreeStar");
            // menuBeep is declared outside this class and is only assigned here.
            menuBeep = content.Load<SoundEffect>("Sounds/MenuBeep");
            font = content.Load<SpriteFont>("Fonts/stage");
        }
        /// <summary>
        /// Hands off to LoadingScreen with the trial gameplay, get-ready, tutorial and intro
        /// screens. The same -1 goes to both numbered screens.
        /// </summary>
        void stage0MenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            LoadingScreen.Load(ScreenManager, true, ControllingPlayer,
                new TrialGameplayScreen(-1),
                new GetReadyScreen(-1),
                new TutorialScreen(),
                new IntroScreen());
        }
        /// <summary>
        /// The handlers for Stages 7 through 2 have empty bodies, so choosing those entries does
        /// nothing; Draw shows them with the locked image.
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

        
        

        protected override void OnCancel(PlayerIndex playerIndex)
        {
            
            // Cancel behaviour comes entirely from MenuScreen.
            base.OnCancel(playerIndex);
           
            
        }


        public override void Draw(GameTime gameTime)
        {
            
            // Next(0, 100) excludes its upper bound, so each offset is 0 to 99.
            tvStaticMoveX = tvStaticMove.Next(0, 100);
            tvStaticMoveY = tvStaticMove.Next(0, 100);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Rectangle viewportRect = new Rectangle(0, 0, viewport.Width, viewport.Height);
            Vector2 viewportCenter = new Vector2(viewportRect.Center.X, viewportRect.Center.Y);
            
            spriteBatch.Begin();
            // Red, green and blue all take TransitionAlpha with alpha left full, so the screen
            // fades toward black during transitions rather than becoming see-through.
            spriteBatch.Draw(bgWall, viewportRect, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(stageList, new Rectangle(360, 175, stageList.Width, stageList.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(infoBox, new Rectangle(530, 175, infoBox.Width, infoBox.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            spriteBatch.Draw(buttons, new Rectangle(358, 530, buttons.Width, buttons.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            // The hardcore panel is drawn for every selection, before the per-entry branches.
            spriteBatch.Draw(hardcore, new Rectangle(956, 175, hardcore.Width, hardcore.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            

            // Each selection draws the arrow beside its row and a stage title at the same point.
            // Every stage except Stage 1 covers the info box with the locked image.
            if(selectedEntry == 0)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 472, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha,TransitionAlpha));
                // The trial image is drawn over the plain info box at the same position.
                spriteBatch.Draw(stage1, new Rectangle(530, 175, stage1.Width, stage1.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 1", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(noStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                // Built as mm:ss.fff from the TimeSpan parts; e.g. 1 min 42.5 s gives 01:42.500.
                // Hours are not shown.
                string personalBest = "PERSONAL BEST: " + PressStartScreen.trialBest.Minutes.ToString("00") + ":" + PressStartScreen.trialBest.Seconds.ToString("00") + "." + PressStartScreen.trialBest.Milliseconds.ToString("000");
                // A best of one day or more counts as no record, so dashes are shown instead.
                if (PressStartScreen.trialBest < TimeSpan.FromDays(1d))
                    spriteBatch.DrawString(font, personalBest, new Vector2(587, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                else
                    spriteBatch.DrawString(font, "PERSONAL BEST: --:--", new Vector2(613, 331), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));

                // One star above 110 s, two from just over 95 up to 110, and three at 95 or below;
                // e.g. 100 s gives two. A best of one day or more matches no branch, leaving only
                // the empty stars. Each star image is sized using the no-star texture.
                if (PressStartScreen.trialBest > TimeSpan.FromSeconds(110) && PressStartScreen.trialBest < TimeSpan.FromDays(1))
                    { spriteBatch.Draw(oneStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha)); }
                else if (PressStartScreen.trialBest <= TimeSpan.FromSeconds(110) && PressStartScreen.trialBest > TimeSpan.FromSeconds(95))
                    { spriteBatch.Draw(twoStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha)); }
                else if (PressStartScreen.trialBest <= TimeSpan.FromSeconds(95))
                    { spriteBatch.Draw(threeStar, new Rectangle(637, 364, noStar.Width, noStar.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha)); }
                
            }
            if(selectedEntry == 1)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 184, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 7", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            if(selectedEntry == 2)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 234, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 6", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            if(selectedEntry == 3)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 282, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 5", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            if(selectedEntry == 4)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 328, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 4", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            if(selectedEntry == 5)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 375, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 3", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }
            if(selectedEntry == 6)
            {
                spriteBatch.Draw(arrow, new Rectangle(290, 422, arrow.Width, arrow.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.DrawString(font, "STAGE 2", new Vector2(699, 195), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
                spriteBatch.Draw(locked, new Rectangle(530, 175, locked.Width, locked.Height), new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha));
            }

            // Static is drawn after the menu so it covers it. The TV frame is drawn last at its
            // own size from the origin, so it sits above everything.
            if (OptionsMenuScreen.staticOn)
            {
                // Tinted White rather than with TransitionAlpha, so the static does not fade
                // during transitions.
                spriteBatch.Draw(tvStatic, new Rectangle(-(tvStaticMoveX), -(tvStaticMoveY),
                    tvStatic.Width, tvStatic.Height), Color.White);
                // Using half the overlay's size as the origin centres it on the viewport at scale
                // 1.
                spriteBatch.Draw(staticOverlay, viewportCenter, null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(staticOverlay.Width / 2, staticOverlay.Height / 2), 1, SpriteEffects.None, 0);
            }
            spriteBatch.Draw(tV, new Rectangle(0, 0, tV.Width, tV.Height), Color.White);
            spriteBatch.End();
        }
    }
}
