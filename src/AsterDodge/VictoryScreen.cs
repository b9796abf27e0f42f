/*
 * Shows the result of the game just ended. EnterScreen copies Utility.mainScreenResult and plays
 * taps for a loss (-1) or cheers otherwise. Update returns true to leave after 5.5 seconds or on a
 * fresh press of space, and Draw shows the matching message, drawing the rocket only after a win.
 * ExitScreen and the timeout both stop every cue.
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
  public class VictoryScreen
  {
    private DateTime enterDT;
    private int mainScreenResult;
    private Player player;

    // constructor for a VictoryScreen
    public VictoryScreen()
    {
      MyLibrary.MyLog.WriteLine("VictoryScreen.VictoryScreen:1:");

      mainScreenResult = 0;           // so we need to fill this in before exiting this screen
      player = new Player();
    }

    public void EnterScreen()
    {
      MyLibrary.MyLog.WriteLine("VictoryScreen.EnterScreen:1:");

      // Copied at entry, so Draw keeps showing this result even if the shared value changes while
      // the screen is up.
      mainScreenResult = Utility.mainScreenResult;
      enterDT = DateTime.Now;
      if (mainScreenResult == -1)
        { Utility.PlayCue(ref Utility.tapsCue); }
      else
        { Utility.PlayCue(ref Utility.cheerCue); }  

      player.Reset();
    }

    public bool Update(GameTime gameTime)
    {
      TimeSpan secSinceStart;
      bool lret;
      KeyboardState newKeyboardState;
      KeyboardState oldKeyboardState;

      lret = false;

      secSinceStart = DateTime.Now - enterDT;
      // Checked before the keyboard so the screen closes by itself, e.g. on the first frame 5.6 s
      // after entry, stopping the sound before it leaves.
      if (secSinceStart.TotalMilliseconds > 5500)
      {
        Utility.StopAllCues();
        return true;
      }

      // new keyboard state
      newKeyboardState = Keyboard.GetState();
      // The shared previous state turns the test below into an edge test, so space still held from
      // the main screen does not skip this screen at once.
      oldKeyboardState = Utility.mKeyboardState;
      Utility.mKeyboardState = newKeyboardState;

      // Exit from keyboard state
      if (oldKeyboardState.IsKeyDown(Keys.Space) == false
          && newKeyboardState.IsKeyDown(Keys.Space) == true
        )
      {
        return true;
      }

      // update player state
      Utility.backdrop.Update(gameTime);
      player.Update();

      return lret;
    }

    public void Draw(GameTime gameTime)
    {
      string lstr;

      Utility.backdrop.Draw(Utility.spriteBatch, Vector2.Zero);

      lstr = "error";
      switch( mainScreenResult)
      {
        case -1:
          lstr = "YOU DID NOT MAKE IT";
          break;

        case  1:
          lstr = "You Made It!";
          break;

        case 0:
        default:
          // 0 and any value other than -1 or 1 end up here and print the number, e.g. "Unknown
          // game result 0".
          lstr = "Unknown game result " + mainScreenResult;
          break;
      }

      Utility.CenterText(Utility.mGameFont24,
                         40,
                         lstr,
                         Color.CornflowerBlue,
                         Color.Wheat);

      Utility.CenterText( Utility.mGameFont12,
                          720,
                          "Press space to continue",
                          Color.CornflowerBlue );

      // draw the players rocket
      if (mainScreenResult == 1)
      {
        player.DrawRocket();
      }

    }

    public void ExitScreen()
    {
      MyLibrary.MyLog.WriteLine("VictoryScreen.ExitScreen:1:");
      Utility.StopAllCues();
    }

  }
}
