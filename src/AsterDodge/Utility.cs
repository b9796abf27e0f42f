/*
 * Holds the game's shared static state and helpers: screen size, the graphics device and sprite
 * batch, the current mode, the loaded textures, fonts and sound cues, the screen objects, the last
 * keyboard state, and flags passed between screens. LoadContent fills most of this once. Before it
 * runs, spriteBatch must be set because CreateRepeatTexture draws with it, and mMainScreen must
 * exist because LoadContent ends by calling its LoadContent. graphics must be set before
 * CenterText runs. The text helpers draw into a batch the caller has already begun.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
 

namespace AsterDodge
{
  public static class Utility
  {
    public const int SCREEN_WIDTH = 1024;
    public const int SCREEN_HEIGHT = 768;
    public const bool FPS_DEBUG = false;

    public static GraphicsDeviceManager graphics;   
    public static GraphicsDevice device;            // our graphics device
    public static SpriteBatch spriteBatch;          // controls sprites that use the graphics device    

    public enum eMode { eTitleScreen, eMainScreen, eVictoryScreen };
    public static eMode g_eGameMode = eMode.eTitleScreen;

    // collisionimages each have their own x and y buffers to make the hitbox more true in those places that are potentially transparent
    public static CollisionImage mAst1;
    public static CollisionImage mAst2;
    public static CollisionImage mAst3;
    public static CollisionImage mAst4;
    public static CollisionImage mAst5;
    public static CollisionImage mAst6;
    public static CollisionImage mAst7;
    public static CollisionImage mAst8;
    public static CollisionImage mAst9;
    public static Texture2D mBackBottom;
    public static Texture2D mScrollImage;
    public static Texture2D mRocketStraightAnim;
    public static Texture2D mRockIcon;
    public static Texture2D mRocketLeftAnim;
    public static Texture2D mRocketRightAnim;
    public static Texture2D mRocketDieAnim; 
    public static Texture2D mBoomAnim;
   
    public static Vector2 spritePosition1 = Vector2.Zero;
    public static Vector2 spritePosition2 = new Vector2( 200 , 200 );

    public static ScrollBackdrop backdrop;
    public static TitleScreen mTitleScreen;
    public static MainScreen mMainScreen;
    public static VictoryScreen mVictoryScreen;
   
    public static SoundEffect spaceEffect;
    public static SoundEffect thrustEffect;
    public static Song themeSong;
    public static AudioEngine audioEngine;
    public static WaveBank waveBank;
    public static SoundBank soundBank;
    public static Cue explodeCue;
    public static Cue cashregCue;
    public static Cue spaceCue;
    public static Cue thrustCue;
    public static Cue rthrustCue;
    public static Cue cheerCue;
    public static Cue tapsCue;

    public static SpriteFont mGameFont12;      // for smaller screen messages
    public static SpriteFont mGameFont24;      // for bigger screen messages
    public static KeyboardState mKeyboardState;
    /// <summary>
    /// When true, Enemies.spawnAst adds no asteroids and clears its deferred count; LoadContent
    /// sets it back to false.
    /// </summary>
    public static bool stopspawn=false;
    /// <summary>
    /// VictoryScreen reads it on entry: -1 shows the loss message with taps, 1 shows the win
    /// message with cheers, and any other value shows an unknown-result message.
    /// </summary>
    public static int mainScreenResult=0;       // flag to pass mainsceen closure indication        
 
    public static void LoadContent( GraphicsDevice gDevice, ContentManager Content )
    {
      // device is set first because CreateRepeatTexture below renders through it.
      device = gDevice;

      Texture2D texture = Content.Load<Texture2D>("Images/ast1");
      // The two numbers are the side and top/bottom borders ignored in collisions. CollisionImage
      // caps each at a third of the texture size, e.g. a 24-pixel-wide texture keeps an x border
      // of 8 rather than 10.
      mAst1 = new CollisionImage(texture, 10, 10);
      
      texture = Content.Load<Texture2D>("Images/ast2");
      mAst2 = new CollisionImage(texture,10,5);

      texture = Content.Load<Texture2D>("Images/ast3");
      mAst3 = new CollisionImage(texture, 10, 5);

      texture = Content.Load<Texture2D>("Images/ast4");
      mAst4 = new CollisionImage(texture, 10, 5);

      texture = Content.Load<Texture2D>("Images/ast5");
      mAst5 = new CollisionImage(texture, 10, 10);

      texture = Content.Load<Texture2D>("Images/ast6");
      mAst6 = new CollisionImage(texture, 5, 5);

      texture = Content.Load<Texture2D>("Images/ast7");
      mAst7 = new CollisionImage(texture, 5, 5);

      texture = Content.Load<Texture2D>("Images/ast8");
      mAst8 = new CollisionImage(texture, 5, 5);

      texture = Content.Load<Texture2D>("Images/ast9");
      mAst9 = new CollisionImage(texture, 5, 5); 
      
      mBackBottom = Content.Load<Texture2D>("Images/backbottom");
      // The backdrop gets a 2x2 tiled copy of the bottom image, not the image itself.
      mScrollImage = CreateRepeatTexture(mBackBottom);
      backdrop = new ScrollBackdrop(device,
                                              mScrollImage,
                                              device.Viewport.Width,
                                              device.Viewport.Height,
                                              1);

      // textures for the player's rocket
      mBoomAnim = Content.Load<Texture2D>("Images/BoomAnim");
      mRocketStraightAnim = Content.Load<Texture2D>("Images/RocketStraightAnim");
      mRocketLeftAnim = Content.Load<Texture2D>("Images/RocketLeftAnim");
      mRocketRightAnim = Content.Load<Texture2D>("Images/RocketRightAnim");
      mRockIcon = Content.Load<Texture2D>("Images/rockicon");

      // Load sound banks created in the XACT application 
      themeSong = Content.Load<Song>("Sounds/mp3theme");
      LoadAudioContent();

      // Load some fonts for messages
      mGameFont12 = Content.Load<SpriteFont>("Fonts/GameFont12");
      mGameFont24 = Content.Load<SpriteFont>("Fonts/GameFont24");

      // get the keyboard state
      mKeyboardState = Keyboard.GetState();

      // mMainScreen must already have been created before this method is called.
      mMainScreen.LoadContent();
      stopspawn = false;
      return;
    }

    private static void LoadAudioContent()
    {
      // These are file paths relative to the working directory, not content-manager asset names;
      // the wave bank holds the audio that the sound bank's cues play.
      audioEngine = new AudioEngine("Content/Sounds/xactProject.xgs");
      waveBank = new WaveBank(audioEngine, "Content/Sounds/MyWaveBank.xwb");
      soundBank = new SoundBank(audioEngine, "Content/Sounds/MySoundBank.xsb");

      // Each GetCue returns a new cue in its initial state; PlayCue later swaps these fields for
      // fresh cues once they have played.
      cashregCue = soundBank.GetCue("cashreg");
      explodeCue = soundBank.GetCue("explode");
      spaceCue = soundBank.GetCue("space");
      thrustCue = soundBank.GetCue("thrust");
      rthrustCue = soundBank.GetCue("rthrust");
      tapsCue = soundBank.GetCue("taps");
      cheerCue = soundBank.GetCue("cheer");
    }

    // text is centered on the xy+2 and then again on xy
    public static void CenterText( SpriteFont font, int down, string msg, Color fclr, Color bclr )
    {
      // Draws msg twice to make a shadow: first in bclr, offset 2 pixels right and down, then in
      // fclr on top. The origin is the text's centre, so adding half the height to down puts the
      // top edge at down. For example, a 30-pixel-high line at down=40 is centred at y=55 and
      // spans 40 to 70; on a 1024-wide viewport it is centred at x=512.
      Vector2 size = font.MeasureString( msg );
      int x1 = graphics.GraphicsDevice.Viewport.Width / 2;
      int y1 = down + (int)(size.Y / 2.0f);
      int x2 = graphics.GraphicsDevice.Viewport.Width / 2;
      int y2 = down + (int)(size.Y / 2.0f);
   
      // back color
      spriteBatch.DrawString( font, 
                              msg,
                              new Vector2( x1 + 2, y1 + 2 ),
                              bclr, 
                              0.0f, 
                              new Vector2( size.X / 2, size.Y / 2 ),
                              1.0f,
                              SpriteEffects.None, 
                              0.0f );

      // fore color
      spriteBatch.DrawString( font, 
                              msg,
                              new Vector2( x2, y2 ),
                              fclr, 
                              0.0f, 
                              new Vector2( size.X / 2, size.Y / 2),
                              1.0f,
                              SpriteEffects.None, 
                              0.0f );
    }

    public static void CenterText( SpriteFont font, int down, string msg, Color fclr )
    {
      // Same placement as the shadowed overload, but a single draw in fclr with no shadow.
      Vector2 size = font.MeasureString( msg );
      int x2 = graphics.GraphicsDevice.Viewport.Width / 2;
      int y2 = down + (int)(size.Y / 2.0f);

      // fore color
      spriteBatch.DrawString( font, 
                              msg,
                              new Vector2( x2, y2 ),
                              fclr, 
                              0.0f, 
                              new Vector2( size.X / 2, size.Y / 2),
                              1.0f,
                              SpriteEffects.None, 
                              0.0f );
    }

     // text is right justified in x but not centered in y
     public static void RightJustText( SpriteFont font, Vector2 pos, string msg, Color fclr )
     {
       // Find the size of the string
       Vector2 size = font.MeasureString( msg );

       // Draw the string
       // fore color
       spriteBatch.DrawString( font,
                               msg,
                               new Vector2( (pos.X - size.X), (pos.Y) ),
                               fclr);
    }


    /// <summary>
    /// Returns the top-left corner that centres an image of size imageDim on center, e.g. center
    /// (512,384) and size (100,50) give (462,359).
    /// </summary>
    public static Vector2 CenterPoint( Vector2 center, Vector2 imageDim )
    {
      return center - ( imageDim / 2 );
    }

    public static Texture2D CreateRepeatTexture(Texture2D aTexture)
    {
      RenderTarget2D renderTarget;

      // The target is twice the source's width and height so that four copies fit; as a
      // RenderTarget2D it is also a Texture2D and is returned as one.
      renderTarget = new RenderTarget2D(device,
                                                        aTexture.Width * 2,
                                                        aTexture.Height * 2,
                                                        false,
                                                        SurfaceFormat.Color,
                                                        DepthFormat.Depth24);
      // Drawing goes to the target until SetRenderTarget(null) below restores the back buffer; the
      // batch must not already be begun, since Begin is called here.
      device.SetRenderTarget(renderTarget);
      device.Clear(ClearOptions.Target, Color.Black, 0, 0);

      spriteBatch.Begin();
      for (int k1 = 0; k1 < 2; k1++)
      {
        for (int k2 = 0; k2 < 2; k2++)
        {
          // k1 picks the column and k2 the row, so a 64x32 source lands at (0,0), (0,32), (64,0)
          // and (64,32) of a 128x64 target.
          spriteBatch.Draw(aTexture,
                                        new Rectangle(k1 * aTexture.Width,
                                                           k2 * aTexture.Height,
                                                           aTexture.Width,
                                                           aTexture.Height),
                                        new Rectangle(0,
                                                           0,
                                                           aTexture.Width,
                                                           aTexture.Height),
                                        Color.White);
        }
      }

      spriteBatch.End();
      device.SetRenderTarget(null);

      return renderTarget;
    }

    /// <summary>
    /// aCue is passed by ref so that when a cue is recreated, the caller's field, e.g.
    /// Utility.spaceCue, then holds the new one. A paused cue resumes, a playing cue restarts from
    /// the beginning, and a stopped or stopping cue is replaced. Any other cue, such as one just
    /// fetched, plays as it is, and a null cue is only logged.
    /// </summary>
    public static void PlayCue(ref Cue aCue)
    {
      if (aCue == null)
      {
        MyLibrary.MyLog.WriteLine("Utility.PlayCue: Passed a null cue");
        return;
      }

      if (aCue.IsPaused)
      {
        MyLibrary.MyLog.WriteLine("Utility.PlayCue: " + CueString(aCue) + " - Resuming");
        aCue.Resume();
        return;
      }

      if (aCue.IsPlaying)
      {
        MyLibrary.MyLog.WriteLine("Utility.PlayCue: " + CueString(aCue) + " - Stopping and restarting");
        aCue.Stop(AudioStopOptions.Immediate);
        // The old cue's name is used to fetch a fresh cue from the sound bank, since the stopped
        // instance cannot be started again.
        aCue = soundBank.GetCue(aCue.Name);     // recreate the cue
        aCue.Play();
        return;
      }

      // recreate it, otherwise a stopped cue can't be played again
      if (aCue.IsStopped || aCue.IsStopping)
      {
        MyLibrary.MyLog.WriteLine("Utility.PlayCue: " + CueString(aCue) + " - Recreating");
        aCue = soundBank.GetCue(aCue.Name);     // recreate the cue
        MyLibrary.MyLog.WriteLine("Utility.PlayCue: " + CueString(aCue) + " - after GetCue");
        aCue.Play();
        return;
      }

      MyLibrary.MyLog.WriteLine("Utility.PlayCue: " + CueString(aCue) + " - will be played");
      aCue.Play();
      return;
    }

    // stop all the sound cues
    public static void StopAllCues()
    {
      // Only stops the cues; they stay in their fields and PlayCue replaces each one the next time
      // it is played.
      StopCue(explodeCue);
      StopCue(cashregCue);
      StopCue(spaceCue);
      StopCue(thrustCue);
      StopCue(rthrustCue);
      StopCue(tapsCue);
      StopCue(cheerCue);
      return;
    }

    /// <summary>
    /// Takes the cue by value, so it never replaces a field; a cue that is already stopped is only
    /// logged.
    /// </summary>
    public static void StopCue( Cue aCue )
    {
      if (aCue == null)
      {
        MyLibrary.MyLog.WriteLine("Utility.StopCue: aCue is null!");
        return;
      }

      MyLibrary.MyLog.WriteLine("Utility.StopCue: " + CueString(aCue));

      // if it's already stopped, skip it
      if (aCue.IsStopped == false)
      {
        aCue.Stop(AudioStopOptions.Immediate);
      }

      return;
    }

    /// <summary>
    /// Builds a log label such as name(IsPlaying) from every state flag that is set, in a fixed
    /// order; TrimEnd drops the space after the last flag, and a cue with no flag set gives name().
    /// </summary>
    public static string CueString(Cue aCue)
    {
      string lstr = "";

      if (aCue == null)
      {
        return "CueString passed null cue!";
      }

      if (aCue.IsCreated)
      {
        lstr = lstr + "IsCreated ";
      }

      if (aCue.IsDisposed)
      {
        lstr = lstr + "IsDisposed ";
      }

      if (aCue.IsPaused)
      {
        lstr = lstr + "IsPaused ";
      }

      if (aCue.IsPlaying)
      {
        lstr = lstr + "IsPlaying ";
      }

      if (aCue.IsPrepared)
      {
        lstr = lstr + "IsPrepared ";
      }

      if (aCue.IsPreparing)
      {
        lstr = lstr + "IsPreparing ";
      }

      if (aCue.IsStopped)
      {
        lstr = lstr + "IsStopped ";
      }

      if (aCue.IsStopping)
      {
        lstr = lstr + "IsStopping ";
      }


      return aCue.Name + "(" + lstr.TrimEnd() + ")";
    }

    /// <summary>
    /// One shared generator, created once, serves every RandomNumber call.
    /// </summary>
    private static Random random = new Random();

    public static int RandomNumber(int min, int max)
    {
      // Random.Next excludes its upper bound, so max+1 makes the range inclusive: RandomNumber(0,
      // 8) yields 0 through 8, nine values, one index for each asteroid image in Enemies.
      return random.Next(min, max+1);
    }
  }
}
