using System.Reflection;
using Xunit;

// the classes share static state in Utility and MyLog: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AsterDodge.Tests
{
    // GameFixture
    // the real game, started once (Initialize and LoadContent) for the whole run
    public class GameFixture
    {
        public AsterDodge m_game;
        public Utility.eMode m_startMode;
        public bool m_spacePlayingAtStart;

        /// <summary>
        /// Start mode and space cue are recorded here, before any test changes the shared static
        /// state.
        /// </summary>
        public GameFixture()
        {
            m_game = new AsterDodge();
            m_game.RunOneFrame();
            m_startMode = Utility.g_eGameMode;
            m_spacePlayingAtStart = Utility.spaceCue.IsPlaying;
        }

        // Field
        // a private field of one of the game's objects
        public static T Field<T>(object aObject, string aName)
        {
            // Only non-public instance fields are found. For a wrong name GetField returns null
            // and the call throws.
            return (T)aObject.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObject);
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
