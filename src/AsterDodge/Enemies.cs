using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AsterDodge
{
  /// <summary>
  /// Owns the asteroid list, spawns asteroids above the screen and moves them down.
  /// </summary>
  class Enemies
  {
    public const int AST_MAX = 15;
    public ASTList astl;
    private List<CollisionImage> astImgL;     // list of the possible images, with buffers for collision detection

    // we spawn new asteroids as others are destroyed. this keeps track of the number the screen
    // has room for, when we try to add an asteroid that overlaps an old one
    // allowing 3 deferred means there will never be more than AST_MAX-3, until we get some space on the screen
    private int reserve;

    // constructor
    public Enemies()
    {
      // initialize
      astl = new ASTList();
      astImgL = new  List<CollisionImage>();
      reserve = 0;
    }

    public void LoadContent()
    {
      // astType indexes this list, so the order here fixes which image each type uses. This must
      // run before any spawn.
      astImgL.Add(Utility.mAst1);
      astImgL.Add(Utility.mAst2);
      astImgL.Add(Utility.mAst3);
      astImgL.Add(Utility.mAst4);
      astImgL.Add(Utility.mAst5);
      astImgL.Add(Utility.mAst6);
      astImgL.Add(Utility.mAst7);
      astImgL.Add(Utility.mAst8);
      astImgL.Add(Utility.mAst9);

      MyLibrary.MyLog.WriteLine("Enemies.LoadContent: astImgL.Count=" + astImgL.Count);

      return;
    }

    // Reset
    // when you start a new game, you reload the game area with new asteroids
    public void Reset()
    {
      astl = new ASTList();
      reserve = 0;
      // Starting a game drops every asteroid and any banked spawns, then begins with two
      // asteroids.
      Setup();
    }

    // 
    // Setup
    // initial loading
    // 
    private void Setup()
    {
      // randomly choose which type of asteroid
      // add an asteroid
      spawnAst();
      spawnAst();
    }
 
    // spawnAst
    // add an asteroid if we can
    // return true if we succeed, false if we fail
    // don't add if stopspawn is set
    private bool spawnAst()
    {
      int astX, astY, astDmg;
      MyLibrary.MyLog.WriteLine("Enemies.spawnAst:1: stopspawn=" + Utility.stopspawn);

      if (Utility.stopspawn) 
      {
        MyLibrary.MyLog.WriteLine("Enemies.spawnAst: stop spawning new asteroids");
        // Once spawning stops, banked spawns are discarded so update does not retry them.
        reserve = 0;
        return false;
      }

      if (astl.Length >= AST_MAX)
      {
        // A failed spawn is banked, up to 3, and retried one per update.
        reserve++;
        if (reserve > 3)
          { reserve = 3; }
 
        return false;
      }

      AST astnew;      
      int astType = Utility.RandomNumber(0, 8);

      if (getAstCoord(out astX, out astY, out astDmg, astType) == false)
      {
        reserve++;
        if (reserve > 3)
          { reserve = 3; }

        return false;
      }

      // construct an asteroid from these parameters
      CollisionImage lImg = astImgL[astType];
      Sprite s1 = new Sprite( lImg.mTexture,
                              new Vector2( astX, astY ),
                              lImg.mXBuffer, lImg.mYBuffer);

      int astSpeed = Utility.RandomNumber(80, 280 );
      astnew = new AST( astType,         // type
                        false,           // hit
                        astDmg,          // damage
                        astSpeed,        // speed
                        s1,              // sprite
                        lImg.mXBuffer,   // xbuffer  
                        lImg.mYBuffer ); // ybuffer

      if (astl.AddAst(astnew) == false)
      {
        MyLibrary.MyLog.WriteLine("Enemies.spawnAst: AddAst returned fail, Length=" + astl.Length);
        return false;
      }

      return true;
    }

    // getAstCoord
    // gets the initial coordinates for a new asteroid
    // astType index to the table in astImgL
    private bool getAstCoord(out int astX, out int astY, out int dmg, int astType)
    {
      int k;
      int astw = astImgL[astType].mTexture.Width;
      int asth = astImgL[astType].mTexture.Height;

      // These values are left in place when no position is found.
      astX = -10000;
      astY = -1;
      dmg = -1;

      if (astw < 1 || asth < 1)
      { 
        return false;
      }

      // Damage comes from width + height. A 50x50 image gives 100 and damage 1, 80x80 gives 160
      // and damage 2, and 100x100 gives damage 3.
      if ((astw + asth) < 120)
      {
        dmg = 1;
      }
      else if ((astw + asth) < 180)
      {
        dmg = 2;
      }
      else
      {
        dmg = 3;
      }

      // Up to 10 random spots with Y from -230 to -130, so asteroids enter from above the screen.
      // If every try overlaps, the spawn fails.
      for (k = 0; k < 10; k++)
      {
        astY = Utility.RandomNumber(-230, -130);
        astX = Utility.RandomNumber(-20, 1004);

        if (astl.TooClose(astX, astY, astw, asth) == -1)
        {
          return true;
        }
      }

      return false;
    }

    // update
    // update the state of all the asteroids as time goes on
    // return the score of any that were missed
    public int update(GameTime gt)
    {
      // At most one banked spawn is retried per update, before moving.
      if (reserve > 0)
      {
        reserve--;
        spawnAst();
      }

      if (noActive())
      {
        return 0;   // nothing to do
      }

      return move(gt);
    }


    // 
    // Draw
    // draw all the active asteroids
    //
    public void Draw()
    {
      Sprite s1;
    
      for(int k = 0; k < astl.Length; k++)
      {
        s1 = astl.GetItem(k).sprite;
        s1.Draw(Utility.spriteBatch);
      }

      return;
    }

    // noactive
    // returns true if there are no asts in the list
    public bool noActive()
    {
      if (astl.Length < 1)
        { return true; }

      return false;
    }

    private int move( GameTime gt )
    {
      int k;
      int score = 0;

      for (k = 0; k < astl.Length; k++)
      {
        AST a1 = astl.GetItem(k);
        // Moves straight down at spd pixels per second.
        a1.sprite.Update( gt, new Vector2( 0.0f, a1.spd ), new Vector2( 0.0f, 1.0f ));
        if (a1.sprite.Position.Y > Utility.SCREEN_HEIGHT)
        {
          // score an avoidance
          score = score + 10;
          // Removing shifts later items down, so k is stepped back to revisit this index. The
          // replacements are appended and move in this same pass.
          astl.RemoveAt(k);
          k--;      // push back
          spawnAst();
          spawnAst();       // get rid of this one and replace with 2 more

        }
      }

      return score;
    }
  }
}
