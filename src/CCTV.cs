/*
 * A wall camera that swivels toward the player. Each Update it turns a limited step toward a point
 * half the player's bounding height above the player's position. TurnToFace works out the shortest
 * signed turn, caps it at cameraTurnSpeed, and uses WrapAngle to keep the angles within [-π, π].
 * Draw renders an unrotated backing sprite and then the rotated camera sprite, both centred on
 * Position.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace OCD
{
    class CCTV
    {
        /// <summary>
        /// Radians per Update call rather than per second, so the turn rate depends on the frame
        /// rate: at 60 calls a second it is 1.5 rad/s.
        /// </summary>
        const float cameraTurnSpeed = 0.025f;

        Texture2D cameraTexture;
        Texture2D cameraBehind;

        Vector2 position;
        Rectangle localBounds;

        Level level;

        public Vector2 Position
        {
            get { return position; }
        }

        public Rectangle BoundingRectangle
        {
            get
            {
                // Position minus Origin gives the texture's top-left corner, and localBounds then
                // offsets and sizes the box from there.
                int left = (int)Math.Round(Position.X - Origin.X) + localBounds.X;
                int top = (int)Math.Round(Position.Y - Origin.Y) + localBounds.Y;

                return new Rectangle(left, top, localBounds.Width, localBounds.Height);
            }
        }
        public Level Level
        {
            get { return level; }
        }

        /// <summary>
        /// Filled in LoadContent using integer division, so a 33-pixel-wide texture gives an origin
        /// X of 16.
        /// </summary>
        Vector2 Origin = new Vector2();
        /// <summary>
        /// Starts pointing along +Y, which is straight down in screen coordinates where Atan2 is
        /// measured.
        /// </summary>
        float cameraAngle = MathHelper.PiOver2;

        public CCTV(Level level, Vector2 position, string spriteSet)
        {
            this.level = level;
            this.position = position;

            LoadContent(spriteSet);
        }

        public void LoadContent(string spriteSet)
        {
            // The sprite set path is used only for the backing texture; the camera itself loads
            // from a fixed path.
            spriteSet = "Tiles/" + spriteSet + "/";
            //rezise camera
            cameraTexture = Level.Content.Load<Texture2D>("Tiles/Camera");
            cameraBehind = Level.Content.Load<Texture2D>(spriteSet + "CameraBehind");
            // The 1.0 factors make the bounds the full texture, so left and top both come out as
            // 0.
            int width = (int)(cameraTexture.Width * 1.0);
            int left = (cameraTexture.Width - width) / 2;
            int height = (int)(cameraTexture.Height * 1.0);
            int top = cameraTexture.Height - height;
            localBounds = new Rectangle(left, top, width, height);

            Origin.X = cameraTexture.Width / 2;
            Origin.Y = cameraTexture.Height / 2;
        }

        public void Update(GameTime gameTime)
        {
            // Aims at the player's X and at a Y raised by half the player's bounding height.
            cameraAngle = TurnToFace(Position, new Vector2(level.Player.Position.X, level.Player.Position.Y - level.Player.BoundingRectangle.Height/2), cameraAngle, cameraTurnSpeed);

        }
        //camera math
        private static float TurnToFace(Vector2 position, Vector2 faceThis, float currentAngle, float turnSpeed)
        {
            // consider the position we want to face, and our current position
            float x = faceThis.X - position.X;
            float y = faceThis.Y - position.Y;

            // get the angle of the vector between those two points
            float desiredAngle = (float)Math.Atan2(y, x);

            // so we know how close we are to that angle
            float difference = WrapAngle(desiredAngle - currentAngle);

            // Caps the step at turnSpeed. With a desired angle of 1.0 and a current angle of 0.9,
            // the 0.1 gap becomes 0.025 and the new angle is 0.925.
            difference = MathHelper.Clamp(difference, -turnSpeed, turnSpeed);

            // adjust our turret angle so that we are turning towards the ideal angle, but we only 
            // turn at most turnSpeed
            return WrapAngle(currentAngle + difference);
        }
        /// <summary>
        /// Adds or subtracts 2π in a loop until the value is inside [-π, π]. For example, a raw
        /// difference of -6.0 becomes about +0.283, so the camera turns the short way across ±π.
        /// </summary>
        private static float WrapAngle(float radians)
        {
            while (radians < -MathHelper.Pi)
            {
                radians += MathHelper.TwoPi;
            }
            while (radians > MathHelper.Pi)
            {
                radians -= MathHelper.TwoPi;
            }
            return radians;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The backing is drawn first and unrotated, so the rotating camera appears on top of
            // it.
            spriteBatch.Draw(cameraBehind, Position, null, Color.White, 0.0f, Origin, 1.0f, SpriteEffects.None, 0f);
            spriteBatch.Draw(cameraTexture, Position, null, Color.White, cameraAngle, Origin, 1.0f, SpriteEffects.None, 0f);
            
        }
    }
}
