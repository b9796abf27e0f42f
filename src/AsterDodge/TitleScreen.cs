/*
 * Runs the title screen. EnterScreen starts the intro sound and resets the rocket shown on screen.
 * Update is polled each frame until it returns true on a fresh press of space, and Draw paints the
 * scrolling backdrop, the title, the control hints and the rocket. ExitScreen silences every cue.
 * The intro cue is cut after two seconds, and the previous keyboard state lives in
 * Utility.mKeyboardState, which the other screens also read and write.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace AsterDodge
{
  public class TitleScreen
  {
    private DateTime enterDT;
    private int fps;
    private int fpsCount;
    private TimeSpan secSinceStart;
    private Player player;

    // constructor for a TitleScreen
    public TitleScreen()
    {
      MyLibrary.MyLog.WriteLine("TitleScreen.TitleScreen:1:");
      player = new Player();
    }

    public void EnterScreen()
    {
      MyLibrary.MyLog.WriteLine("TitleScreen.EnterScreen:1:");
      enterDT = DateTime.Now;
      // Passed by ref because PlayCue may swap in a recreated cue, so Update checks the field
      // Utility.spaceCue rather than a copy taken here.
      Utility.PlayCue( ref Utility.spaceCue );
      fpsCount = 0;
      player.Reset();
    }

    public bool Update(GameTime gameTime)
    {
      bool lret;
      KeyboardState newKeyboardState;
      KeyboardState oldKeyboardState;

      lret = false;

      secSinceStart = DateTime.Now - enterDT;
      // Uses wall-clock time from EnterScreen, not game time, so the intro sound is cut on the
      // first frame after 2000 ms, e.g. at 2.01 s.
      if (secSinceStart.TotalMilliseconds > 2000 && Utility.spaceCue.IsPlaying) 
      {
        Utility.spaceCue.Stop( AudioStopOptions.Immediate );
      }

      // new keyboard state
      newKeyboardState = Keyboard.GetState();
      // Swapping the shared state turns the test below into an edge test. Only an up-to-down
      // change of space counts, so a space press still held when this screen is entered does not
      // exit at once.
      oldKeyboardState = Utility.mKeyboardState;
      Utility.mKeyboardState = newKeyboardState;

      // Exit from keyboard state
      if (oldKeyboardState.IsKeyDown(Keys.Space) == false
          && newKeyboardState.IsKeyDown(Keys.Space) == true
        )
      {
        return true;
      }

      player.Update();
      Utility.backdrop.Update(gameTime);

      return lret;
    }

    public void Draw(GameTime gameTime)
    {
      Utility.backdrop.Draw(Utility.spriteBatch, Vector2.Zero);

      Utility.CenterText(Utility.mGameFont24,
                                    40,
                                    "ASTEROID DODGE",
                                    Color.CornflowerBlue,
                                    Color.Wheat);
      Utility.CenterText(Utility.mGameFont12,
                                      90,
                                      "Version 1.0",
                                      Color.CornflowerBlue);

      // the description
      Utility.spriteBatch.DrawString(Utility.mGameFont12,
                                     "Left arrow moves",
                                     new Vector2( 20, 200 ),
                                     Color.CornflowerBlue);
      Utility.spriteBatch.DrawString(Utility.mGameFont12,
                                     "ship left",
                                     new Vector2( 20, 230 ),
                                     Color.CornflowerBlue);
      // These lines have their right edge at x=1004, mirroring the 20-pixel left margin on the
      // 1024-wide SCREEN_WIDTH.
      Utility.RightJustText(Utility.mGameFont12,
                                                      new Vector2(1004, 200),
                                                      "Right arrow moves",
                                                      Color.CornflowerBlue);
      Utility.RightJustText(Utility.mGameFont12,
                                                      new Vector2(1004, 230),
                                                      "ship right",
                                                      Color.CornflowerBlue);

      Utility.CenterText(Utility.mGameFont12,
                                      720,
                                      "Press space to start",
                                      Color.CornflowerBlue);
     
      // draw the players rocket
      player.DrawRocket();

    }

    public void ExitScreen()
    {
      MyLibrary.MyLog.WriteLine("TitleScreen.ExitScreen:1:");
      Utility.StopAllCues();
    }

  }
}
