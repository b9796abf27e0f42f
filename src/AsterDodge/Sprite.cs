using System.Linq;


using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/*
 * Basic 2D sprite for XNA...
 * 
 * Modified the draws (etc) to move xy by ints vs floats...
 * Added the ability to also scale the size of the sprite...
 * Added ability to have XBUFFER... as the DisplayArea is used for hit detect...
 * 
 * Each sprite Produces a "Display Area" rect of pos and size.
 * The Display Area is used in all hit detects.  It is the size of the texture width and
 * height, by default.  But just before being returned by GetDisplayArea(), an Xbuffer is 
 * applied to the X val and the width.  Thus the Hit Zone could be 1/2 of the actual texture width...
 */
namespace AsterDodge
{
    public class Sprite
    {
        Vector2 mPosition;                  // pos of sprite
        Texture2D mSpriteTexture;           // sprite texture info
        /// <summary>
        /// Only Width and Height are used: the texture size times Scale.
        /// </summary>
        public Rectangle Size;              // the size w/h frm the texture x scale
        Rectangle mDisplayArea;             // area object occupies
        public Rectangle mHitArea;          // hit test area < this is for asteroid testing

        public Vector2 Position { get { return mPosition; } }
        public Rectangle DisplayArea { get { return mDisplayArea; } }
        public Rectangle HitArea { get { return mHitArea; } }
        float mScale = 1.0f;                // default
        int mXBuffer;                       // < 1/3 of width
        int mYBuffer;

        public float Scale
        {
            get { return mScale; }
            set
            {
                mScale = value;
                // Only Size is rebuilt here. DisplayArea and HitArea catch up on the next Update.
                Size = new Rectangle(0, 0, (int)(mSpriteTexture.Width * Scale), (int)(mSpriteTexture.Height * Scale));
            }
        }

        public Sprite()
        {
            mSpriteTexture = null;
            mPosition = Vector2.Zero;
            mXBuffer = 0;
            mYBuffer = 0;
            Size = new Rectangle();
            mDisplayArea = new Rectangle();
            mHitArea = new Rectangle();
        }
        /// <summary>
        /// Scale is still 1 at this point, so Size equals the texture size.
        /// </summary>
        public Sprite(Texture2D aTexture, Vector2 aPosition, int aXBuffer = 0, int aYBuffer = 0)
        {
            mSpriteTexture = aTexture;
            mPosition = aPosition;
            Size = new Rectangle(0, 0,
                (int)(mSpriteTexture.Width * Scale), (int)(mSpriteTexture.Height * Scale));
            mXBuffer = aXBuffer;
            mYBuffer = aYBuffer;
            SetAreas();
        }
        public Sprite(Sprite from)
        {
            mSpriteTexture = from.mSpriteTexture;
            mPosition = from.mPosition;
            Size = from.Size;
            mXBuffer = from.mXBuffer;
            mYBuffer = from.mYBuffer;
            SetAreas();
        }
        // recalc the areas after pos change
        private void SetAreas()
        {
            // control buffer size...
            if (mXBuffer >= Size.Width / 3) mXBuffer = Size.Width / 3;
            if (mYBuffer >= Size.Height / 3) mYBuffer = Size.Height / 3;

            // The buffers are now at most a third of Size. For example, an X buffer of 25 on a
            // width of 60 becomes 20.
            mDisplayArea = new Rectangle( (int)mPosition.X, (int)mPosition.Y,
                Size.Width, Size.Height);
            // The hit area is moved in by the buffer and shrunk by it only once, so its right and
            // bottom edges match the display area. Display x 100, width 60, buffer 20 gives hit x
            // 120, width 40.
            mHitArea = new Rectangle(mDisplayArea.X + mXBuffer, mDisplayArea.Y + mYBuffer,
                (mDisplayArea.Width - mXBuffer), (mDisplayArea.Height - mYBuffer));
        }
        public static Sprite Copy( Sprite a )
        {
            // This is a field-by-field copy. Position and the rectangles are structs and are
            // copied; the texture is shared.
            return (Sprite)a.MemberwiseClone();
        }
        public void Update(GameTime theGameTime, Vector2 theSpeed, Vector2 theDirection)
        {
            // The step is speed times direction, per axis, times seconds. Speed (0,200), direction
            // (0,1) over 0.5 s moves 100 pixels down.
            mPosition += theDirection * theSpeed * (float)theGameTime.ElapsedGameTime.TotalSeconds;
            SetAreas();
        }

        public void Draw(SpriteBatch theSpriteBatch)
        {
            // The origin is zero, so mPosition is the top-left corner, unlike Player, which uses
            // the center.
            theSpriteBatch.Draw(
                mSpriteTexture,     // obj to draw
                mPosition,          // x,y params
                new Rectangle(      // sourcerectangle : a Rectangle...
                    0, 0,           // taken from 0,0
                    mSpriteTexture.Width,       // of width/height of image
                    mSpriteTexture.Height ),
                Color.White,        // color to apply
                0.0f,               // rotation
                Vector2.Zero,       // origin
                Scale,              // the scale param; we can use to scale up/down
                SpriteEffects.None, // whether to flip horiz/verticl
                0.0f );             // draw z order
        }
        // see if two (rectangular) Sprites are too close using an 
        //  input margin: this is used to see if new obj is too close for adding
        public static bool TooClose( Sprite a1, Sprite a2, Vector2 buffer )
        {
            // need to round the rect increased
            if ( a1 == null || a2 == null)
            {
                // A missing sprite counts as not too close.
                MyLibrary.MyLog.WriteLine("Sprite.TooClose: at least 1 arg is null, returning false!");
                return false;
            }
            // arg a1 will have width/height extended, a2 normal w/h...
            Vector2 a1Pos = a1.mPosition;
            Rectangle a1Size = a1.Size;
            // Only a1 is grown, by the buffer on every side. At (100,100), size 50x50, buffer
            // (10,5), it becomes (90,95,70,60). The test uses Size, not HitArea.
            Rectangle a1Over = new Rectangle((int)(a1Pos.X - buffer.X), (int)(a1Pos.Y - buffer.Y),
                (int)(a1Size.Width+(buffer.X * 2.0f)),
                (int)(a1Size.Height+(buffer.Y * 2.0f)));
            Vector2 a2Pos = a2.mPosition;
            Rectangle a2Size = a2.Size;
            Rectangle a2Area = new Rectangle((int)a2Pos.X, (int)a2Pos.Y, a2Size.Width, a2Size.Height);
            return a1Over.Intersects(a2Area);
        }

        // write it all... (in one line)
        public override string ToString()
        {
            return "Position=" + mPosition.ToString() + ", Size=" +
                Size.ToString() + ", mScale=" + mScale + ", mTexture=" + mSpriteTexture.ToString() +
                ", XBuf=" + mXBuffer + ", YBuf=" + mYBuffer;
        }
    }
}
