/*
 * Sends level results from the statistics screen into the four top-score lists and their save
 * files, then checks that a new game on the same save folder loads them back. The lists are read
 * through TopScoreListContainer paging. The fastest-kill lists store 9999999 minus the time, so
 * shorter times rank higher.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using SpynDoctor;
using Xunit;

namespace GunSlinger.Tests
{
    public class ScoreTests
    {
        static void SetStatistic(string field, int value)
        {
            // Statistic's public static fields are looked up by name in the game's assembly and
            // set directly.
            typeof(GunSlinger).Assembly.GetType("GunSlinger.Statistic").GetField(field).SetValue(null, value);
        }

        /// <summary>
        /// The four lists as (name, score) pairs, in their order.
        /// </summary>
        static List<string>[] Lists(Play play)
        {
            var scores = (TopScoreListContainer)play["mScores"];
            var lists = new List<string>[4];
            for (int list = 0; list < 4; list++)
            {
                // A 25-entry page is filled from position 0, then cut to the list's real size so
                // unfilled slots are dropped.
                var page = new TopScoreEntry[25];
                scores.fillPageFromFullList(list, 0, page);
                lists[list] = page.Take(scores.getFullListSize(list)).Select(e => e.Gamertag + "=" + e.Score).ToList();
            }
            return lists;
        }

        [Fact]
        public void ResultsGoIntoTheFourListsAndTheirFiles_AndANewGameLoadsThemBack()
        {
            string folder;
            List<string>[] saved;
            using (var play = new Play())
            {
                folder = play.SaveFolder;
                play.ToMenu();
                // Two frames let the save device become ready before any result is saved.
                play.Frames(2);
                // Two finished levels: the statistics screen with their results, left with Escape.
                foreach (int score in new[] { 150, 400 })
                {
                    // Setting the flags directly puts the game on the statistics screen as though
                    // a level had just ended.
                    GunSlinger.ScreenMenuActive = false;
                    GunSlinger.ScreenStatisticActive = true;
                    play["PlayerScore"] = score;
                    SetStatistic("FastestKill", 1000 - score);
                    SetStatistic("FastestKill10", 5000 - score);
                    SetStatistic("FastestKill30", 9000 - score);
                    play.Press(Keys.Escape);
                    Assert.True(Play.Screen("ScreenScoresActive"));
                    play.Press(Keys.Escape);
                }
                saved = Lists(play);
                Assert.All(saved, list => Assert.Equal(2, list.Count));
                Assert.EndsWith("=400", saved[0][0]);
                // Score 400 gives a FastestKill of 600, stored as 9999999 - 600, which beats score
                // 150's 850. The same applies to 4600 and 8600 in the other two lists.
                Assert.EndsWith("=" + (9999999 - 600), saved[1][0]);
                Assert.EndsWith("=" + (9999999 - 4600), saved[2][0]);
                Assert.EndsWith("=" + (9999999 - 8600), saved[3][0]);
                // Each file has two lines per entry, a name line and a score line, so two results
                // make four lines.
                foreach (string file in new[] { "7Gunfighters_cores", "7Gunfighters_fast1", "7Gunfighters_fast2", "7Gunfighters_fast3" })
                    Assert.Equal(4, File.ReadAllLines(Path.Combine(folder, "7Gunfighters_Save", file)).Length);
            }

            // A name line without the '&' separator is skipped, and the entries after it still load.
            string scoresFile = Path.Combine(folder, "7Gunfighters_Save", "7Gunfighters_cores");
            File.WriteAllLines(scoresFile, new[] { "Nobody", "50" }.Concat(File.ReadAllLines(scoresFile)));

            using (var play = new Play(folder))
            {
                play.ToMenu();
                play.Frames(2);
                play.Choose(5);
                Assert.True(Play.Screen("ScreenScoresActive"));
                Assert.Equal(saved, Lists(play));

                // The screen lists one category at a time: the scores, then the fastest kill.
                var shown = (List<string>)play["hiscoreText"];
                // Each row is '|'-separated with the score in the third field, highest first. The
                // name defaults to Guest.
                Assert.Equal(new[] { "400", "150" }, shown.Select(row => row.Split('|')[2]));
                Assert.StartsWith("Guest", shown[0]);
                // Right switches the screen to the next category, the first fastest-kill list.
                play.Press(Keys.Right);
                shown = (List<string>)play["hiscoreText"];
                Assert.Equal(new[] { (9999999 - 600).ToString(), (9999999 - 850).ToString() }, shown.Select(row => row.Split('|')[2]));
            }
        }
    }
}
