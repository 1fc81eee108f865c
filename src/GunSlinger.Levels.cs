/*
 * Camera placement, direction tests, the menu fade step, sound loading, the program entry point
 * and level loading all live in this part of the game class. Update_CameraPosition orbits the view
 * around the player's world translation. Check_IfTarget_Close and Check_Where_Turn compare the
 * flat direction from the player to a point against a flattened camera forward, using return_Dot;
 * Check_Where_Turn also leaves its two dot products in SDir and SignAngle. reset_Menu is meant to
 * be called repeatedly, advancing TransitionPosition and writing byte alphas into the MenuNfade
 * pairs. Each load_LevelN copies one level's tables from Levels into shared fields, appends that
 * level's road rows to Roads, and builds a Boss.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using SkinnedModel;

namespace GunSlinger
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Adds corr to the accumulated yaw, then places the camera at offset (0, d, d), where d is
        /// cameraDistance. The offset is rotated by yaw about Y combined with cameraRotationZ about
        /// X, then moved to the player. For example, with both angles 0 and d = 10, the camera sits
        /// at the player plus (0,10,10) and looks at the player plus (0,10,0), so the view is level
        /// from 10 units behind.
        /// </summary>
        private void Update_CameraPosition(float corr)
        {

            cameraRotation += corr;           

           Vector3 position = new Vector3(0, cameraDistance, cameraDistance);

           Quaternion rotation = Quaternion.CreateFromAxisAngle(new Vector3(0, 1, 0), cameraRotation) *
                                 Quaternion.CreateFromAxisAngle(new Vector3(1, 0, 0), cameraRotationZ);

           // Kept in a field rather than a local, so the combined rotation persists after this
           // call.
           cameraRotationQ = rotation;

            position = Vector3.Transform(position, Matrix.CreateFromQuaternion(cameraRotationQ));
            // The offset is rotated about the origin first and only then translated. Reversing the
            // order would swing the camera around the world origin instead of the player.
            position = position + world.Translation;

            // The target is raised by cameraDistance, the same height as the unrotated offset, so
            // with zero pitch the camera looks horizontally.
            view = Matrix.CreateLookAt(position, world.Translation + new Vector3(0, cameraDistance, 0), Vector3.Up);

        }

        /// <summary>
        /// Builds an orientation-only basis: Forward is the unit direction to lookat, Right is
        /// Forward crossed with world Up, and Up is rebuilt from Right and Forward so the three are
        /// perpendicular. The matrix starts all zero, so the translation row and M44 stay zero. If
        /// the direction is parallel to Vector3.Up, the first cross product is zero and the basis
        /// is not usable.
        /// </summary>
        public Matrix LookAt(Vector3 position, Vector3 lookat)
        {

            Matrix matrix;


            matrix = new Matrix();
            matrix.Forward = Vector3.Normalize(lookat - position);

            matrix.Right = Vector3.Normalize(
                            Vector3.Cross(matrix.Forward, Vector3.Up));

            matrix.Up = Vector3.Normalize(Vector3.Cross(
                         matrix.Right, matrix.Forward));

            return matrix;
        }

        /// <summary>
        /// Returns the unsigned angle in radians, from 0 to pi. For example, (1,0,0) and (0,0,5)
        /// normalize to a dot of 0, giving pi/2.
        /// </summary>
        public float AngleBetweenTwoVectors(Vector3 vectorA, Vector3 vectorB)
        {
            return (float)Math.Acos(Vector3.Dot(Vector3.Normalize(vectorA), Vector3.Normalize(vectorB)));
        }

        /// <summary>
        /// The parameters are structs passed by value, so normalizing them in place does not change
        /// the caller's vectors.
        /// </summary>
        public static double GetSignedAngleBetween2DVectors(Vector3 FromVector, Vector3 DestVector, Vector3 DestVectorsRight)
        {
            FromVector.Normalize();
            DestVector.Normalize();
            DestVectorsRight.Normalize();

            float forwardDot = Vector3.Dot(FromVector, DestVector);
            float rightDot = Vector3.Dot(FromVector, DestVectorsRight);

            // Clamping keeps Math.Acos inside its domain when rounding pushes the dot slightly
            // past 1 or -1.
            forwardDot = MathHelper.Clamp(forwardDot, -1.0f, 1.0f);
            double angleBetween = Math.Acos(forwardDot);

            // The sign comes from the side test against DestVectorsRight, so the result lies in
            // [-pi, pi]. For example, if FromVector equals DestVectorsRight, then forwardDot is 0
            // and rightDot is 1, giving +pi/2; its negation gives -pi/2.
            if (rightDot < 0.0f)
                angleBetween *= -1.0f;

            return angleBetween;
        }

        /// <summary>
        /// Returns atan of dx/dy, adding pi when pos2 is below pos1. For example, from (0,0) to
        /// (1,1) gives atan(1) = pi/4, and to (1,-1) gives -pi/4 + pi = 3pi/4. When dy is 0 the
        /// float division yields an infinity, and atan of that is plus or minus pi/2.
        /// </summary>
        public double getAngle(Vector2 pos1, Vector2 pos2)
        {

            double angle = Math.Atan((pos2.X - pos1.X) / (pos2.Y - pos1.Y));

            if (pos2.Y < pos1.Y)
                angle += MathHelper.ToRadians(180);

            return angle;
        }

        /// <summary>
        /// Atan2 of A minus B gives an angle measured from +X. Subtracting 90 degrees measures it
        /// from +Y instead. For example, A=(0,1), B=(0,0) gives pi/2 - pi/2 = 0.
        /// </summary>
        private float fAngleBetween(Vector2 vPointA, Vector2 vPointB)
        {
            // Get angle of vector
            var fRotAngle = (float)Math.Atan2(vPointA.Y - vPointB.Y, vPointA.X - vPointB.X) - MathHelper.ToRadians(90);

            // Wraps negative results up by a full turn, so the range is [0, 2pi). For example,
            // A=(1,0), B=(0,0) gives -pi/2, which becomes 3pi/2.
            if (fRotAngle < 0)
                fRotAngle += MathHelper.ToRadians(360);

            return fRotAngle;
        }

        private void CalcTargetSpeed(float PosX, float PosZ)
        {
        }


        /// <summary>
        /// Tests direction only: distance never enters the result. Both points are flattened to Y =
        /// 0, and the result is true when the cosine between the camera-based forward and the
        /// player-to-target direction exceeds 0.8, which is about 36.9 degrees either side.
        /// </summary>
        public bool Check_IfTarget_Close(float PosX, float PosZ)
        {

            Vector3 plWorld = new Vector3(world.Translation.X, 0, world.Translation.Z);
            Vector3 enWorld = new Vector3(PosX, 0, PosZ);

            // The forward is taken from view.Forward with X negated and Y dropped, then normalized
            // so return_Dot yields a pure cosine.
            Vector3 forward = new Vector3(-1 * view.Forward.X, 0, view.Forward.Z);                                  
            forward.Normalize();
            

            float Angle = return_Dot(plWorld, enWorld, forward);


            if (Angle > 0.8f)
                return true;
            else
                return false;
        }


        /// <summary>
        /// Returns 0 when the target lies within acos(0.7), about 45.6 degrees, of the flattened
        /// forward. Otherwise it returns 2 or 1 depending on the sign of the dot with Ri. For
        /// example, with the player at the origin and forward (0,0,-1), Ri is (1,0,0): a target at
        /// (5,0,0) gives Angle 0 and AngleR 1, so the result is 2; a target at (-5,0,0) gives 1; a
        /// target at (0,0,-5) gives 0.
        /// </summary>
        public int Check_Where_Turn(float PosX, float PosZ)
        {
            Vector3 plWorld = new Vector3(world.Translation.X, 0, world.Translation.Z);
            Vector3 enWorld = new Vector3(PosX, 0, PosZ);

            Vector3 forward = new Vector3(-1 * view.Forward.X, 0, view.Forward.Z);
            forward.Normalize();

            float Angle = return_Dot(plWorld, enWorld, forward);
          

            // Forward crossed with up points to the camera-based right. For forward (0,0,-1) this
            // gives (1,0,0).
            Vector3 Ri = Vector3.Cross(forward, new Vector3(0, 1, 0));
            Ri.Normalize();
            
            float AngleR = return_Dot(plWorld, enWorld, Ri);           

            // Written before the decision on every call, so SDir and SignAngle always hold the
            // last call's cosines, even when 0 is returned.
            SDir = Angle;           
            SignAngle = AngleR;

            if (Angle < 0.7f)
            {
                // A target straight behind has AngleR exactly 0 and falls to 1.
                if (AngleR > 0)
                    return 2;
                else
                    return 1;

            }
            else
                return 0;



            
        }

        /// <summary>
        /// Returns the cosine between dir and the direction from vecOr to vecDest, both normalized.
        /// If the two points coincide, Z has zero length and normalizing gives NaN components.
        /// Every comparison with NaN is false, so Check_IfTarget_Close then returns false and
        /// Check_Where_Turn returns 0.
        /// </summary>
        float return_Dot(Vector3 vecOr, Vector3 vecDest, Vector3 dir)
        {

            Vector3 Z = vecDest - vecOr;
            Z.Normalize();

            dir.Normalize();
           
            return Vector3.Dot(dir, Z);


        }


        /// <summary>
        /// Returns 0 in every case. Its only effect is writing SRight, the dot with view.Forward
        /// crossed with world.Up, and SDir, the dot with view.Forward. Unlike Check_Where_Turn, it
        /// keeps the player's Y and does not flatten or negate the forward.
        /// </summary>
        public int Check_Where_Turn_old(float PosX, float PosZ)
        {
            Vector3 plWorld = new Vector3(world.Translation.X, world.Translation.Y, world.Translation.Z);
            Vector3 enWorld = new Vector3(PosX, 0, PosZ);

            Vector3 plr_enm = enWorld - plWorld;

            Vector3 Ri = Vector3.Cross(view.Forward, world.Up);
            Ri.Normalize();

            Vector3 Lf = Vector3.Cross(view.Forward, world.Up);
            Lf.Normalize();

            plr_enm.Normalize();

            float LeftDir = Vector3.Dot(Lf, plr_enm);
            float RightDir = Vector3.Dot(Ri, plr_enm);
            float FwdDir = Vector3.Dot(view.Forward, plr_enm);
            Vector3 LookNorm = Vector3.Cross(plr_enm, world.Up);
            
            SRight = RightDir;
            SDir = FwdDir;     
            return 0;
        }

        #region "Main"
        /// <summary>
        /// Run blocks until the game exits, and the using block then disposes the game.
        /// </summary>
        static void Main(string[] args)
        {
            using (GunSlinger game = new GunSlinger())
            {
                game.Run();
            }
        }

        #endregion

        /// <summary>
        /// Loads every sound from the content pipeline and creates playable instances for the start
        /// sound, the three music tracks and the menu music. The other effects get no instance
        /// here.
        /// </summary>
        void LoadContentSound()
        {




            // If any load throws, every later assignment in the block is skipped. Those fields
            // keep whatever they held before, and the error is swallowed.
            try
            {
                soundStart1 = Content.Load<SoundEffect>("Audio\\start");
                soundBadShot = Content.Load<SoundEffect>("Audio\\BadShot");
                soundPlayerShot = Content.Load<SoundEffect>("Audio\\PlayerShot");
                soundMusic1 = Content.Load<SoundEffect>("Audio\\Corncob");
                soundMusic2 = Content.Load<SoundEffect>("Audio\\Game2");
                soundMusic3 = Content.Load<SoundEffect>("Audio\\Game3");
                soundMenu1 = Content.Load<SoundEffect>("Audio\\Menu1");
                soundShout = Content.Load<SoundEffect>("Audio\\scream1");
                soundShout1 = Content.Load<SoundEffect>("Audio\\scream2");
                soundShout2 = Content.Load<SoundEffect>("Audio\\scream3");
                soundShout3 = Content.Load<SoundEffect>("Audio\\scream4");
                soundShout4 = Content.Load<SoundEffect>("Audio\\scream5");
                soundScore = Content.Load<SoundEffect>("Audio\\score");
                soundIntro = Content.Load<SoundEffect>("Intro\\intro-bg");

                soundStart = soundStart1.CreateInstance();
                soundMusic = soundMusic1.CreateInstance();
                soundMus2 = soundMusic2.CreateInstance();
                soundMus3 = soundMusic3.CreateInstance();
                soundMenu = soundMenu1.CreateInstance();

            }
            catch
            {
            }

        }

        /// <summary>
        /// Falls as TransitionPosition rises: 255 at position 0, 165 at position 90.
        /// </summary>
        public byte TransitionAlpha
        {
            get { return (byte)(255 - TransitionPosition); }
        }

        /// <summary>
        /// Rises as TransitionPosition rises: 155 at 0, 245 at 90. The two alphas always sum to
        /// 410, so at position 50 both equal 205.
        /// </summary>
        public byte TransitionAlpha1
        {
            get { return (byte)(155 + TransitionPosition); }
        }

        /// <summary>
        /// Advances one step of a cross-fade between the previously selected and newly selected
        /// menu entries, then writes the settled values. For example, starting at 0 with TranStep
        /// 10, the ninth call reaches 90, which does not end the transition; the tenth reaches 100
        /// and does.
        /// </summary>
        private void reset_Menu()
        {

            if (MenuEntryTransition)
            {
                // The limit test is strictly greater than 90. The assignments below still run with
                // the new position in the same call that ends the transition.
                TransitionPosition = TransitionPosition + TranStep;

                if (TransitionPosition > 90)
                    MenuEntryTransition = false;


                // The old entry gets the pair (Alpha1, Alpha) and the new entry gets (Alpha,
                // Alpha1), so their first fades move in opposite directions as the position grows.
                // If selectedEntry equals selectedEntry_prev, the second assignment wins. Only
                // entries 1 to 5 are animated here.
                if (selectedEntry_prev == 1)
                {
                    Menu1fade = TransitionAlpha1;
                    Menu1fade1 = TransitionAlpha;
                }
                if (selectedEntry == 1)
                {
                    Menu1fade  = TransitionAlpha;
                    Menu1fade1 = TransitionAlpha1;
                }

                if (selectedEntry_prev == 2)
                {
                    Menu2fade = TransitionAlpha1;
                    Menu2fade1 = TransitionAlpha;
                }
                if (selectedEntry == 2)
                {
                    Menu2fade = TransitionAlpha;
                    Menu2fade1 = TransitionAlpha1;
                }

                if (selectedEntry_prev == 3)
                {
                    Menu3fade = TransitionAlpha1;
                    Menu3fade1 = TransitionAlpha;
                }
                if (selectedEntry == 3)
                {
                    Menu3fade = TransitionAlpha;
                    Menu3fade1 = TransitionAlpha1;
                }

                if (selectedEntry_prev == 4)
                {
                    Menu4fade = TransitionAlpha1;
                    Menu4fade1 = TransitionAlpha;
                }
                if (selectedEntry == 4)
                {
                    Menu4fade = TransitionAlpha;
                    Menu4fade1 = TransitionAlpha1;
                }

                if (selectedEntry_prev == 5)
                {
                    Menu5fade = TransitionAlpha1;
                    Menu5fade1 = TransitionAlpha;
                }
                if (selectedEntry == 5)
                {
                    Menu5fade = TransitionAlpha;
                    Menu5fade1 = TransitionAlpha1;
                }
            }
            // The flag is tested again rather than with else. The call that clears it therefore
            // also resets TransitionPosition to DefaultTransitionPosition and applies settled
            // values, including those for entries 6 and 7.
            if (!MenuEntryTransition)
            {
                TransitionPosition = DefaultTransitionPosition;                        
                Menu1fade = TransitionAlpha;
                Menu1fade1 = TransitionAlpha1;
                Menu2fade = TransitionAlpha;
                Menu2fade1 = TransitionAlpha1;
                Menu3fade = TransitionAlpha;
                Menu3fade1 = TransitionAlpha1;
                Menu4fade = TransitionAlpha;
                Menu4fade1 = TransitionAlpha1;
                Menu5fade = TransitionAlpha;
                Menu5fade1 = TransitionAlpha1;
                Menu6fade = TransitionAlpha;
                Menu6fade1 = TransitionAlpha1;
                Menu7fade = TransitionAlpha;
                Menu7fade1 = TransitionAlpha1;

            }
            // After settling, every pair holds (Alpha, Alpha1). The selected entry alone is
            // swapped to (Alpha1, Alpha), which is the reverse of how the new entry was set during
            // the transition.
            if (selectedEntry == 1 && !MenuEntryTransition)
            {
                Menu1fade  = TransitionAlpha1;
                Menu1fade1 = TransitionAlpha;
            }
            if (selectedEntry == 2 && !MenuEntryTransition)
            {
                Menu2fade = TransitionAlpha1;
                Menu2fade1 = TransitionAlpha;
            }
            if (selectedEntry == 3 && !MenuEntryTransition)
            {
                Menu3fade = TransitionAlpha1;
                Menu3fade1 = TransitionAlpha;
            }
            if (selectedEntry == 4 && !MenuEntryTransition)
            {
                Menu4fade = TransitionAlpha1;
                Menu4fade1 = TransitionAlpha;
            }
            if (selectedEntry == 5 && !MenuEntryTransition)
            {
                Menu5fade = TransitionAlpha1;
                Menu5fade1 = TransitionAlpha;
            }
            if (selectedEntry == 6 && !MenuEntryTransition)
            {
                Menu6fade = TransitionAlpha1;
                Menu6fade1 = TransitionAlpha;
            }
            if (selectedEntry == 7 && !MenuEntryTransition)
            {
                Menu7fade = TransitionAlpha1;
                Menu7fade1 = TransitionAlpha;
            }

        }

       
        /// <summary>
        /// Copies the level-7 tables from Levels into the shared level fields. Roads is appended to
        /// here and not cleared, so any rows already in it stay.
        /// </summary>
        private void load_Level7()
        {

            Streets = Levels.Streets7;
            fl_arr = Levels.fl_level7;


            // Length of a two-dimensional array counts every element, so dividing by the four
            // columns gives the row count. For example, 12 elements give 3 roads.
            for (int i = 0; i < Levels.Roads7.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                // Column 0 goes to W, and columns 1 to 3 go to X, Y, Z.
                Road.W = Levels.Roads7[i, 0];
                Road.X = Levels.Roads7[i, 1];
                Road.Y = Levels.Roads7[i, 2];
                Road.Z = Levels.Roads7[i, 3];

                Roads.Add(Road);
            }

            // The first two values of Boss7 fill BossMin and the last two fill BossMax, each as X
            // and Y.
            BossMin.X = Levels.Boss7[0];
            BossMin.Y = Levels.Boss7[1];
            BossMax.X = Levels.Boss7[2];
            BossMax.Y = Levels.Boss7[3];
            BossLives = Levels.BossLives7;
            BossLevelBandites = Levels.BossLevelBandites7;
            Bandits = Levels.Bandits7;
            BossBandits = Levels.BossBandits7;
            // Uses row 0 of BossBandits, so it must run after BossBandits is assigned. Columns 2
            // and 3 become the boss's X and Z at Y = 0, and columns 4 and 5 are passed as the
            // other two arguments. The table needs at least one row and six columns.
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            // boss.bossLives and BossLives both receive BossLives7.
            boss.bossLives = Levels.BossLives7;
            BossLives = Levels.BossLives7;
            // Every load_LevelN assigns these same BanditsVar1 tables.
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings7;
            // Scene takes the same Buildings7 table as Buildings. MaxNumSceneParts is its
            // first-dimension length, its row count.
            Scene = Levels.Buildings7;
            MaxNumSceneParts = Scene.GetLength(0);
            // Only the first three values of BossLevelCoord7 become the coordinate; index 3 is
            // read separately as BossRotation at the end.
            BossLevelCoord.X = Levels.BossLevelCoord7[0];
            BossLevelCoord.Y = Levels.BossLevelCoord7[1];
            BossLevelCoord.Z = Levels.BossLevelCoord7[2];          
            // The player's position for the boss stage comes from PlayerBossPosition7, a table
            // separate from the boss coordinate.
            BossLevelPosition.X = Levels.PlayerBossPosition7[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition7[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition7[2];
            BossRotation = Levels.BossLevelCoord7[3];
        }

        /// <summary>
        /// Same sequence as load_Level7, reading the tables with suffix 6. It also appends to Roads
        /// without clearing it.
        /// </summary>
        private void load_Level6()
        {

            Streets = Levels.Streets6;
            fl_arr = Levels.fl_level6;


            for (int i = 0; i < Levels.Roads6.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads6[i, 0];
                Road.X = Levels.Roads6[i, 1];
                Road.Y = Levels.Roads6[i, 2];
                Road.Z = Levels.Roads6[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss6[0];
            BossMin.Y = Levels.Boss6[1];
            BossMax.X = Levels.Boss6[2];
            BossMax.Y = Levels.Boss6[3];
            BossLives = Levels.BossLives6;
            BossLevelBandites = Levels.BossLevelBandites6;
            Bandits = Levels.Bandits6;
            BossBandits = Levels.BossBandits6;
            // Built from row 0 of BossBandits6, with the same column layout as in load_Level7.
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives6;
            BossLives = Levels.BossLives6;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings6;
            Scene = Levels.Buildings6;
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord6[0];
            BossLevelCoord.Y = Levels.BossLevelCoord6[1];
            BossLevelCoord.Z = Levels.BossLevelCoord6[2];
            BossLevelPosition.X = Levels.PlayerBossPosition6[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition6[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition6[2];
            BossRotation = Levels.BossLevelCoord6[3];
        }

        /// <summary>
        /// Same sequence, reading the level-5 tables.
        /// </summary>
        private void load_Level5()
        {

            Streets = Levels.Streets5;
            fl_arr = Levels.fl_level5;


            for (int i = 0; i < Levels.Roads5.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads5[i, 0];
                Road.X = Levels.Roads5[i, 1];
                Road.Y = Levels.Roads5[i, 2];
                Road.Z = Levels.Roads5[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss5[0];
            BossMin.Y = Levels.Boss5[1];
            BossMax.X = Levels.Boss5[2];
            BossMax.Y = Levels.Boss5[3];
            BossLives = Levels.BossLives5;
            BossLevelBandites = Levels.BossLevelBandites5;
            Bandits = Levels.Bandits5;
            BossBandits = Levels.BossBandits5;
            // Built from row 0 of BossBandits5, which therefore needs at least six columns.
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives5;
            BossLives = Levels.BossLives5;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings5;
            Scene = Levels.Buildings5;
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord5[0];
            BossLevelCoord.Y = Levels.BossLevelCoord5[1];
            BossLevelCoord.Z = Levels.BossLevelCoord5[2];           
            BossLevelPosition.X = Levels.PlayerBossPosition5[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition5[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition5[2];
            BossRotation = Levels.BossLevelCoord5[3];
        }
        /// <summary>
        /// Same sequence, reading the level-4 tables.
        /// </summary>
        private void load_Level4()
        {
            Streets = Levels.Streets4;
            fl_arr = Levels.fl_level4;


            for (int i = 0; i < Levels.Roads4.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads4[i, 0];
                Road.X = Levels.Roads4[i, 1];
                Road.Y = Levels.Roads4[i, 2];
                Road.Z = Levels.Roads4[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss4[0];
            BossMin.Y = Levels.Boss4[1];
            BossMax.X = Levels.Boss4[2];
            BossMax.Y = Levels.Boss4[3];
            BossLives = Levels.BossLives4;
            BossLevelBandites = Levels.BossLevelBandites4;
            Bandits = Levels.Bandits4;
            BossBandits = Levels.BossBandits4;
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives4;
            BossLives = Levels.BossLives4;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings4;
            Scene = Levels.Buildings4;
            // Row count of Buildings4, the table shared by Scene and Buildings.
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord4[0];
            BossLevelCoord.Y = Levels.BossLevelCoord4[1];
            BossLevelCoord.Z = Levels.BossLevelCoord4[2];           
            BossLevelPosition.X = Levels.PlayerBossPosition4[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition4[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition4[2];
            BossRotation = Levels.BossLevelCoord4[3];
        }

        /// <summary>
        /// Same sequence, reading the level-3 tables.
        /// </summary>
        private void load_Level3()
        {
            Streets = Levels.Streets3;
            fl_arr = Levels.fl_level3;


            for (int i = 0; i < Levels.Roads3.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads3[i, 0];
                Road.X = Levels.Roads3[i, 1];
                Road.Y = Levels.Roads3[i, 2];
                Road.Z = Levels.Roads3[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss3[0];
            BossMin.Y = Levels.Boss3[1];
            BossMax.X = Levels.Boss3[2];
            BossMax.Y = Levels.Boss3[3];
            BossLives = Levels.BossLives3;
            BossLevelBandites = Levels.BossLevelBandites3;
            Bandits = Levels.Bandits3;
            BossBandits = Levels.BossBandits3;
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives3;
            BossLives = Levels.BossLives3;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings3;
            Scene = Levels.Buildings3;
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord3[0];
            BossLevelCoord.Y = Levels.BossLevelCoord3[1];
            BossLevelCoord.Z = Levels.BossLevelCoord3[2];          
            BossLevelPosition.X = Levels.PlayerBossPosition3[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition3[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition3[2];
            // Index 3 of BossLevelCoord3 holds the rotation, not a coordinate.
            BossRotation = Levels.BossLevelCoord3[3];
        }

        /// <summary>
        /// Same sequence, reading the level-2 tables.
        /// </summary>
        private void load_Level2()
        {
            Streets = Levels.Streets2;
            fl_arr = Levels.fl_level2;


            // Row count of Roads2, found by dividing its element count by 4.
            for (int i = 0; i < Levels.Roads2.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads2[i, 0];
                Road.X = Levels.Roads2[i, 1];
                Road.Y = Levels.Roads2[i, 2];
                Road.Z = Levels.Roads2[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss2[0];
            BossMin.Y = Levels.Boss2[1];
            BossMax.X = Levels.Boss2[2];
            BossMax.Y = Levels.Boss2[3];
            BossLives = Levels.BossLives2;
            BossLevelBandites = Levels.BossLevelBandites2;
            Bandits = Levels.Bandits2;
            BossBandits = Levels.BossBandits2;
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives2;
            BossLives = Levels.BossLives2;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings2;
            Scene = Levels.Buildings2;
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord2[0];
            BossLevelCoord.Y = Levels.BossLevelCoord2[1];
            BossLevelCoord.Z = Levels.BossLevelCoord2[2];
           
            BossLevelPosition.X = Levels.PlayerBossPosition2[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition2[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition2[2];
            BossRotation = Levels.BossLevelCoord2[3];
        }

        /// <summary>
        /// Same sequence, reading the level-1 tables. It also adds to whatever Roads already holds.
        /// </summary>
        private void load_Level1()
        {
            Streets = Levels.Streets1;
            fl_arr = Levels.fl_level1;


            for (int i = 0; i < Levels.Roads1.Length / 4; i++)
            {
                Vector4 Road = new Vector4(0, 0, 0, 0);

                Road.W = Levels.Roads1[i, 0];
                Road.X = Levels.Roads1[i, 1];
                Road.Y = Levels.Roads1[i, 2];
                Road.Z = Levels.Roads1[i, 3];

                Roads.Add(Road);
            }


            BossMin.X = Levels.Boss1[0];
            BossMin.Y = Levels.Boss1[1];
            BossMax.X = Levels.Boss1[2];
            BossMax.Y = Levels.Boss1[3];
            BossLives = Levels.BossLives1;
            BossLevelBandites = Levels.BossLevelBandites1;
            Bandits = Levels.Bandits1;
            BossBandits = Levels.BossBandits1;
            // Built from row 0 of BossBandits1: columns 2 and 3 give the position, and columns 4
            // and 5 are the other arguments.
            boss = new Boss(new Vector3(BossBandits[0, 2], 0f, BossBandits[0, 3]), BossBandits[0, 4], BossBandits[0, 5]);
            boss.bossLives = Levels.BossLives1;
            BossLives = Levels.BossLives1;
            Band_var = Levels.BanditsVar1;
            Band_var_Boss = Levels.BanditsVar1Boss;
            Buildings = Levels.Buildings1;
            Scene = Levels.Buildings1;
            MaxNumSceneParts = Scene.GetLength(0);
            BossLevelCoord.X = Levels.BossLevelCoord1[0];
            BossLevelCoord.Y = Levels.BossLevelCoord1[1];
            BossLevelCoord.Z = Levels.BossLevelCoord1[2];
         

            BossLevelPosition.X = Levels.PlayerBossPosition1[0];
            BossLevelPosition.Y = Levels.PlayerBossPosition1[1];
            BossLevelPosition.Z = Levels.PlayerBossPosition1[2];
            BossRotation = Levels.BossLevelCoord1[3];

        }
    }
}
