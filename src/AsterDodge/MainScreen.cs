using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace AsterDodge
{
    public class MainScreen
    {
        public const int VIC_SCORE = 5000;      // goal
        public const int NEWSHIPSCORE = 2000;   // Every this many pts you get a new ship
        public const int MOVEUPINC = 35;        // anything that works for screen size

        private DateTime enterDT;
        private int fps;
        private int fpsCount;
        private TimeSpan secSinceStart;
        private Player player;
        private Enemies enemies;
        private int bonusIncr;
        private int lastBonus;
        private int moveupScore;

        public MainScreen()
        {
            MyLibrary.MyLog.WriteLine("MainScreen.MainScreen:1:");
            player = new Player();
            enemies = new Enemies();
        }

        /// <summary>
        /// Load the graphics content for the enemies.
        /// </summary>
        public void LoadContent()
        {
            enemies.LoadContent();
        }
        public void EnterScreen()
        {
            MyLibrary.MyLog.WriteLine("MainScreen.EnterScreen:1:");
            enterDT = System.DateTime.Now;
            MediaPlayer.Stop();
            MediaPlayer.Play(Utility.themeSong);
            MediaPlayer.IsRepeating = true;
            Utility.stopspawn = false;
            bonusIncr = NEWSHIPSCORE;
            lastBonus = 0;
            moveupScore = 0;

            fpsCount = 0;
            // reset, player & enemies
            player.Reset();
            enemies.Reset();
        }
        /// <summary>
        /// Update the gametime and see if someone pressed '<spacebar>' to exit
        /// </summary>
        /// <param name="gameTime"></param>
        /// <returns></returns>
        public int Update(GameTime gameTime)
        {
            int ret = 0;

            KeyboardState keyState = Keyboard.GetState();
            // The previous state lives in Utility and is replaced on every call, so the space
            // check sees only a fresh press.
            KeyboardState prevState = Utility.mKeyboardState;
            Utility.mKeyboardState = keyState; // save off curr for next

            int newScore;

            // exit if '<spacebar> pressed
            if (!prevState.IsKeyDown(Keys.Space) &&
                keyState.IsKeyDown(Keys.Space))
            {
                return 1;
            }
            // done once spawning stopped and no asteroids left
            if (Utility.stopspawn && enemies.noActive())
                return 1;

            // player gone, game over
            if (player.GetAnimType() == Player.AnimType.GONE)
                return -1;

            // ok, it all is ok. At least for now. Do updates
            player.Update(gameTime, prevState, keyState);
            newScore = enemies.update(gameTime);
            player.g_iPlayerScore += newScore;

            // set stopspawn if reached vic goal
            if (player.g_iPlayerScore >= VIC_SCORE)
                Utility.stopspawn = true;

            // move the rocket up every MOVEUPINC points
            if (player.g_iPlayerScore >= moveupScore+MOVEUPINC)
            {
                player.rocketUp();
                moveupScore += MOVEUPINC;
            }
            // check for hits
            int damage = CheckHit(player, enemies.astl);
            if (damage > 0)
            {
                Utility.PlayCue(ref Utility.explodeCue);
                player.g_iPlayerLives -= damage;
                // Lives never go below 0. At 0 the player starts dying.
                if (player.g_iPlayerLives < 0) player.g_iPlayerLives = 0;

                if (player.g_iPlayerLives < 1)
                    player.SetAnimType(Player.AnimType.DYING);
            }

            // A bonus is due every 2000 points. lastBonus advances even at 7 lives, so a bonus
            // missed at the cap is lost, not deferred.
            if (player.g_iPlayerScore >= (bonusIncr + lastBonus) &&
                !Utility.stopspawn)
            {
                // give 'em the bonus
                if (player.g_iPlayerLives < 7)
                {
                    player.g_iPlayerLives++;
                    Utility.PlayCue(ref Utility.cashregCue);
                }
                lastBonus += bonusIncr;
            }
            // update the backdrop
            Utility.backdrop.Update(gameTime);

            return ret;
        }

        private int CheckHit( Player aPlayer, ASTList aAsteroids )
        {
            int retVal = 0;

            // get player collision area
            Rectangle collisionRect = player.GetCollisionArea();

            // see if any asteroid hits it
            int astIdx = aAsteroids.HitAny(collisionRect);
            if (astIdx < 0)
                return 0;

            // get the asteroid that hit
            AST hitAsteroid = aAsteroids.GetItem(astIdx);
            MyLibrary.MyLog.WriteLine("MainS.CheckHit: Ship at [" + collisionRect.ToString() + "] hit ast [" +
                hitAsteroid.GetHitArea() + "]");

            // ouch...
            hitAsteroid.astHitAlready = true;
            retVal = hitAsteroid.dmg;

            return retVal;
        }
        public void Draw(GameTime gameTime)
        {
            // draw the backdrop...
            Utility.backdrop.Draw(Utility.spriteBatch, Vector2.Zero);
            // and the asteroids...
            enemies.Draw();
            // draw the player...
            player.Draw();
        }
        /// <summary>
        /// Stops cues and music so the next screen starts silent.
        /// </summary>
        public void ExitScreen()
        {
            MyLibrary.MyLog.WriteLine("MainScreen.ExitScreen:1:");
            Utility.StopAllCues();
            MediaPlayer.Stop();
        }
    }
}
