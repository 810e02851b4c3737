/*
 * Passes a PlayerIndex to event handlers such as the menu Selected handlers; PressStartScreen
 * reads it to choose which player the main menu is opened for. The value is set once in the
 * constructor and is only exposed through a getter.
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
    class PlayerIndexEventArgs : EventArgs
    {
        private PlayerIndex playerIndex;
        /// <summary>
        /// Constructor.
        /// </summary>
        public PlayerIndexEventArgs(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }
        /// <summary>
        /// Gets the player index.
        /// </summary>
        public PlayerIndex PlayerIndex
        {
            get { return playerIndex; }
        }
    }
}
