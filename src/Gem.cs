/*
 * A collectible gem that plays a looping spin animation. Update rebuilds its hit circle every
 * frame, and outside the demo the circle gets larger while the player moves fast. OnCollected
 * plays a sound except in the demo. BoundingCircle is only assigned in Update, so it keeps its
 * default value until the first Update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;

namespace OCD
{
    class Gem
    {
        #region Fields
        private Animation spin;
        public AnimationPlayer sprite;
        private Vector2 origin;
        private SoundEffect collectedSound;

        private Level level;

        private Vector2 position;

        /// <summary>
        /// Recomputed every Update; its centre sits half a frame height above Position.
        /// </summary>
        public Circle BoundingCircle;
        #endregion

        #region Properties
        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get
            {
                return position;
            }
        }
        #endregion
        #region Initialisation
        public Gem(Level level, Vector2 position, string spriteSet) 
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            spin = new Animation(Level.Content.Load<Texture2D>(spriteSet + "Gem"), 0.1f, true, 9);
            // The frame centre is computed here but is not passed to Draw.
            origin = new Vector2(spin.FrameWidth / 2.0f, spin.FrameHeight / 2.0f);
            collectedSound = Level.Content.Load<SoundEffect>(@"Sounds/GemCollected");
            sprite.PlayAnimation(spin);
        }
        public void Update(GameTime gameTime)
        {
            //gem collision is larger while the player moves fast outside the demo
            if (!level.isDemo)
            {
                // Fast means rising faster than 1300, falling faster than 800, or moving sideways
                // faster than 600 either way. For a 34-pixel frame, the radius is 40 when the
                // player is fast and 34 / 1.7 = 20 otherwise.
                if (level.Player.velocity.Y < -1300 || level.Player.velocity.Y > 800 || level.Player.velocity.X > 600 || level.Player.velocity.X < -600) 
                {
                    BoundingCircle = new Circle(new Vector2(Position.X, Position.Y - (spin.FrameHeight / 2)), spin.FrameHeight + 6);
                }           
                else
                {
                    BoundingCircle = new Circle(new Vector2(Position.X, Position.Y - (spin.FrameHeight / 2)), spin.FrameHeight / 1.7f);
                }
            }
            else if (level.isDemo)
            {
                // The demo always uses the smaller radius, whatever the player's speed.
                BoundingCircle = new Circle(new Vector2(Position.X, Position.Y - (spin.FrameHeight / 2)), spin.FrameHeight / 1.7f);
            }
        }

        public void OnCollected(Player collectedBy)
        {
            // Collection in the demo is silent.
            if (!level.isDemo)
            {
                collectedSound.Play();
            }
        }
        #endregion
        #region Drawing
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws through the animation player at Position with no flip.
            sprite.Draw(gameTime, spriteBatch, Position, SpriteEffects.None);
        }
        #endregion
    }
}
