using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

/*
 * Scroll vertically a backgrd image from last line back to first.
 * This will make it appear to scroll in the opposite direction.
 */
namespace AsterDodge
{
    /// <summary>
    /// Each Draw copies an SWidth x SHeight window from the texture, starting at row scrollPos. The
    /// window reaches scrollPos + SHeight, so the texture needs to be tall enough for that.
    /// </summary>
    public class ScrollBackdrop
    {
        public Texture2D Texture { get; set; }
        public int SHeight { get; set; }
        public int SWidth { get; set; }

        float scrollPos;
        int framesToUpdate;
        int updateCount;

        public ScrollBackdrop(GraphicsDevice device, Texture2D texture, int width, int height, int aFramesToUpdate)
        {
            SetValues(device, texture, width, height, aFramesToUpdate);
        }
        // internal func to store vals
        private void SetValues(GraphicsDevice device, Texture2D texture, int width, int height,
            int aFramesToUpdate)
        {
            Texture = texture;
            SHeight = height;
            SWidth = width;
            scrollPos = 0;

            framesToUpdate = aFramesToUpdate; // will update every X frames
            updateCount = 0;
        }
        // adjust scroll pos based on elapsed time since last update
        public void Update(GameTime gt)
        {
            updateCount++;
            // With framesToUpdate of 1, every call moves the scroll. With 3, only every third call
            // does.
            if (updateCount < framesToUpdate)
                return;

            updateCount = 0;
            // Moving the window up the texture makes the image appear to move down. At 60 updates
            // per second, 16.7 ms / 20 is about 0.83 pixels per update, or 50 pixels per second.
            scrollPos -= (float)(gt.ElapsedGameTime.TotalMilliseconds / 20);
            // Below zero, the window jumps back to row SHeight.
            if (scrollPos < 0)
                scrollPos = SHeight;
        }
        // draw the current frame, with desired location
        public void Draw(SpriteBatch spriteBatch, Vector2 location)
        {
            Rectangle rect = new Rectangle(0,               // draw @ x=0 in image
                                        (int)scrollPos,     // now really a Y
                                        SWidth, SHeight);
            Rectangle drect = new Rectangle(0,                      // x position of screen to draw at
                                        0,                          // y pos
                                        SWidth, SHeight);
            spriteBatch.Draw(Texture, drect, rect,
                Color.White);
        }
    }
}
