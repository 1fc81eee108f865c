/*
 * Handles the player's per-frame input, shooting and camera for the game class. UpdateMovement
 * reads keyboard, mouse and gamepad to fire, reload, hide or rise on the boss level, change
 * difficulty or music, pause, and move the world matrix within road boxes; HandleCameraInput turns
 * the same devices into camera angles and builds the view matrix. A shot runs ShootPlayer,
 * ShowFire and CalcIfShootTarget, which tests the boss and then the bandits through CheckIfHit, a
 * ray-against-box test plus a tilt-angle check. The methods share state only through class fields
 * such as the hide, rise and press counters and the difficulty-based score values.
 */
using System;
using System.IO.IsolatedStorage;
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
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame. translate starts at zero and vect at the current forward axis, so
        /// with no movement input the position stays put and the rebuilt axes keep the same facing.
        /// The hide and rise counters started here are also counted down here, one step per call.
        /// </summary>
        private void UpdateMovement(GameTime gameTime)
        {
            Vector2 leftStick = currentGamePadState.ThumbSticks.Left;
            Vector3 vect = world.Forward;
            Vector3 translate = Vector3.Zero;

            keys = Keyboard.GetState();

            // Space fires only when the cooldown is below 1 and the player is neither hidden nor
            // reloading; ShowFire resets TimeBetweenShoot, so a held key fires again only once
            // that counter is back under 1.
            if (keys.IsKeyDown(Keys.Space) && TimeBetweenShoot < 1 && !PlayerHidding && !IsReloading)
                ShootPlayer();

            // Z does two jobs: on the boss level it starts hiding, and whenever rounds are missing
            // it starts a reload.
            if (keys.IsKeyDown(Keys.Z))
            {
                // Hiding may start only after a rise has finished; TimeToHide = 10 drives ten
                // steps of the move in the boss-level block below.
                if (IsBossLevel && !PlayerHidding && TimeToRise <= 0)
                {
                    PlayerHidding = true;
                    TimeToHide = 10;
                }
                if (Rounds < 6)
                {
                    IsReloading = true;
                    // Example: 2 rounds left gives 10 + 3 × 2 = 16 frames here and on the gamepad
                    // path, and LoadRounds adds the 4 missing rounds. The reload flag is set even
                    // while the key or button is held, so it restarts every frame.
                    TimeToReload = 10 + ((5 - Rounds) * 2);
                }
            }

            // X rises again only after the ten hide steps are done.
            if (keys.IsKeyDown(Keys.X) && IsBossLevel && PlayerHidding && TimeToHide <= 0)
            {
                PlayerHidding = false;
                TimeToRise = 10;
            }

            if (keys.IsKeyDown(Keys.W))
            {
                if (!IsBossLevel || IsTesting)
                {
                    vect = Vector3.Transform(vect, Matrix.CreateRotationY(cameraRotation));

                    // The camera sits at offset (0, d, d) from the player, turned by the camera
                    // angles; negated, with Y zeroed and normalized, it becomes a unit heading on
                    // the ground plane.
                    Vector3 cameraOffset = new Vector3(0, cameraDistance, cameraDistance);
                    cameraOffset = Vector3.Transform(cameraOffset, Matrix.CreateRotationX(cameraArc));
                    cameraOffset = Vector3.Transform(cameraOffset, Matrix.CreateRotationY(cameraRotation));
                    cameraOffset = Vector3.Transform(cameraOffset, Matrix.CreateRotationZ(cameraRotationZ));

                    vect = -1 * cameraOffset;
                    vect.Y = 0;
                    vect.Normalize();

                    // Speed is 0.018 units per millisecond of frame time, e.g. a 16.7 ms frame
                    // moves about 0.3 units.
                    translate = vect * ((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.018f);
                }
            }

            // S toggles testLevel at most once per 30 calls, because TimeBetweenPress1 is lowered
            // by one at the end of each call.
            if (keys.IsKeyDown(Keys.S) && TimeBetweenPress1 < 1)
            {
                if (testLevel)
                    testLevel = false;
                else
                    testLevel = true;

                TimeBetweenPress1 = 30;
            }

            // MusicIsOn is saved before SoundStop and set back to true afterwards if it was on, so
            // the music setting is kept across the pause; the menu selection restarts at entry 1.
            if (keys.IsKeyDown(Keys.Escape))
            {
                GameScreenActive = false;
                ScreenPauseActive = true;
                bool MusicWasOn = MusicIsOn;
                SoundStop("");
                if (MusicWasOn)
                    MusicIsOn = true;
                selectedEntry = 1;
                selectedEntry_prev = 1;
            }

            MouseState mouseState = Mouse.GetState();

            if (mouseState.LeftButton == ButtonState.Pressed && TimeBetweenShoot < 1 && !PlayerHidding && !IsReloading)
                ShootPlayer();

            // Buttons are compared with last frame's state, so one press acts once. X cycles
            // DifficultyCoef 1, 2, 3, 4, 1 and recomputes the score values for it.
            if (currentGamePadState.Buttons.X == ButtonState.Pressed && lastGamePadState.Buttons.X != ButtonState.Pressed)
            {
                DifficultyCoef++;
                if (DifficultyCoef > 4)
                    DifficultyCoef = 1;
                changeLevelDifficulty();
                timeToShowInfobar = 0;
                timeToShowHelpbar = 120;
                SeqInfo = 0;
            }

            if (currentGamePadState.Buttons.Y == ButtonState.Pressed && lastGamePadState.Buttons.Y != ButtonState.Pressed)
            {
                if (MusicIsOn)
                {
                    SoundStop("");
                    MusicIsOn = false;
                }
                else
                {
                    MusicIsOn = true;
                    PlaySound("EffectInstance");
                }
                timeToShowInfobar = 0;
                timeToShowHelpbar = 120;
                SeqInfo = 0;
            }

            // The trigger fires once per pull. It must drop below 0.4 (the check at the end)
            // before it can fire again. TriggerShots cycles from 1 to 16 on each trigger shot.
            if (currentGamePadState.Triggers.Right > 0.4 && TriggerPulled == false)
            {
                // TriggerPulled is set even when hidden or reloading, so such a pull is used up.
                // Unlike Space and the mouse, the trigger does not check TimeBetweenShoot.
                if (!PlayerHidding && !IsReloading)
                {
                    ShootPlayer();

                    TriggerShots++;
                    if (TriggerShots > 16) TriggerShots = 1;
                }
                TriggerPulled = true;
            }

            // Left shoulder toggles hide and rise on the boss level. IsShoulderPressed latches
            // until release, so holding toggles once, and no toggle starts while a hide or rise is
            // still moving.
            if (currentGamePadState.Buttons.LeftShoulder == ButtonState.Pressed)
            {
                if (IsBossLevel && IsShoulderPressed == false && TimeToRise <= 0 && TimeToHide <= 0)
                {
                    if (PlayerHidding)
                    {
                        PlayerHidding = false;
                        TimeToRise = 10;
                    }
                    else
                    {
                        PlayerHidding = true;
                        TimeToHide = 10;
                    }
                    IsShoulderPressed = true;
                }

                if (Rounds < 6)
                {
                    IsReloading = true;
                    TimeToReload = 10 + ((5 - Rounds) * 2);
                }
            }
            else
                IsShoulderPressed = false;

            // Values of exactly 0.4 neither fire nor re-arm the trigger.
            if (currentGamePadState.Triggers.Right < 0.4)
                TriggerPulled = false;

            if (currentGamePadState.Buttons.Back == ButtonState.Pressed)
            {
                GameScreenActive = false;
                ScreenPauseActive = true;
                bool MusicWasOn = MusicIsOn;
                SoundStop("");
                if (MusicWasOn)
                    MusicIsOn = true;
                selectedEntry = 1;
                selectedEntry_prev = 1;
            }

            // The left stick moves the player outside the boss level, with a 0.2 dead zone.
            // Normalizing makes speed independent of how far the stick is pushed; stick up maps to
            // −Z before turning by the camera yaw. When both are used, this translate replaces the
            // W one.
            if (leftStick.Length() > 0.2f && !IsBossLevel)
            {
                leftStick.Normalize();
                
                vect.X = leftStick.X;
                vect.Y = 0;
                vect.Z = -leftStick.Y;

                vect = Vector3.Transform(vect, Matrix.CreateRotationY(cameraRotation));
                vect.Normalize();

                translate = vect * ((float)gameTime.ElapsedGameTime.TotalMilliseconds * 0.018f);
            }

            if (!IsTesting)
                translate = CheckIfOnRoad(translate);

            // Entry to the boss area is tested on the position after this step. On entry the yaw
            // is fixed at −1.55 and the player jumps to BossLevelPosition at the current height.
            if (!IsBossLevel)
            {
                IsBossLevel = CheckIfBossLevel(translate);
                if (IsBossLevel)
                {
                    cameraRotation = -1.55f;
                    BossLevelPosition.Y = world.Translation.Y;
                    world.Translation = BossLevelPosition;
                }
            }

            if (IsBossLevel)
            {
                if (PlayerHidding)
                {
                    if (TimeToHide > 0)
                    {
                        // Subtracting (−0.5, 0.2, 0) moves +0.5 in X and −0.2 in Y per call; ten
                        // calls give +5 and −2. The rise below adds the same vector and undoes it
                        // exactly.
                        Vector3 hide = new Vector3(-0.5f, 0.2f, 0);
                        world.Translation = world.Translation - hide;
                        TimeToHide--;
                    }
                }
                else
                {
                    if (TimeToRise > 0)
                    {
                        Vector3 rise = new Vector3(-0.5f, 0.2f, 0);
                        world.Translation = world.Translation + rise;
                        TimeToRise--;
                    }
                }

                // On the boss level the player only walks in testing mode.
                if (IsTesting)
                {
                    world.Forward = vect;
                    world.Right = Vector3.Cross(world.Forward, Vector3.Up);
                    world.Right = Vector3.Normalize(world.Right);
                    world.Up = Vector3.Cross(world.Right, world.Forward);
                    world.Up = Vector3.Normalize(world.Up);

                    world.Translation += translate;
                }
            }
            else
            {
                // Rebuilds orthonormal axes from the new forward: Right = Forward × Up, then Up =
                // Right × Forward.
                world.Forward = vect;
                world.Right = Vector3.Cross(world.Forward, Vector3.Up);
                world.Right = Vector3.Normalize(world.Right);
                world.Up = Vector3.Cross(world.Right, world.Forward);
                world.Up = Vector3.Normalize(world.Up);

                world.Translation += translate;
            }

            // Counts down every call with no floor; only the S test reads it.
            TimeBetweenPress1--;
        }

        /// <summary>
        /// Order matters: the hit test adds any points before CheckForAddHealth compares the score,
        /// so a kill can earn a health award on the same shot. Rounds is lowered here without a
        /// check against zero.
        /// </summary>
        private void ShootPlayer()
        {
            ShowFire();
            Rounds--;
            Statistic.SpentRounds++;
            CalcIfShootTarget();
            CheckForAddHealth();
        }

        /// <summary>
        /// DifficultyCoef 1, 2 and 3 need 8, 4 and 2 hits per lost life, and any other value needs
        /// 1. Each loss resets PlayerHitTimes, so one call removes at most one life.
        /// </summary>
        public void CheckForReduceHealth()
        {
            if (DifficultyCoef == 1)
            {
                if (PlayerHitTimes >= 8)
                {
                    PlayerLife--;
                    PlayerHitTimes = 0;
                    ShowPlayerBlood = true;
                    timeShowPlayerBlood = 8;
                }
            }
            else if (DifficultyCoef == 2)
            {
                if (PlayerHitTimes >= 4)
                {
                    PlayerLife--;
                    PlayerHitTimes = 0;
                    ShowPlayerBlood = true;
                    timeShowPlayerBlood = 8;
                }
            }
            else if (DifficultyCoef == 3)
            {
                if (PlayerHitTimes >= 2)
                {
                    PlayerLife--;
                    PlayerHitTimes = 0;
                    ShowPlayerBlood = true;
                    timeShowPlayerBlood = 8;
                }
            }
            else
            {
                if (PlayerHitTimes >= 1)
                {
                    PlayerLife--;
                    PlayerHitTimes = 0;
                    ShowPlayerBlood = true;
                    timeShowPlayerBlood = 8;
                }
            }
        }
        /// <summary>
        /// Grants 5 life each time the score has grown by at least ScoreAdd since the last grant,
        /// never on the boss level. Example: ScoreAdd 20, prevScoreAdd 100, score 125 gives +5 and
        /// moves prevScoreAdd to 125. The &lt; 16 test only gates the grant, so 15 becomes 20.
        /// </summary>
        private void CheckForAddHealth()
        {
            if (!IsBossLevel && PlayerLife < 16 && PlayerScore - prevScoreAdd >= ScoreAdd)
            {
                PlayerLife += 5;
                prevScoreAdd = PlayerScore;
            }
        }

        private void ShowFire()
        {
            IsShoot = true;
            TimeToShoot = DefaultTimeToShoot;
            TimeBetweenShoot = DefaultTimeBetweenShoot;
            PlaySound("PlayerShot");
        }

        /// <summary>
        /// The boss is tested on every shot, in either level, with direction 4 for the aim
        /// adjustment, and apart from the bandit tests, so one shot can count on both. The hit that
        /// takes bossLives to 0 scores again through Add_BossScores(true).
        /// </summary>
        private void CalcIfShootTarget()
        {
            if (CheckIfHit(boss.PosX, boss.PosY, boss.PosZ, boss.BanditType, 4))
            {
                boss.IsGetShoot = true;
                boss.bossLives--;
                Add_BossScores(false);
                PlaySound("Score");

                if (boss.bossLives == 0)
                {
                    PlaySound("Shout");
                    boss.IsKilled = true;
                    boss.IsAlive = false;
                    boss.AnimationType = 6;
                    Add_BossScores(true);
                    Update_Statistic(1);
                }

            }

            if (IsBossLevel)
                CalcIfShootTarget_bossLevel();
            else
            {
                CalcIfShootTarget_Bandits();
            }
        }
        /// <summary>
        /// Searches grid cells in the inclusive MinVer..MaxVer and MinHor..MaxHor ranges whose slot
        /// 4 is 1. Slots 0 and 1 give a start (inclusive) and end (exclusive) into arrHat, whose
        /// column 0 indexes Bandites. The break leaves only the k loop, so a shot can kill one
        /// bandit per cell.
        /// </summary>
        private void CalcIfShootTarget_Bandits()
        {
            int q, q1;

            for (int i = MinVer; i <= MaxVer; i++)
            {
                for (int j = MinHor; j <= MaxHor; j++)
                {
                    if (Squeres[i, j, 4] == 1)
                    {
                        q = Squeres[i, j, 0];
                        q1 = Squeres[i, j, 1];

                        for (int k = q; k < q1; k++)
                        {
                            if (Bandites[arrHat[k, 0]].IsActive && Bandites[arrHat[k, 0]].IsAlive)
                            {
                                if (CheckIfHit(Bandites[arrHat[k, 0]].PosX, Bandites[arrHat[k, 0]].PosY, Bandites[arrHat[k, 0]].PosZ, Bandites[arrHat[k, 0]].BanditType, Bandites[arrHat[k, 0]].Direction))
                                {
                                    PlayerHits++;
                                    BanditsKilled++;
                                    Bandites[arrHat[k, 0]].IsAlive = false;
                                    Bandites[arrHat[k, 0]].IsKilled = true;
                                    Bandites[arrHat[k, 0]].AnimationType = 3;
                                    CalculateScores(Bandites[arrHat[k, 0]]);

                                    PlaySound("Shout");
                                    Update_Statistic(1);
                                    PlaySound("Score");
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Stops at the first active, living bandit hit. A type 10 bandit counts in PlayerHits and
        /// BanditsKilled but is neither killed nor scored, and later bandits in the list are not
        /// tested.
        /// </summary>
        private void CalcIfShootTarget_bossLevel()
        {
            foreach (Bandit band in bossBandites)
            {
                if (band.IsActive && band.IsAlive)
                {
                    if (CheckIfHit(band.PosX, band.PosY, band.PosZ, band.BanditType, band.Direction))
                    {
                        PlayerHits++;
                        BanditsKilled++;

                        if (band.BanditType == 10)
                            break;

                        band.IsAlive = false;
                        band.IsKilled = true;
                        band.AnimationType = 3;
                        CalculateScores(band);

                        PlaySound("Shout");
                        Update_Statistic(1);
                        PlaySound("Score");
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Any DifficultyCoef outside 1 to 4 leaves ScoreAdd unchanged.
        /// </summary>
        private void changeLevelDifficulty()
        {
            if (DifficultyCoef == 1)
            {
                ScoreAdd = 10;
            }
            if (DifficultyCoef == 2)
            {
                ScoreAdd = 20;
            }
            if (DifficultyCoef == 3)
            {
                ScoreAdd = 40;
            }
            if (DifficultyCoef == 4)
            {
                ScoreAdd = 60;
            }
            setLevelScores();
        }

        /// <summary>
        /// Running this also undoes the doubling of BossScore made by a boss kill.
        /// </summary>
        private void setLevelScores()
        {
            if (DifficultyCoef == 1)
            {
                levelScore = 10;
                levelBonusScore = 10;
                levelBonusSpeed = 10;
                BossScore = 100;
            }
            if (DifficultyCoef == 2)
            {
                levelScore = 20;
                levelBonusScore = 20;
                levelBonusSpeed = 20;
                BossScore = 200;
            }
            if (DifficultyCoef == 3)
            {
                levelScore = 40;
                levelBonusScore = 40;
                levelBonusSpeed = 40;
                BossScore = 400;
            }
            if (DifficultyCoef == 4)
            {
                levelScore = 60;
                levelBonusScore = 60;
                levelBonusSpeed = 60;
                BossScore = 600;
            }
        }

        private void Add_BossScores(bool Killed)
        {
            // Doubling changes the field itself. Example at difficulty 2: the final hit first
            // scores 200 with lives 0, then this call doubles to 400, overwrites slot 0 and adds
            // 400 again, 600 in all.
            if (Killed)
                BossScore *= 2;
            // Slots are indexed by the lives left after the hit; once bossLives is negative
            // nothing is stored or scored.
            int q = boss.bossLives;
            if (q >= 0)
            {
                boss.BossScores[q] = BossScore;
                boss.TimeToShowScores[q] = 60;
                boss.scorePosition[q].Y = -1;
                boss.BossLives[q] = q;
                PlayerScore += BossScore;
            }
        }

        /// <summary>
        /// Scores only outside the boss level, so bandits shot there add nothing.
        /// </summary>
        private void CalculateScores(Bandit currBandit)
        {
            if (!IsBossLevel)
            {
                oneScore = levelScore;
                scoreBonus = 0;
                if (currBandit.didntShoot == true)
                {
                    scoreBonus = levelBonusScore;
                }
                // Example: a gap of 300 in TimeInGame since the last kill gives (1000 − 300) / 10
                // = 70, then 70 / 10 = 7 steps, times levelBonusSpeed 10 = 70 points. A gap of
                // 1000 or more gives no speed bonus.
                timeBetweenHits = 1000 - (TimeInGame - timeBetweenHitsPrev);
                timeBetweenHits = timeBetweenHits / 10;
                scoreBonusSpeed = 0;
                if (timeBetweenHits > 0)
                {
                    scoreBonusSpeed = levelBonusSpeed * (timeBetweenHits / 10);
                }
                // Stored on every kill, so the next bonus measures from this one.
                timeBetweenHitsPrev = TimeInGame;

                currBandit.Score = oneScore;
                currBandit.Bonus = scoreBonus;
                if (scoreBonusSpeed > 900)
                {
                    scoreBonusSpeed = 900;
                    currBandit.BonusSpeed = 900;
                }
                else
                {
                    currBandit.BonusSpeed = scoreBonusSpeed;
                }
                PlayerScore = PlayerScore + oneScore + scoreBonus + scoreBonusSpeed;
            }
        }

        private void EndOfLevel(bool Win)
        {
            PlayerWin = Win;
            FinishLevel = true;
        }

        /// <summary>
        /// The horizontal player-to-target distance pairs with the target's bottom and top Y to
        /// form two points, each measured by getAngle from an eye point at player height plus
        /// CameraDefaultDistance. The shot counts only if cameraRotationZ lies strictly between the
        /// two angles.
        /// </summary>
        private bool CheckIfHitByY(float X, float Y, float Y2, float Z)
        {
            Vector2 prov1 = new Vector2(world.Translation.X, world.Translation.Z);
            Vector2 prov2 = new Vector2(X, Z);

            Vector2 dist1 = prov1 - prov2;
            float AtargetDist = dist1.Length();

            prov1 = new Vector2(world.Translation.Y + CameraDefaultDistance, 0);
            prov2 = new Vector2(Y, AtargetDist);
            float ang1 = (float)getAngle(prov1, prov2);

            prov1 = new Vector2(world.Translation.Y + CameraDefaultDistance, 0);
            prov2 = new Vector2(Y2, AtargetDist);
            float ang2 = (float)getAngle(prov1, prov2);

            if (cameraRotationZ > ang1 && cameraRotationZ < ang2)
                return true;

            return false;
        }
        /// <summary>
        /// The ray gives the horizontal aim and CheckIfHitByY the vertical one. For types other
        /// than 1, 3, 4 and 10, or Y ≤ 0 for types 1, 3 and 4, the height stays 0 and the box is
        /// flat.
        /// </summary>
        private bool CheckIfHit(float X, float Y, float Z, int BandType, int dir)
        {
            TestCubeSizeX = 1f;
            TestCubeSizeZ = 1f;

            TestCubeX = X;
            TestCubeZ = Z; 

            TargetHeight = 0;

            if (BandType == 1)
            {
                if (Y > 0)
                {
                    TargetHeight = 3f - Y;
                    Y = 3.4f;
                }
            }
            if (BandType == 3)
            {
                if (Y > 0)
                {
                    // Example: Y = 5 gives height 5 + 3 − 7.3 = 0.7 and base 7.3 + 0.35 = 7.65.
                    TargetHeight = Y + 3f - 7.3f;
                    Y = 7.3f + TargetHeight / 2;
                }
            }
            if (BandType == 10)
            {
                TargetHeight = Y + 2f;
                Y = 3.4f;
                TestCubeSizeX = 1.9f;
                TestCubeSizeZ = 1.9f;
            }
            if (BandType == 4)
            {
                if (Y > 0)
                {
                    TargetHeight = Y + 3f - 12f;
                    Y = 12f + TargetHeight / 2;
                }
            }

            TestCubeSizeY = TargetHeight;
            TestCubeY = Y;

            // The aim uses only yaw and cameraArc, flattened to the ground; the ray starts at the
            // box's middle height, so it can miss only sideways, and only boxes ahead of the
            // player can be hit.
            Vector3 cameraOffset = new Vector3(0, cameraDistance, cameraDistance);
            cameraOffset = Vector3.Transform(cameraOffset, Matrix.CreateRotationX(cameraArc));
            cameraOffset = Vector3.Transform(cameraOffset, Matrix.CreateRotationY(cameraRotation));
            Vector3 vect = -1 * cameraOffset;
            vect.Y = 0;
            vect.Normalize();
            Ray bulletRay = new Ray(new Vector3(world.Translation.X, Y + TargetHeight / 2, world.Translation.Z), vect);

            Vector3[] boxCorners = new Vector3[2];

            boxCorners[0] = new Vector3(X - TestCubeSizeX / 2, Y + TargetHeight / 2 - TestCubeSizeY / 2, Z - TestCubeSizeZ / 2);
            boxCorners[1] = new Vector3(X + TestCubeSizeX / 2, Y + TargetHeight / 2 + TestCubeSizeY / 2, Z + TestCubeSizeZ / 2);

            MaxY = boxCorners[1].Y;

            BoundingBox targetBox = BoundingBox.CreateFromPoints(boxCorners);
            Nullable<float> result = bulletRay.Intersects(targetBox);

            TestHit = false;
            if (result != null)
            {
                // The vertical band passed is the adjusted Y ± half the height.
                if (CheckIfHitByY(TestCubeX, TestCubeY - TargetHeight / 2, TestCubeY + TargetHeight / 2, TestCubeZ))
                {
                    TestHit = true;
                }
            }
            else
            {
                // Reached only on a horizontal miss. This passes boxCorners itself, so the corners
                // are shifted in place from here on.
                check_for_Adjust_target(boxCorners, bulletRay, dir);
            }

            return TestHit;
        }

        /// <summary>
        /// Moves the box 1 unit along the axis chosen by dir (1: −X, 2: +X, 3: +Z, 4: −Z); a hit
        /// there calls Update_CameraPosition(−0.03). Otherwise it moves 2 units back, 1 unit the
        /// other way from the start, and a hit calls Update_CameraPosition(0.03). TestHit is
        /// untouched, so the shot stays a miss; other dir values change nothing.
        /// </summary>
        private void check_for_Adjust_target(Vector3[] bandPoints, Ray bulletRay, int dir)
        {
            if (dir == 1)
            {
                bandPoints[0].X = bandPoints[0].X - 1f;
                bandPoints[1].X = bandPoints[1].X - 1f;
            }
            if (dir == 2)
            {
                bandPoints[0].X = bandPoints[0].X + 1f;
                bandPoints[1].X = bandPoints[1].X + 1f;
            }
            if (dir == 3)
            {
                bandPoints[0].Z = bandPoints[0].Z + 1f;
                bandPoints[1].Z = bandPoints[1].Z + 1f;
            }
            if (dir == 4)
            {
                bandPoints[0].Z = bandPoints[0].Z - 1f;
                bandPoints[1].Z = bandPoints[1].Z - 1f;
            }
            
            BoundingBox targetBox = BoundingBox.CreateFromPoints(bandPoints);
            Nullable<float> result = bulletRay.Intersects(targetBox);
            if (result != null)
            {
                Update_CameraPosition(-0.03f);
                return;
            }
            else
            {
                if (dir == 1)
                {
                    bandPoints[0].X = bandPoints[0].X + 2f;
                    bandPoints[1].X = bandPoints[1].X + 2f;
                }
                if (dir == 2)
                {
                    bandPoints[0].X = bandPoints[0].X - 2f;
                    bandPoints[1].X = bandPoints[1].X - 2f;
                }
                if (dir == 3)
                {
                    bandPoints[0].Z = bandPoints[0].Z - 2f;
                    bandPoints[1].Z = bandPoints[1].Z - 2f;
                }
                if (dir == 4)
                {
                    bandPoints[0].Z = bandPoints[0].Z + 2f;
                    bandPoints[1].Z = bandPoints[1].Z + 2f;
                }
                targetBox = BoundingBox.CreateFromPoints(bandPoints);
                result = bulletRay.Intersects(targetBox);
                if (result != null)
                {
                    Update_CameraPosition(0.03f);
                    return;
                }
            }
        }

        private int getTimeToWait()
        {
            return rand.Next(200);
        }

        private int getRandCoord(int Min, int Max)
        {
            // Max is exclusive; Random.Next throws when Min is greater than Max.
            return rand.Next(Min, Max);
        }

        /// <summary>
        /// Each Roads entry gives W, X as minimum X, Z and Y, Z as maximum. The first box holding
        /// the new position is remembered; off every road, each axis that would leave the
        /// remembered box is zeroed, so the player slides along its edge. Example: box X 0..10; at
        /// X 9.9 a step of (0.3, 0, 0.3) becomes (0, 0, 0.3) if Z stays inside.
        /// </summary>
        private Vector3 CheckIfOnRoad(Vector3 tran)
        {
            Vector3 newTran = world.Translation + tran;
            bool OnRoad = false;
            int count = Roads.Count;

            for (int i = 0; i < count; i++)
            {
                if (CheckIfInBox(new Vector2(Roads[i].W, Roads[i].X), new Vector2(Roads[i].Y, Roads[i].Z), newTran) == true)
                {
                    prevBoxMax = new Vector2(Roads[i].Y, Roads[i].Z);
                    prevBoxMin = new Vector2(Roads[i].W, Roads[i].X);
                    OnRoad = true;
                    break;
                }
            }

            if (OnRoad == false)
            {
                if (newTran.Z > prevBoxMax.Y || newTran.Z < prevBoxMin.Y)
                    tran.Z = 0;

                if (newTran.X > prevBoxMax.X || newTran.X < prevBoxMin.X)
                    tran.X = 0;
            }

            return tran;
        }

        private bool CheckIfInBox(Vector2 BoxMin, Vector2 BoxMax, Vector3 newTran)
        {
            bool inBox = false;

            // Strict tests on X and Z only, so points on an edge are outside.
            if (newTran.Z > BoxMin.Y && newTran.Z < BoxMax.Y && newTran.X > BoxMin.X && newTran.X < BoxMax.X)
                inBox = true;

            // A minimum X below −999 marks a box that never matches.
            if (BoxMin.X < -999)
                inBox = false;

            return inBox;
        }

        private bool CheckIfBossLevel(Vector3 tran)
        {
            bool InBossBox = false;

            Vector3 newTran = world.Translation + tran;

            if (CheckIfInBox(BossMin, BossMax, newTran))
                InBossBox = true;

            return InBossBox;
        }

        /// <summary>
        /// Inputs add up, so several used in one frame stack. While hidden no input is read, and
        /// the angles are clamped afterwards.
        /// </summary>
        private void HandleCameraInput()
        {
            if (!PlayerHidding)
            {
                if (InvertYOn == false)
                    cameraArc -= currentGamePadState.ThumbSticks.Right.Y * TargetSpeed;
                else
                    cameraArc += currentGamePadState.ThumbSticks.Right.Y * TargetSpeed;

                cameraRotation -= currentGamePadState.ThumbSticks.Right.X * TargetSpeed;

                if (currentGamePadState.DPad.Right == ButtonState.Pressed)
                    cameraRotation -= 0.01f;
                if (currentGamePadState.DPad.Left == ButtonState.Pressed)
                    cameraRotation += 0.01f;
                if (currentGamePadState.DPad.Up == ButtonState.Pressed && cameraRotationZ < 0.4f)
                    cameraRotationZ += 0.005f;
                if (currentGamePadState.DPad.Down == ButtonState.Pressed && cameraRotationZ > 0)
                    cameraRotationZ -= 0.005f;

                // Holding the left trigger adds a second, fixed-rate turn from the right stick.
                if (currentGamePadState.Triggers.Left > 0.4)
                {
                    if (InvertYOn == false)
                        cameraArc -= currentGamePadState.ThumbSticks.Right.Y * 0.02f;
                    else
                        cameraArc += currentGamePadState.ThumbSticks.Right.Y * 0.02f;

                    cameraRotation -= currentGamePadState.ThumbSticks.Right.X * 0.04f;
                }

                float mouseSensitivite = 0.002f;
                MouseState currentMouseState = Mouse.GetState();
                // The mouse is re-centred after each change, so dx and dy are moves since the last
                // centring. Range tests come before each step, so tilt can pass 0.4 or 0 by up to
                // one step.
                if (currentMouseState != originalMouseState)
                {
                    float dx = currentMouseState.X - originalMouseState.X;
                    float dy = currentMouseState.Y - originalMouseState.Y;
                    cameraRotation -= mouseSensitivite * dx;
                    if (cameraRotationZ < 0.4f && dy < 0)
                        cameraRotationZ -= mouseSensitivite * dy;
                    if (cameraRotationZ > 0 && dy > 0)
                        cameraRotationZ -= mouseSensitivite * dy;
                    Mouse.SetPosition(GraphicsDevice.Viewport.Width / 2, GraphicsDevice.Viewport.Height / 2);
                }

                keys = Keyboard.GetState();
                if (keys.IsKeyDown(Keys.Right))
                    cameraRotation -= 0.1f;
                if (keys.IsKeyDown(Keys.Left))
                    cameraRotation += 0.1f;
                if (keys.IsKeyDown(Keys.A))
                    cameraRotation += 0.01f;
                if (keys.IsKeyDown(Keys.D))
                    cameraRotation -= 0.01f;
                if (keys.IsKeyDown(Keys.Up) && cameraRotationZ < 0.4f)
                    cameraRotationZ += 0.03f;
                if (keys.IsKeyDown(Keys.Down) && cameraRotationZ > 0)
                    cameraRotationZ -= 0.03f;
                if (keys.IsKeyDown(Keys.P))
                    cameraRotation -= 0.0f;

                if (currentGamePadState.ThumbSticks.Right.Y > 0.1f)
                {
                    if (InvertYOn == false)
                    {
                        if (cameraRotationZ < 0.4f)
                            cameraRotationZ += 0.01f;
                    }
                    else
                    {
                        if (cameraRotationZ > 0)
                            cameraRotationZ -= 0.01f;
                    }
                }
                if (currentGamePadState.ThumbSticks.Right.Y < -0.1f)
                {
                    if (InvertYOn == false)
                    {
                        if (cameraRotationZ > 0)
                            cameraRotationZ -= 0.01f;
                    }
                    else
                    {
                        if (cameraRotationZ < 0.4f)
                            cameraRotationZ += 0.01f;
                    }
                }
            }

            // On the boss level, outside testing, yaw is fixed while hidden and otherwise kept
            // within −3.1 to 0.1.
            if (IsBossLevel && !IsTesting)
            {
                if (PlayerHidding)
                    cameraRotation = -1.55f;

                if (cameraRotation > 0.1f)
                    cameraRotation = 0.1f;
                if (cameraRotation < -3.1f)
                    cameraRotation = -3.1f;
            }

            if (cameraDistance > 5)
                cameraDistance = 5;
            else if (cameraDistance < 2)
                cameraDistance = 2;

            if (cameraArc > 0.62831855f)
                cameraArc = 0.62831855f;
            else if (cameraArc < -0.62831855f)
                cameraArc = -0.62831855f;

            // The offset is turned by yaw about Y and cameraRotationZ about X; cameraArc does not
            // enter the view. Example: with d = 3 and both angles 0 the camera is 3 up and 3 along
            // +Z, looking along −Z.
            Vector3 position = new Vector3(0, cameraDistance, cameraDistance);
            Quaternion rot = Quaternion.CreateFromAxisAngle(Vector3.UnitY, cameraRotation)
                * Quaternion.CreateFromAxisAngle(Vector3.UnitX, cameraRotationZ);
            cameraRotationQ = rot;
            position = Vector3.Transform(position, Matrix.CreateFromQuaternion(cameraRotationQ));
            position = position + world.Translation;
            currentCameraPosition = position;

            view = Matrix.CreateLookAt(position, world.Translation + new Vector3(0, cameraDistance, 0), Vector3.Up);
        }
    }
}
