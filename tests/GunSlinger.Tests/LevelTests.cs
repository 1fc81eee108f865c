using System.Collections;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GunSlinger.Tests
{
    public class LevelTests
    {
        static object Bandit(Play play, int index)
        {
            return ((IList)play["Bandites"])[index];
        }

        static float F(object owner, string field)
        {
            return (float)Play.Field(owner, field);
        }

        [Fact]
        public void LoadingReachesTheLevel()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                Assert.Equal(23, (int)play["NextStepLoad"]);
                Assert.False(Play.Screen("ScreenLoadingActive"));
                Assert.Equal(6, ((IList)play["Bandites"]).Count);
                Assert.Equal(20, GunSlinger.PlayerLife);
                Assert.Equal(6, (int)play["Rounds"]);
            }
        }

        [Fact]
        public void WalkingMovesAlongTheRoadAndNotOffIt()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                var start = play.Player;
                play.Hold(Keys.W, 30);
                Assert.True(play.Player.X > start.X + 5, "walked along X");

                // Facing +Z, the road ends at Z 20: the player stops at its edge.
                play.AimAt(play.Player.X, 100);
                play.Hold(Keys.W, 120);
                Assert.InRange(play.Player.Z, 18f, 20f);
            }
        }

        /// <summary>
        /// Walks up to the first bandit and waits, aiming at it, until it has risen.
        /// </summary>
        static object RisenBandit(Play play)
        {
            object bandit = Bandit(play, 0);
            play.Hold(Keys.W, 30);
            play.Until(() => F(bandit, "PosY") > 0.5f, 400, "the bandit rises");
            play.AimAt(F(bandit, "PosX"), F(bandit, "PosZ"));
            return bandit;
        }

        [Fact]
        public void AShotSpendsARoundAndHitsARisenBandit_AndReloadRefills()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                object bandit = RisenBandit(play);
                play.Hold(Keys.Space, 1);
                Assert.Equal(5, (int)play["Rounds"]);
                Assert.True((bool)Play.Field(bandit, "IsKilled"));
                Assert.True((int)play["PlayerScore"] > 0);

                play.Hold(Keys.Z, 1);
                play.Frames(15);
                Assert.Equal(6, (int)play["Rounds"]);
            }
        }

        [Fact]
        public void PauseAndResume()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                play.Hold(Keys.Escape, 3);
                Assert.True(Play.Screen("ScreenPauseActive"));
                Assert.False(Play.Screen("GameScreenActive"));
                var time = (int)play["TimeInGame"];
                play.Frames(30);
                Assert.Equal(time, (int)play["TimeInGame"]);
                Assert.True(Play.Screen("ScreenPauseActive"));

                play.Press(Keys.Escape);
                Assert.True(Play.Screen("GameScreenActive"));
                play.Frames(5);
                Assert.True((int)play["TimeInGame"] > time);
            }
        }
    }
}
