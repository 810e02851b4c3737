/*
 * Drives a retracting spike from a single countdown. Each Update subtracts elapsed time from
 * onTimer, and the range the timer falls in picks the animation, sets isOn and triggers a sound.
 * The timer starts at 7.5 s and, on reaching zero, restarts at 5 s. After a 2.5 s lead-in, the
 * spike repeats a 5 s cycle: down from 5 to 3 s, shaking until 2.5 s, up until 0.5 s, then shaking
 * up until 0.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class RetractSpikeDown
    {
        private Level level;

        Vector2 position;

        Rectangle localBounds;

        // Animations
        private Animation spikeUp;
        private Animation spikeDown;
        private Animation spikeUpStatic;
        private Animation spikeShake;
        private Animation spikeShakeUp;

        private AnimationPlayer sprite;

        /// <summary>
        /// True while the spike is up: set above 5 s and from 2.5 to 0.5 s, cleared from 5 to 3 s,
        /// and otherwise left as it was.
        /// </summary>
        public bool isOn;

        public TimeSpan onTimer;

        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) +localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) +localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        public RetractSpikeDown(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            isOn = false;

            // 7.5 s applies only to the first pass; every later pass restarts at 5 s.
            onTimer = TimeSpan.FromSeconds(7.5); 

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            // Load animated textures.
            spikeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUp1"), 0.02f, false, 5);
            spikeDown = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDown1"), 0.02f, false, 5);
            spikeUpStatic = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUpStatic"), 0.02f, false, 1);
            spikeShake = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShake"), 0.01f, true,4);
            spikeShakeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShakeUp"), 0.01f, true,4);

            sprite.PlayAnimation(spikeUpStatic);

            int width = spikeUp.FrameWidth;
            int left = (spikeUp.FrameWidth - width) / 2;
            int height = spikeUp.FrameHeight;
            // Height equals the frame height, so top works out to just 8: the box is the full
            // frame, shifted 8 pixels down.
            int top = (spikeUp.FrameHeight - height) + 8 ;

            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;

            //sound on

            // Once per move: on the frame the timer passes 2.5 s, and on the frame it passes or
            // starts again from 5 s.
            if ((onTimer > TimeSpan.FromSeconds(2.5) - gameTime.ElapsedGameTime && onTimer <= TimeSpan.FromSeconds(2.5)) || (onTimer <= TimeSpan.FromSeconds(5) && onTimer >= TimeSpan.FromSeconds(5) - gameTime.ElapsedGameTime))
            {
                // Each window is one frame wide. At 60 frames a second it is about 0.0167 s: a
                // timer of 2.49 fires, and the next value, 2.4733, does not.
                AudioManager.PlaySound("SpikeUp");
            }

            if (onTimer >TimeSpan.FromSeconds(2.5) && onTimer <= TimeSpan.FromSeconds(3))
            {
                sprite.PlayAnimation(spikeShake);
            }
            // Shake-up plays from 5.5 to 5 s and again below 0.5 s. The first range is only
            // reached in the 7.5 s lead-in, since later passes start at exactly 5 s.
            if (onTimer > TimeSpan.FromSeconds(5) && onTimer <= TimeSpan.FromSeconds(5.5) || (onTimer >= TimeSpan.FromSeconds(0) && onTimer < TimeSpan.FromSeconds(0.5)))
            {
                sprite.PlayAnimation(spikeShakeUp);
            }

            if (onTimer <= TimeSpan.FromSeconds(2.5) && onTimer >= TimeSpan.FromSeconds(0.5))
            {
                isOn = true;
                sprite.PlayAnimation(spikeUp);
            }
            if (onTimer > TimeSpan.FromSeconds(3) && onTimer <= TimeSpan.FromSeconds(5))
            {
                isOn = false;
                sprite.PlayAnimation(spikeDown);      
            }
            // Runs after the range checks, so this frame's checks used the old value. The
            // restarted 5 s is not above 5, so isOn keeps its true value until the next frame
            // falls into the down range.
            if (onTimer <= TimeSpan.FromSeconds(0))
            {
                onTimer = TimeSpan.FromSeconds(5);
            }

            // Only reached during the lead-in from 7.5 to 5 s, so the spike counts as up before
            // its first drop.
            if (onTimer > TimeSpan.FromSeconds(5))
            {
                isOn = true;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch,
                Position, SpriteEffects.None);
        }
    }
}
