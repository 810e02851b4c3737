/*
 * A spinning saw hazard: the constructor loads a saw texture from the given sprite-set folder and
 * a shared cap texture, Update winds the rotation angle each frame, and Draw renders the rotated
 * saw with a fixed cap over it. Collision is a circle of radius 25 around the position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class Buzzsaw
    {
        private Texture2D texture;

        private Texture2D cap;

        private Vector2 origin;

        private Level level;

        private Vector2 position;

        public float RotationAngle;

        public Level Level
        {
            get { return level; }
        }

        public Vector2 Position
        {
            get { return position; }
        }

        /// <summary>
        /// Draw uses the texture centre as the origin, so Position is the saw's centre and this
        /// circle sits on the drawn saw.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(Position, 25.0f);
            }
        }

        public Buzzsaw(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;
            
            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            spriteSet = "Tiles/" + spriteSet + "/";
            // Load saw and cap textures.
            texture = Level.Content.Load<Texture2D>(spriteSet + "Buzzsaw");
            cap = Level.Content.Load<Texture2D>("Tiles/SawCap");

            origin = new Vector2(texture.Width / 2.0f, texture.Height / 2.0f);
        }

        public void Update(GameTime gameTime)
        {
            float delta = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            // The angle only ever decreases. C# % keeps the sign of the dividend, so the wrap
            // holds it between just above -2π and 0.
            RotationAngle -= delta;

            float circle = MathHelper.Pi * 2;

            RotationAngle %= circle;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {

            spriteBatch.Draw(texture, Position, null, Color.White,
                             RotationAngle, origin, 1.0f, SpriteEffects.None, 0.0f);

            // The cap is drawn with no rotation, so it stays still while the saw spins beneath it.
            spriteBatch.Draw(cap, new Vector2(Position.X + texture.Width / 2 - cap.Width / 2, Position.Y + texture.Height / 2 - cap.Height / 2), null, Color.White,
                            0.0f, origin, 1.0f, SpriteEffects.None, 0.0f);

        }


    }
}
