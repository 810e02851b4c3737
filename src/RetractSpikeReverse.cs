#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace OCD
{
    /// <summary>
    /// A spike which shakes, rises and retracts again on a repeating timer.
    /// </summary>
    class RetractSpikeReverse
    {
        #region Fields

        Level level;

        Vector2 position;
        Rectangle localBounds;

        Animation spikeUp;
        Animation spikeDownStatic;
        Animation spikeDown;
        Animation spikeShake;
        Animation spikeShakeUp;

        // Spike timing
        public bool isOn;
        /// <summary>
        /// Counts down. Update reads fixed windows from it and resets it to 5 seconds at zero.
        /// </summary>
        public TimeSpan onTimer;

        AnimationPlayer sprite;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the level which owns this spike.
        /// </summary>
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
                int left = (int)Math.Round(Position.X - sprite.Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        #endregion

        public RetractSpikeReverse(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            // Initialize spike
            this.isOn = false;
            // The first cycle starts at 7.5 s, so the spike rests down for about 2.5 s before the
            // first shake. Every later cycle is 5 s.
            this.onTimer = TimeSpan.FromSeconds(7.5);

            LoadContent(spriteSet);
        }
        #region Content
        /// <summary>
        /// Loads the spike animations and calculates the bounds.
        /// </summary>
        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            // Load animations.
            spikeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUp1"), 0.02f, false, 5);
            spikeDownStatic = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDownStatic"), 0.02f, false, 1);
            spikeDown = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDown1"), 0.02f, false, 5);
            spikeShake = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShake"), 0.01f, true, 4);
            spikeShakeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShakeUp"), 0.01f, true, 4);

            // Holds the static down frame until the first timed window in Update is reached.
            sprite.PlayAnimation(spikeDownStatic);

            // Calculate bounds within texture size.
            int width = spikeUp.FrameWidth;
            // Width and height equal the full frame, so left and top are 0 and the bounds cover
            // the whole frame.
            int left = (spikeUp.FrameWidth - width) / 2;

            int height = spikeUp.FrameHeight;
            int top = spikeUp.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }
        #endregion

        #region Update and Draw

        /// <summary>
        /// Advances the spike timer and plays the matching animation and sound.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            // Animation Timers.
            onTimer -= gameTime.ElapsedGameTime;
            // Timeline in each 5 s cycle (remaining time): the rise sound plays once on the first
            // frame below 5 s, 5–3 s spike up and isOn true, 3–2.5 s shaking up, the retract sound
            // plays once on the frame that passes 2.5 s, 2.5–0.5 s spike down and isOn false,
            // 0.5–0 s shaking.
            if (onTimer > TimeSpan.FromSeconds(2.5) - gameTime.ElapsedGameTime && onTimer <= TimeSpan.FromSeconds(2.5) || (onTimer <= TimeSpan.FromSeconds(5) && onTimer >= TimeSpan.FromSeconds(5) - gameTime.ElapsedGameTime))
            {
                AudioManager.PlaySound("SpikeUp");
            }
            if (onTimer > TimeSpan.FromSeconds(2.5) && onTimer <= TimeSpan.FromSeconds(3))
            {
                sprite.PlayAnimation(spikeShakeUp);
            }

            // The 5–5.5 s part of this window is reached only in the first 7.5 s cycle.
            if (onTimer > TimeSpan.FromSeconds(5) && onTimer <= TimeSpan.FromSeconds(5.5) || onTimer >= TimeSpan.Zero && onTimer < TimeSpan.FromSeconds(0.5))
            {
                sprite.PlayAnimation(spikeShake);
            }

            if (onTimer > TimeSpan.FromSeconds(3) && onTimer <= TimeSpan.FromSeconds(5))
            {
                isOn = true;
                sprite.PlayAnimation(spikeUp);
            }

            if (onTimer <= TimeSpan.FromSeconds(2.5) && onTimer >= TimeSpan.FromSeconds(0.5))
            {
                isOn = false;
                sprite.PlayAnimation(spikeDown);
            }

            // The reset applies after the checks, so a frame that overshoots zero shows the state
            // for zero before wrapping to 5 s.
            if (onTimer <= TimeSpan.Zero)
            {
                onTimer = TimeSpan.FromSeconds(5);
            }
        }

        /// <summary>
        /// Draws the spike.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }

        #endregion
    }
}
