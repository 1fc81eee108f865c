/*
 * Drives the real game through Play from the title into each main-menu entry and checks where each
 * one leads. It reads the game's static screen flags and private fields by reflection. Choose
 * counts entries from the top of the menu. Entry 1 opens the level select, 2 Options, 3 Help, 4
 * Credits, 5 Scores and 6 Purchase. Each test builds its own Play, whose constructor clears the
 * static flags, forces trial mode and drops the save device, so no test depends on another.
 */
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GunSlinger.Tests
{
    public class MenuTests
    {
        [Fact]
        public void EnterAtTheTitleOpensTheMenuAndSelectsTheSaveDevice()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                Assert.False(Play.Screen("ScreenTitleActive"));
                // The menu opens on its first entry, which is where Choose starts counting.
                Assert.Equal(1, (int)play["selectedEntry"]);
                // The save device only reports ready after these two extra frames run.
                play.Frames(2);
                Assert.True(Global.SaveDevice.IsReady);
            }
        }

        [Fact]
        public void OptionsChangeMusicDifficultySensitivityAndInvert_AndTheLevelUsesThem()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.Choose(2);
                Assert.True(Play.Screen("ScreenOptionActive"));

                // In Options, Enter changes the highlighted setting and Down moves to the next
                // one. The four settings checked here are music, difficulty, sensitivity and
                // invert-Y.
                play.Press(Keys.Enter);
                Assert.False((bool)play["MusicOn"]);
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                Assert.Equal(3, (int)play["DifficultyEntry"]);
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                Assert.Equal(3, (int)play["SensitivityEntry"]);
                play.Press(Keys.Down);
                play.Press(Keys.Enter);
                Assert.True((bool)play["InvertYOn"]);

                play.Press(Keys.Escape);
                Assert.True(Play.Screen("ScreenMenuActive"));
                // Escape leaves the menu on Options, entry 2. Up returns to entry 1, whose Enter
                // StartLevel expects to open the level select.
                play.Press(Keys.Up);
                play.StartLevel(1);
                // The started level reads the chosen options: difficulty 3 gives a coefficient of
                // 3 and a target speed of 0.035, and music stays off.
                Assert.Equal(3, (int)play["DifficultyCoef"]);
                Assert.Equal(0.035f, (float)play["TargetSpeed"]);
                Assert.False((bool)play["MusicIsOn"]);
            }
        }

        [Fact]
        public void HelpOpensAndCloses()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.Choose(3);
                Assert.True(Play.Screen("ScreenHelpActive"));
                play.Press(Keys.Escape);
                Assert.False(Play.Screen("ScreenHelpActive"));
                Assert.True(Play.Screen("ScreenMenuActive"));
            }
        }

        [Fact]
        public void TheTrialRefusesLevel2WithItsMessage_AndPurchaseCannotBuy()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                // Enter on entry 1 opens the level select. Level 2 is refused there because Play
                // forces trial mode, so the message shows and no loading starts.
                play.Press(Keys.Enter);
                play.Choose(2);
                Assert.True((bool)play["IsMessageOn"]);
                Assert.True(Play.Screen("ScreenLevelSelectActive"));
                Assert.False(Play.Screen("ScreenLoadingActive"));

                // Escape closes the message; level 1 still starts afterwards.
                play.Press(Keys.Escape);
                Assert.False((bool)play["IsMessageOn"]);
                play.StartLevel(1);

                // Escape held three frames, then the second entry of the screen that opens,
                // returns to the menu.
                play.Hold(Keys.Escape, 3);
                play.Choose(2);
                Assert.True(Play.Screen("ScreenMenuActive"));
                // Purchase in trial mode only raises the second message and leaves the menu in
                // place.
                play.Choose(6);
                Assert.True((bool)play["IsMessage2On"]);
                Assert.True(Play.Screen("ScreenMenuActive"));
                Assert.False(Play.Screen("ScreenLevelSelectActive"));
            }
        }

        [Fact]
        public void ScoresOpenFromTheMenu()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.Choose(5);
                Assert.True(Play.Screen("ScreenScoresActive"));
                play.Press(Keys.Escape);
                Assert.True(Play.Screen("ScreenMenuActive"));
            }
        }

        [Fact]
        public void CreditsEndTheGame()
        {
            using (var play = new Play())
            {
                play.ToMenu();
                play.Choose(4);
                Assert.True(Play.Screen("ScreenCredits"));
                // MonoGame's private Game._shouldExit flag is read directly to see whether an exit
                // has been requested.
                FieldInfo exiting = typeof(Microsoft.Xna.Framework.Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
                // At 60 Hz the game is still running after 150 frames (2.5 s) and has asked to
                // exit by 210 frames (3.5 s).
                play.Frames(150);
                Assert.False((bool)exiting.GetValue(play.Game));
                play.Frames(60);
                Assert.True((bool)exiting.GetValue(play.Game));
            }
        }
    }
}
