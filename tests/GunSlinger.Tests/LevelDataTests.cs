/*
 * Runs each of the seven levels in the live game and checks its loaded data. The start point (5,
 * 12) must lie on a road, and the roads linked to it by overlap must reach the boss box. Every
 * street bandit must sit in an active cell of the hit grid and be listed there. The boss and its
 * bandits must stand on the +X side of the boss-level position. The test buys the full game first
 * so that levels 2 to 7 can start, and it returns to the menu after each level.
 */
using System.Collections;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace GunSlinger.Tests
{
    public class LevelDataTests
    {
        /// <summary>
        /// The test reads W and Y as a box's X bounds and X and Z as its Z bounds, as it builds the
        /// boss box below. The bounds are exclusive, so a box with W 0, Y 60, X 4 and Z 20 holds
        /// (5, 12) but not (0, 12).
        /// </summary>
        static bool Inside(Vector4 road, float x, float z)
        {
            return x > road.W && x < road.Y && z > road.X && z < road.Z;
        }

        /// <summary>
        /// Boxes count only when they share some area: one ending at X 60 and another starting at X
        /// 60 do not overlap.
        /// </summary>
        static bool Overlap(Vector4 a, Vector4 b)
        {
            return a.W < b.Y && b.W < a.Y && a.X < b.Z && b.X < a.Z;
        }

        [Fact]
        public void EveryLevelStartsOnARoad_HasEachBanditInAnActiveCell_AndLeadsToTheBoss()
        {
            using (var play = new Play())
            {
                // Levels 2 to 7 are for the full game: this test buys it.
                Guide.IsTrialMode = false;
                play.ToMenu();
                for (int level = 1; level <= 7; level++)
                {
                    play.StartLevel(level);
                    Assert.Equal(level, (int)play["LevelSelected"]);

                    var roads = (List<Vector4>)play["Roads"];
                    var reached = new List<Vector4>();
                    foreach (Vector4 road in roads)
                        if (Inside(road, 5, 12))
                            reached.Add(road);
                    Assert.NotEmpty(reached);
                    // This is a flood fill: reached grows inside the loop, and because Count is
                    // read again on each pass, every road added is itself checked for further
                    // overlapping roads.
                    for (int i = 0; i < reached.Count; i++)
                        foreach (Vector4 road in roads)
                            if (!reached.Contains(road) && Overlap(road, reached[i]))
                                reached.Add(road);
                    var bossMin = (Vector2)play["BossMin"];
                    var bossMax = (Vector2)play["BossMax"];
                    Assert.Contains(reached, road => Overlap(road, new Vector4 { W = bossMin.X, X = bossMin.Y, Y = bossMax.X, Z = bossMax.Y }));

                    var squeres = (int[,,])play["Squeres"];
                    var arrHat = (int[,])play["arrHat"];
                    var bandits = (IList)play["Bandites"];
                    Assert.NotEmpty(bandits);
                    for (int b = 0; b < bandits.Count; b++)
                    {
                        int v = (int)Play.Field(bandits[b], "VertSqr");
                        int h = (int)Play.Field(bandits[b], "HorisSqr");
                        Assert.InRange(v, 0, squeres.GetLength(0) - 1);
                        Assert.InRange(h, 0, squeres.GetLength(1) - 1);
                        // A cell's third entry is above -1 only when the cell is active. Its first
                        // two entries bound the rows of arrHat, end excluded, whose column 0 must
                        // name this bandit's index b.
                        Assert.True(squeres[v, h, 2] > -1, "active cell");
                        bool listed = false;
                        for (int k = squeres[v, h, 0]; k < squeres[v, h, 1]; k++)
                            listed |= arrHat[k, 0] == b;
                        Assert.True(listed, "bandit " + b + " of level " + level + " in its cell");
                    }

                    object boss = play["boss"];
                    var bossPosition = (Vector3)play["BossLevelPosition"];
                    Assert.True((float)Play.Field(boss, "PosX") > bossPosition.X);
                    foreach (object bandit in (IList)play["bossBandites"])
                        Assert.True((float)Play.Field(bandit, "PosX") > bossPosition.X);

                    // Three frames of Escape open the pause screen, and choice 2 there leads back
                    // to the menu for the next level.
                    play.Hold(Keys.Escape, 3);
                    play.Choose(2);
                    Assert.True(Play.Screen("ScreenMenuActive"));
                }
            }
        }
    }
}
