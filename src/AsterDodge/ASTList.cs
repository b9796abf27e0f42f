using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AsterDodge
{
  /// <summary>
  /// Ordered list of asteroids. Indexes returned by TooClose and HitAny are positions in it, and
  /// they shift when an earlier item is removed.
  /// </summary>
  public class ASTList
  {
    private List<AST> astList;

    #region constructors

    // default constructor building an empty list
    public ASTList()
    {
      astList = new List<AST>();

      return;
    }

    // copy constructor
    public ASTList( ASTList al )
    {
      // Each entry goes through AST.Copy, so the new list holds its own AST objects, each with a
      // new Sprite.
      astList = new List<AST>();
      for(int k = 0; k < al.Length; k++)
      {
        astList.Add(AST.Copy(al.GetItem(k)));
      }

      return;
    }
    #endregion

    public int Length
    {
      get {
            return astList.Count;
          }
    }

    // AddAst
    // add new ast to the list
    public bool AddAst( AST d )
    {
      // Always returns true.
      astList.Add(d);
      return true;
    }

    // RemoveAt
    // remove an ast by index
    // returns false if the index is out of range
    public bool RemoveAt(int aIdx)
    {
      // An index outside [0, Length) leaves the list unchanged.
      if (aIdx < 0 || aIdx >= astList.Count)
      {
        return false;
      }

      astList.RemoveAt(aIdx);
      return true;
    }

    // get info from the list
    // GetItem
    public AST GetItem(int idx)
    {
      // No range check here. idx must be in [0, Length) or the List indexer throws.
      return astList[idx];
    }

    // Logit 
    public void Logit(string hdr )
    {
      MyLibrary.MyLog.WriteLine( hdr + " ASTList, Length=" + Length );
      for (int k = 0; k < astList.Count; k++)
      {
        astList[k].Logit("[" + k + "]:");
      }
      MyLibrary.MyLog.WriteLine("End of ASTList");
      MyLibrary.MyLog.WriteLine("");

      return;
    }

    // TooClose
    // asks whether the proposed box (x,y,w,h) is too close to any existing asteroid
    // if so it returns the offending ast's index, else it returns -1
    // it adds a 10 pixel buffer on the sides and 20 above and below the proposed box to avoid any possible clipping
    public int TooClose(int aX, int aY, int aW, int aH)
    {
      int k;
      // The proposed box grows by the buffer on every side. For example, (100, 50, 30, 40) becomes
      // (90, 30, 50, 80).
      Rectangle lNewArea = new Rectangle(aX - 10, aY - 20, aW + 20, aH + 40);
      Sprite lAst;
      Rectangle lAstArea;

      for (k = 0; k < astList.Count; k++)
      {
        lAst = astList[k].sprite;
        // The existing asteroid is measured by its position and full Size, not by HitArea, so
        // spacing uses the whole image.
        lAstArea = new Rectangle(
                                (int)lAst.Position.X,
                                (int)lAst.Position.Y,
                                lAst.Size.Width,
                                lAst.Size.Height );

        if (lNewArea.Intersects(lAstArea))
        {
          // The first overlap in list order wins. Later overlaps are not reported.
          return k;
        }
      }

      return -1;
    }

    // HitAny
    // look for a collision with aRiskArea
    // return the index of the ast that collided, or -1
    public int HitAny(Rectangle aRiskArea)
    {
      for (int k = 0; k < astList.Count; k++)
      {
        // Asteroids that already hit are skipped by Hit, so a spent asteroid is never returned
        // again.
        if (astList[k].Hit(aRiskArea))
        {
          return k;
        }
      }

      return -1;
    }

    // Test
    // Builds some lists and does some stuff with them
    // aTexture has any texture that will do
    public static void Test(Texture2D aTexture)
    {
      // Exercises the constructors, the copies and the list. The results only go to the log.
      MyLibrary.MyLog.WriteLine("Test:1: start");
      Sprite s1 = new Sprite( aTexture,
                              new Vector2( 10, 50),
                              0, 0);
      Sprite s2 = new Sprite( aTexture, 
                              new Vector2( 3, 3), 
                              0, 0);

      AST    d1 = new AST( 3,  // type
                           true,  // hit
                           5,     // damage
                           6,     // spd
                           s1,    // sprite
                           10,    // xbuffer
                           10);   // ybuffer

      MyLibrary.MyLog.WriteLine("Test:2: after construct, ToString='" + d1.ToString() + "'");
      AST d2 = new AST(d1);
      d2.Logit("Test3 (Copy C):");

      d1 = new AST();
      d2.Logit("Test4 (after new):");
      d1 = AST.Copy(d2);
      d2.Logit("Test5 (after Copy):");

      ASTList lst1 = new ASTList();
      lst1.Logit("Test6 (empty list):");

      d1 = new AST(11, true, 13, 14, s2, 10, 10);
      lst1.AddAst(d1);
      lst1.AddAst(d2);
      lst1.Logit("Test7 (2 items):");

      ASTList lst2 = new ASTList(lst1);
      d1 = lst2.GetItem(0);
      MyLibrary.MyLog.WriteLine("Test8: al2[0]='" + d1 + "'");

      MyLibrary.MyLog.WriteLine("Test: completed");
    }
  }
}
