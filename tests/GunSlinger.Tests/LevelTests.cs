/*
 * Plays level 1, and level 2 once, through the Play driver, checking the game's fields after each
 * step. The steps cover loading, walking and the road's edge, firing and reloading, and pausing.
 * They also cover losing to the bandits, reaching and killing the boss, the bandits spawned in the
 * boss area, and the score paid for kills. Every test makes its own Play in a using block, goes to
 * the menu and starts a level before any input. It reads state by field name through play[...] and
 * Play.Field, and moves the game on frame by frame with Hold, Press, Frames, AimAt and Until.
 */
using System.Collections;
using Microsoft.Xna.Framework.GamerServices;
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
                // After StartLevel the loader has reached step 23 and the loading screen is off.
                // Level 1 starts with its six street bandits, a life of 20 and six rounds.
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
                // Thirty frames of W from the start must carry the player more than 5 along X, the
                // street's direction.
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
            // Until is given 400 as its limit and a message for when the bandit never rises.
            // Aiming comes only afterwards, because the bandit's position is read once it has
            // risen.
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
                // One frame of Space fires a single shot, taking the rounds from 6 to 5.
                play.Hold(Keys.Space, 1);
                Assert.Equal(5, (int)play["Rounds"]);
                Assert.True((bool)Play.Field(bandit, "IsKilled"));
                Assert.True((int)play["PlayerScore"] > 0);

                // In the street, Z reloads: after 15 more frames the rounds are back to the full
                // 6.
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
                // Escape is held three frames to open the pause screen, but resuming below needs
                // only a Press. TimeInGame must not move during the 30 paused frames.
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

        [Fact]
        public void BanditsShotsTakeTheLifeDownToALostLevel_ThenStatisticsAndScores()
        {
            using (var play = new Play())
            {
                // Choices 2 and 2, Enter, then Escape and Up lead from the menu to the difficulty
                // setting and back before the level starts.
                play.ToMenu();
                // Insane difficulty: one hit takes one life.
                play.Choose(2);
                play.Choose(2);
                play.Press(Keys.Enter);
                play.Press(Keys.Escape);
                play.Press(Keys.Up);
                play.StartLevel(1);

                // Walking 130 frames brings the player within reach of the first bandits, whose
                // hits then take the life down.
                play.Hold(Keys.W, 130);
                play.Until(() => GunSlinger.PlayerLife < 20, 2000, "a bandit hits");
                play.Until(() => Play.Screen("ScreenLostActive"), 8000, "the level is lost");
                Assert.False(Play.Screen("GameScreenActive"));
                Assert.True(GunSlinger.PlayerLife <= 0);

                play.Until(() => Play.Screen("ScreenStatisticActive"), 250, "statistics");
                play.Press(Keys.Escape);
                Assert.True(Play.Screen("ScreenScoresActive"));
                // A fresh Play has no earlier scores, so the lost level leaves exactly one line in
                // the score list.
                Assert.Single((System.Collections.Generic.List<string>)play["hiscoreText"]);
                play.Press(Keys.Escape);
                Assert.True(Play.Screen("ScreenMenuActive"));
            }
        }

        [Fact]
        public void TheBossBoxLeadsToTheBoss_WhoDiesAfterHisLives_AndTheLevelIsWon()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                // Each step of Until holds W for one frame until the boss box is entered. The
                // player is then placed at (168, 201) in the boss area.
                play.Until(() => (bool)play["IsBossLevel"], 600, "the boss box", () => play.Hold(Keys.W, 1));
                Assert.Equal(168f, play.Player.X);
                Assert.Equal(201f, play.Player.Z);

                // Cover taken while still rising waits for the rise: the player ends where he began.
                play.Hold(Keys.Z, 1);
                play.Frames(10);
                play.Hold(Keys.X, 1);
                play.Frames(3);
                play.Hold(Keys.Z, 1);
                play.Frames(20);
                play.Hold(Keys.X, 1);
                play.Frames(20);
                Assert.Equal(168f, play.Player.X);

                object boss = play["boss"];
                // Level 1 gives the boss 3 lives, so three hits are needed.
                Assert.Equal(3, (int)Play.Field(boss, "bossLives"));
                // On each step the player aims at the boss. A shot is fired only while the boss
                // stands above Y -1 and the shot delay has run out; otherwise one frame passes, so
                // no key press is lost to the delay.
                play.Until(() => (bool)Play.Field(boss, "IsKilled"), 3000, "the boss dies", () =>
                {
                    play.AimAt(F(boss, "PosX"), F(boss, "PosZ"));
                    if (F(boss, "PosY") > -1f && (int)play["TimeBetweenShoot"] < 1)
                        play.Hold(Keys.Space, 1);
                    else
                        play.Frames(1);
                });
                Assert.Equal(0, (int)Play.Field(boss, "bossLives"));
                play.Until(() => Play.Screen("ScreenWinActive"), 100, "the level is won");
                // The won level must pay at least 3 * 200, that is 600.
                Assert.True((int)play["PlayerScore"] >= 3 * 200);

                play.Until(() => Play.Screen("ScreenStatisticActive"), 250, "statistics");
                play.Press(Keys.Escape);
                Assert.True(Play.Screen("ScreenScoresActive"));
                // The first score line must hold "| |" followed by this level's score.
                Assert.Contains("| |" + (int)play["PlayerScore"], ((System.Collections.Generic.List<string>)play["hiscoreText"])[0]);

                // The same level again: the fallen boss is reset upright.
                play.Press(Keys.Escape);
                // Starting level 1 again reuses the same boss object, and its Rotation is back to
                // 0.
                play.StartLevel(1);
                Assert.Same(boss, play["boss"]);
                Assert.Equal(0f, F(boss, "Rotation"));
            }
        }

        /// <summary>
        /// Walks from the level's start into the boss area, takes cover and waits there until a
        /// bandit spawns; returns it.
        /// </summary>
        static object SpawnedBossBandit(Play play)
        {
            // The count of boss-area bandits is taken after cover is taken. The first new entry,
            // at index count, is the spawned one.
            play.Until(() => (bool)play["IsBossLevel"], 600, "the boss box", () => play.Hold(Keys.W, 1));
            play.Hold(Keys.Z, 1);
            var bossBandites = (IList)play["bossBandites"];
            int count = bossBandites.Count;
            play.Until(() => bossBandites.Count > count, 700, "a bandit spawns");
            return bossBandites[count];
        }

        [Fact]
        public void ABanditSpawnedInTheBossAreaComesToItsPlace_AndIsKilled()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                object bandit = SpawnedBossBandit(play);
                // The spawned bandit is also appended to Bandites, after level 1's six street
                // bandits at indices 0 to 5.
                Assert.Same(bandit, Bandit(play, 6));
                play.Until(() => (int)Play.Field(bandit, "Status") < 9 && F(bandit, "PosY") > 0.3f, 600, "the bandit comes to its place and rises");

                int killed = (int)play["BanditsKilled"];
                // The player leaves cover with X to shoot. Shots also wait for TimeToRise to run
                // out, so each one is fired from the open.
                play.Hold(Keys.X, 1);
                play.Until(() => (bool)Play.Field(bandit, "IsKilled"), 2000, "the spawned bandit dies", () =>
                {
                    play.AimAt(F(bandit, "PosX"), F(bandit, "PosZ"));
                    if (F(bandit, "PosY") > 0.3f && (int)play["TimeBetweenShoot"] < 1 && (int)play["TimeToRise"] < 1)
                        play.Hold(Keys.Space, 1);
                    else
                        play.Frames(1);
                });
                Assert.Equal(killed + 1, (int)play["BanditsKilled"]);
            }
        }

        [Fact]
        public void AfterASpawnInOneLevel_AnotherLevelsBossAreaSpawnsAfresh()
        {
            using (var play = new Play())
            {
                // Level 2 is for the full game: this test buys it.
                Guide.IsTrialMode = false;
                play.ToMenu();
                play.StartLevel(1);
                SpawnedBossBandit(play);
                play.Frames(60);
                play.Hold(Keys.Escape, 3);
                play.Choose(2);
                play.StartLevel(2);
                SpawnedBossBandit(play);
                play.Frames(60);
                // Level 2 holds its six street bandits plus one spawned bandit. None of the
                // bandits spawned in level 1's boss area carry over.
                Assert.Equal(7, ((IList)play["Bandites"]).Count);
            }
        }

        [Fact]
        public void AKillBeforeTheBanditFiresPaysTheNoShotBonus_AfterItFiredNot()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.StartLevel(1);
                // Back to the menu and the same level again: its bandits are reset, not rebuilt.
                play.Hold(Keys.Escape, 3);
                play.Choose(2);
                play.StartLevel(1);

                object first = RisenBandit(play);
                Assert.True((bool)Play.Field(first, "didntShoot"));
                play.Hold(Keys.Space, 1);
                Assert.True((bool)Play.Field(first, "IsKilled"));
                // A kill before the bandit has fired gives 20 for the hit plus 20 more.
                Assert.Equal(20 + 20, (int)play["PlayerScore"]);

                object second = Bandit(play, 1);
                // Aiming 100 ahead along the street at Z 12 makes W walk the player toward the
                // second bandit.
                play.AimAt(play.Player.X + 100, 12);
                play.Hold(Keys.W, 60);
                play.Until(() => (bool)Play.Field(second, "IsKilled"), 3000, "the second bandit dies after it fired", () =>
                {
                    // The shot waits until the second bandit has fired and stands risen, so its
                    // kill adds only 20 and the total is 60.
                    if (!(bool)Play.Field(second, "didntShoot") && F(second, "PosY") > 0.3f && (int)play["TimeBetweenShoot"] < 1)
                    {
                        play.AimAt(F(second, "PosX"), F(second, "PosZ"));
                        play.Hold(Keys.Space, 1);
                    }
                    else
                        play.Frames(1);
                });
                Assert.Equal(20 + 20 + 20, (int)play["PlayerScore"]);
            }
        }
    }
}
