/*
 * Drives one enemy figure through a per-frame state machine: it rises out of cover, waits with the
 * hand lowered, aims, fires and sinks back, falls when no longer alive, and lies at a kill
 * position when killed. Update runs each frame; it measures the player's distance to an activation
 * point, runs ChangeStatus, which dispatches to a handler per State, and counts timers down.
 * NewTimeToWait is a public one-shot value that every wait reload consumes, and Change_Status lets
 * outside code spawn the figure, force a retreat or release the aim. Types 3, 4 and 10 slide
 * between hidden and open points, type 1 climbs between fixed heights, and type 10 also paces in
 * depth.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;

namespace GunSlinger
{
    class Bandit
    {
        /// <summary>
        /// Transitions do not follow the order of the values; each handler in ChangeStatus names
        /// its successor. The usual loop is IsHiding, GetUp, HandDown, StandingBeforeShoot,
        /// Shooting, HandUp, GetDown and back to IsHiding; Spawn and MoveToPosition lead into
        /// GetUp, and no handler here leaves Falling, though reset does.
        /// </summary>
        public enum State
        {
            IsHiding,
            GetUp,
            HandUp,
            StandingBeforeShoot,
            Shooting,
            StandingAfterShoot,
            HandDown,
            GetDown,
            Falling,
            Spawn,
            MoveToPosition
        }

        /// <summary>
        /// Lowest height a type-1 figure rises from; any lower PosY is lifted to it first.
        /// </summary>
        private float HiddenDef = -7;
        /// <summary>
        /// Height at which a type-1 figure counts as standing; its hiding height is this minus 7,
        /// that is -6.3.
        /// </summary>
        private float StandingDefault = 0.7f;
        public State Status;
        private State PrevStatus;
        /// <summary>
        /// Placement matrix rebuilt by reset; Update does not change it.
        /// </summary>
        public Matrix world;
        /// <summary>
        /// True while the player is within ShootDistance of the activation point; Update sets it
        /// only after ChangeStatus has run, so the handlers see the previous frame's value.
        /// </summary>
        public bool IsActive;
        public bool IsAlive;
        /// <summary>
        /// Set by CheckDistance each frame, then cleared while hiding or once a fall has tipped far
        /// enough.
        /// </summary>
        public bool IsShown;
        /// <summary>
        /// Hidden and open coordinates bound the rise; when HiddenX differs from OpenX the slide
        /// runs along X, otherwise along Z.
        /// </summary>
        public float HiddenY;
        public float OpenY;
        public float HiddenZ;
        public float OpenZ;
        public float HiddenX;
        public float OpenX;
        public float PosX;
        public float PosZ;
        public float PosY;
        /// <summary>
        /// CheckIfSeen tests which side of the WinZ line the figure and the player are on.
        /// </summary>
        public float WinX;
        public float WinZ;
        /// <summary>
        /// Point whose distance to the player decides IsActive and IsShown.
        /// </summary>
        public float coodrActivX;
        public float coodrActivZ;
        /// <summary>
        /// One-shot wait length; getTimeToWait and getTimeToWaitShort read it and set it back to
        /// -1, so an unset value yields a wait of -1, which counts as already expired.
        /// </summary>
        public int NewTimeToWait;
        /// <summary>
        /// Frames left before the next step; Update lowers it by one while positive, and the
        /// handlers treat zero or less as expired.
        /// </summary>
        public int TimeToWait;
        public float Rotation;
        public float RotationY;
        public Vector3 handPosition;
        public float TestShootDist;
        public bool IsShoot;
        public bool IsKilled;
        public int TimeToShoot;
        public int BanditType;
        /// <summary>
        /// For the boss, X and Y are the Z bounds it paces between.
        /// </summary>
        public Vector2 BanditShelter;
        /// <summary>
        /// Position the figure is pinned to every frame once IsKilled is set.
        /// </summary>
        public float KillX;
        public float KillY;
        public float KillZ;
        /// <summary>
        /// Activation radius: IsActive turns true at or within this distance.
        /// </summary>
        public float ShootDistance = 20;
        public bool ShotSound;
        public float StartPosX;
        public float StartPosZ;
        public float StartPosY;
        public float ShownDistance = 90;
        public float ShootAngle = 15;
        /// <summary>
        /// 1 to 4 pick the facing and the open direction: 1 toward +Z, 2 toward -Z, 3 toward +X, 4
        /// toward -X.
        /// </summary>
        public int Direction;
        public float ScaleY = 0.1f;
        public float RotationHand = -1.3f;
        private float DefaultRotationHand = -1.3f;
        /// <summary>
        /// Frames the Shooting state lasts, loaded when a shot fires.
        /// </summary>
        private int DefaultTimeToShoot = 20;

        //model animation
        public SkinnedModel.AnimationClip clipStay;
        public SkinnedModel.AnimationClip clipRise;
        public SkinnedModel.AnimationClip clipPutAway;
        public SkinnedModel.AnimationClip clipKilled;
        public AnimationPlayer animationPlayer;
        public int AnimationType;     // 0=stay, 1=raise, 2=putaway, 3=killed
        public int AnimationType1;
        public bool IsBoss;
        public int CurrentAnimation = -1;
        public int Score;
        public int Bonus;
        public int BonusSpeed;
        public Vector3 scorePosition1 = new Vector3(-1, -1, -1);
        public Vector3 scorePosition2 = new Vector3(-1, -1, -1);
        public Vector3 scorePosition3 = new Vector3(-1, -1, -1);

        public bool IsSecond;
        public bool UpdateAnimation = true;
        public bool IsUpdated;
        public bool IsHidden;
        public int TimeToShowBlood = 10;
        /// <summary>
        /// Counts frames spent in Spawn; the landing test needs more than 10.
        /// </summary>
        public int TimeToSpawn = 0;
        public int TimeToShowScores = 60;
        /// <summary>
        /// Cleared by the first shot and set again by reset.
        /// </summary>
        public bool didntShoot = true;
        public int VertSqr = -1;
        public int HorisSqr = -1;
        public int skin = 1;

        /// <summary>
        /// Starts the figure hidden at the hidden position, which also becomes the start point that
        /// reset returns to; windRight and ActivCoord are 2D, with their Y component used as Z.
        /// </summary>
        public Bandit(int ModelType, int Direction1, Vector3 Position, int Type, Vector2 shelter, Vector2 windRight,
            Vector2 ActivCoord, float HiddenX1, float OpenX1, float HiddenY1, float OpenY1, float HiddenZ1, float OpenZ1,
            float KillX1, float KillY1, float KillZ1)
        {
            Direction = Direction1;
            BanditType = Type;
            BanditShelter = shelter;
            WinX = windRight.X;
            WinZ = windRight.Y;
            KillX = KillX1;
            KillY = KillY1;
            KillZ = KillZ1;
            coodrActivX = ActivCoord.X;
            coodrActivZ = ActivCoord.Y;
            IsActive = false;
            IsAlive = true;
            IsShown = false;
            Status = State.IsHiding;
            // Type 1 keeps 0.1, types 3 and 10 get 0.005, and any other type keeps the field's
            // 0.1.
            if (BanditType == 1)
                ScaleY = 0.1f;
            else if (BanditType == 3)
                ScaleY = 0.005f;
            else if (BanditType == 10)
                ScaleY = 0.005f;

            PosX = HiddenX1;
            PosZ = HiddenZ1;
            PosY = HiddenY1;
            HiddenY = HiddenY1;
            OpenY = OpenY1;
            HiddenZ = HiddenZ1;
            OpenZ = OpenZ1;
            HiddenX = HiddenX1;
            OpenX = OpenX1;
            NewTimeToWait = -1;
            // Differs from Status so the first Update records a change.
            PrevStatus = State.Falling;
            StartPosX = PosX; StartPosY = PosY; StartPosZ = PosZ;
        }
        /// <summary>
        /// Full restart for a new round: restores the start position, life, timers and score
        /// markers, rebuilds the world matrix and refreshes the animation pose. animationPlayer
        /// must be set, since it is called without a null check; StartSpawn, SpawnUp and
        /// TimeToSpawn are left as they are.
        /// </summary>
        public void reset()
        {
            IsSecond = true;
            PosX = StartPosX; PosY = StartPosY; PosZ = StartPosZ;
            NewTimeToWait = -1;
            IsAlive = true;
            IsActive = false;
            IsShown = false;
            IsKilled = false;
            Status = State.IsHiding;
            PrevStatus = State.IsHiding;
            CurrentAnimation = -1;
            TimeToShowBlood = 10;
            AnimationType = 0;
            AnimationType1 = 0;
            TimeToShowScores = 60;
            didntShoot = true;
            scorePosition1 = new Vector3(-1, -1, -1);
            scorePosition2 = new Vector3(-1, -1, -1);
            scorePosition3 = new Vector3(-1, -1, -1);
            ShotSound = false;
            TimeToShoot = 0;
            RotationY = 0.0f;
            IsShoot = false;
            IsUpdated = false;
            animationPlayer.GetSkinTransforms();
            // Rotates about -90 degrees around X, scales by 1.14 and moves to the start point; XNA
            // multiplies row vectors, so the rightmost translation applies last.
            Matrix reset = Matrix.CreateRotationX(-1.57f) * Matrix.CreateRotationY(0) * Matrix.CreateScale(1.14f) * Matrix.CreateTranslation(PosX, PosY, PosZ);
            world = reset;
            // Zero elapsed time, so the clip is not advanced while the new world matrix is passed
            // in.
            TimeSpan Time = TimeSpan.FromMilliseconds(0);
            if (animationPlayer.CurrentClip != null)
                animationPlayer.Update(Time, true, world);
        }
        /// <summary>
        /// Sends the figure back to its start point and hiding state without reviving it: IsAlive,
        /// IsKilled, didntShoot, IsSecond, the world matrix and the animation player are left
        /// untouched.
        /// </summary>
        public void reset_not_full()
        {
            PosX = StartPosX; PosY = StartPosY; PosZ = StartPosZ;
            NewTimeToWait = -1;
            IsActive = false;
            IsShown = false;
            Status = State.IsHiding;
            PrevStatus = State.IsHiding;
            TimeToShowBlood = 10;
            AnimationType = 0;
            AnimationType1 = 0;
            TimeToShowScores = 60;
            scorePosition1 = new Vector3(-1, -1, -1);
            scorePosition2 = new Vector3(-1, -1, -1);
            scorePosition3 = new Vector3(-1, -1, -1);
            ShotSound = false;
            TimeToShoot = 0;
            RotationY = 0.0f;
            IsShoot = false;   
        }
        /// <summary>
        /// Call once per frame with the player's X and Z.
        /// </summary>
        public void Update(float PlayerX, float PlayerZ)
        {
            if (IsUpdated == false)
            {
                IsUpdated = true;
            }

            if (PrevStatus != Status)
            {
                PrevStatus = Status;
            }

            // ShotSound stays true only until the next Update, so a reader between frames sees one
            // pulse per shot.
            if (ShotSound)
                ShotSound = false;
            // Counts the shot down one per frame; CheckStatus_Shooting ends the shot when it
            // reaches zero.
            if (IsShoot && TimeToShoot > 0)
                TimeToShoot--;
            else
            {
                IsShoot = false;
            }
            
            if (!IsKilled)
            {
                // The distance check runs before ChangeStatus, but IsActive is updated after it,
                // so the state handlers act on last frame's activity.
                bool GoodCord = CheckDistance(PlayerX, PlayerZ);
                ChangeStatus();

                if (GoodCord && !IsActive)
                {
                    IsActive = true;
                    // Entering range loads a fresh wait from NewTimeToWait.
                    TimeToWait = getTimeToWait();
                 }
                else if (!GoodCord && IsActive)
                {
                    IsActive = false;
                }
                // A hiding figure is never shown, whatever its distance.
                if (Status == State.IsHiding && IsShown == true)
                {
                    IsShown = false;
                }
            }
            else
            {
                // Killed figures skip the state machine: they play the killed clip, sit at the
                // kill position and face the way Direction sets, with values outside 1 to 4
                // keeping the current RotationY.
                AnimationType = 3;
                CheckDistance(PlayerX, PlayerZ);
                PosY = KillY;
                PosX = KillX;
                PosZ = KillZ;
                if (Direction == 1)
                 RotationY = 0;
                if (Direction == 2)
                    RotationY = 3.14f;
                if (Direction == 3)
                    RotationY = 1.57f;
                if (Direction == 4)
                    RotationY = -1.57f;
            }
            // Runs in both branches after the handlers, so a wait loaded this frame is first
            // lowered at the end of this same frame.
            if (TimeToWait > 0)
                TimeToWait--;
        }
        /// <summary>
        /// Steps Z by 0.1 toward HiddenZ; the ±0.1 window spans two steps, so a step lands inside
        /// it. From Z 180 to HiddenZ 185 that is about 50 frames before GetUp starts.
        /// </summary>
        private void CheckStatus_MoveToPosition()
        {
            if (PosZ >= HiddenZ - 0.1f && PosZ <= HiddenZ + 0.1f)
                Status = State.GetUp;
            else
                if (PosZ < HiddenZ)
                    PosZ += 0.1f;
                else
                    PosZ -= 0.1f;
        }
        /// <summary>
        /// True until the first Spawn frame moves the figure to the spawn point; nothing in this
        /// class sets it back.
        /// </summary>
        public bool StartSpawn = true;
        public float SpawnPosX = 194;
        public float SpawnPosZ = 180;
        public float SpawnPosY = -2;
        float speedY = 0.3f;
        public bool SpawnUp = true;
        /// <summary>
        /// With the default spawn point the figure is still rising when more than 10 frames have
        /// passed (PosY about 0.145 at frame 11), so it lands only on the way down. MoveToPosition
        /// then takes over from the next frame, because ChangeStatus tests that state before Spawn.
        /// </summary>
        private void CheckStatus_Spawn()
        {
            if (StartSpawn)
            {                
                PosX = SpawnPosX;
                PosY = SpawnPosY;
                PosZ = SpawnPosZ;
                speedY = 0.2f;
                StartSpawn = false;
            }
            if (TimeToSpawn > 10 && PosY <= 0.1f)
                Status = State.MoveToPosition;
            else
                Spawn_Move();
            TimeToSpawn++;
        }
        /// <summary>
        /// Arc: rising, the speed drops by 0.001 per frame; once PosY passes 6, about 45 frames
        /// from -2 at 0.2, it falls with the speed growing by 0.02 per frame. Z drifts by 0.1 per
        /// frame, upward when SpawnPosZ is below 200.
        /// </summary>
        private void Spawn_Move()
        {
            if (PosY > 6)
                SpawnUp = false;
            if (SpawnUp)
            {
                PosY += speedY;
                speedY -= 0.001f; 
            }
            else
            {
                PosY -= speedY;
                speedY += 0.02f;
            }
            if (SpawnPosZ < 200)
                PosZ += 0.1f;
            else
                PosZ -= 0.1f;
        }
        /// <summary>
        /// States are tested in sequence rather than as exclusive branches, so a state set early is
        /// handled again later in the same frame: MoveToPosition or IsHiding into GetUp, GetUp into
        /// HandDown, and StandingBeforeShoot into Shooting each advance twice in one frame.
        /// </summary>
        private void ChangeStatus()
        {
            if (Status == State.MoveToPosition)
                CheckStatus_MoveToPosition();
            if (Status == State.Spawn)
                CheckStatus_Spawn();
            // Losing IsAlive overrides any state, and because every later test checks a different
            // state, no other handler moves a falling figure.
            if (IsAlive == false && Status != State.Falling)
            {
                Status = State.Falling;
            }
            // Each frame sinks 0.03 and tips 0.1; from Rotation 0 the figure is hidden after 20
            // frames, at -2.
            if (Status == State.Falling)
            {
                PosY -= 0.03f;
                Rotation -= 0.1f;
                if (Rotation <= -2f)
                    IsShown = false;
            }
            if (Status == State.IsHiding)
                CheckStatus_Hiding();
            if (Status == State.GetUp)
            {
                CheckStatus_GetUp();
                // Reaching the standing pose starts the raise clip.
                if (Status == State.HandDown)
                    AnimationType = 1;
            }
            if (Status == State.HandUp)
            {
                HandUp();
                // Only type 10 paces, and only in the standing states.
                if (BanditType == 10)
                    MoveBoss();
            }
            if (Status == State.StandingBeforeShoot )
            {
                PrepareToShoot();
                if (BanditType == 10)
                    MoveBoss();
            }
            if (Status == State.Shooting)
            {
                CheckStatus_Shooting();
                if (BanditType == 10)
                    MoveBoss();
            }
            if (Status == State.HandDown)
            {
                HandDown();
                if (BanditType == 10)
                    MoveBoss();
            }
            if (Status == State.GetDown)
                CheckStatus_GetDown();
         }

        #region new boss
        /// <summary>
        /// 0 stands, 1 walks toward BanditShelter.Y, 2 toward BanditShelter.X.
        /// </summary>
        int BossMove = 0;
        int timeToMove = 0;
        /// <summary>
        /// timeToMove counts down and, at exactly zero, SelectMove picks a new move and the timer
        /// reloads from NewTimeToWait; a reload of -1 leaves the timer negative, so only a turn at
        /// a bound reloads it. When walk 1 turns at the upper bound, the walk-2 block below runs in
        /// the same call and takes one 0.1 step back.
        /// </summary>
        private void MoveBoss()
        {
            if (timeToMove > 0)
                timeToMove--;
            if (timeToMove == 0)
            {                
                SelectMove(0);
                timeToMove = getTimeToWait();
            }
            if (BossMove == 1)
            {
                if (PosZ < BanditShelter.Y)
                    PosZ += 0.1f;
                else
                {
                    BossMove = 2;
                    timeToMove = getTimeToWait();
                }
            }
            if (BossMove == 2)
            {
                if (PosZ > BanditShelter.X)
                    PosZ -= 0.1f;
                else
                {
                    BossMove = 1;
                    timeToMove = getTimeToWait();
                }
            }
        }
        /// <summary>
        /// Uses the pending wait as a roll: below 41 stands, 41 to 170 walks toward
        /// BanditShelter.Y, 171 or more toward BanditShelter.X; an unset -1 means standing.
        /// </summary>
        private void SelectMove(int prev)
        {
            int chance = getTimeToWait();
            if (chance < 41)
                BossMove = 0;
            else
                if (chance < 171)
                    BossMove = 1;
                else
                    BossMove = 2;
        }
        #endregion
        /// <summary>
        /// True when the figure is at or below HiddenY and has slid to or past the hidden point on
        /// the slide axis, away from the open point. Example: HiddenZ 5 and OpenZ 3 need a PosZ of
        /// at least 5.
        /// </summary>
        private bool CheckIfHidden()
        {
            bool IsHidden = false;
            if (PosY <= HiddenY)
            {
                if (HiddenX != OpenX)
                {
                    if (HiddenX > OpenX)
                    { if (PosX >= HiddenX) IsHidden = true; }
                    else
                    { if (PosX <= HiddenX) IsHidden = true; }
                }
                else if (HiddenZ > OpenZ)
                {
                    if (PosZ >= HiddenZ)
                        IsHidden = true;
                }
                else
                    if (PosZ <= HiddenZ)
                        IsHidden = true;
            }
            return IsHidden;
        }
        /// <summary>
        /// Tests only the slide position against the open point along Direction; height is not
        /// checked, and a Direction outside 1 to 4 never opens.
        /// </summary>
        private bool CheckIfOpen()
        {
            bool IsOpen = false;
            if (Direction == 1 && PosZ >= OpenZ)
                IsOpen = true;
            if (Direction == 2 && PosZ <= OpenZ)
                IsOpen = true;
            if (Direction == 3 && PosX >= OpenX)
                IsOpen = true;
            if (Direction == 4 && PosX <= OpenX)
                IsOpen = true;
            return IsOpen;
        }
        private void CheckStatus_GetUp()
        {
            if (BanditType == 1)
                CheckStatus_GetUp1();
            if (BanditType == 3)
                CheckStatus_GetUp3();
            if (BanditType == 4)
                CheckStatus_GetUp3();
            if (BanditType == 10)
                CheckStatus_GetUp3();

        }
        /// <summary>
        /// Type-1 rise: 0.15 up and 0.02 forward per frame; from -7 it stands after 52 frames, at
        /// 0.7 or more.
        /// </summary>
        private void CheckStatus_GetUp1()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
            }
            if (PosY < HiddenDef) PosY = HiddenDef;
            PosY += 0.15f;
            if (Direction == 1)
                PosZ += 0.02f;
            if (Direction == 2)
                PosZ -= 0.02f;
            if (Direction == 3)
                PosX += 0.02f;
            if (Direction == 4)
                PosX -= 0.02f;
            if (PosY >= StandingDefault)
            {
                Status = State.HandDown;
            }

        }
        /// <summary>
        /// Rises 0.15 per frame while below OpenY, so it can end up to 0.15 above it, and slides
        /// 0.2 toward the open point; standing depends only on the slide.
        /// </summary>
        private void CheckStatus_GetUp3()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
            }
            if (PosY < OpenY)
                PosY += 0.15f;
            Correction_ZX_Upper_Up();
            if(CheckIfOpen())
            {
                Status = State.HandDown;
            }
        }
        /// <summary>
        /// Mirror of the type-1 rise, down to -6.3; from 0.7 that takes 47 frames, then it hides
        /// and reloads TimeToWait.
        /// </summary>
        private void CheckStatus_GetDown1()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
            }
            PosY -= 0.15f;
            if (Direction == 1)
                PosZ -= 0.02f;
            if (Direction == 2)
                PosZ += 0.02f;
            if (Direction == 3)
                PosX -= 0.02f;
            if (Direction == 4)
                PosX += 0.02f;
            if (PosY <= StandingDefault - 7)
            {
                Status = State.IsHiding;
                TimeToWait = getTimeToWait();
            }
        }
        private void CheckStatus_GetDown()
        {
            if (BanditType == 1)
                CheckStatus_GetDown1();
            if (BanditType == 3)
                CheckStatus_GetDown3();
            if (BanditType == 4)
                CheckStatus_GetDown3();
            if (BanditType == 10)
                CheckStatus_GetDown3();
        }
        /// <summary>
        /// Lowers toward HiddenY and slides back, hiding once CheckIfHidden accepts both height and
        /// slide.
        /// </summary>
        private void CheckStatus_GetDown3()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
            }
            if (PosY > HiddenY)
                PosY -= 0.15f;
            Correction_ZX_Upper_Down();
            if (CheckIfHidden())
            {
                Status = State.IsHiding;
                TimeToWait = getTimeToWait();
            }
        }
        /// <summary>
        /// Slides 0.2 per frame toward the hidden point on the same axis CheckIfHidden tests; the
        /// last step can overshoot by up to 0.2, which CheckIfHidden still accepts.
        /// </summary>
        private void Correction_ZX_Upper_Down()
        {
            float speed = 0.2f;
            if (HiddenX != OpenX)
            {
                if (HiddenX > OpenX)
                {
                    if (PosX < HiddenX)
                        PosX += speed;
                }
                else
                    if (PosX > HiddenX)
                    PosX -= speed;
            }
            else
                if (HiddenZ > OpenZ)
                {
                    if (PosZ < HiddenZ)
                        PosZ += speed;
                }
                else
                    if (PosZ > HiddenZ)
                    PosZ -= speed;
        }
        /// <summary>
        /// Chooses the axis from Direction rather than from the hidden and open points, matching
        /// CheckIfOpen.
        /// </summary>
        private void Correction_ZX_Upper_Up()
        {
            float speed = 0.2f;
            if (Direction == 1 && PosZ < OpenZ)
                PosZ += speed;
            if (Direction == 2 && PosZ > OpenZ)
                PosZ -= speed;
            if (Direction == 3 && PosX < OpenX)
                PosX += speed;
            if (Direction == 4 && PosX > OpenX)
                PosX -= speed;
        }
        
        private void CheckStatus_Standing()
        {
            if (IsActive == true && TimeToWait <= 0)
            {
                Status = State.HandUp;
            }

            if (IsActive == false)
            {
                Status = State.GetDown;

            }
        }
        /// <summary>
        /// Needs activity, an expired wait and the static GunSlinger.BossBanditsActive flag;
        /// without the flag it waits another 100 frames before testing again.
        /// </summary>
        private void CheckStatus_Hiding()
        {
            if (IsActive == true && TimeToWait <= 0)
            {
                if (GunSlinger.BossBanditsActive == true)
                {
                    Status = State.GetUp;
                    IsHidden = false;
                }
                else
                    TimeToWait = 100;
            }
        }      
        /// <summary>
        /// Fires once TimeToWait expires: loads the 20-frame shot, raises the sound pulse and,
        /// unless GunSlinger.PlayerHidding is set, adds one to GunSlinger.PlayerHitTimes. Losing
        /// activity sets HandDown, yet an expired wait still fires in the same frame.
        /// </summary>
        private void PrepareToShoot()
        {
            if (IsActive == false)
            {
                Status = State.HandDown;
            }

            if (TimeToWait <= 0)
            {
                Status = State.Shooting;
                didntShoot = false;
                IsShoot = true;
                TimeToShoot = DefaultTimeToShoot;
                if (!GunSlinger.PlayerHidding)
                {
                    GunSlinger.PlayerHitTimes++;
                }
                if (!ShotSound)
                    ShotSound = true;
            }
        }
        public void WriteLog(string Str)
        {
        }
        /// <summary>
        /// At zero the put-away clip starts and the figure moves to HandUp.
        /// </summary>
        private void CheckStatus_Shooting()
        {
            if (TimeToShoot <= 0)
            {
                AnimationType = 2;
                Status = State.HandUp;
                IsShoot = false;                
            }
        }
        /// <summary>
        /// The figure waits here until Change_Status(4) releases the aim or activity ends.
        /// </summary>
        private void HandDown()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
                RotationHand = DefaultRotationHand;
            }
        }
        /// <summary>
        /// 10 starts a spawn, 8 sets GetDown whatever the state, and 4 moves a figure waiting in
        /// HandDown to StandingBeforeShoot; other numbers do nothing.
        /// </summary>
        public void Change_Status(int num)
        {
            if (num == 10)
                Status = State.Spawn;
            if (num == 8)
                Status = State.GetDown;
            if (num == 4)
                if (Status == State.HandDown)
                    Status = State.StandingBeforeShoot;
        }
        /// <summary>
        /// From the default rotation, the 0.1 step drops below it and is clamped back, so each
        /// frame reloads TimeToWait with a fifth of NewTimeToWait. The figure leaves only through
        /// GetDown when activity ends.
        /// </summary>
        private void HandUp()
        {
            if (IsActive == false)
            {
                Status = State.GetDown;
                RotationHand = DefaultRotationHand;
            }
            RotationHand -= 0.1f;
            if (RotationHand <= DefaultRotationHand)
            {
                RotationHand = DefaultRotationHand;
                TimeToWait = getTimeToWaitShort();
            }
        }
        /// <summary>
        /// A fifth of the pending wait, truncated toward zero: 100 gives 20, and an unset -1 gives
        /// 0.
        /// </summary>
        private int getTimeToWaitShort()
        {
            int tmp = NewTimeToWait / 5;
            NewTimeToWait = -1;
            return tmp;
        }
        /// <summary>
        /// Consumes the pending wait, so two reloads in a row get the value once and then -1.
        /// </summary>
        private int getTimeToWait()
        {
            int tmp = NewTimeToWait;
            NewTimeToWait = -1;
            return tmp;
        }

        #region check distance

        /// <summary>
        /// Measures the XZ distance from the player to the activation point, sets IsShown within
        /// ShownDistance and returns whether it is within ShootDistance. With the defaults, a
        /// player 30 units away is shown but not active.
        /// </summary>
        bool CheckDistance(float PlayerX, float PlayerZ)
        {
            bool Reached = false;
            Vector2 v1 = new Vector2(PlayerX, PlayerZ);
            Vector2 v2 = new Vector2(coodrActivX, coodrActivZ);
            Vector2 tmp = v1 - v2;

            float dist = tmp.Length();
            if (dist > ShootDistance)
                Reached = false;
            else
                Reached = true;
            if (dist > ShownDistance)
                IsShown = false;
            else
                IsShown = true;

            TestShootDist = dist;
            return Reached;
        }
        #endregion

        #region check angle
        /// <summary>
        /// Returns the angle in radians, 0 to π, between the directions of two vectors; the
        /// parameters are struct copies, so normalizing them leaves the caller's vectors unchanged.
        /// </summary>
        public float AngleBetweenTwoVectors(Vector3 v1, Vector3 v2)
        {
            v1.Normalize();
            v2.Normalize();
            double angle = Math.Acos(Vector3.Dot(v1, v2));
            return (float)angle;
        }
        #endregion

        /// <summary>
        /// Seen only when the figure and the player are on opposite sides of the WinZ line, the Z
        /// gap is below ShootDistance, and the player's X offset is positive and below a share of
        /// that gap: half on one side, a quarter on the other, with the sides swapping with the
        /// figure's side of the line. Example: figure at Z 0, WinZ 2, player at Z 10 and 3 units to
        /// +X gives gap 10, limit 5, seen; 3 units to -X gives limit 2.5, not seen.
        /// </summary>
        private bool CheckIfSeen(float PlayerX, float PlayerZ)
        {
            bool Seen;
            float difx = 0, difz = 0, koef = 0;
            Seen = false;
            if (PosZ != WinZ)
            {
                if (PosZ < WinZ)  // возможно попадание игрока в поле зрения
                {
                    if (PlayerZ > WinZ)
                    {
                        difz = PlayerZ - PosZ;
                        if (PlayerX > PosX) // тащемта определяем отсекая где игрок относительно прицела
                        {
                            difx = PlayerX - PosX;
                            koef = difz * 0.5f;
                        }
                        else
                        {
                            difx = PosX - PlayerX;
                            koef = difz * 0.25f;
                        }

                        if (difz < ShootDistance)
                        {
                            if (difx < koef && difx > 0)
                                Seen = true;
                            else
                                Seen = false;
                        }
                        else
                            Seen = false;
                    }
                }
                else  // возможно попадание игрока в поле зрения
                    if (PlayerZ < WinZ)
                    {
                        difz = PosZ - PlayerZ;
                        if (PlayerX > PosX)
                        {
                            difx = PlayerX - PosX;
                            koef = difz * 0.25f;
                        }
                        else
                        {
                            difx = PosX - PlayerX;
                            koef= difz*0.5f;
                        }

                        if (difz < ShootDistance)
                        {
                            if (difx < koef && difx > 0)
                                Seen = true;
                            else
                                Seen = false;
                        }
                        else
                            Seen = false;
                    }
            }
            return Seen;
        }
    }
}
