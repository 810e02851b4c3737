/*
 * Runs a spike on a repeating countdown that drives which animation plays and whether isOn is set.
 * The spike shakes from 5.5 to 5 s and is raised with isOn true from 5 to 3 s. It shakes again
 * from 3 to 2.5 s, then lowers with isOn false from 2.5 to 0.5 s, with a last shake below 0.5 s. A
 * sound cue plays as the timer crosses 5 s and 2.5 s. BoundingRectangle gives the hit area from
 * Position, the sprite origin and local bounds.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class RetractSpikeReverseDown
    {
        Level level;
        Vector2 position;
        Rectangle localBounds;
        

        Animation spikeUp;
        Animation spikeDownStatic;
        Animation spikeDown;
        Animation spikeShake;
        Animation spikeShakeUp;
        public bool isOn;

        AnimationPlayer sprite;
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

                int left = (int)Math.Round(Position.X - sprite.Origin.X) +
               localBounds.X;
                int top = (int)Math.Round(Position.Y - sprite.Origin.Y) +
                    localBounds.Y;
                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }

      
        public RetractSpikeReverseDown(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;
            isOn = false;
            // Starting at 7.5 s instead of the 5 s reset value keeps the spike in its static pose
            // for 2 s before the first shake.
            onTimer = TimeSpan.FromSeconds(7.5d);
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            spikeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeUp1"), 0.02f, false, 5);
            spikeDownStatic = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDownStatic"), 0.02f, false, 1);
            spikeDown = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeDown1"), 0.02f, false, 5);
            spikeShake = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShake"), 0.01f, true, 4);
            spikeShakeUp = new Animation(Level.Content.Load<Texture2D>(spriteSet + "RetractSpikeShakeUp"), 0.01f, true, 4);


            sprite.PlayAnimation(spikeDownStatic);

            int width = spikeUp.FrameWidth;
            // Width equals the frame width, so left is always 0. Top works out to 8, which pushes
            // the hit box 8 pixels below the frame top.
            int left = (spikeUp.FrameWidth - width) / 2;
            int height = spikeUp.FrameHeight;
            int top = spikeUp.FrameHeight - height + 8;

            localBounds = new Rectangle(left, top, width, height);
        }
        public void Update(GameTime gameTime)
        {
            onTimer -= gameTime.ElapsedGameTime;

            // The sound window is one frame wide, the frame that passes 2.5 s for the sink and 5 s
            // for the rise, so the cue plays once per move.
            if (onTimer > TimeSpan.FromSeconds(2.5d) - gameTime.ElapsedGameTime && onTimer <= TimeSpan.FromSeconds(2.5d) ||
                onTimer <= TimeSpan.FromSeconds(5d) && onTimer >= TimeSpan.FromSeconds(5d) - gameTime.ElapsedGameTime)
            {
                AudioManager.PlaySound("SpikeUp");
            }

            // The phase ranges do not overlap, so at most one animation is started per Update. For
            // example, at 4 s only spikeUp plays and isOn becomes true.
            if (onTimer > TimeSpan.FromSeconds(2.5d) && onTimer <= TimeSpan.FromSeconds(3d))
            {
                sprite.PlayAnimation(spikeShakeUp);
                
            }
            if (onTimer > TimeSpan.FromSeconds(5) && onTimer <= TimeSpan.FromSeconds(5.5d) || onTimer >= TimeSpan.FromSeconds(0d) && onTimer < TimeSpan.FromSeconds(.5d))
            {
                sprite.PlayAnimation(spikeShake);
            }
            if (onTimer > TimeSpan.FromSeconds(3) && onTimer <= TimeSpan.FromSeconds(5))
            {
                isOn = true;
                sprite.PlayAnimation(spikeUp);
            }
            if (onTimer <= TimeSpan.FromSeconds(2.5d) && onTimer >= TimeSpan.FromSeconds(0.5d))
            {
                isOn = false;
                sprite.PlayAnimation(spikeDown);
            }
            // Resets to 5 s rather than 7.5 s, so later cycles have no idle lead-in. Any overshoot
            // below zero is dropped, e.g. -0.01 s becomes exactly 5 s.
            if (onTimer <= TimeSpan.FromSeconds(0d))
            {
                onTimer = TimeSpan.FromSeconds(5d);
            }
            
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws at Position unflipped, using whichever animation Update last started.
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
            }
        
    }
}
