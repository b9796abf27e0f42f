using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace AsterDodge
{
    /*
     * Player is the rocket: its lives, score and animations...
     * The rocket position is the center of the current animation frame.
     */
    public class Player
    {
        /// <summary>
        /// A new game starts with this many lives; Reset puts them back.
        /// </summary>
        public const int START_LIVES = 5;       // lives at the start of a game
        public const int SPEED = 300;           // pixels per second when steering
        public const int MOVEUP = 4;            // pixels per rocketUp
        public const int FRAMESTOUPDATE = 4;    // animation frame every this many updates

        /// <summary>
        /// GONE means the rocket is no longer drawn and the main-screen Update does nothing more
        /// with it.
        /// </summary>
        public enum AnimType { STRAIGHT, LEFT, RIGHT, DYING, GONE };

        public int g_iPlayerScore;
        public int g_iPlayerLives;

        private AnimType mAnimType;
        private AnimatedSprite mAnim;           // animation of the current type
        /// <summary>
        /// This is the center, not the corner, so GetCollisionArea and the edge clamps subtract
        /// half the frame size.
        /// </summary>
        private Vector2 mPosition;              // center of the rocket

        // constructor: no content is loaded yet, so no textures here; Reset sets the rest
        public Player()
        {
            MyLibrary.MyLog.WriteLine("Player.Player:1:");
        }

        // Reset
        // new game: score, lives and the rocket back at the bottom center
        public void Reset()
        {
            MyLibrary.MyLog.WriteLine("Player.Reset:1:");
            g_iPlayerScore = 0;
            g_iPlayerLives = START_LIVES;
            // Clearing mAnim gets past the same-type check in SetAnimType, so a fresh STRAIGHT
            // animation is built even if the type is already STRAIGHT.
            mAnim = null;
            SetAnimType(AnimType.STRAIGHT);
            // This reads the frame height, so it must come after SetAnimType. The bottom edge of
            // the rocket sits 8 pixels above y=720. With a 64-pixel frame, Y = 720 - 8 - 32 = 680,
            // and X is 512.
            mPosition = new Vector2(Utility.SCREEN_WIDTH / 2,
                                    720 - 8 - (mAnim.GetFrameHeight() / 2));
        }

        // GetAnimType
        public AnimType GetAnimType()
        {
            return mAnimType;
        }

        // SetAnimType
        // switch the animation; the same type keeps its animation running
        public void SetAnimType(AnimType aType)
        {
            // If the type has not changed, keep the current animation so its frames keep
            // advancing. Otherwise every Update would replace it.
            if (aType == mAnimType && mAnim != null)
            {
                return;
            }

            MyLibrary.MyLog.WriteLine("Player.SetAnimType:1: " + mAnimType + " -> " + aType);
            mAnimType = aType;
            switch (aType)
            {
                case AnimType.STRAIGHT:
                    mAnim = new AnimatedSprite(Utility.mRocketStraightAnim, 1, 4, FRAMESTOUPDATE);
                    break;
                case AnimType.LEFT:
                    mAnim = new AnimatedSprite(Utility.mRocketLeftAnim, 1, 4, FRAMESTOUPDATE);
                    break;
                case AnimType.RIGHT:
                    mAnim = new AnimatedSprite(Utility.mRocketRightAnim, 1, 4, FRAMESTOUPDATE);
                    break;
                case AnimType.DYING:
                    mAnim = new AnimatedSprite(Utility.mBoomAnim, 1, 8, FRAMESTOUPDATE);
                    break;
                case AnimType.GONE:
                    break;      // the boom stays for the collision area, but isn't drawn
            }
        }

        // Update
        // title and victory screens: only the animation runs
        public void Update()
        {
            // Reset must have run first, or mAnim is null.
            mAnim.Update();
        }

        // Update
        // main screen: steer with the arrows, thrust sounds, dying
        public void Update(GameTime gameTime, KeyboardState prevState, KeyboardState keyState)
        {
            // A gone rocket no longer moves or makes sounds. Its last boom frame still gives the
            // collision area.
            if (mAnimType == AnimType.GONE)
            {
                return;
            }

            if (mAnimType == AnimType.DYING)
            {
                // play the boom once, then the rocket is gone
                int lLastFrame = mAnim.CurrentFrame;
                mAnim.Update();
                if (mAnim.CurrentFrame < lLastFrame)
                {
                    SetAnimType(AnimType.GONE);
                }
                return;
            }

            bool lLeft = keyState.IsKeyDown(Keys.Left);
            bool lRight = keyState.IsKeyDown(Keys.Right);

            // thrust sounds follow the keys
            if (lLeft && !prevState.IsKeyDown(Keys.Left))
            {
                // This plays only on the update where the key goes down. PlayCue restarts a cue
                // that is already playing, so calling it every update would keep restarting the
                // sound. It takes ref because PlayCue may replace the cue object.
                Utility.PlayCue(ref Utility.thrustCue);
            }
            if (!lLeft && prevState.IsKeyDown(Keys.Left))
            {
                Utility.StopCue(Utility.thrustCue);
            }
            if (lRight && !prevState.IsKeyDown(Keys.Right))
            {
                Utility.PlayCue(ref Utility.rthrustCue);
            }
            if (!lRight && prevState.IsKeyDown(Keys.Right))
            {
                Utility.StopCue(Utility.rthrustCue);
            }

            // The step is scaled by frame time, so speed does not depend on frame rate. At 60
            // updates per second: 300 * (1/60) = 5 pixels.
            float lMove = SPEED * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // With both arrows held, the moves cancel and the rocket flies straight.
            if (lLeft && !lRight)
            {
                mPosition.X -= lMove;
                SetAnimType(AnimType.LEFT);
            }
            else if (lRight && !lLeft)
            {
                mPosition.X += lMove;
                SetAnimType(AnimType.RIGHT);
            }
            else
            {
                SetAnimType(AnimType.STRAIGHT);
            }

            // never off the screen
            int lHalfWidth = mAnim.GetFrameWidth() / 2;
            // This runs after SetAnimType, so it uses the width of the new frame. With a 40-pixel
            // frame, X stays within [20, 1004].
            mPosition.X = MathHelper.Clamp(mPosition.X, lHalfWidth, Utility.SCREEN_WIDTH - lHalfWidth);

            mAnim.Update();
        }

        // rocketUp
        // climb a bit, but never past the top
        public void rocketUp()
        {
            // Y is the center, so the lowest it can go is half the frame height, which keeps the
            // top edge at 0 or below.
            mPosition.Y = Math.Max(mPosition.Y - MOVEUP, mAnim.GetFrameHeight() / 2);
            MyLibrary.MyLog.WriteLine("Player.rocketUp:1: Y=" + mPosition.Y);
        }

        // GetCollisionArea
        // the current frame at the rocket's position
        public Rectangle GetCollisionArea()
        {
            int lWidth = mAnim.GetFrameWidth();
            int lHeight = mAnim.GetFrameHeight();

            // Integer halves give the top-left corner. A 40-wide frame at X=100.7 starts at 100 -
            // 20 = 80.
            return new Rectangle((int)mPosition.X - (lWidth / 2), (int)mPosition.Y - (lHeight / 2),
                lWidth, lHeight);
        }

        // Draw
        // main screen: the rocket, the score and a rock icon per life
        public void Draw()
        {
            // Score and lives are still drawn after the rocket is gone.
            if (mAnimType != AnimType.GONE)
            {
                DrawRocket();
            }

            Utility.spriteBatch.DrawString(Utility.mGameFont12,
                                           "Score: " + g_iPlayerScore,
                                           new Vector2(20, 20),
                                           Color.CornflowerBlue);

            for (int k = 0; k < g_iPlayerLives; k++)
            {
                // Icons fill from the right, ending at x=1004. With a 20-pixel icon, k=0 is at
                // 980, k=1 at 956, and so on.
                Utility.spriteBatch.Draw(Utility.mRockIcon,
                                         new Vector2(1004 - ((k + 1) * (Utility.mRockIcon.Width + 4)), 20),
                                         Color.White);
            }
        }

        // DrawRocket
        // the rocket alone
        public void DrawRocket()
        {
            mAnim.DrawC(Utility.spriteBatch, mPosition);
        }
    }
}
