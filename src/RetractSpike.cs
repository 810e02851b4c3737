/*
 * A spike that retracts and extends on a timer. Update counts onTimer down and, from the window it
 * falls in, plays a sound, picks the animation and sets isOn, which is true while the spike is up.
 * The first cycle runs 7.5 s; after that the timer restarts from 5 s.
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
    class RetractSpike
    {
        Level level;

        public Level Level
        {
            get { return level; }
        }

        Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        Rectangle localBounds;
        
        public Rectangle BoundingRectangle
        {
            get
            {
                int left = (int)Math.Round(Position.X - sprite.Origin.X) +
                    localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) +
                    localBounds.Y;
                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

        //animation
        Animation spikeUp;
        Animation spikeDown;
        Animation spikeUpStatic;
        Animation spikeShake;
        Animation spikeShakeUp;
        AnimationPlayer sprite;


        public bool isOn;
        /// <summary>
        /// Starts at 7.5 s, so the spike stays up with its static image for the first 2 s before
        /// the regular 5-second cycle begins.
        /// </summary>
        public TimeSpan onTimer;

        public RetractSpike(Level level, Vector2 position, String spriteSet)
        {
            this.level = level;
            this.position = position;
            isOn = false;
            onTimer = TimeSpan.FromSeconds(7.5f);

            LoadContent(spriteSet);
        }

        public void LoadContent(String spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            spikeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUp1"), 0.02f, false, 5);
            spikeDown = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDown1"), 0.02f, false, 5);
            spikeUpStatic = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUpStatic"), 0.02f, false, 1);
            spikeShake = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShake"), 0.01f, true, 4);
            spikeShakeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShakeUp"), 0.01f, true, 4);

            // The spike shows this image until Update first enters a window below 5.5 s.
            sprite.PlayAnimation(spikeUpStatic);

            // Calculate bounds within texture size.            
            int width = spikeUp.FrameWidth;
            int left = (spikeUp.FrameWidth - width) / 2;
            int height = spikeUp.FrameHeight;
            int top = spikeUp.FrameHeight - height;
            localBounds = new Rectangle(left, top, width, height);
        }

        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;
            // The sound fires once just before each move: on the frame the timer passes 2.5 s, and
            // on the frame it passes or starts again from 5.0 s.
            if(onTimer > TimeSpan.FromSeconds(2.5f) - gameTime.ElapsedGameTime && onTimer <= TimeSpan.FromSeconds(2.5f) || onTimer <= TimeSpan.FromSeconds(5.0f) && onTimer >= TimeSpan.FromSeconds(5.0f) - gameTime.ElapsedGameTime)
            {
                AudioManager.PlaySound("SpikeUp");
            }
            // Shaking from 3.0 to 2.5 s leaves isOn false, as it was set during 5.0–3.0 s.
            if (onTimer > TimeSpan.FromSeconds(2.5f) && onTimer <= TimeSpan.FromSeconds(3.0f))
            {
                sprite.PlayAnimation(spikeShake);
            }
            // The 5.5–5.0 s part is reached only on the first pass, since resets go to exactly 5.0
            // s. The 0.5–0 s part keeps isOn true from the up window.
            if(onTimer > TimeSpan.FromSeconds(5.0f) && onTimer <= TimeSpan.FromSeconds(5.5f) || onTimer >= TimeSpan.FromSeconds(0.0f) && onTimer < TimeSpan.FromSeconds(0.5f))
            {
                sprite.PlayAnimation(spikeShakeUp);
            }
            // Up for 2 s each cycle. With the shake that follows, isOn stays true from 2.5 s until
            // the reset.
            if (onTimer <= TimeSpan.FromSeconds(2.5f) && onTimer >= TimeSpan.FromSeconds(0.5f))
            {
                isOn = true;
                sprite.PlayAnimation(spikeUp);
            }
            // Down for 2 s, so a regular cycle is 2 s down, 0.5 s shake, 2 s up and 0.5 s shake.
            if(onTimer > TimeSpan.FromSeconds(3.0f) && onTimer <= TimeSpan.FromSeconds(5.0f))
            {
                isOn = false;
                sprite.PlayAnimation(spikeDown);
            }
            // Resetting after the checks leaves this frame's animation unchanged; the next frame
            // falls into the down window.
            if(onTimer <= TimeSpan.Zero)
            {
                onTimer = TimeSpan.FromSeconds(5.0f);
            }
            // True only during the first 7.5→5.0 s stretch, so the spike counts as up from the
            // start.
            if (onTimer > TimeSpan.FromSeconds(5.0f))
            {
                isOn = true;
            }
        }
        
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
    }
}
