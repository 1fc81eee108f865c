/*
 * Drives one pop-up enemy through a frame-by-frame state machine: it waits hidden below ground,
 * rises, stands while shooting, sinks back, or falls once killed. Update must be called once per
 * frame. It runs ChangeStatus, then counts down TimeToWait and the shot timer TimeToShoot. Outside
 * callers steer it through Change_Status, whose codes 4 to 9 start the shooting steps, and through
 * NewTimeToWait, a one-shot wait length that is read once and then reset to -1. PosY, Rotation,
 * AnimationType and the shot flags are the outputs other code reads to place, animate and react to
 * the enemy.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace GunSlinger
{
    /// <summary>
    /// Position, timers and flags are public fields so outside code can read and set them between
    /// Update calls; Status stays private and is exposed only as text through GetStatus.
    /// </summary>
    class Boss
    {
        public bool IsHidding;
        /// <summary>
        /// TimeToWait counts the Update calls left in the current wait and is decremented only
        /// while above zero; NewTimeToWait is consumed by getTimeToWait and getTimeToWaitShort,
        /// which set it back to -1.
        /// </summary>
        public int NewTimeToWait, TimeToWait;
        /// <summary>
        /// The number of Update calls a shot stays live. With 20, IsShoot survives 20 decrementing
        /// Updates and is cleared on the 21st.
        /// </summary>
        private int DefaultTimeToShoot = 20;
        private State Status;
        private State PrevStatus;
        public Matrix world;
        public float PosX, PosZ, PosY, Rotation, RotationY;
        public Vector3 handPosition, handPosition2;
        public bool IsShoot;
        public bool IsKilled;
        private float bossSpeed = 0.1f;
        private int timeSpeed = 30;
        public int TimeToShoot;
        private int prevMove1 = -1;
        private int MoveTime = 1;
        private int prevMoveTime = 1;
        public int BanditType; 
        /// <summary>
        /// PosY moves between HiddenY (-4) and OpenY (0) in steps of 0.15, so a full rise or drop
        /// takes about 27 Updates.
        /// </summary>
        public float HiddenY, OpenY;
        public float ScaleY = 0.1f;
        public bool ShotSound;
        /// <summary>
        /// The position that reset restores. CheckStatus_Hiding sets StartPosZ to -1 on every rise,
        /// so after the first rise reset puts PosZ at -1 rather than at the constructor position.
        /// </summary>
        public float StartPosX, StartPosZ,StartPosY;

        public AnimationClip clipStay, clipShootRight, clipShootLeft, clipRiseLeft, clipRiseLeft2, clipKilled;
        public AnimationPlayer animationPlayer;
        /// <summary>
        /// Set by the state machine: 1 when rising, 2 on reaching the top, 3 after either
        /// right-side shot, 5 after the first left shot and 4 after the second.
        /// </summary>
        public int AnimationType;
        public int AnimationType1;
        public int BossHits;
        public bool IsBoss;
        public float rightBorder;
        public float leftBorder;
        public float RotationHand = -1.3f;
        public bool RepeatShoot;
        public bool IsGetShoot;
        public int bossLives;
        public float ShootDistance = 20;
        public float ShownDistance = 60;
        public float ShootAngle = 15;
        private int BossMove;
        private int whenToChange, sameDirection;
        public bool RightShoot;
        public bool FreezAnim;
        public int CurrentAnimation = -1;
        public bool UpdateAnimation = true;
        public int TimeToShowBlood = 10;

        public int[] BossScores = new int[30];
        public int[] TimeToShowScores = new int[30];
        public Vector3[] scorePosition = new Vector3[30];

        public int[] BossLives = new int[30];

        public bool IsActive, IsAlive, IsShown;

        /// <summary>
        /// The constructor reads NewTimeToWait while it still has its default of 0, so the first
        /// wait is 0 and the enemy starts rising on its first Update.
        /// </summary>
        public Boss(Vector3 Position, float leftBorder1, float rightBorder1)
        {

            IsActive = false;
            IsAlive = true;
            IsShown = false;
            OpenY = 0.0f;
            HiddenY = -4.0f;
            rightBorder = rightBorder1;
            leftBorder = leftBorder1;

            Status = State.IsHiding;
            PrevStatus = State.Shooting;
            PosX = Position.X;
            PosZ = Position.Z;
            PosY = HiddenY;
            StartPosX = PosX;
            StartPosY = PosY;
            StartPosZ = PosZ;
            BanditType = 10;
            UpdateAnimation = true;
            TimeToWait = getTimeToWait();
            IsHidding = true;
            CurrentAnimation = -1;
            AnimationType = 0;
        }

        /// <summary>
        /// Returns the enemy to a hidden, inactive, living state for a new round. TimeToWait is
        /// left unchanged, so the enemy rises on the first Update where the old count is at or
        /// below zero.
        /// </summary>
        public void reset()
        {
            PosX = StartPosX;
            PosY = StartPosY;
            PosZ = StartPosZ;
            NewTimeToWait = -1;
            IsAlive = true;
            IsActive = false;
            IsShown = false;
            IsKilled = false;
            Rotation = 0;
            Status = State.IsHiding;
            IsHidding = true;
            CurrentAnimation = -1;
            AnimationType = 1;
            AnimationType1 = 1;
            UpdateAnimation = true;
            FreezAnim = false;

        }

        /// <summary>
        /// ChangeStatus runs before TimeToWait is decremented, so each state check sees the count
        /// left by the previous Update.
        /// </summary>
        public void Update(float PlayerX, float PlayerZ)
        {
            if (PrevStatus != Status)
            {
                PrevStatus = Status;
            }
            ChangeStatus();
            if (TimeToWait > 0)
                TimeToWait--;
            // A ShotSound raised by Change_Status between Updates stays readable only until the
            // next Update clears it.
            if (ShotSound)
                ShotSound = false;
            // While a shot is live, the early return skips clearing IsShoot; once TimeToShoot
            // reaches zero, the next Update falls through and clears it.
            if (IsShoot)
            {
                if (TimeToShoot > 0)
                {
                    TimeToShoot--;
                    return;
                }
            }
            IsShoot = false;
        }

        /// <summary>
        /// The checks are sequential ifs, so a state entered in one block is handled by a later
        /// block in the same call. For example, StandingAfterShoot turns into GetDown and takes its
        /// first downward step at once.
        /// </summary>
        private void ChangeStatus()
        {
            // Runs first, so a dead enemy is forced into Falling from any state before any other
            // handler can match.
            if ((!IsAlive) && (Status != State.Falling))
            {
                Status = State.Falling;

            }



            // From Rotation 0, the enemy is hidden after about 20 Falling updates, when Rotation
            // passes -2.
            if (Status == State.Falling)
            {
                PosY -= 0.03f;
                Rotation -= 0.1f;
                if (Rotation <= -2)
                {
                    IsShown = false;
                }
            }

            if (Status == State.IsHiding)
            {
                CheckStatus_Hiding();
            }

            if (Status == State.GetUp)
            {
                CheckStatus_GetUp();
                if (Status == State.ShootingRight)
                {
                    AnimationType = 2;
                }
            }

            if (Status == State.ShootingRight)
            {
                MoveBoss();
            }

            // Reached only through Change_Status(4) from ShootingRight; PrepareToShoot then waits
            // for TimeToWait to run out.
            if (Status == State.StandingBeforeShoot)
            {
                PrepareToShoot();
                MoveBoss();
            }


            // The four StayShooting states wait for the shot timer to expire; the number passed
            // picks the next pose.
            if (Status == State.StayShootingRight1)
            {
                CheckStatus_Shooting(1);

            }


            if (Status == State.StayShootingRight2)
            {
                CheckStatus_Shooting(2);

            }


            if (Status == State.StayShootingLeft1)
            {
                CheckStatus_Shooting(3);

            }


            if (Status == State.StayShootingLeft2)
            {
                CheckStatus_Shooting(4);

            }

            if (Status == State.ShootingRight)
            {
                MoveBoss();

            }

            if (Status == State.StandingAfterShoot)
            {
                if (TimeToWait <= 0)
                {
                    Status = State.GetDown;
                    FreezAnim = false;
                }
            }

            if (Status == State.GetDown)
            {
                CheckStatus_GetDown();

            }



        }

        private void MoveBoss()
        {

           
            
        }

        private void ChangeBossSpeed()
        {
            if ((timeSpeed < 5) || (bossSpeed > 25))
            {
                if (timeSpeed < 5)
                    bossSpeed += 0.02f;
                if (bossSpeed > 25)
                    bossSpeed -= 0.02f;

                if ((timeSpeed < 2) || (timeSpeed > 28))
                    bossSpeed = 0.01f;
            }
            else
            {
                bossSpeed = 0.1f;
                if ((timeSpeed >= 10) && (bossSpeed <= 20))
                    bossSpeed = 0.1f;
            }
        }

        private void SelectMove(int prev)
        {
            if (whenToChange == 0)
            {
                if (prevMoveTime == 2)
                {
                    MoveTime = 1;
                    prevMoveTime = 1;
                }
                else
                {
                    MoveTime = 2;
                    prevMoveTime = 2;
                }
                whenToChange = MoveTime;
            }
            else
            {
                whenToChange--;
            }

            int a = getTimeToWait();
            if (a < 41)
                BossMove = 0;
            else
            if (a < 171)
                BossMove = 1;
            else
                BossMove = 2;

            if (BossMove == prevMove1)
                sameDirection++;

            if (sameDirection == MoveTime)
            {
                if (BossMove == 1)
                    BossMove = 2;
                else
                    BossMove = 1;
                sameDirection = 0;
                whenToChange = 0;
            }
        }

        /// <summary>
        /// The last step may overshoot OpenY, which CheckIfOpen accepts because it tests with
        /// &gt;=.
        /// </summary>
        private void CheckStatus_GetUp()
        {
            if (PosY < OpenY)
                PosY += 0.15f;
            if (CheckIfOpen())
            {
                Status = State.ShootingRight;
            }
        }

        /// <summary>
        /// When the enemy is back at HiddenY, the new wait comes from NewTimeToWait. If that was
        /// left at -1, the wait ends at once and the enemy rises again on the next Update.
        /// </summary>
        private void CheckStatus_GetDown()
        {
            if (!IsActive)
            {
                Status = State.GetDown;
            }
            if (PosY > HiddenY)
            {
                PosY -= 0.15f;
            }
            if (CheckIfHidden())
            {
                Status = State.IsHiding;
                IsHidding = true;
                TimeToWait = getTimeToWait();
            }
        }

        private void Correction_ZX_Upper_Down()
        {
         
         
        }

        private bool CheckIfHidden()
        {
            return PosY <= HiddenY;
        }

        /// <summary>
        /// Gives the enum member name, such as "GetUp" or "Falling".
        /// </summary>
        public string GetStatus()
        {
            return Status.ToString();
        }

        private bool CheckIfOpen()
        {
            return PosY >= OpenY;
        }

        private void CheckStatus_Standing()
        {
            if (IsActive)
            {
                if (TimeToWait <= 0)
                {
                    Status = State.ShootingRight;
                }
            }
            if (!IsActive)
            {
                Status = State.GetDown;
            }
        }

        /// <summary>
        /// Starting a rise restarts the animation (CurrentAnimation -1) and picks a new Z position,
        /// which uses up NewTimeToWait.
        /// </summary>
        private void CheckStatus_Hiding()
        {
            if (TimeToWait <= 0)
            {
                Status = State.GetUp;
                AnimationType = 1;
                CurrentAnimation = -1;
                SelectNewStartPosition();
                IsHidding = false;
                StartPosZ = -1;
            }
        }

        /// <summary>
        /// Sets PosZ to leftBorder plus a sixth of NewTimeToWait. With leftBorder 10 and 120, PosZ
        /// becomes 30; a result past rightBorder becomes rightBorder minus 10. An unset -1 divides
        /// to 0, which gives leftBorder.
        /// </summary>
        private void SelectNewStartPosition()
        {
            int a = getTimeToWait() / 6;
            PosZ = leftBorder + a;
            if (PosZ > rightBorder)
                PosZ=rightBorder-10;
        }

       

        /// <summary>
        /// Num 1 marks a right-hand shot and any other value a left-hand one. A hit goes into the
        /// static GunSlinger.PlayerHitTimes unless GunSlinger.PlayerHidding is set.
        /// </summary>
        private void MakeShot(int Num)
        {
            IsShoot = true;
            if (Num == 1)
                RightShoot = true;
            else
                RightShoot = false;
            TimeToShoot = DefaultTimeToShoot;
            if (!GunSlinger.PlayerHidding)
                GunSlinger.PlayerHitTimes++;
            if (!ShotSound)
                ShotSound = true;
        }

        /// <summary>
        /// An inactive boss goes back to ShootingRight without firing. As in MakeShot, a hit
        /// counts only when the player is not in cover.
        /// </summary>
        private void PrepareToShoot()
        {
            if (!IsActive)
            {
                Status = State.ShootingRight;
            }
            else if (TimeToWait <= 0)
            {
                // Shooting has no handler in ChangeStatus, so the enemy stays here until
                // Change_Status is called with a new code.
                Status = State.Shooting;
                IsShoot = true;
                TimeToShoot = DefaultTimeToShoot;
                if (!GunSlinger.PlayerHidding)
                    GunSlinger.PlayerHitTimes++;
                if (!ShotSound)
                    ShotSound = true;

            }
        }

        public void WriteLog(string Str)
        {
        }

        /// <summary>
        /// Acts only once Update has counted TimeToShoot down to zero; it then picks the next pose,
        /// ends the shot and unfreezes the animation.
        /// </summary>
        private void CheckStatus_Shooting(int Num)
        {
            if (TimeToShoot <= 0)
            {

                if (Num == 1)
                {
                    AnimationType = 3;
                    // The states set here have no handler in ChangeStatus; each one waits for the
                    // next Change_Status code.
                    Status = State.ShootingLeft;
                }
                if (Num == 2)
                {
                    AnimationType = 3;
                    Status = State.ShootingLeftAgain;
                }
                if (Num == 3)
                {
                    AnimationType = 5;
                    Status = State.ShootingRightAgain;
                }
                if (Num == 4)
                {
                    AnimationType = 4;
                    Status = State.TakingAwayLeft;
                }
                IsShoot = false;
                FreezAnim = false;
            }
        }

        /// <summary>
        /// Codes 5 and 7 fire right-side shots, 6 and 8 fire left-side ones, 9 starts the short
        /// wait before sinking, and 4 counts only in ShootingRight. Any other value changes
        /// nothing.
        /// </summary>
        public void Change_Status(int num)
        {
             if (num == 5)
             {
                 Status = State.StayShootingRight1;
                 MakeShot(1);
             }

             if (num == 6)
             {
                 Status = State.StayShootingLeft1;
                 MakeShot(2);
             }

            if (num == 8)
            {
                Status = State.StayShootingLeft2;
                MakeShot(2);
                
            }
            if (num == 9)
            {
                Status = State.StandingAfterShoot;
                // With NewTimeToWait at 100 the pause is 20 Updates; with -1, integer division
                // gives 0 and the enemy starts sinking on the next Update.
                TimeToWait = getTimeToWaitShort();
            }

             if (num == 7)
             {
                 Status = State.StayShootingRight2;
                 MakeShot(1);
             }

             if ((num == 4) && (Status == State.ShootingRight))
             {
                 Status = State.StandingBeforeShoot;
             }
        }

        private int getTimeToWaitShort()
        {
            int a = (NewTimeToWait / 5);
            NewTimeToWait = -1;
            return a;
        }

        /// <summary>
        /// Outside code must store a new NewTimeToWait before each wait it wants to control,
        /// because this read marks the value as used.
        /// </summary>
        private int getTimeToWait()
        {
            int a = NewTimeToWait;
            NewTimeToWait = -1;
            return a;
        }

        /// <summary>
        /// Only some states have handlers in ChangeStatus; the rest change only when Change_Status
        /// is called.
        /// </summary>
        enum State
        {
            IsHiding,
            GetUp,
            StandingBeforeShoot,
            ShootingRight,
            ShootingLeft,
            ShootingRightAgain,
            ShootingLeftAgain,
            TakingAwayLeft,
            StandingAfterShoot,
            GetDown,
            Falling,
            Shooting,
            StayShootingRight1,
            StayShootingLeft1,
            StayShootingRight2,
            StayShootingLeft2,
        }
    }
}
