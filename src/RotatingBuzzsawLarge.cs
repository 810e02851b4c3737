/*
 * Moves a large saw blade around a fixed pivot on a swinging arm. Update advances the arm angle
 * and the blade's own spin from the elapsed milliseconds and recomputes bladePosition. Draw and
 * BoundingCircle both read bladePosition, so they reflect the latest Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class RotatingBuzzsawLarge
    {
        Texture2D arm;
        Texture2D texture;
        Vector2 origin;

        private Level level;

        public Level Level
        {
            get { return level; }
        }

        private Vector2 position;

        public Vector2 Position
        {
            get { return position; }
        }

        public Vector2 bladePosition;

        /// <summary>
        /// Gets the bounding circle.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(bladePosition, 40);
            }
        }

        public float sawAngle;
        public float rotationAngle;

        public RotatingBuzzsawLarge(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            // The pivot is stored 30 pixels above the given position.
            this.position = position = new Vector2(position.X, position.Y- 30);

            LoadContent(spriteSet);
        }


        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";

            texture = Level.Content.Load<Texture2D>(spriteSet + "BuzzsawLarge");
            arm = Level.Content.Load<Texture2D>("Tiles/RotationArmLarge");

            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
        }

        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            float circle = MathHelper.TwoPi;

            // rotationAngle grows by milliseconds/600 radians each frame. That is about 1.67
            // rad/s, or one full turn in roughly 3.8 s.
            rotationAngle += elapsed / 600;
            rotationAngle %= circle;

            sawAngle -= elapsed;
            sawAngle %= circle;

            // Bulid helper variables.
            float cosine = (float)Math.Cos(rotationAngle);
            // Screen Y points down, so a growing angle carries the blade clockwise on a circle of
            // radius 200 around the pivot.
            float sine = (float)Math.Sin(rotationAngle);

            //calculating saw position
            bladePosition = new Vector2((Position.X + 200 * cosine), (Position.Y + 200 *sine));

        }

        /// <summary>
        /// Draws the saw blade.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
           
            spriteBatch.Draw(texture, bladePosition, null, Color.White, sawAngle, origin, 1, 0, 0.0f);
            // The arm turns around the pivot by the same rotationAngle that places the blade,
            // using (8.5, 13.5) in its texture as the rotation point.
            spriteBatch.Draw(arm, Position, null, Color.White, rotationAngle, new Vector2(8.5f, 13.5f), 1, 0, 0.0f);
        }
    }
}
