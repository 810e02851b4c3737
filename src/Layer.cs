/*
 * Draws one background texture as a parallax layer: the constructor loads basePath + "_0" and
 * stores a scroll rate, and Draw scales the camera position by that rate and tiles the texture in
 * a 2x2 grid so the view stays covered while it scrolls.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace OCD
{
    /// <summary>
    /// A layer is background layer
    /// </summary>
    internal class Layer
    {
        public Texture2D[] Textures
        {
            get;
            private set;
        }

        public float ScrollRate
        {
            get;
            private set;
        }

        public Layer(ContentManager content, string basePath, float scrollRate)
        {
            // Only one texture is loaded, so every modulo by Textures.Length in Draw selects index
            // 0.
            Textures = new Texture2D[1];
            for (int i = 0; i < 1; i++)
                Textures[i] = content.Load<Texture2D>(basePath + "_" + i);

            ScrollRate = scrollRate;
        }

        public void Draw(SpriteBatch spriteBatch, float cameraPositionXAxis, float cameraPositionYAxis)
        {
            int width = Textures[0].Width;
            int height = Textures[0].Height;

            float currentPositionXAxis = cameraPositionXAxis * ScrollRate;
            float currentPositionYAxis = cameraPositionYAxis * ScrollRate;

            int leftTextureIndex = (int)Math.Floor(currentPositionXAxis / width);
            int rigtTextureIndex = leftTextureIndex + 1;
            int topTextureIndex = (int)Math.Floor(currentPositionYAxis / height);

            // Keeps the fractional part of the scrolled position within one tile, giving an offset
            // in (-width, 0]; e.g. width 800, camera X 1000, rate 0.5: position 500, index 0,
            // offset -500, so tiles land at -500 and 300.
            currentPositionXAxis = ((currentPositionXAxis / width) - leftTextureIndex) * -width;
            currentPositionYAxis = ((currentPositionYAxis / height) - topTextureIndex) * -height;

            spriteBatch.Draw(Textures[leftTextureIndex % Textures.Length], new Vector2(currentPositionXAxis, currentPositionYAxis), Color.White);
            spriteBatch.Draw(Textures[rigtTextureIndex % Textures.Length], new Vector2(currentPositionXAxis + width, currentPositionYAxis), Color.White);
            spriteBatch.Draw(Textures[leftTextureIndex % Textures.Length], new Vector2(currentPositionXAxis, currentPositionYAxis + height), Color.White);
            spriteBatch.Draw(Textures[rigtTextureIndex % Textures.Length], new Vector2(currentPositionXAxis + width, currentPositionYAxis + height), Color.White);
        }
    }
}
