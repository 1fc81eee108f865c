using System;
using System.Timers;
using EasyStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace GunSlinger
{
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        #region MainSpawnAndAnimation

        private void Check_for_Spawn()
        {
            CheckNumOfBandits();
            // Spawning pauses once the living count is above BanditsNum_OnBossLevel - 2, and
            // resumes only after it falls below 2. For a limit of 6, spawning stops at 5 alive and
            // restarts at 1 alive, which gives waves instead of an instant refill.
            if (BanditsNum_OnBossLevelCurrent > (BanditsNum_OnBossLevel - 2))
            {
                Spawn = false;
            }
            if ((Spawn == false) && (BanditsNum_OnBossLevelCurrent < 2))
            {
                Spawn = true;
                // Once the first wave has thinned out, later spawns reuse killed bandits instead
                // of adding new ones to Bandites.
                IsFirstSpawn = false;
            }

            // At most one bandit is spawned or revived per pass. After the first pass the gap is
            // 300 calls, so the first spawn can come sooner if timeToSpawnNew starts lower.
            if ((timeToSpawn >= timeToSpawnNew)&&(Spawn == true))
            {
                int i;
                if (BanditsNum_OnBossLevelCurrent < BanditsNum_OnBossLevel)
                {
                    if (IsFirstSpawn == true)
                    {
                        // First-wave mode adds the first slot whose column 1 is still zero. The
                        // break keeps it to one new bandit per pass.
                        for (i = 0; i < BanditsNum_OnBossLevel; i++)
                        {
                            if (SpawnIndex[i, 1] == 0)
                            {
                                Spawn_bandit(i);
                                SpawnIndex[i, 0] = i;
                                break;
                            }
                        }
                        // The last slot's column 0 is set to its own index, so for a limit of 1 it
                        // stays zero and this check never ends first-wave mode. In that case the
                        // switch further up has to end it.
                        if (SpawnIndex[BanditsNum_OnBossLevel - 1, 0] != 0)
                        {
                            IsFirstSpawn = false;
                        }
                        
                    }
                    else
                    {
                        int BandNum = 0;
                        // The loop bound 10 assumes SpawnIndex has at least 10 rows;
                        // BanditsNum_OnBossLevel should not be more than that.
                        for (i = 0; i < 10; i++)
                        {
                            BandNum = SpawnIndex[i, 1];
                            // Only one killed bandit is revived per pass, and it is restarted in
                            // status 10, the same status a fresh spawn gets.
                            if ((BandNum != 0) && (Bandites[BandNum].IsKilled == true))
                            {
                                Bandites[BandNum].reset();
                                Bandites[BandNum].Change_Status(10);
                                Bandites[BandNum].StartSpawn = true;
                                Bandites[BandNum].TimeToSpawn = 0;
                                Bandites[BandNum].SpawnUp = true;
                                break;
                            }
                        }
                        
                    }
                    
                    

                    
                }
                timeToSpawn = 0;
                timeToSpawnNew = 300;

                
            }
            else
            {
                timeToSpawn++;
                // Spawn is set true only on the exact call where the counter reaches the target.
                // After that the spawn branch above runs on the next call and resets the counter.
                if (timeToSpawn == timeToSpawnNew)
                {
                    Spawn = true;
                }
            }
            
        }

        private void CheckNumOfBandits()
        {
            int i;
            int BandNum = 0;
            BanditsNum_OnBossLevelCurrent = 0;
            // This is recounted from scratch on every call, so the increment in Spawn_bandit only
            // matters until the next check.
            for (i = 0; i < 10; i++)
            {
                BandNum = SpawnIndex[i, 1];
                if ((BandNum != 0) && (Bandites[BandNum].IsKilled == false))
                {
                    BanditsNum_OnBossLevelCurrent++;
                }
            }
        }

        private void Spawn_bandit(int i)
        {
            float varMinSh = Band_var[0, 0];
            float varMaxSh = Band_var[0, 1];
            float HideX = Levels.Bandits1_BossLevel[i, 2];
            float HideZ = Levels.Bandits1_BossLevel[i, 3];
            float varMinCh = Band_var[0, 3];
            float KillZ = Levels.Bandits1_BossLevel[i, 3];
            float WayDist = Band_var[0, 4];
            float WayStep = Band_var[0, 5];
            // Offset of the spawn start along X, in the ratio (varMaxSh - varMinSh) / WayDist
            // scaled by WayStep; for varMinSh = 0, varMaxSh = 10, WayDist = 5 and WayStep = 2 this
            // gives 4, so varSidX sits 4 units before the table X. WayDist must not be zero or the
            // result is infinite or NaN.
            float SideStep = (varMaxSh - varMinSh) / WayDist * WayStep;
            float varSidX = Levels.Bandits1_BossLevel[i, 2] - SideStep;
            float varSidZ = Levels.Bandits1_BossLevel[i, 3];
            float KillX = HideX + 0.3f;
            Bandites.Add(new Bandit(0, (int)Levels.Bandits1_BossLevel[i, 1], new Vector3(Levels.Bandits1_BossLevel[i, 2], 0, Levels.Bandits1_BossLevel[i, 3]),
                (int)Levels.Bandits1_BossLevel[i, 0], new Vector2(0.0f, 0.0f), new Vector2(0.0f, 0.0f), new Vector2(Levels.Bandits1_BossLevel[i, 4], Levels.Bandits1_BossLevel[i, 5]),
                varSidX, HideX, varMinSh, varMaxSh, varSidZ, HideZ, KillX, varMinCh, KillZ));
            bossBandites.Add(Bandites[Bandites.Count - 1]);
            Bandites[Bandites.Count - 1].skin = skinType;
            // The skin cycles 1 to 5, so neighbouring spawns look different.
            skinType++;
            if (skinType > 5)
            {
                skinType = 1;
            }

            Bandites[Bandites.Count - 1].animationPlayer = new SkinnedModel.AnimationPlayer(skinningData);
            // All four bandit clips point to the one "Action" clip. StartAnimation tells the
            // phases apart by seeking to different start times inside it.
            Bandites[Bandites.Count - 1].clipRise = this.skinningData.AnimationClips["Action"];
            Bandites[Bandites.Count - 1].clipPutAway = this.skinningData.AnimationClips["Action"];
            Bandites[Bandites.Count - 1].clipStay = this.skinningData.AnimationClips["Action"];
            Bandites[Bandites.Count - 1].clipKilled = this.skinningData.AnimationClips["Action"];
            // Spawn Z alternates between 180 and 220 on each call.
            if (SpawnLeft == true)
            {
                Bandites[Bandites.Count - 1].SpawnPosZ = 180;
                SpawnLeft = false;
            }
            else
            {
                Bandites[Bandites.Count - 1].SpawnPosZ = 220;
                SpawnLeft = true;
            }
            Bandites[Bandites.Count - 1].Change_Status(10);
            BanditsNum_OnBossLevelCurrent++;
            // Column 1 of SpawnIndex holds the index into Bandites for this slot. Zero means "not
            // spawned yet", which works because list index 0 is expected to be taken before the
            // boss level spawns; CheckNumOfBandits and the respawn branch both skip zero entries.
            SpawnIndex[i, 1] = Bandites.Count - 1;
        }

        private void StartAnimation_Boss(GameTime gameTime,  int AnimType)
        {
            TimeSpan AnimTime, AnimTime2, AnimTime3, AnimTime4, AnimTime5;
            if (AnimType == 1)
            {
                boss.animationPlayer.StartClip(boss.clipStay);
                boss.CurrentAnimation = 1;
                AnimTime3 = TimeSpan.FromMilliseconds(2960);
                
                // The clips share one timeline, so StartClip followed by an Update of a fixed span
                // jumps to that phase's start offset. Check_For_End_Animation_Boss then ends each
                // phase at a later mark; for example, left shooting runs from 800 to 1360 ms.
                AnimTime3 = gameTime.ElapsedGameTime + AnimTime3;  
                boss.animationPlayer.Update(AnimTime3, true, boss.world);

            }
            if (AnimType == 2)
            {
                boss.animationPlayer.StartClip(boss.clipShootRight);
                boss.CurrentAnimation = 2;
            }
            if (AnimType == 3)
            {
                boss.animationPlayer.StartClip(boss.clipShootLeft);
                boss.CurrentAnimation = 3;
                AnimTime = TimeSpan.FromMilliseconds(800);
                AnimTime = gameTime.ElapsedGameTime + AnimTime;  
                boss.animationPlayer.Update(AnimTime, true, boss.world);
            }
            if (AnimType == 4)
            {
                boss.animationPlayer.StartClip(boss.clipRiseLeft);
                boss.CurrentAnimation = 4;
                AnimTime2 = TimeSpan.FromMilliseconds(1600);
                AnimTime2 = gameTime.ElapsedGameTime + AnimTime2;
                boss.animationPlayer.Update(AnimTime2, true, boss.world);
                
            }
            if (AnimType == 5)
            {
                boss.animationPlayer.StartClip(boss.clipRiseLeft2);
                boss.CurrentAnimation = 5;
                AnimTime4 = TimeSpan.FromMilliseconds(1600);
                AnimTime4 = gameTime.ElapsedGameTime + AnimTime4;
                boss.animationPlayer.Update(AnimTime4, true, boss.world);

            }
            if (AnimType == 6)
            {
                boss.FreezAnim = false;
                boss.animationPlayer.StartClip(boss.clipKilled);
                boss.CurrentAnimation = 6;
                AnimTime5 = TimeSpan.FromMilliseconds(3400);
                AnimTime5 = gameTime.ElapsedGameTime + AnimTime5;
                boss.animationPlayer.Update(AnimTime5, true, boss.world);
            }
            // AnimCount is reset for each new clip and counts the updates since it started.
            boss.UpdateAnimation = true;
            AnimCount = 0;
        }

        public void Update_Animation_Boss(GameTime gameTime)
        {
            boss.Update(world.Translation.X, world.Translation.Z);
            bossPrevX = boss.PosX;
            bossPrevY = boss.PosY;
            bossPrevZ = boss.PosZ;
            
            // A clip is (re)started only when the requested AnimationType differs from the one
            // playing, so a repeated request does not rewind it.
            if ((boss.AnimationType == 1) && (boss.CurrentAnimation != 1))
            {
                StartAnimation_Boss(gameTime, 1);
            }
            if ((boss.AnimationType == 2) && (boss.CurrentAnimation != 2))
            {
                StartAnimation_Boss(gameTime, 2);
            }
            if ((boss.AnimationType == 3) && (boss.CurrentAnimation != 3))
            {
                StartAnimation_Boss(gameTime, 3);
            }
            if ((boss.AnimationType == 4) && (boss.CurrentAnimation != 4))
            {
                StartAnimation_Boss(gameTime, 4);
            }

            if ((boss.AnimationType == 5) && (boss.CurrentAnimation != 5))
            {
                StartAnimation_Boss(gameTime, 5);
            }

            if ((boss.AnimationType == 6) && (boss.CurrentAnimation != 6))
            {
                StartAnimation_Boss(gameTime, 6);
            }

            
            
            if (boss.CurrentAnimation >= 0)
            {
                // A killed boss always animates, even if a previous phase froze it.
                if (boss.IsKilled)
                {
                    boss.FreezAnim = false;
                }
                if (!boss.FreezAnim)
                {
                    boss.animationPlayer.Update(gameTime.ElapsedGameTime, true, boss.world);
                    AnimCount++;
                    prevCurrentAnimation = boss.CurrentAnimation;
                }
            }

            // Type 1 (stay) has no end mark here and keeps looping.
            if (boss.AnimationType != 1)
            {
                Check_For_End_Animation_Boss(gameTime);
            }
        }

        private void Check_For_End_Animation_Boss(GameTime gameTime)
        {
            if ((boss.AnimationType == 2) && (boss.UpdateAnimation))
            {
                TimeSpan spanTime;
 
                spanTime = boss.animationPlayer.CurrentTime;
                // Right shooting (type 2) starts at clip time 0 and ends at 560 ms, then the boss
                // is frozen on that frame until its status changes.
                if (spanTime.TotalMilliseconds >= 560)
                {
                    boss.Change_Status(5);
                    boss.UpdateAnimation = false;
                    boss.FreezAnim = true;
                }
            }
            if ((boss.AnimationType == 3) && (boss.UpdateAnimation))
            {
                TimeSpan spanTime;

                spanTime = boss.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 1360)
                {
                    // RepeatShoot flips each time, so left shots alternate between status 6 and
                    // status 8.
                    if (boss.RepeatShoot == true)
                    {
                        boss.Change_Status(6);
                        boss.RepeatShoot = false;
                    }
                    else
                    {
                        boss.Change_Status(8);
                        boss.RepeatShoot = true;
                    }
                    boss.UpdateAnimation = false;
                    boss.FreezAnim = true;
                    
                }
            }

            if ((boss.AnimationType == 4) && (boss.UpdateAnimation))
            {
                TimeSpan spanTime;

                spanTime = boss.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 2160)
                {
                    boss.Change_Status(9);
                    boss.UpdateAnimation = false;
                    boss.FreezAnim = true;
                }
            }

            if ((boss.AnimationType == 5) && (boss.UpdateAnimation))
            {
                TimeSpan spanTime;

                spanTime = boss.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 2160)
                {
                    boss.Change_Status(7);
                    boss.UpdateAnimation = false;
                    boss.FreezAnim = true;
                }
            }

            if ((boss.AnimationType == 6) && (boss.UpdateAnimation))
            {
                TimeSpan spanTime;

                spanTime = boss.animationPlayer.CurrentTime;
                // The death clip runs from 3400 to 3900 ms. Clearing UpdateAnimation makes the end
                // of the level and the boss score fire only once.
                if (spanTime.TotalMilliseconds >= 3900)
                {
                    EndOfLevel(true);
                    Add_BossScores(true);
                    boss.UpdateAnimation = false;
                }
            }
        }

        public void SoundStop(string Sound)
        {
            try
            {
                if (Sound == "Start")
                {
                    soundStart.Stop();
                }
                else
                {
                    if (Sound == "Menu")
                    {
                        soundMenu.Stop();
                    }
                    else
                    {

                        // While paused, the current track is paused instead of stopped, so it can
                        // resume at the same position.
                        if (ScreenPauseActive == true)
                        {
                            if (prevMusic == 1) soundMusic.Pause();
                            if (prevMusic == 2) soundMus2.Pause();
                            if (prevMusic == 3) soundMus3.Pause();
                        }
                        else
                        {
                            if (prevMusic == 1) soundMusic.Stop();
                            if (prevMusic == 2) soundMus2.Stop();
                            if (prevMusic == 3) soundMus3.Stop();
                        }

                    }
                    // MusicIsOn is also cleared for "Menu"; only "Start" leaves it unchanged.
                    MusicIsOn = false;
                }

            }
            catch { }
 
        }

        private void check_Music_End()
        {
            if (MusicIsOn == true)
            {
                if (prevMusic == 1)
                {
                    // When the current track has finished on its own, another track is started. A
                    // prevMusic of any value other than 1 or 2 is treated as track 3 here.
                    if (soundMusic.State == SoundState.Stopped)
                        PlaySound("EffectInstance");
                }
                else
                {
                    if (prevMusic == 2)
                    {
                        if (soundMus2.State == SoundState.Stopped)
                            PlaySound("EffectInstance");
                    }
                    else
                    {
                        if (soundMus3.State == SoundState.Stopped)
                            PlaySound("EffectInstance");
                    }

                }
            }
        }

        public void PlaySoundShot()
        {
            int shot;
            // rand.Next(1, 5) returns 1 to 4. Shot 5 is reached only by bumping a repeat of 4, so
            // a shout never plays twice in a row.
            shot = rand.Next(1, 5);
            if (shot == prevShot)
            {
                shot++;
            }
            if (shot > 5)
                shot = 1;
            prevShot = shot;
            switch (shot)
            {
                case 1:
                    soundShout.Play();
                    break;
                case 2:
                    soundShout1.Play();
                    break;
                case 3:
                    soundShout2.Play();
                    break;
                case 4:
                    soundShout3.Play();
                    break;
                case 5:
                    soundShout4.Play();
                    break;
            }
        }

        public void PlaySound(string Sound)
        {
            int mus;
            int prevmus = -1;
            try{
            if (Sound == "BadShot")
            {
                soundBadShot.Play();
            }
            if (Sound == "Score")
            {
                soundScore.Play();
            }
            if (Sound == "PlayerShot")
            {
                soundPlayerShot.Play();
            }
            if (Sound == "Shout")
            {
                PlaySoundShot();
            }
            if (Sound == "Menu")
            {
                soundMenu.Play();
            }
            if (Sound == "Intro")
            {
                soundIntro.Play();
            }
            if (Sound == "EffectInstance")
            {
                    
                if (CheckIfMusicPlaying() == false)
                {
                    // mus is 1 to 3, so the next track differs from the previous one and is chosen
                    // with a 2:1 weighting. If prevMusic is not 1, 2 or 3, nothing plays and
                    // prevMusic becomes -1.
                    mus = rand.Next(1, 4);
                    if (prevMusic == 1)
                    {
                        if (mus < 3)
                        {
                            soundMus2.Play();
                            prevmus = 2;
                        }
                        else
                        {
                            soundMus3.Play();
                            prevmus = 3;
                        }
                            
                    }
                    else
                        if (prevMusic == 2)
                        {
                            if (mus < 3)
                            {
                                soundMusic.Play();
                                prevmus = 1;
                            }
                            else
                            {
                                soundMus3.Play();
                                prevmus = 3;
                            }  
                        }
                        else
                            if (prevMusic == 3)
                            {
                                if (mus < 3)
                                {
                                    soundMusic.Play();
                                    prevmus = 1;
                                }
                                else
                                {
                                    soundMus2.Play();
                                    prevmus = 2;
                                }  
                            }
                    prevMusic = prevmus;
                }
                
            }
            }
            catch { }
        }

        public bool CheckIfMusicPlaying()
        {
            bool ret = false;
            if (soundMusic.State == SoundState.Playing) ret = true;
            if (soundMus2.State == SoundState.Playing) ret = true;
            if (soundMus3.State == SoundState.Playing) ret = true;
            return ret;
        }

        public void LoadRounds()
        {
            // When called once per tick, each even tick from 10 to 20 adds one round, six in all.
            if (TimeToReload == 10)
            {
                Rounds++;
            }
            if (TimeToReload == 12)
            {
                Rounds++;
            }
            if (TimeToReload == 14)
            {
                Rounds++;
            }
            if (TimeToReload == 16)
            {
                Rounds++;
            }
            if (TimeToReload == 18)
            {
                Rounds++;
            }
            if (TimeToReload == 20)
            {
                Rounds++;
            }
        }

        public void WriteLog(string Str)
        {
        }
    

        private void StartAnimation(Bandit bm, GameTime gameTime, int AnimType)
        {

            TimeSpan AnimTime, AnimTime2, AnimTime3; 
            // Bandit clips share one timeline: stay starts at 1200 ms and loops at 1500, rise runs
            // from 0 to 800, put-away from 800 to 1200, and killed from 1600 to 2000.
            if (AnimType == 0)
            {
               
                bm.CurrentAnimation = 0;
                AnimTime = TimeSpan.FromMilliseconds(1200);
                AnimTime = gameTime.ElapsedGameTime + AnimTime;                
                bm.animationPlayer.StartClip(bm.clipStay);

                bm.animationPlayer.Update(AnimTime, true, bm.world);
            }
            if (AnimType == 1)
            {
                bm.animationPlayer.StartClip(bm.clipRise);
                bm.CurrentAnimation = 1;
            }
            if (AnimType == 2)
            {
                bm.CurrentAnimation = 2;
                AnimTime2 = TimeSpan.FromMilliseconds(800);
                AnimTime2 = gameTime.ElapsedGameTime + AnimTime2;
                bm.animationPlayer.StartClip(bm.clipPutAway);
                bm.animationPlayer.Update(AnimTime2, true, bm.world);
            }
            if (AnimType == 3)
            {
                bm.CurrentAnimation = 3;
                AnimTime3 = TimeSpan.FromMilliseconds(1600);
                AnimTime3 = gameTime.ElapsedGameTime + AnimTime3;
                bm.animationPlayer.StartClip(bm.clipKilled);
                bm.animationPlayer.Update(AnimTime3, true, bm.world);
            }
            bm.UpdateAnimation = true;
            AnimCount = 0;
        }
        
        private void Update_Animation(Bandit bm, GameTime gameTime)
        {
            
            if ((bm.AnimationType == 0) && (bm.CurrentAnimation != 0))
            {
                this.StartAnimation(bm, gameTime, 0);
            }
            if ((bm.AnimationType == 1) && (bm.CurrentAnimation != 1))
            {
                this.StartAnimation(bm, gameTime, 1);

            }
            if ((bm.AnimationType == 2) && (bm.CurrentAnimation != 2))
            {
                this.StartAnimation(bm, gameTime, 2);
            }
            if ((bm.AnimationType == 3) && (bm.CurrentAnimation != 3))
            {
                this.StartAnimation(bm, gameTime, 3);
            }
            
            
            if ((bm.UpdateAnimation) && (bm.CurrentAnimation >= 0))
            {
                bm.animationPlayer.Update(gameTime.ElapsedGameTime, true, bm.world);
                prevCurrentAnimation = bm.CurrentAnimation;
            }
            Check_For_End_Animation_Bandits(bm, gameTime);
            
        }

        private void Check_For_End_Animation_Bandits(Bandit bm, GameTime gameTime)
        {
            if (bm.AnimationType == 0)
            {
                TimeSpan spanTime;

                spanTime = bm.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 1500)
                {
                    // The stay phase loops by seeking back to 1200 ms instead of letting the clip
                    // run into the next phase.
                    StartAnimation(bm, gameTime, 0);                    
                }
            }
            if (bm.AnimationType == 2)
            {
                TimeSpan spanTime;
                spanTime = bm.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 1200)
                {
                    // AnimationType is set back to 0 before the status change, so the stay clip
                    // restarts on the next update unless Change_Status chooses something else.
                    bm.AnimationType = 0;
                    bm.UpdateAnimation = false;
                    bm.Change_Status(8);
                    prevCurrentAnimation = -1;
                }
            }

            if (bm.AnimationType == 1)
            {
                TimeSpan spanTime;

                spanTime = bm.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 800)
                {
                    bm.Change_Status(4);
                    // The danger sign is raised at the moment the bandit finishes rising and can
                    // shoot.
                    this.Show_Danger_Sign(bm.PosX, bm.PosZ, bm.Direction);
                    bm.UpdateAnimation = false;
                }
            }
            
            if (bm.AnimationType == 3)
            {
                TimeSpan spanTime;

                spanTime = bm.animationPlayer.CurrentTime;
                if (spanTime.TotalMilliseconds >= 2000)
                {
                    bm.UpdateAnimation = false;
                }
            }
            
        }

        #endregion

        #region DangerSignAndStatistic
        private void Show_Danger_Sign(float PosX, float PosZ, int Direction)
        {
            int WhereTurn;
            WhereTurn = Check_Where_Turn(PosX, PosZ);
            if (WhereTurn == 1)
            {
                IsDangerLeft = true;
                TimeToShowDangerLeft = DefaultTimeToShowDangerSign;
                // The Vector3 is used as a record: X is the bandit's X, Y is its Z, and Z is its
                // direction code. The CheckDirection methods read it back in that layout.
                posDangerLeft = new Vector3(PosX, PosZ, Direction);
            }
            else if (WhereTurn == 2)
            {
                IsDangerRight = true;
                TimeToShowDangerRight = DefaultTimeToShowDangerSign;
                posDangerRight = new Vector3(PosX, PosZ, Direction);

            }

        }

        private void Check_If_Show_Sign()
        {

            // Each sign counts down once per call and is hidden when the count reaches 1, or
            // earlier once the camera faces the bandit's side.
            if (TimeToShowDangerLeft > 1)
            {
                TimeToShowDangerLeft--;
                if (CheckDirectionLeft() == true)
                {
                    IsDangerLeft = false;
                }
            }
            else
            {
                IsDangerLeft = false;
            }

            if (TimeToShowDangerRight > 1)
            {
                TimeToShowDangerRight--;
                if (CheckDirectionRight() == true)
                {
                    IsDangerRight = false;
                }
            }
            else
            {
                IsDangerRight = false;
            }


        }

        private bool CheckDirectionRight()
        {
            bool ret = false;
                if ((posDangerRight.Z == 1) || (posDangerRight.Z == 2))
                {
                    // For directions 1 and 2 the sign is cleared when the camera and the bandit
                    // lie on the same side of the player along Z. Directions 3 and 4 use X
                    // instead.
                    if ((currentCameraPosition.Z > posDangerRight.Y) && (currentCameraPosition.Z > world.Translation.Z))
                    {
                        ret = true;
                    }
                    if ((currentCameraPosition.Z < posDangerRight.Y) && (currentCameraPosition.Z < world.Translation.Z))
                    {
                        ret = true;
                    }
                }

                if ((posDangerRight.Z == 3) || (posDangerRight.Z == 4))
                {
                    if ((currentCameraPosition.X > posDangerRight.X) && (currentCameraPosition.X > world.Translation.X))
                    {
                        ret = true;
                    }
                    if ((currentCameraPosition.X < posDangerRight.X) && (currentCameraPosition.X < world.Translation.X))
                    {
                        ret = true;
                    }
                }
                
            return ret;
        }

        private bool CheckDirectionLeft()
        {
            bool ret = false;
            if ((posDangerLeft.Z == 1) || (posDangerLeft.Z == 2))
            {
                if ((currentCameraPosition.Z > posDangerLeft.Y) && (currentCameraPosition.Z > world.Translation.Z))
                {
                    ret = true;
                }
                if ((currentCameraPosition.Z < posDangerLeft.Y) && (currentCameraPosition.Z < world.Translation.Z))
                {
                    ret = true;
                }
            }


            if ((posDangerLeft.Z == 3) || (posDangerLeft.Z == 4))
            {
                if ((currentCameraPosition.X > posDangerLeft.X) && (currentCameraPosition.X > world.Translation.X))
                {
                    ret = true;
                }
                if ((currentCameraPosition.X < posDangerLeft.X) && (currentCameraPosition.X < world.Translation.X))
                {
                    ret = true;
                }
            }
            

            return ret;
        }

        private void SetDangerZ(float PosX, float PosZ, int Direction)
        {
            if (PosX < world.Translation.X)
            {
                IsDangerLeft = true;
                TimeToShowDangerLeft = DefaultTimeToShowDangerSign;
                posDangerLeft = new Vector3(PosX, PosZ, Direction);
            }
            else
            {
                IsDangerRight = true;
                TimeToShowDangerRight = DefaultTimeToShowDangerSign;
                posDangerRight = new Vector3(PosX, PosZ, Direction);
            }

        }

        private void SetDangerX(float PosX, float PosZ, int Direction)
        {
            if (PosZ < world.Translation.Z)
            {

                IsDangerLeft = true;
                TimeToShowDangerLeft = DefaultTimeToShowDangerSign;
                posDangerLeft = new Vector3(PosX, PosZ, Direction);
            }
            else
            {
                IsDangerRight = true;
                TimeToShowDangerRight = DefaultTimeToShowDangerSign;
                posDangerRight = new Vector3(PosX, PosZ, Direction);
            }

        }

        private void Update_Statistic_Final()
        {
            if (Statistic.BadGuysDead > 0)
            {
                // AvgKill10 and AvgKill30 hold running sums from Update_Statistic. Here they are
                // turned into averages over the number of windows that were added, which is kills
                // - 9 or kills - 29. This should run only once per level, or they will be divided
                // again.
                Statistic.AvgKill = TimeInGame / Statistic.BadGuysDead;
                int NumBad = Statistic.BadGuysDead - 9;
                if (NumBad > 0)
                {
                    Statistic.AvgKill10 = Statistic.AvgKill10 / NumBad;
                }
                NumBad = Statistic.BadGuysDead - 29;
                if (NumBad > 0)
                {
                    Statistic.AvgKill30 = Statistic.AvgKill30 / NumBad;
                }
            }
            if (Statistic.SpentRounds > 0)
            {
                // This divides the level time in seconds by the rounds fired, so it gives seconds
                // per round rather than rounds per unit of time.
                Statistic.AvgSpentRounds = Statistic.TimeFinishLevel / Statistic.SpentRounds;
            }
            System.GC.Collect();
        }

        private void Update_Statistic(int Kill)
        {
            // TimeInGame is in milliseconds here; TimeFinishLevel holds seconds.
            Statistic.TimeFinishLevel = TimeInGame / 1000; 
            int TimeFromPrevKill = TimeInGame - PrevKillTime;
            
            if (Kill == 1)
            {
                Statistic.BadGuysDead++;
                //Вычислим время, за которое это удалось
                if (TimeFromPrevKill > 20)
                {
                    Update_Stat10(TimeFromPrevKill);
                    Update_Stat30(TimeFromPrevKill);
                }
                if ((TimeFromPrevKill < Statistic.FastestKill)&&(TimeFromPrevKill > 20))
                {
                    Statistic.FastestKill = TimeFromPrevKill;
                    // The record banner runs for 40 calls: zooming in while the count is above 20,
                    // then shaking.
                    TimeToShowCongrat = 40;
                    CongratOn = true;
                }
                PrevKillTime = TimeInGame;
            }
            // From the 10th kill on, each qualifying kill adds the sum of the last 10 gaps to the
            // total and tracks the fastest 10-kill window. The same applies to 30 kills below.
            if ((Statistic.BadGuysDead > 9) && (Kill == 1)&&(TimeFromPrevKill > 20))
            {
                int KillTimeFastest;
                
                KillTimeFastest = GetKillTime10();
                Statistic.AvgKill10 = Statistic.AvgKill10 + KillTimeFastest;
                if (KillTimeFastest < Statistic.FastestKill10)
                {
                    Statistic.FastestKill10 = KillTimeFastest;
                }
            }
            if ((Statistic.BadGuysDead > 29) && (Kill == 1) && (TimeFromPrevKill > 20))
            {
                int KillTimeFastest;

                KillTimeFastest = GetKillTime30();
                Statistic.AvgKill30 = Statistic.AvgKill30 + KillTimeFastest;
                if (KillTimeFastest < Statistic.FastestKill30)
                {
                    Statistic.FastestKill30 = KillTimeFastest;
                }
            }

        }

        private int GetKillTime10()
        {
            int i, Ret;
            Ret = 0;
            for (i=0; i < 10; i++)
            {
                Ret = Ret + Statistic.TimePrevKill10[i];
            }
            
            return Ret;
        }

        private int GetKillTime30()
        {
            int i, Ret;
            Ret = 0;
            for (i = 0; i < 30; i++)
            {
                Ret = Ret + Statistic.TimePrevKill30[i];
            }

            return Ret;
        }

        private void Update_Stat10(int KillTime)
        {
            int i;
            if (Statistic.BadGuysDead > 0)
            {
                if (Statistic.BadGuysDead < 11)
                {
                    // The first 10 kills fill slots 0 to 9 in order. After that, the ring is
                    // shifted left and the newest time goes in the last slot. Because of the 20 ms
                    // filter, a skipped kill leaves its slot holding an older value.
                    Statistic.TimePrevKill10[Statistic.BadGuysDead - 1] = KillTime;
                }
                else
                {
                    for (i = 0; i < 9; i++)
                    {
                        Statistic.TimePrevKill10[i] = Statistic.TimePrevKill10[i + 1];
                    }
                    Statistic.TimePrevKill10[9] = KillTime;
                }
            }
        }

        private void Update_Stat30(int KillTime)
        {
            int i;
            if (Statistic.BadGuysDead > 0)
            {
                if (Statistic.BadGuysDead < 31)
                {
                    Statistic.TimePrevKill30[Statistic.BadGuysDead - 1] = KillTime;
                }
                else
                {
                    for (i = 0; i < 29; i++)
                    {
                        Statistic.TimePrevKill30[i] = Statistic.TimePrevKill30[i + 1];
                    }
                    Statistic.TimePrevKill30[29] = KillTime;
                }
            }
        }

        #endregion


        #region Render
        private void SwitchMenuScreens()
        {
            TimeToShowScreen--;

            if (ScreenCredits)
            {
                if (TimeToShowScreen <= 0)
                {
                    ScreenCredits = false;
                    Exit_Game_And_Stop_Network_Session();
                }
            }

            if (ScreenWinActive)
            {
                if (TimeToShowScreen <= 0)
                {
                    ScreenWinActive = false;
                    ScreenStatisticActive = true;
                    // 36000 / 2 gives 18000 calls on the statistics screen before the menu
                    // returns.
                    TimeToShowScreen = 36000 / 2;
                }
            }
            if (ScreenStatisticActive)
            {
                if (TimeToShowScreen <= 0)
                {
                    ScreenStatisticActive = false;
                    ScreenMenuActive = true;
                }
            }

            if (ScreenLostActive)
            {
                if (TimeToShowScreen <= 0)
                {
                    ScreenLostActive = false;
                    ScreenStatisticActive = true;
                    TimeToShowScreen = 36000 / 2;
                }
            }
        }

        protected override void Update(GameTime gameTime)
        {
            lastGamePadState = currentGamePadState;
            currentGamePadState = GamePad.GetState(controllingPlayer);

            if (ScreenIntroActive)
            {
                if (IntroFrame == 0)
                {
                    PlaySound("Intro");
                }
                IntroFrame++;
                // Draw_Intro's last frame is 324.
                if (IntroFrame > 324)
                {
                    ScreenIntroActive = false;
                    ScreenTitleActive = true;
                }
            }
            else if (ScreenTitleActive)
            {
                Update_Menu();
                for (PlayerIndex player = PlayerIndex.One; player <= PlayerIndex.Four; player++)
                {
                    GamePadState pad = GamePad.GetState(player);
                    if (pad.Buttons.Start == ButtonState.Pressed || pad.Buttons.A == ButtonState.Pressed
                        || (player == PlayerIndex.One && Keyboard.GetState().IsKeyDown(Keys.Enter)))
                    {
                        Press_Start(player);
                        break;
                    }
                }
            }
            else if (ScreenLoadingActive)
            {
                if (NextStepLoading)
                {
                    Start_Level(NextStepLoad);
                }
            }
            else if (GameScreenActive)
            {
                Update_Game(gameTime);
            }
            else
            {
                Update_Menu();
                SwitchMenuScreens();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// The title's press: the pressing player takes control, storage and score sharing start
        /// once, and the menu opens on its first entry.
        /// </summary>
        private void Press_Start(PlayerIndex player)
        {
            controllingPlayer = player;
            currentGamePadState = GamePad.GetState(player);
            if (saveDevice == null)
            {
                Init_Storage(player);
            }
            init_network(player);
            Start_Network_Session(GetGamer(player));

            ScreenTitleActive = false;
            ScreenMenuActive = true;
            selectedEntry = 1;
            selectedEntry_prev = 1;
            TimeBetweenPress = TimeBetweenPressDef;
            PlaySound("Menu");
        }

        /// <summary>
        /// One frame of a level: timers, the player's input, what is seen, the bandits and the
        /// boss, and the end of the level.
        /// </summary>
        private void Update_Game(GameTime gameTime)
        {
            TimeInGame += (int)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (TimeBetweenShoot > 0)
            {
                TimeBetweenShoot--;
            }
            if (IsShoot)
            {
                TimeToShoot--;
                if (TimeToShoot < 1)
                {
                    IsShoot = false;
                }
            }
            if (IsReloading)
            {
                LoadRounds();
                TimeToReload--;
                if (TimeToReload < 1)
                {
                    IsReloading = false;
                }
            }

#if XBOX
            Check_controller();
#endif
            if (TimeBetweenPress > 0)
            {
                // The key that started or resumed the level may still be held: the player's
                // input waits for the press delay, so Escape does not pause again at once.
                TimeBetweenPress--;
            }
            else
            {
                HandleAvatarInput(gameTime);
            }
            if (!GameScreenActive)
            {
                // Paused: the key that paused must not resume at once.
                TimeBetweenPress = TimeBetweenPressDef;
                return;
            }
            HandleCameraInput();
            Update_Visible_Level();

            if (!IsBossLevel)
            {
                for (int i = MinVer; i <= MaxVer; i++)
                {
                    for (int j = MinHor; j <= MaxHor; j++)
                    {
                        if (Squeres[i, j, 4] == 1)
                        {
                            for (int k = Squeres[i, j, 0]; k < Squeres[i, j, 1]; k++)
                            {
                                Update_Bandit(Bandites[arrHat[k, 0]], gameTime);
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (Bandit bm in bossBandites)
                {
                    Update_Bandit(bm, gameTime);
                }
                if (boss.NewTimeToWait == -1)
                {
                    boss.NewTimeToWait = getTimeToWait();
                }
                Update_Animation_Boss(gameTime);
                if (boss.ShotSound)
                {
                    PlaySound("BadShot");
                }
                Check_for_Spawn();
            }

            Check_If_Show_Sign();
            Update_Sky();
            check_Music_End();

            if (PlayerLife <= 0)
            {
                EndOfLevel(false);
            }
            if (FinishLevel)
            {
                FinishLevel = false;
                SoundStop("");
                Update_Statistic_Final();
                GameScreenActive = false;
                LevelFinished = true;
                if (PlayerWin)
                {
                    ScreenWinActive = true;
                }
                else
                {
                    ScreenLostActive = true;
                }
                TimeToShowScreen = 200;
            }
        }

        private void Update_Bandit(Bandit bm, GameTime gameTime)
        {
            if (bm.NewTimeToWait == -1)
            {
                bm.NewTimeToWait = getTimeToWait();
            }
            bm.Update(world.Translation.X, world.Translation.Z);
            Update_Animation(bm, gameTime);
            if (bm.ShotSound)
            {
                PlaySound("BadShot");
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            TimeInGame1 = TimeInGame1 + gameTime.ElapsedGameTime.Milliseconds;
            GraphicsDevice.Clear(new Color(95, 189, 253));
            // DisplayMode gives the monitor size, not the back buffer size. The overlays below use
            // fixed coordinates for a 1280-wide layout.
            int screenWidth = GraphicsDevice.DisplayMode.Width;
            int screenHeight = GraphicsDevice.DisplayMode.Height;            
            if (GameScreenActive)
            {
                DrawGround();
                Draw_Sky();
                Scene_Draw();

                Bandits_Draw();
                Draw_Boss_Hat();
                Bandits_MuzzleFlash();
                if (ShowPlayerBlood)
                {
                    DrawPlayerBlood(1);
                }
                
                
                if (IsShoot)
                {
                    DrawMuzzleFlash(TimeToShoot);
                }

                DrawRevolver();

                // The 2D overlay is drawn after all 3D passes, so arrows and bars sit on top;
                // alpha blending keeps the arrows' transparency.
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null);

                if (IsDangerLeft)
                {
                    spriteBatch.Draw(ArrLeft, new Rectangle(48, 37, 114, 157), Color.White);
                }

                if (IsDangerRight)
                {
                    spriteBatch.Draw(ArrRight, new Rectangle(1101, 37, 114, 157), Color.White);
                }

                Draw_InfoBars();

                if (CongratOn)
                {
                    Draw_Congrat();
                }
               
                
                spriteBatch.End();

            }
            else{
                if (ScreenLoadingActive)
                {
                    if (NextStepLoading == false)
                    {
                        NextStepLoading = true;
                    }
                }
                Draw_Menu(); 
            }
            base.Draw(gameTime);
        }

        private void Draw_Congrat()
        {
            int left, top, width, height;

            left = 600;
            top = 200; 
            width = 30; 
            height = 10;
            if (TimeToShowCongrat > 20)
            {
                // While the count is above 20, the banner grows from 30×10 at count 40 toward 970
                // wide; for example, at count 30 it is 500×75 at (385, 166).
                left = 620 - (int)((40 - TimeToShowCongrat) * 23.5f);
                top = 230 - (int)((40 - TimeToShowCongrat) * 6.4f);
                width = 30 + (40 - TimeToShowCongrat) * 47;
                height = 10 + (int)((40 - TimeToShowCongrat) * 6.5f); 
                
                spriteBatch.Draw(CongrText, new Rectangle(left, top, width, height), Color.White);
            }
            else
            {
                top = 100;
                width = 968;
                height = 137;
                // Subtracting the count mod 5 makes the banner jitter by 0 to 4 pixels
                // horizontally.
                left = 151 - (TimeToShowCongrat % 5);
                spriteBatch.Draw(CongrText, new Rectangle(left, top, width, height), Color.White);
            }

            TimeToShowCongrat--;
            if (TimeToShowCongrat < 1)
            {
                CongratOn = false;
            }
            
        }

        private void show_time()
        {
            int left = 540;
            int top = 480;
            int width = 30;
            int height = 10;

            // FastestKill is taken in milliseconds and shown as SS.hh. For example, 12345 gives
            // the digits 1, 2, 3 and 4 as "12.34". Times of 100 seconds or more are not shown
            // correctly.
            int tenSeconds = Statistic.FastestKill / 10000;
            int seconds = (Statistic.FastestKill - tenSeconds * 10000) / 1000;
            int tenths = (Statistic.FastestKill - tenSeconds * 10000 - seconds * 1000) / 100;
            int hundredths = (Statistic.FastestKill - tenSeconds * 10000 - seconds * 1000 - tenths * 100) / 10;

            float widthBit;
            if (TimeToShowCongrat > 20)
            { 
                //widthBit (0.15 - 3)
                widthBit = 0.15f  * (1 + (40 - TimeToShowCongrat));
            }
            else
            {
                widthBit = 3;
            }

            width = (int)(26 * widthBit);
            height = (int)(57 * widthBit);

            if (tenSeconds > 0)
            {
                // With no tens digit, the number starts further left so it stays roughly centred
                // on x = 600.
                left = 600 - (int)(36 * widthBit);
            }
            else
            {
                left = 600 - (int)(52 * widthBit);
            }

            if (tenSeconds > 0)
            {
                show_num(left, top, width, height, tenSeconds);
            }
            left = left + width;
            show_num(left, top, width, height, seconds);
            left = left + width;

            //Show Dot
            int topDot = top;
            spriteBatch.Draw(GoldDot, new Rectangle(left, topDot, width / 2, height), Color.White); 
            left = left + width / 2;
            show_num(left, top, width, height, tenths);
            left = left + width;
            show_num(left, top, width, height, hundredths);


        }

        private void show_num(int left, int top, int width, int height, int StatNum)
        {
            // Values outside 0 to 9 draw nothing.
            switch (StatNum)
            {
                case 0:
                    spriteBatch.Draw(Num0, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 1:
                    spriteBatch.Draw(Num1, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 2:
                    spriteBatch.Draw(Num2, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 3:
                    spriteBatch.Draw(Num3, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 4:
                    spriteBatch.Draw(Num4, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 5:
                    spriteBatch.Draw(Num5, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 6:
                    spriteBatch.Draw(Num6, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 7:
                    spriteBatch.Draw(Num7, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 8:
                    spriteBatch.Draw(Num8, new Rectangle(left, top, width, height), Color.White);
                    break;
                case 9:
                    spriteBatch.Draw(Num9, new Rectangle(left, top, width, height), Color.White);
                    break;
            }

        }

        #endregion
    }
}
