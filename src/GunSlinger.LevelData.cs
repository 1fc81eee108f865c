/*
 * Builds and resets the per-level state of the game. It turns the level's bandit tables into
 * Bandit objects with derived hiding, side and kill positions, and attaches skinned animation
 * players to them. It also lays a square grid over the level so that each active cell lists the
 * bandits whose kill point falls in it. Load_Level_Data drives a first load of a level in this
 * order: level loader, bandit list, Fill_Squere_Array, boss setup, Load_BossLevel_Bandits; on a
 * repeat of the same level it only resets what exists. Update_Visible_Level then marks, from the
 * player's position, which grid cells and scene pieces are near, and Start_Level runs one loading
 * step per call, clearing player, difficulty and statistic values on its early steps.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;
using EasyStorage;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;

namespace GunSlinger 
/// <summary>
/// This is the main type for your game
/// </summary>
{
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        // EXTERNAL
        public static bool GameScreenActive = false;
        public static bool ScreenPauseActive = false;

        public static bool ScreenIntroActive = false;

        public static bool ScreenTitleActive = false;
        public static bool ScreenMenuActive = false;
        public static bool ScreenOptionActive = false;
        /// <summary>
        /// Cleared by Start_Level, together with GameScreenActive being set, once the loading step
        /// count reaches 22.
        /// </summary>
        public static bool ScreenLoadingActive = false;
        public static bool ScreenWinActive = false;
        public static bool ScreenLostActive = false;
        public static bool ScreenLevelSelectActive = false;
        public static bool ScreenLoadingIsShown = false;

        public static bool ScreenHelpActive = false;
        public static bool ScreenScoresActive = false;
        public static bool ScreenStatisticActive = false;
        public static bool ScreenCredits = false;

        /// <summary>
        /// Set back to false by Init_Level_Data at the start of each level.
        /// </summary>
        public static bool LevelFinished = false;

        private static string[] gametypes = { "type1", "type2", "type3", "type4" };

        // hiding 
        public static bool BossBanditsActive = false;
        /// <summary>
        /// Cleared by Init_Level_Data, along with the hide and rise timers.
        /// </summary>
        public static bool PlayerHidding = false;

        /// <summary>
        /// Reset to 0 by Erase_Statistic.
        /// </summary>
        public static int PlayerHitTimes = 0;

        /// <summary>
        /// Sampler that repeats textures along U and clamps along V, so coordinates past 0..1 tile
        /// sideways while the top and bottom edge texels stretch.
        /// </summary>
        static readonly SamplerState WrapUClampV = new SamplerState
        {
            AddressU = TextureAddressMode.Wrap,
            AddressV = TextureAddressMode.Clamp
        };

        /// <summary>
        /// Load data for specified level, and initiates Bandits data from arrays. 
        /// </summary>
        /// <param name="LevelNum">Level Number 1 to 7</param>
        private void Load_Level_Data(int LevelNum)
        {
            PlayerScore = 0;
            prevScoreAdd = 0;
            if (PrevLevelNum != LevelSelected) // if same level again then no need reload all this stuff
            {
                // PrevLevelNum above zero means a level was loaded before, so its bandits are
                // dropped and SpawnIndex starts over as a fresh 10 by 2 table of zeros with
                // IsFirstSpawn set.
                if (PrevLevelNum > 0)
                {
                    Bandites.Clear();
                    SpawnIndex = new int[10, 2];
                    IsFirstSpawn = true;
                }
                bossBandites.Clear();
                Roads.Clear();

                System.GC.Collect();

                // The loop below reads Bandits as it stands after this switch; a LevelSelected
                // outside 1 to 7 calls no loader.
                switch (LevelSelected)
                {
                    case 1:
                        load_Level1();
                        break;
                    case 2:
                        load_Level2();
                        break;
                    case 3:
                        load_Level3();
                        break;
                    case 4:
                        load_Level4();
                        break;
                    case 5:
                        load_Level5();
                        break;
                    case 6:
                        load_Level6();
                        break;
                    case 7:
                        load_Level7();
                        break;
                }

                // Bandits has six columns per row: type, side, X, Z and two values passed on as a
                // Vector2, so the row count is the length divided by 6.
                int rows = Bandits.Length / 6;
                int side, banditType;
                float WayStep = 0f;
                float WayDist = 0f;
                float varMinCh = 0f;
                float HideZ = 0;
                float HideX = 0;
                float KillX = 0;
                float KillZ = 0;
                float varMinSh = 0;
                float varMaxSh = 0;
                float varSidX = 0;
                float varSidZ = 0;

                // Only bandit types 1 and 3 set the derived values; a row of any other type is
                // built with the values left from the previous row, or the zeros above for the
                // first row.
                for (int i = 0; i < rows; i++)
                {
                    banditType = (int)Bandits[i, 0];
                    side = (int)Bandits[i, 1];
                    // Type 1 takes its limits from Band_var row 0: columns 0 and 1 become the min
                    // and max values, column 3 becomes varMinCh, and columns 4 and 5 give the side
                    // step.
                    if (banditType == 1) // check Bandit Type
                    {                        
                        varMinSh = Band_var[0, 0];
                        varMaxSh = Band_var[0, 1];
                        HideX = Bandits[i, 2];
                        HideZ = Bandits[i, 3];
                        varMinCh = Band_var[0, 3];
                        KillX = Bandits[i, 2];
                        KillZ = Bandits[i, 3];
                        WayDist = Band_var[0, 4];
                        WayStep = Band_var[0, 5];
                        // The step is scaled by the span between the two limits: with limits 1 and
                        // 3, WayDist 4 and column 5 equal to 2, WayStep becomes (3 - 1) / 4 * 2 =
                        // 1.
                        WayStep = (varMaxSh - varMinSh) / WayDist * WayStep;

                        // Sides 1 and 2 shift the side position along Z by minus or plus WayStep
                        // and keep the kill point at the hide Z; sides 3 and 4 shift along X and
                        // move the kill X by +0.3 or -0.6 from the hide X.
                        switch (side) // check Bandit side
                        {
                            case 1:
                                varSidX = Bandits[i, 2];
                                varSidZ = Bandits[i, 3] - WayStep;
                                KillZ = HideZ;
                                break;
                            case 2:
                                varSidX = Bandits[i, 2];
                                varSidZ = Bandits[i, 3] + WayStep;
                                KillZ = HideZ;
                                break;
                            case 3:
                                varSidX = Bandits[i, 2] - WayStep;
                                varSidZ = Bandits[i, 3];
                                KillX = HideX + 0.3f;
                                break;
                            case 4:
                                varSidX = Bandits[i, 2] + WayStep;
                                varSidZ = Bandits[i, 3];
                                KillX = HideX - 0.6f;
                                break;
                        }
                    }

                    // Type 3 uses Band_var row 1, where column 2 is a fixed side offset rather
                    // than a scaled step, and shifts the kill point by +0.5 or -0.5 along Z for
                    // sides 1 and 2, or by +0.6 or -0.6 along X for sides 3 and 4.
                    if (banditType == 3)
                    {
                        HideX = Bandits[i, 2];
                        HideZ = Bandits[i, 3];
                        varMinSh = Band_var[1, 0];
                        varMaxSh = Band_var[1, 1];
                        KillX = Bandits[i, 2];
                        KillZ = Bandits[i, 3];
                        varMinCh = Band_var[1, 3];
                        switch (side) // check Bandit side
                        {
                            case 1:
                                varSidX = Bandits[i, 2];
                                varSidZ = Bandits[i, 3] - Band_var[1, 2];
                                KillZ = HideZ + 0.5f;
                                break;
                            case 2:
                                varSidX = Bandits[i, 2];
                                varSidZ = Bandits[i, 3] + Band_var[1, 2];
                                KillZ = HideZ - 0.5f;
                                break;
                            case 3:
                                varSidX = Bandits[i, 2] - Band_var[1, 2];
                                varSidZ = Bandits[i, 3];
                                KillX = HideX + 0.6f;
                                break;
                            case 4:
                                varSidX = Bandits[i, 2] + Band_var[1, 2];
                                varSidZ = Bandits[i, 3];
                                KillX = HideX - 0.6f;
                                break;
                        }
                    }
                    // The bandit starts at (X, 0, Z) of its row; the derived values go in the
                    // order side X, hide X, min, max, side Z, hide Z, kill X, varMinCh, kill Z,
                    // and that order has to match the Bandit constructor.
                    Bandites.Add(new Bandit(0, (int)Bandits[i,1], 
                                            new Vector3(Bandits[i, 2], 0f, Bandits[i, 3]),
                                            (int)Bandits[i,0],
                                            new Vector2(0, 0), new Vector2(0, 0),
                                            new Vector2(Bandits[i, 4], Bandits[i, 5]),
                                            varSidX, HideX, varMinSh, varMaxSh, 
                                            varSidZ, HideZ, KillX, varMinCh, KillZ)); 
                }

                // Skins are dealt out in turn from 1 to 5: the sixth bandit gets skin 1 again, the
                // seventh skin 2, and so on.
                int SkinN = 1;
                foreach (Bandit j in Bandites)
                {
                    // Bosses and ordinary bandits animate from different skinning data, but every
                    // clip slot gets the same clip named Action, so rise, put-away, stay and
                    // killed all play one animation.
                    if (j.IsBoss)
                    {
                        j.animationPlayer = new SkinnedModel.AnimationPlayer(skinningDataBoss);
                        j.clipRise = skinningDataBoss.AnimationClips["Action"];
                        j.clipPutAway = skinningDataBoss.AnimationClips["Action"];
                        j.clipStay = skinningDataBoss.AnimationClips["Action"];
                        j.clipKilled = skinningDataBoss.AnimationClips["Action"];
                    }
                    else
                    {
                        j.animationPlayer = new SkinnedModel.AnimationPlayer(skinningData);
                        j.clipRise = skinningData.AnimationClips["Action"];
                        j.clipPutAway = skinningData.AnimationClips["Action"];
                        j.clipStay = skinningData.AnimationClips["Action"];
                        j.clipKilled = skinningData.AnimationClips["Action"];
                    }

                    j.skin = SkinN;
                    SkinN++;
                    if (SkinN > 5) { SkinN = 1; }                                        
                }

                // Has to run after Bandites is filled, because it sizes its hit table from
                // Bandites.Count and places each bandit in a cell by its kill position.
                Fill_Squere_Array();

                // The single boss gets its own animation player from the boss skinning data, with
                // all six clip slots set to the Action clip, and starts on its stay clip.
                boss.animationPlayer = new SkinnedModel.AnimationPlayer(skinningDataBoss);
                boss.clipStay = skinningDataBoss.AnimationClips["Action"];
                boss.clipShootRight = skinningDataBoss.AnimationClips["Action"];
                boss.clipShootLeft = skinningDataBoss.AnimationClips["Action"];
                boss.clipRiseLeft = skinningDataBoss.AnimationClips["Action"];
                boss.clipRiseLeft2 = skinningDataBoss.AnimationClips["Action"];
                boss.clipKilled = skinningDataBoss.AnimationClips["Action"];
                boss.animationPlayer.StartClip(boss.clipStay);

                // Boss-level bandits go into bossBandites and are not placed in the grid, which
                // Fill_Squere_Array builds from Bandites only.
                Load_BossLevel_Bandits();
                 
            }
            else // if same level again  then just reset data
            {
                // Nothing is rebuilt here. Every bandit, every boss-level bandit and the boss go
                // back to their start state, the boss lives return to BossLives, and the boss
                // animation player made by the earlier load restarts its stay clip.
                foreach (Bandit j in Bandites)
                {
                    j.reset();
                }
                foreach (Bandit j in bossBandites)
                {
                    j.reset();
                }
                boss.reset();
                boss.bossLives = BossLives;
                boss.animationPlayer.StartClip(boss.clipStay);
                System.GC.Collect();
            }
            PlayerScore = 0;
            prevScoreAdd = 0;
            // Recording the level lets the next call with the same LevelSelected take the reset
            // branch instead of reloading.
            PrevLevelNum = LevelSelected;
        }

        /// <summary>
        /// Lays a grid of SquereSize cells over the level's bounds and, for each active cell,
        /// builds a run of rows in arrHat naming the bandits whose kill point lies in that cell.
        /// Each Levels.SqueresN array holds min X, min Z, max X and max Z at indices 0 to 3, and
        /// the matching _Activ table gives per-cell values, where -1 in the first marks an inactive
        /// cell.
        /// </summary>
        private void Fill_Squere_Array()
        {
            float BotX = 0f;
            float BotZ = 0f;
            int[,,] Squeres1;
            if (LevelSelected == 1)
            {
                MinX = Levels.Squeres1[0];
                BotX = Levels.Squeres1[2];
                MinZ = Levels.Squeres1[1];
                BotZ = Levels.Squeres1[3];
                Squeres1 = Levels.Squeres1_Activ;
            }
            else if (LevelSelected == 2)
            {
                MinX = Levels.Squeres2[0];
                BotX = Levels.Squeres2[2];
                MinZ = Levels.Squeres2[1];
                BotZ = Levels.Squeres2[3];
                Squeres1 = Levels.Squeres2_Activ;
            }
            else if (LevelSelected == 3)
            {
                MinX = Levels.Squeres3[0];
                BotX = Levels.Squeres3[2];
                MinZ = Levels.Squeres3[1];
                BotZ = Levels.Squeres3[3];
                Squeres1 = Levels.Squeres3_Activ;
            }
            else if (LevelSelected == 4)
            {
                MinX = Levels.Squeres4[0];
                BotX = Levels.Squeres4[2];
                MinZ = Levels.Squeres4[1];
                BotZ = Levels.Squeres4[3];
                Squeres1 = Levels.Squeres4_Activ;
            }
            else if (LevelSelected == 5)
            {
                MinX = Levels.Squeres5[0];
                BotX = Levels.Squeres5[2];
                MinZ = Levels.Squeres5[1];
                BotZ = Levels.Squeres5[3];
                Squeres1 = Levels.Squeres5_Activ;
            }
            else if (LevelSelected == 6)
            {
                MinX = Levels.Squeres6[0];
                BotX = Levels.Squeres6[2];
                MinZ = Levels.Squeres6[1];
                BotZ = Levels.Squeres6[3];
                Squeres1 = Levels.Squeres6_Activ;
            }
            else if (LevelSelected == 7)
            {
                MinX = Levels.Squeres7[0];
                BotX = Levels.Squeres7[2];
                MinZ = Levels.Squeres7[1];
                BotZ = Levels.Squeres7[3];
                Squeres1 = Levels.Squeres7_Activ;
            }
            else { Squeres1 = new int[1, 1, 1]; }
            
            // Cell counts are rounded to the nearest whole number by Convert.ToInt32, with halves
            // going to the even number; a depth of 100 with SquereSize 10 gives 10 cells, so
            // MaxSqrHoris is 9.
            int CountSqrZ = System.Convert.ToInt32((BotZ - MinZ) / SquereSize);
            int CountSqrX = System.Convert.ToInt32((BotX - MinX) / SquereSize);


            // The horizontal index runs along Z and the vertical index along X; the window bounds
            // are zeroed here and set on each call of Update_Visible_Level.
            MaxSqrHoris = CountSqrZ - 1;
            MaxSqrVert = CountSqrX - 1;
            MinVer = 0;
            MaxVer = 0;
            MinHor = 0;
            MaxHor = 0;
            // For each cell, slot 0 is the cell's first arrHat row and slot 1 the row after its
            // last. Slots 2 and 3 copy the active table's first two values, and slot 4 is the
            // visibility flag written by Update_Visible_Level.
            Squeres = new int[CountSqrX,CountSqrZ,5];
            // One arrHat row per bandit is enough, since each bandit has a single cell pair and so
            // matches at most one cell.
            arrHat = new int[Bandites.Count, 4];
            BanditsAll = 0;
            foreach (Bandit k in Bandites)
            {
                // Cells come from the kill position, not the start position, using the same
                // truncating GetCoord as the player's cell lookup.
                k.HorisSqr = GetCoord(MinZ, k.KillZ);
                k.VertSqr = GetCoord(MinX, k.KillX);
                BanditsAll++;
            }
            int i, j, x2;
            int counth = 0;
            // This extra increment leaves BanditsAll one above the number of bandits.
            BanditsAll++;
            for (i = 0; i < CountSqrX; i++)
            {
                for (j = 0; j < CountSqrZ; j++)
                {
                    Squeres[i, j, 0] = counth;
                    int x = Squeres1[i, j, 0];
                    // Only active cells list bandits; an inactive cell gets -1 in slots 2 and 3
                    // and keeps its default 0 in slot 1.
                    if (x > -1)
                    {
                        Squeres[i, j, 2] = Squeres1[i, j, 0];
                        Squeres[i, j, 3] = Squeres1[i, j, 1];
                        x2 = 0;
                        // x2 tracks the position in Bandites, so arrHat column 0 indexes that
                        // list, column 1 gets a random number from 0 to 99, and columns 2 and 3
                        // start at 0. If bandits 4 and 7 lie in a cell reached with counth at 2,
                        // rows 2 and 3 get 4 and 7, and the cell's range is 2 to 4.
                        foreach (Bandit k in Bandites)
                        {
                            if (k.VertSqr == i && k.HorisSqr == j)
                            {
                                arrHat[counth, 0] = x2;
                                arrHat[counth, 1] = rand.Next(100);
                                arrHat[counth, 2] = 0;
                                arrHat[counth, 3] = 0;
                                counth++;
                            }
                            x2++;
                        }
                        Squeres[i, j, 1] = counth;
                    }
                    else
                    {
                        Squeres[i, j, 2] = -1;
                        Squeres[i, j, 3] = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Marks what is seen from the player's place: the grid cells around the player's cell
        /// (flag 4, read by drawing, updating and the hit tests) where the cell is active, and the
        /// scene pieces as Scene_Draw_old chose them: the piece whose road holds the player is
        /// drawn real, the neighbours in its columns 7 to 10 as dummies. The boss level shows
        /// once the last piece is drawn.
        /// </summary>
        private void Update_Visible_Level()
        {
            // The player's cell comes from the world translation. The window is that cell plus its
            // neighbours, clamped to the grid, so for a player at vertical cell 0 with MaxSqrVert
            // 9 the vertical range is 0 to 1.
            PlayerVer = GetCoord(MinX, world.Translation.X);
            PlayerHor = GetCoord(MinZ, world.Translation.Z);
            MinVer = Math.Max(PlayerVer - 1, 0);
            MaxVer = Math.Min(PlayerVer + 1, MaxSqrVert);
            MinHor = Math.Max(PlayerHor - 1, 0);
            MaxHor = Math.Min(PlayerHor + 1, MaxSqrHoris);
            // Every cell is rewritten on each call, so a cell the player has left loses its flag,
            // and inactive cells never get it.
            for (int i = 0; i <= MaxSqrVert; i++)
            {
                for (int j = 0; j <= MaxSqrHoris; j++)
                {
                    bool seen = i >= MinVer && i <= MaxVer && j >= MinHor && j <= MaxHor;
                    Squeres[i, j, 4] = (seen && Squeres[i, j, 2] > -1) ? 1 : 0;
                }
            }

            // The scene marks are cleared first so that 1s and 2s from the previous call do not
            // carry over.
            for (int j = 0; j < MaxNumSceneParts; j++)
            {
                arrSceneToDraw[j] = 0;
            }
            for (int j = 0; j < MaxNumSceneParts; j++)
            {
                // Neighbours are marked 2 only where still unmarked, and the piece itself is set
                // to 1 after them, so a piece holding the player ends as 1 even if an earlier
                // piece listed it as a neighbour.
                if (Scene[j, 0] > 0 && CheckIfPlayerOnScene2(j))
                {
                    for (int n = 7; n <= 10; n++)
                    {
                        if (Scene[j, n] > -1 && arrSceneToDraw[(int)Scene[j, n]] == 0)
                            arrSceneToDraw[(int)Scene[j, n]] = 2;
                    }
                    arrSceneToDraw[j] = 1;
                }
            }
            // Either mark counts for the last slot, so a dummy draw of it also sets
            // BossLeveleIsShown.
            BossLeveleIsShown = arrSceneToDraw[MaxNumSceneParts - 1] > 0;
        }

        /// <summary>
        /// Both coordinates are truncated toward zero before subtracting, and the integer division
        /// truncates too: Min -50.7 and Pos 12.9 give (12 - (-50)) / 10 = 6 with SquereSize 10. A
        /// position slightly below Min, such as -53 against -50, gives -3 / 10 = 0 and still lands
        /// in cell 0, while -60 gives -1.
        /// </summary>
        private int GetCoord(float Min, float Pos)
        {
            return ((int)Pos - (int)Min) / (int)SquereSize;
        }
        /// <summary>
        /// Builds bossBandites from the BossBandits table the same way Load_Level_Data builds
        /// Bandites, but with raised limits: type 1 adds 0.3 to varMinCh, and type 3 adds 1.5 to
        /// the min, 1.3 to the max and 1.5 to varMinCh.
        /// </summary>
        private void Load_BossLevel_Bandits()
        {
            int rows = BossBandits.Length / 6;
                int side, banditType;
                float WayStep = 0f;
                float WayDist = 0f;
                float varMinCh = 0f;
                float HideZ = 0;
                float HideX = 0;
                float KillX = 0;
                float KillZ = 0;
                float varMinSh = 0;
                float varMaxSh = 0;
                float varSidX = 0;
                float varSidZ = 0;
                
                // The loop starts at row 1, so row 0 of BossBandits never becomes a bandit.
                for (int i = 1; i < rows; i++)
                {
                    banditType = (int)BossBandits[i, 0];
                    side = (int)BossBandits[i, 1];
                    if (banditType == 1) // check Bandit Type
                    {                        
                        varMinSh = Band_var[0, 0];
                        varMaxSh = Band_var[0, 1];
                        HideX = BossBandits[i, 2];
                        HideZ = BossBandits[i, 3];
                        varMinCh = Band_var[0, 3] + 0.3f;
                        KillX = BossBandits[i, 2];
                        KillZ = BossBandits[i, 3];
                        WayDist = Band_var[0, 4];
                        WayStep = Band_var[0, 5];
                        WayStep = (varMaxSh - varMinSh) / WayDist * WayStep;

                        switch (side) // check Bandit side
                        {
                            case 1:
                                varSidX = BossBandits[i, 2];
                                varSidZ = BossBandits[i, 3] - WayStep;
                                KillZ = HideZ;
                                break;
                            case 2:
                                varSidX = BossBandits[i, 2];
                                varSidZ = BossBandits[i, 3] + WayStep;
                                KillZ = HideZ;
                                break;
                            case 3:
                                varSidX = BossBandits[i, 2] - WayStep;
                                varSidZ = BossBandits[i, 3];
                                KillX = HideX + 0.3f;
                                break;
                            case 4:
                                varSidX = BossBandits[i, 2] + WayStep;
                                varSidZ = BossBandits[i, 3];
                                KillX = HideX - 0.6f;
                                break;
                        }
                    }

                    if (banditType == 3)
                    {
                        HideX = BossBandits[i, 2];
                        HideZ = BossBandits[i, 3];
                        varMinSh = Band_var[1, 0] + 1.5f;
                        varMaxSh = Band_var[1, 1] + 1.3f;
                        KillX = BossBandits[i, 2];
                        KillZ = BossBandits[i, 3];
                        varMinCh = Band_var[1, 3] + 1.5f;
                        switch (side) // check Bandit side
                        {
                            case 1:
                                varSidX = BossBandits[i, 2];
                                varSidZ = BossBandits[i, 3] - Band_var[1, 2];
                                KillZ = HideZ + 0.5f;
                                break;
                            case 2:
                                varSidX = BossBandits[i, 2];
                                varSidZ = BossBandits[i, 3] + Band_var[1, 2];
                                KillZ = HideZ - 0.5f;
                                break;
                            case 3:
                                varSidX = BossBandits[i, 2] - Band_var[1, 2];
                                varSidZ = BossBandits[i, 3];
                                KillX = HideX + 0.6f;
                                break;
                            case 4:
                                varSidX = BossBandits[i, 2] + Band_var[1, 2];
                                varSidZ = BossBandits[i, 3];
                                KillX = HideX - 0.6f;
                                break;
                        }
                    }
                    bossBandites.Add(new Bandit(0, (int)BossBandits[i, 1],
                                                new Vector3(BossBandits[i, 2], 0f, BossBandits[i, 3]),
                                                (int)BossBandits[i, 0],
                                                new Vector2(0, 0), new Vector2(0, 0),
                                                new Vector2(BossBandits[i, 4], BossBandits[i, 5]),
                                                varSidX, HideX, varMinSh, varMaxSh,
                                                varSidZ, HideZ, KillX, varMinCh, KillZ)); //bandit
                }
                // Same 1 to 5 skin cycle, counted separately from the level bandits.
                int SkinN = 1;
                foreach (Bandit j in bossBandites)
                {
                    if (j.IsBoss)
                    {
                        j.animationPlayer = new SkinnedModel.AnimationPlayer(skinningDataBoss);
                        j.clipRise = skinningDataBoss.AnimationClips["Action"];
                        j.clipPutAway = skinningDataBoss.AnimationClips["Action"];
                        j.clipStay = skinningDataBoss.AnimationClips["Action"];
                        j.clipKilled = skinningDataBoss.AnimationClips["Action"];
                    }
                    else
                    {
                        j.animationPlayer = new SkinnedModel.AnimationPlayer(skinningData);
                        j.clipRise = skinningData.AnimationClips["Action"];
                        j.clipPutAway = skinningData.AnimationClips["Action"];
                        j.clipStay = skinningData.AnimationClips["Action"];
                        j.clipKilled = skinningData.AnimationClips["Action"];
                    }

                    j.skin = SkinN;
                    SkinN++;
                    if (SkinN > 5) { SkinN = 1; }

                }
        }

        /// <summary>
        /// Runs one step of the staged level load; Count is the step number and is passed on to
        /// Load_Content.
        /// </summary>
        private void Start_Level(int Count)
        {
            Load_Content(Count);  //load all content from Content folder
            // Steps 0 and 1 both reset the camera, timers, mouse and level data, so either step
            // leaves a fresh start state.
            if(Count<2)
            {
                timeToShowInfobar = 360;
                IsBossLevel = false;

                TimeInGame = 0;
                timeBetweenHitsPrev = 0;
                cameraRotation = -1.55f;
                cameraRotationZ = 0;
                
                // The mouse is centred before its state is stored, so originalMouseState holds the
                // centre position.
                Viewport viewport = this.GraphicsDevice.Viewport;
                Mouse.SetPosition(viewport.Width / 2, (this.GraphicsDevice.Viewport.Height / 2) );
                originalMouseState = Mouse.GetState(); 
                            
                Init_Level_Data();
                Erase_Statistic();
            }

            // From step 22 on, the loading screen gives way to the game screen, music starts if
            // MusicOn is set, and any pause is lifted.
            if (Count >= 22)
            {
                ScreenLoadingActive = false;
                GameScreenActive = true;
                if (MusicOn){PlaySound("EffectInstance");}
                if (GamePause) { GamePause = false; }
            }
            // Each call advances NextStepLoad by one and clears NextStepLoading, whether or not it
            // did any setup.
            NextStepLoad++;
            NextStepLoading = false;
        }

        /// <summary>
        /// Zeroes the per-level statistics and the hit count. The loops clear exactly 30 and 10
        /// entries, so the two TimePrevKill arrays need at least those lengths, and the three
        /// fastest-kill fields start at 9999999 rather than 0.
        /// </summary>
        private void Erase_Statistic()
        {
            PlayerHitTimes = 0;
            for (int i = 0; i < 30; i++) { Statistic.TimePrevKill30[i] = 0; }
            for (int i = 0; i < 10; i++) { Statistic.TimePrevKill10[i] = 0; }
            Statistic.TimePrevKill = 0;
            Statistic.TimeFinishLevel = 0;
            Statistic.SpentRounds = 0;
            Statistic.ReceivedHitts = 0;
            Statistic.FastestKill30 = 9999999;
            Statistic.FastestKill10 = 9999999;
            Statistic.FastestKill = 9999999;
            Statistic.BadGuysDead = 0;
            Statistic.AvgSpentRounds = 0.0f;
            Statistic.AvgReceivedHitts = 0;
            Statistic.AvgKill = 0.0f;
            Statistic.AvgKill10 = 0.0f;
            Statistic.AvgKill30 = 0.0f;
            PrevKillTime = 0;
            TimeInGame = 0;
            
        }

        /// <summary>
        /// Initiate Bandit data for single level game
        /// </summary>
        /// 
        private void Init_Level_Data()
        {
            // The boss-level bandit count comes from Levels.SpawnBanditsNum1, whichever level is
            // selected.
            BossBanditsActive = true;
            BanditsNum_OnBossLevel = Levels.SpawnBanditsNum1;
            
            LevelFinished = false;
            // The player starts with 20 life and 6 rounds, and is not reloading, shooting or
            // hiding.
            PlayerLife = 20;
            BanditsKilled = 0;
            BanditShoots = 0;
            PlayerHits = 0;
            PlayerScore = 0;
            prevScoreAdd = 0;
            Rounds = 6;
            IsReloading = false;
            TimeToReload = 0;
            IsShoot = false;
            PlayerHidding = false;
            TimeToHide = 0;
            TimeToRise = 0;
            RevolverShown1 = false;

            // DifficultyCoef copies DifficultyEntry for values 1 to 4, and any other value leaves
            // the previous coefficient; changeLevelDifficulty is called only after the coefficient
            // is set.
            if (DifficultyEntry == 1){DifficultyCoef = 1;}
            if (DifficultyEntry == 2){DifficultyCoef = 2;}
            if (DifficultyEntry == 3){DifficultyCoef = 3;}
            if (DifficultyEntry == 4) { DifficultyCoef = 4; }

            changeLevelDifficulty();

            // Sensitivity 1, 2 and 3 map to 0.025, 0.030 and 0.035; any other value leaves
            // TargetSpeed as it was.
            if (SensitivityEntry == 1) { TargetSpeed = 0.025f; }
            if (SensitivityEntry == 2) { TargetSpeed = 0.030f; }
            if (SensitivityEntry == 3) { TargetSpeed = 0.035f; }

            foreach (Bandit j 
                     in Bandites) { j.reset(); }
            // The boss is reset only when it is not null, and then its bossLives is restored and
            // its 24 score timers are cleared.
            if (boss != null)
            {
                boss.reset();
                boss.bossLives = BossLives;
                for (int i = 0; i < 24; i++) { boss.TimeToShowScores[i] = 0; }
            }
            TimeToShowCongrat = 0;
            CongratOn = false;
            timeShowPlayerBlood = 0;
            ShowPlayerBlood = false;
            
        }
    }
}
