using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AsterDodge
{
  /// <summary>
  /// A texture plus edge margins that collision checks may ignore.
  /// </summary>
  public class CollisionImage
  {
    public Texture2D mTexture;
    public int mXBuffer=0;      // size of the border on left and right edges that can be ignored
    public int mYBuffer=0;      // size of the border on top and bottom edges that can be ignored

    #region constructors

    // default constructor building an empty class
    public CollisionImage()
    {
      mTexture = null;
      mXBuffer = 0;
      mYBuffer = 0;
    }

    // construct a collision image from a texture and its buffers
    // make sure buffers are each no more than 1/3 of width and height of texture
    public CollisionImage(Texture2D aTexture, int aXBuffer, int aYBuffer)
    {
      mTexture = aTexture;

      mXBuffer = aXBuffer;
      mYBuffer = aYBuffer;

      // Each buffer is capped at a third of its dimension. With a width of 90, a requested xbuffer
      // of 40 becomes 30. aTexture must be non-null.
      if (mXBuffer >= (aTexture.Width / 3))
      {
        mXBuffer = aTexture.Width / 3;
      }

      if (mYBuffer >= (aTexture.Height / 3))
      {
        mYBuffer = aTexture.Height / 3;
      }

      return;
    }
    #endregion

  }
}
