using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

/*
 * AnimatedSprite - for an object with a size, in a given location...
 *   
 *   NOW able to have the full image be composed of ROWS and COLUMNS
 *   and we draw only a SINGLE sub-image, determined by the current frame...
 *   From the top-left corner...
 */
namespace AsterDodge
{
    /// <summary>
    /// Draws one frame of a sheet cut into Rows x Columns equal cells, numbered left to right and
    /// then top to bottom from 0 to TotalFrames-1.
    /// </summary>
    public class AnimatedSprite
    {
        public Texture2D Texture { get; set; }
        public int Rows { get; set; }
        public int Columns { get; set; }
        public int CurrentFrame { get; set; }
        public int TotalFrames { get { return mTotalFrames; } }

        private int mTotalFrames;

        // to hold down the update rate (extend object job)
        private int framesToUpdate;
        private int updateCount;

        /*
         * Constructors
         */
        // v2: w/o frame update factor
        public AnimatedSprite( Texture2D texture, int rows, int columns )
        {
            SetValues(texture, rows, columns, 1);
        }
        // v3: add one to skip x updates
        public AnimatedSprite(Texture2D texture, int rows, int columns, int aFramesToUpdate)
        {
            SetValues(texture, rows, columns, aFramesToUpdate);
        }
        // internal func to store vals
        private void SetValues(Texture2D texture, int rows, int columns,
            int aFramesToUpdate)
        {
            Texture = texture;
            Rows = rows;
            Columns = columns;
            CurrentFrame = 0;
            // and set total frames
            mTotalFrames = Rows * Columns;

            // With 1, the frame advances on every Update; with 3, on every third call. Values
            // below 1 behave like 1.
            framesToUpdate = aFramesToUpdate; // will update every X frames
            updateCount = 0;
        }

        public int GetFrameWidth()
        {
            // Texture width devided by columns...
            return Texture.Width / Columns;
        }
        public int GetFrameHeight()
        {
            return Texture.Height / Rows;
        }
        public Vector2 GetFrameDim()
        {
            return new Vector2((Texture.Width / Columns), (Texture.Height / Rows));
        }

        /*
         * Update - inc frame if ready
         */
        public void Update()
        {
            updateCount++;
            if (updateCount < framesToUpdate)
                return;

            updateCount = 0;
            CurrentFrame++;
            // Wraps back to the first frame after the last one.
            if (CurrentFrame == TotalFrames)
                CurrentFrame = 0;
        }
        /*
         * Draw object at the x/y
         */
        public void Draw(SpriteBatch spriteBatch, Vector2 location)
        {
            // calc the pieces needed from the image...
            int width = Texture.Width / Columns;    // pixels per col
            int height = Texture.Height / Rows;     // pixels per row
            // Frame index to grid cell: with 4 columns, frame 6 is row 1, column 2.
            int row = (int)((float)CurrentFrame / (float)Columns);  // this row
            int column = (CurrentFrame % Columns);                  // this col
            Rectangle sourceRectangle = new Rectangle(width * column, height * row, width, height);
            // Drawn at the frame's own size, with no scaling.
            Rectangle destinationRectangle = new Rectangle((int)location.X, 
                (int)location.Y, width, height);

            spriteBatch.Draw(Texture, destinationRectangle, sourceRectangle,
                Color.White);
        }
        public void DrawC(SpriteBatch spriteBatch, Vector2 location)
        {
            // calc the pieces needed from the image...
            int width = Texture.Width / Columns;    // pixels per col
            int height = Texture.Height / Rows;     // pixels per row
            int row = (int)((float)CurrentFrame / (float)Columns);  // this row
            int column = (CurrentFrame % Columns);                  // this col
            Rectangle sourceRectangle = new Rectangle(width * column, height * row, width, height);
            // DrawC centres the frame on location. A 64x48 frame at (100, 100) is drawn from (68,
            // 76).
            Rectangle destinationRectangle = new Rectangle((int)location.X - (width/2),
                (int)location.Y - (height/2), width, height);

            spriteBatch.Draw(Texture, destinationRectangle, sourceRectangle,
                Color.White);
        }
    }
}
