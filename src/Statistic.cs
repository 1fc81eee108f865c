


/*
 * Holds game-wide counters as static fields that start at zero and are shared by every caller.
 * TimePrevKill10 and TimePrevKill30 are fixed buffers of ten and thirty ints. This class only
 * declares them and leaves every update to its callers.
 */
namespace GunSlinger
{ 
    static class Statistic
    {
        public static int BadGuysDead = 0;
        public static int TimeFinishLevel = 0;
        public static int FastestKill = 0;

        public static int FastestKill10 = 0;
        public static float AvgKill10 = 0;
        public static int[] TimePrevKill10 = new int[10];

        public static int FastestKill30 = 0;
        public static float AvgKill30 = 0;
        public static int[] TimePrevKill30 = new int[30];

        public static float AvgKill = 0;

        public static int SpentRounds = 0;
        public static float AvgSpentRounds = 0;
        public static int ReceivedHitts = 0;
        public static int AvgReceivedHitts = 0;
        public static int TimePrevKill = 0;
    }
}
