/*
 * Drives the real game through its shared static Utility state. The fixture starts AsterDodge
 * once, and the constructor re-enters the main screen before each test, reaching the private
 * player and enemies objects by reflection. Tests replace the asteroid list with hand-placed AST
 * objects, so one MainScreen.Update reliably yields a dodge, a hit, a death or a victory. They
 * then check score, lives, animation type, sound cues and collision geometry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Xunit;

namespace AsterDodge.Tests
{
    [Collection("Game")]
    public class GameTests
    {
        private readonly GameFixture m_fixture;
        private readonly MainScreen m_main;
        private readonly Player m_player;
        private readonly Enemies m_enemies;

        // each test starts a new round on the main screen, as the space key does
        public GameTests(GameFixture aFixture)
        {
            m_fixture = aFixture;
            // A test that reaches the victory score sets this static flag, so it is cleared before
            // each new round.
            Utility.stopspawn = false;
            m_main = Utility.mMainScreen;
            m_main.EnterScreen();
            // The field names must match the private fields exactly; a renamed field makes this
            // lookup fail.
            m_player = GameFixture.Field<Player>(m_main, "player");
            m_enemies = GameFixture.Field<Enemies>(m_main, "enemies");
        }

        private static GameTime Elapsed(double aSeconds)
        {
            // The total time is zero and only the elapsed time matters here: Player.Update moves
            // SPEED times elapsed seconds, so 0.1 s gives 300 × 0.1 = 30 pixels.
            return new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(aSeconds));
        }

        private static AST Ast(float aX, float aY, int aDmg)
        {
            // The sprite reuses mAst1's texture; only position and aDmg vary between test
            // asteroids.
            return new AST(0, false, aDmg, 100, new Sprite(Utility.mAst1.mTexture, new Vector2(aX, aY)), 0, 0);
        }

        // one asteroid about to leave the bottom at the left edge, away from the ship
        private void OnlyAstLeaving()
        {
            m_enemies.astl = new ASTList();
            // y = 765 is below the 720-pixel bottom that Player.Reset places the ship against, so
            // one Update counts it as dodged; x = 0 keeps it clear of the centred ship.
            m_enemies.astl.AddAst(Ast(0, 765, 1));
        }

        // one asteroid on top of the ship
        private void OnlyAstOnShip(int aDmg)
        {
            Rectangle lShip = m_player.GetCollisionArea();
            m_enemies.astl = new ASTList();
            // Placing the asteroid at the ship rectangle's top-left corner guarantees an overlap
            // on the next Update.
            m_enemies.astl.AddAst(Ast(lShip.X, lShip.Y, aDmg));
        }

        [Fact]
        public void StartShowsTitleScreenAndPlaysSpaceCue()
        {
            // These were captured when the fixture was built, because later tests change the mode
            // and the cues.
            Assert.Equal(Utility.eMode.eTitleScreen, m_fixture.m_startMode);
            Assert.True(m_fixture.m_spacePlayingAtStart);
        }

        [Fact]
        public void RoundStartSpawnsAsteroidsAndPlaysTheme()
        {
            Assert.Equal(2, m_enemies.astl.Length);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);
        }

        [Fact]
        public void ArrowsSteerTheShipWithinTheScreen()
        {
            KeyboardState lNone = new KeyboardState();
            KeyboardState lLeft = new KeyboardState(Keys.Left);
            KeyboardState lRight = new KeyboardState(Keys.Right);
            int lStartX = m_player.GetCollisionArea().X;

            m_player.Update(Elapsed(0.1), lNone, lLeft);
            // Going from no keys to Left is a fresh press, which starts thrustCue; the 30-pixel
            // step is 300 × 0.1.
            Assert.Equal(lStartX - 30, m_player.GetCollisionArea().X);
            Assert.Equal(Player.AnimType.LEFT, m_player.GetAnimType());
            Assert.True(Utility.thrustCue.IsPlaying);
            // Ten 1-second steps ask for 3000 pixels, so only the clamp to half the frame width
            // holds the left edge at 0.
            for (int k = 0; k < 10; k++)
            {
                m_player.Update(Elapsed(1), lLeft, lLeft);
            }
            Assert.Equal(0, m_player.GetCollisionArea().Left);

            // Left released and Right pressed in the same step stops the left thrust cue and
            // switches the animation.
            m_player.Update(Elapsed(0.1), lLeft, lRight);
            Assert.False(Utility.thrustCue.IsPlaying);
            Assert.Equal(Player.AnimType.RIGHT, m_player.GetAnimType());
            for (int k = 0; k < 10; k++)
            {
                m_player.Update(Elapsed(1), lRight, lRight);
            }
            Assert.Equal(Utility.SCREEN_WIDTH, m_player.GetCollisionArea().Right);

            m_player.Update(Elapsed(0.1), lRight, lNone);
            Assert.Equal(Player.AnimType.STRAIGHT, m_player.GetAnimType());
        }

        [Fact]
        public void DodgedAsteroidScoresTenAndIsReplaced()
        {
            OnlyAstLeaving();

            // Update returns 0 while the round goes on; the later tests see -1 after death and 1
            // after victory.
            Assert.Equal(0, m_main.Update(Elapsed(0.1)));

            Assert.Equal(10, m_player.g_iPlayerScore);
            // The list held one asteroid and holds two after the dodge, the first starting above
            // the top edge.
            Assert.Equal(2, m_enemies.astl.Length);
            Assert.True(m_enemies.astl.GetItem(0).sprite.Position.Y < 0);
        }

        [Fact]
        public void HitTakesDamageOncePerAsteroid()
        {
            OnlyAstOnShip(2);

            // With zero elapsed time nothing moves, so the only change is the damage of 2 taken
            // from the lives.
            m_main.Update(Elapsed(0));
            Assert.Equal(Player.START_LIVES - 2, m_player.g_iPlayerLives);
            // The asteroid still overlaps, but it is already marked as hit, so lives stay at
            // START_LIVES - 2.
            m_main.Update(Elapsed(0));
            Assert.Equal(Player.START_LIVES - 2, m_player.g_iPlayerLives);
        }

        [Fact]
        public void LastLiveLostEndsTheGame()
        {
            m_player.g_iPlayerLives = 1;
            // Damage 3 against one life still ends at 0 lives, not -2.
            OnlyAstOnShip(3);

            int lResult = m_main.Update(Elapsed(0));
            Assert.Equal(0, m_player.g_iPlayerLives);
            Assert.Equal(Player.AnimType.DYING, m_player.GetAnimType());
            // The boom has 8 frames, each lasting FRAMESTOUPDATE = 4 updates, so about 32 updates
            // finish it; the frame index wrapping turns DYING into GONE, well within the cap of
            // 100.
            for (int k = 0; k < 100 && lResult == 0; k++)
            {
                lResult = m_main.Update(Elapsed(0));
            }
            Assert.Equal(-1, lResult);
            Assert.Equal(Player.AnimType.GONE, m_player.GetAnimType());

            // The victory screen is entered with the losing result, as the game does after a
            // death, and must play the taps cue.
            Utility.mainScreenResult = lResult;
            Utility.mVictoryScreen.EnterScreen();
            Assert.True(Utility.tapsCue.IsPlaying);
        }

        [Fact]
        public void VictoryScoreStopsSpawningThenWins()
        {
            // One dodge of 10 points reaches VIC_SCORE exactly.
            m_player.g_iPlayerScore = MainScreen.VIC_SCORE - 10;
            m_player.g_iPlayerLives = 7;
            OnlyAstLeaving();

            int lResult = m_main.Update(Elapsed(0.1));
            Assert.True(Utility.stopspawn);
            int lCount = m_enemies.astl.Length;
            // Once spawning stops, the count may only shrink as asteroids leave, and the result
            // becomes 1 when none remain.
            for (int k = 0; k < 100 && lResult == 0; k++)
            {
                lResult = m_main.Update(Elapsed(1));
                Assert.True(m_enemies.astl.Length <= lCount);
                lCount = m_enemies.astl.Length;
            }
            Assert.Equal(1, lResult);
            Assert.Equal(0, lCount);
        }

        [Fact]
        public void NewShipEveryTwoThousandUpToSeven()
        {
            // A dodge worth 10 crosses NEWSHIPSCORE and adds one life.
            m_player.g_iPlayerScore = MainScreen.NEWSHIPSCORE - 10;
            OnlyAstLeaving();
            m_main.Update(Elapsed(0.1));
            Assert.Equal(Player.START_LIVES + 1, m_player.g_iPlayerLives);

            // At 7 lives, crossing the next multiple adds nothing.
            m_player.g_iPlayerLives = 7;
            m_player.g_iPlayerScore = 2 * MainScreen.NEWSHIPSCORE - 10;
            OnlyAstLeaving();
            m_main.Update(Elapsed(0.1));
            Assert.Equal(7, m_player.g_iPlayerLives);
        }

        [Fact]
        public void ShipClimbsEveryMoveUpIncrementButStaysOnScreen()
        {
            int lStartY = m_player.GetCollisionArea().Y;
            // A dodge worth 10 crosses MOVEUPINC, so the ship climbs MOVEUP = 4 pixels.
            m_player.g_iPlayerScore = MainScreen.MOVEUPINC - 5;
            OnlyAstLeaving();

            m_main.Update(Elapsed(0.1));
            Assert.Equal(lStartY - Player.MOVEUP, m_player.GetCollisionArea().Y);

            // 1000 climbs of 4 pixels ask for 4000, but rocketUp stops the centre at half the
            // frame height, so the top lands at 0.
            for (int k = 0; k < 1000; k++)
            {
                m_player.rocketUp();
            }
            Assert.Equal(0, m_player.GetCollisionArea().Y);
        }

        [Fact]
        public void AstListTestWritesItsTraceToTheLog()
        {
            // MyLog is one static log, so the test points it at its own file and closes it before
            // reading.
            string lPath = Path.GetTempFileName();
            MyLibrary.MyLog.open(lPath);
            ASTList.Test(Utility.mAst1.mTexture);
            MyLibrary.MyLog.Close();

            string lLog = File.ReadAllText(lPath);
            Assert.Contains("Test7 (2 items): ASTList, Length=2", lLog);
            Assert.Contains("Test: completed", lLog);
        }

        [Fact]
        public void TooCloseKeepsTheMarginAndHitAnySkipsHitAsteroids()
        {
            ASTList lList = new ASTList();
            lList.AddAst(Ast(100, 100, 1));         // 30 x 30

            // With the asteroid spanning 100..130: 139 lies within 140 (10 pixels right), and
            // 81..91 leaves a gap of 9 < 10; vertically, 149 is a gap of 19 < 20 below 130, and
            // 151 a gap of 21.
            Assert.Equal(0, lList.TooClose(139, 100, 10, 10));     // 10 pixels on the sides
            Assert.Equal(-1, lList.TooClose(141, 100, 10, 10));
            Assert.Equal(0, lList.TooClose(81, 100, 10, 10));
            Assert.Equal(-1, lList.TooClose(79, 100, 10, 10));
            Assert.Equal(0, lList.TooClose(100, 149, 10, 10));     // 20 above and below
            Assert.Equal(-1, lList.TooClose(100, 151, 10, 10));

            // Starting at 131 is past the right edge at 130, so HitAny returns -1; a hit returns
            // the asteroid's index.
            Assert.Equal(-1, lList.HitAny(new Rectangle(131, 100, 10, 10)));
            Assert.Equal(0, lList.HitAny(new Rectangle(125, 125, 10, 10)));
            lList.GetItem(0).astHitAlready = true;
            Assert.Equal(-1, lList.HitAny(new Rectangle(125, 125, 10, 10)));
        }

        [Fact]
        public void FullScreenDefersSpawnsUntilThereIsRoom()
        {
            m_enemies.astl = new ASTList();
            // AST_MAX - 1 asteroids spaced 70 pixels apart at y = 300, plus one at y = 770 that
            // leaves on the first update.
            for (int k = 0; k < Enemies.AST_MAX - 1; k++)
            {
                m_enemies.astl.AddAst(Ast(k * 70, 300, 1));
            }
            m_enemies.astl.AddAst(Ast(0, 770, 1));

            m_enemies.update(Elapsed(0));     // one leaves, two spawns wanted, room for one
            Assert.Equal(Enemies.AST_MAX, m_enemies.astl.Length);

            m_enemies.astl.RemoveAt(0);
            m_enemies.update(Elapsed(0));     // the deferred one comes when there is room
            Assert.Equal(Enemies.AST_MAX, m_enemies.astl.Length);
        }

        [Fact]
        public void CollisionImageCapsItsBuffersAndHandsThemToAsteroids()
        {
            // The requested x buffer of 20 is cut to 10; 5 is under its limit and stays.
            CollisionImage lImage = new CollisionImage(Utility.mAst1.mTexture, 20, 5);
            Assert.Equal(10, lImage.mXBuffer);      // a third of 30
            Assert.Equal(5, lImage.mYBuffer);

            foreach (AST lAst in new[] { m_enemies.astl.GetItem(0), m_enemies.astl.GetItem(1) })
            {
                // Each asteroid's hit area is offset from its sprite position by the buffers of
                // the image for its astType.
                CollisionImage lImg = GameFixture.Field<List<CollisionImage>>(m_enemies, "astImgL")[lAst.astType];
                Assert.Equal(lImg.mXBuffer, lAst.GetHitArea().X - (int)lAst.sprite.Position.X);
                Assert.Equal(lImg.mYBuffer, lAst.GetHitArea().Y - (int)lAst.sprite.Position.Y);
            }
        }
    }
}
