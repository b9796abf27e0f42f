using System;

// get it all...
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;

namespace AsterDodge
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class AsterDodge : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Sets up the window size, frame rate and log before anything else. Screen constructors
        /// already write to the log.
        /// </summary>
        public AsterDodge()
        {
            Utility.graphics = new GraphicsDeviceManager(this);
            Utility.graphics.PreferredBackBufferWidth = Utility.SCREEN_WIDTH;
            Utility.graphics.PreferredBackBufferHeight = Utility.SCREEN_HEIGHT;
            // TimeSpan counts 100 ns ticks, so 250000 ticks is 25 ms. Update is aimed at 40 calls
            // per second.
            TargetElapsedTime = new System.TimeSpan(250000);
            Utility.graphics.ApplyChanges();
            // Utility.device is taken from GraphicsDevice at construction time.
            Utility.device = GraphicsDevice;

            // The log must be open before Initialize, because the MainScreen constructor logs.
            MyLibrary.MyLog.open("debug.txt");
            MyLibrary.MyLog.WriteLine("AsterDodge:1: started at " + System.DateTime.Now);
            Content.RootDirectory = "Content";
        }
        protected override void Initialize()
        {
            MyLibrary.MyLog.WriteLine("Initialize:1:");
            // allocate screen objects...
            Utility.mTitleScreen = new TitleScreen();
            Utility.mMainScreen = new MainScreen();
            Utility.mVictoryScreen = new VictoryScreen();

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            MyLibrary.MyLog.WriteLine("LoadContent:1:");
            // Create a new SpriteBatch, which can be used to draw textures.
            Utility.spriteBatch = new SpriteBatch(GraphicsDevice);

            // load all the content...
            Utility.LoadContent(GraphicsDevice, Content);

            // init the screen state to title
            Utility.g_eGameMode = Utility.eMode.eTitleScreen;

            // init the title screen instance
            Utility.mTitleScreen.EnterScreen();
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            MyLibrary.MyLog.WriteLine("UnloadContent:1:");
        }

        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) || GamePad.GetState(Microsoft.Xna.Framework.PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {
                // ExitProgram returns here, and the rest of this Update still runs for this frame.
                ExitProgram();
            }
            // update the current screen with the refresh rate & see if it
            // changed by calling Update() for that object...
            switch (Utility.g_eGameMode)
            {
                case Utility.eMode.eTitleScreen:
                    if (Utility.mTitleScreen.Update(gameTime))
                    {
                        ScreenChange(Utility.eMode.eMainScreen);
                    }
                    break;
                case Utility.eMode.eMainScreen:
                    // Any nonzero result ends play. It is 1 for space or a cleared field, and -1
                    // when the player is gone.
                    Utility.mainScreenResult = Utility.mMainScreen.Update(gameTime);
                    if (Utility.mainScreenResult != 0)
                    {
                        ScreenChange(Utility.eMode.eVictoryScreen);
                    }
                    break;
                case Utility.eMode.eVictoryScreen:
                    if (Utility.mVictoryScreen.Update(gameTime))
                    {
                        ScreenChange(Utility.eMode.eTitleScreen);
                    }
                    break;
            }
            // The audio engine is updated every frame, whatever the mode.
            Utility.audioEngine.Update();
            base.Update(gameTime);
        }

        private void ExitProgram()
        {
            MyLibrary.MyLog.WriteLine("ExitProgram:1: start");
            // Cues and music are stopped before the log is closed and the game exits.
            Utility.StopAllCues();
            MediaPlayer.Stop();

            if (MyLibrary.MyLog.getLogOpen())
                MyLibrary.MyLog.Close();

            Exit();
        }

        /// <summary>
        /// The old screen's ExitScreen runs before the mode changes and the new EnterScreen runs.
        /// Music stopped on exit would otherwise cut off the song the new screen starts.
        /// </summary>
        private void ScreenChange(Utility.eMode newMode)
        {
            MyLibrary.MyLog.WriteLine("ScreenChange:1: current mode=" + Utility.g_eGameMode +
                ", new mode=" + newMode);
            // call ExitScreen on current mode object...
            Utility.eMode curScreen = Utility.g_eGameMode;
            switch (curScreen)
            {
                case Utility.eMode.eTitleScreen:
                    Utility.mTitleScreen.ExitScreen();
                    break;
                case Utility.eMode.eMainScreen:
                    Utility.mMainScreen.ExitScreen();
                    break;
                case Utility.eMode.eVictoryScreen:
                    Utility.mVictoryScreen.ExitScreen();
                    break;
            }

            // and enter the new mode class...
            Utility.g_eGameMode = newMode;
            switch (Utility.g_eGameMode)
            {
                case Utility.eMode.eTitleScreen:
                    Utility.mTitleScreen.EnterScreen();
                    break;
                case Utility.eMode.eMainScreen:
                    Utility.mMainScreen.EnterScreen();
                    break;
                case Utility.eMode.eVictoryScreen:
                    Utility.mVictoryScreen.EnterScreen();
                    break;
            }
        }
        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);                  // clear screen
            // Begin the batch...
            Utility.spriteBatch.Begin();

            // Based on the current game mode, draw our stuff...
            switch (Utility.g_eGameMode)
            {
                case Utility.eMode.eTitleScreen:
                    Utility.mTitleScreen.Draw(gameTime);
                    break;
                case Utility.eMode.eMainScreen:
                    Utility.mMainScreen.Draw(gameTime);
                    break;
                case Utility.eMode.eVictoryScreen:
                    Utility.mVictoryScreen.Draw(gameTime);
                    break;
            }

            // transfer to screen
            Utility.spriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
