namespace GunSlinger
{
    /// <summary>
    /// Level data. All seven levels share one layout: a street along X from the start point
    /// (5, .5, 12), three road boxes that overlap, the boss box at the far end, and the boss area
    /// at (168, .5, 201), where the boss and its bandits stand on the +X side of the player.
    /// </summary>
    static class Levels
    {
        // Walkable boxes: minX, minZ, maxX, maxZ. Row i is also the road of scene piece i.
        static readonly float[,] Roads = { { 0, 4, 60, 20 }, { 50, 4, 110, 20 }, { 100, 4, 140, 20 } };

        // Box that switches to the boss area: minX, minZ, maxX, maxZ.
        static readonly float[] Boss = { 125, 4, 135, 20 };

        // Where the player stands in the boss area.
        static readonly float[] PlayerBossPosition = { 168, .5f, 201 };

        // X, Y, Z and rotation of the boss-level model, seen from the end of the street.
        static readonly float[] BossLevelCoord = { 150, 0, 12, -0.051f };

        // Bandits: type (1 on the ground, 3 on a roof), side (1 to 4), X, Z, and the point that
        // activates them when the player comes within 20 of it.
        static readonly float[,] Bandits = {
            { 1, 2, 30, 24, 30, 12 },
            { 1, 1, 45, 0, 45, 12 },
            { 3, 2, 60, 24, 60, 12 },
            { 1, 2, 75, 24, 75, 12 },
            { 1, 1, 95, 0, 95, 12 },
            { 3, 1, 110, 0, 110, 12 } };

        // Row 0 is the boss: X and Z in columns 2 and 3, its left and right Z in 4 and 5. The
        // other rows are the bandits of the boss area, laid out like Bandits.
        static readonly float[,] BossBandits = {
            { 10, 4, 185, 201, 193, 209 },
            { 1, 4, 182, 195, 168, 201 },
            { 3, 4, 190, 207, 168, 201 } };

        // Hit grid: minX, minZ, maxX, maxZ, in cells of 30; every cell active.
        static readonly float[] Squeres = { 0, 0, 150, 30 };
        static readonly int[,,] Squeres_Activ = { { { 0, 0 } }, { { 1, 0 } }, { { 2, 0 } }, { { 3, 0 } }, { { 4, 0 } } };

        // Scene pieces: model index, X, Z, four unused columns, the neighbouring pieces drawn with
        // it (-1 for none) and the rotation.
        static readonly float[,] Buildings = {
            { 1, 30, 12, 0, 0, 0, 0, 1, -1, -1, -1, 0 },
            { 2, 80, 12, 0, 0, 0, 0, 0, 2, -1, -1, 0 },
            { 3, 120, 12, 0, 0, 0, 0, 1, -1, -1, -1, 0 } };

        // Rise heights and steps, row 0 for type 1 and row 1 for type 3: hidden Y, open Y, side
        // step, Y when killed, and for type 1 the rise distance and step.
        public static float[,] BanditsVar1 = { { -7, 0.7f, 0, 0.7f, 4, 2 }, { 4.5f, 6, 2, 6, 1, 1 } };
        public static float[,] BanditsVar1Boss = BanditsVar1;

        // Bandits spawned in the boss area, laid out like Bandits.
        public static int SpawnBanditsNum1 = 2;
        public static float[,] Bandits1_BossLevel = {
            { 1, 4, 186, 198, 168, 201 },
            { 1, 4, 186, 204, 168, 201 } };

        public static float[,] Roads1 = Roads;
        public static float[] Boss1 = Boss;
        public static float[] PlayerBossPosition1 = PlayerBossPosition;
        public static float[] BossLevelCoord1 = BossLevelCoord;
        public static int BossLives1 = 3;
        public static int BossLevelBandites1 = 2;
        public static float[,] Bandits1 = Bandits;
        public static float[,] BossBandits1 = BossBandits;
        public static float[] Squeres1 = Squeres;
        public static int[,,] Squeres1_Activ = Squeres_Activ;
        public static float[,] Buildings1 = Buildings;
        public static int[,] Streets1 = new int[0, 0];
        public static float[,] fl_level1 = new float[0, 0];

        public static float[,] Roads2 = Roads;
        public static float[] Boss2 = Boss;
        public static float[] PlayerBossPosition2 = PlayerBossPosition;
        public static float[] BossLevelCoord2 = BossLevelCoord;
        public static int BossLives2 = 4;
        public static int BossLevelBandites2 = 2;
        public static float[,] Bandits2 = Bandits;
        public static float[,] BossBandits2 = BossBandits;
        public static float[] Squeres2 = Squeres;
        public static int[,,] Squeres2_Activ = Squeres_Activ;
        public static float[,] Buildings2 = Buildings;
        public static int[,] Streets2 = new int[0, 0];
        public static float[,] fl_level2 = new float[0, 0];

        public static float[,] Roads3 = Roads;
        public static float[] Boss3 = Boss;
        public static float[] PlayerBossPosition3 = PlayerBossPosition;
        public static float[] BossLevelCoord3 = BossLevelCoord;
        public static int BossLives3 = 5;
        public static int BossLevelBandites3 = 2;
        public static float[,] Bandits3 = Bandits;
        public static float[,] BossBandits3 = BossBandits;
        public static float[] Squeres3 = Squeres;
        public static int[,,] Squeres3_Activ = Squeres_Activ;
        public static float[,] Buildings3 = Buildings;
        public static int[,] Streets3 = new int[0, 0];
        public static float[,] fl_level3 = new float[0, 0];

        public static float[,] Roads4 = Roads;
        public static float[] Boss4 = Boss;
        public static float[] PlayerBossPosition4 = PlayerBossPosition;
        public static float[] BossLevelCoord4 = BossLevelCoord;
        public static int BossLives4 = 6;
        public static int BossLevelBandites4 = 2;
        public static float[,] Bandits4 = Bandits;
        public static float[,] BossBandits4 = BossBandits;
        public static float[] Squeres4 = Squeres;
        public static int[,,] Squeres4_Activ = Squeres_Activ;
        public static float[,] Buildings4 = Buildings;
        public static int[,] Streets4 = new int[0, 0];
        public static float[,] fl_level4 = new float[0, 0];

        public static float[,] Roads5 = Roads;
        public static float[] Boss5 = Boss;
        public static float[] PlayerBossPosition5 = PlayerBossPosition;
        public static float[] BossLevelCoord5 = BossLevelCoord;
        public static int BossLives5 = 7;
        public static int BossLevelBandites5 = 2;
        public static float[,] Bandits5 = Bandits;
        public static float[,] BossBandits5 = BossBandits;
        public static float[] Squeres5 = Squeres;
        public static int[,,] Squeres5_Activ = Squeres_Activ;
        public static float[,] Buildings5 = Buildings;
        public static int[,] Streets5 = new int[0, 0];
        public static float[,] fl_level5 = new float[0, 0];

        public static float[,] Roads6 = Roads;
        public static float[] Boss6 = Boss;
        public static float[] PlayerBossPosition6 = PlayerBossPosition;
        public static float[] BossLevelCoord6 = BossLevelCoord;
        public static int BossLives6 = 8;
        public static int BossLevelBandites6 = 2;
        public static float[,] Bandits6 = Bandits;
        public static float[,] BossBandits6 = BossBandits;
        public static float[] Squeres6 = Squeres;
        public static int[,,] Squeres6_Activ = Squeres_Activ;
        public static float[,] Buildings6 = Buildings;
        public static int[,] Streets6 = new int[0, 0];
        public static float[,] fl_level6 = new float[0, 0];

        public static float[,] Roads7 = Roads;
        public static float[] Boss7 = Boss;
        public static float[] PlayerBossPosition7 = PlayerBossPosition;
        public static float[] BossLevelCoord7 = BossLevelCoord;
        public static int BossLives7 = 9;
        public static int BossLevelBandites7 = 2;
        public static float[,] Bandits7 = Bandits;
        public static float[,] BossBandits7 = BossBandits;
        public static float[] Squeres7 = Squeres;
        public static int[,,] Squeres7_Activ = Squeres_Activ;
        public static float[,] Buildings7 = Buildings;
        public static int[,] Streets7 = new int[0, 0];
        public static float[,] fl_level7 = new float[0, 0];
    }
}
