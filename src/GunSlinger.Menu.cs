/*
 * Runs the menu screens and draws the bandits, the boss and the boss's floating score digits. Each
 * frame Update_Menu reads the gamepad and keyboard on any active menu screen, moves selectedEntry
 * between 1 and a per-screen maximum, and sends confirm presses to PressNewGame and back presses
 * to PressReturn, which switch screens by flipping the static Screen*Active flags. The shared
 * state is selectedEntry and selectedEntry_prev, the TimeBetweenPress cooldown, the
 * MenuEntryTransition lock and the two message flags, and every input handler checks these before
 * acting. The drawing methods turn live bandits and the boss to face world.Translation, store the
 * world matrix they build on the entity, and set up the shared skinned effects of each model
 * before drawing it.
 */
using System;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using EasyStorage;
using Keys = Microsoft.Xna.Framework.Input.Keys;

#region game

namespace GunSlinger
{
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        private void Update_Menu()
        {
            // TimeBetweenPress is a frame cooldown: confirm and back actions set it to
            // TimeBetweenPressDef and each call counts it down by one, so a held key gated on
            // "TimeBetweenPress < 1" fires once, then waits until the count reaches zero again.
            if (TimeBetweenPress > 0)
            {
                TimeBetweenPress--;
            }

            // On the title screen TransitionPosition ping-pongs: the step turns to -1 once the
            // value passes 104 and to +1 once it drops below 3. For example, 105 sets FadeStep to
            // -1 and the value becomes 104, so it swings between about 3 and 105.
            if (ScreenTitleActive)
            {
                if (TransitionPosition > 104)
                {
                    FadeStep = -1;
                }
                if (TransitionPosition < 3)
                {
                    FadeStep = 1;
                }

                TransitionPosition = TransitionPosition + FadeStep;
            }

            // maxEntryNums is the highest 1-based selectedEntry that moving down can reach; it
            // stays 0 on the help and statistic screens, so down never moves there. If several
            // screen flags were set at once, the last assignment below would win.
            int maxEntryNums = 0;
            if (ScreenLevelSelectActive)
            {
                maxEntryNums = 7;
            }

            if (ScreenMenuActive)
            {
                // In trial mode the main menu has a sixth entry, which PressNewGame sends to
                // Purchase_Game; the full game stops at five.
                if (Guide.IsTrialMode)
                {
                    maxEntryNums = 6;
                }
                else
                {
                    maxEntryNums = 5;
                }

                MaxEntriesPrch = maxEntryNums;
            }

            if (ScreenOptionActive)
            {
                maxEntryNums = 4;
            }
            if ((ScreenPauseActive) || (ScreenScoresActive))
            {
                maxEntryNums = 2;
            }

            // Only these screens take menu input, and reset_Menu is only called from inside this
            // block.
            if ((ScreenMenuActive) || (ScreenLevelSelectActive) || (ScreenOptionActive) || (ScreenPauseActive) || GunSlinger.ScreenStatisticActive || GunSlinger.ScreenHelpActive || ScreenScoresActive)
            {
                // Confirm is edge-detected, acting only on the frame A goes from released to
                // pressed, and it is ignored while either message is shown.
                if ((currentGamePadState.Buttons.A == ButtonState.Pressed) && (lastGamePadState.Buttons.A != ButtonState.Pressed) && (IsMessageOn == false) && (IsMessage2On == false))
                {
                    PressNewGame();
                }

                // Y pages the score list forward up to MaxScoresPages and X pages it back down to
                // 1. Both are edge-detected, so there is one page per press.
                if ((currentGamePadState.Buttons.Y == ButtonState.Pressed) && (lastGamePadState.Buttons.Y != ButtonState.Pressed) && (ScreenScoresActive) && (ScoresPage < MaxScoresPages))
                {
                    ScoresPage = ScoresPage + 1;
                }

                if ((currentGamePadState.Buttons.X == ButtonState.Pressed) && (lastGamePadState.Buttons.X != ButtonState.Pressed) && ScreenScoresActive && ScoresPage > 1)
                {
                    ScoresPage = ScoresPage - 1;
                }

                // Up counts from either stick pushed beyond 0.3 of its range, or from the D-pad.
                // It is not edge-detected; instead MenuEntryTransition blocks any further move
                // while it stays true, so holding the direction does not race through the list.
                if ((currentGamePadState.ThumbSticks.Right.Y > 0.3f) || (currentGamePadState.ThumbSticks.Left.Y > 0.3f) || currentGamePadState.DPad.Up == ButtonState.Pressed)
                {
                    if ((MenuEntryTransition == false) && (IsMessageOn == false) && (IsMessage2On == false) && (selectedEntry > 1))
                    {
                        // The entry being left is kept in selectedEntry_prev before the selection
                        // moves.
                        selectedEntry_prev = selectedEntry;

                        selectedEntry = selectedEntry - 1;

                        MenuEntryTransition = true;

                        // Each move restarts TransitionPosition from DefaultTransitionPosition and
                        // hides the current message text.
                        TransitionPosition = DefaultTransitionPosition;

                        IsDrawMessage = false;


                    }
                }
                if ((currentGamePadState.ThumbSticks.Right.Y < -0.3f) || (currentGamePadState.ThumbSticks.Left.Y < -0.3f) || currentGamePadState.DPad.Down == ButtonState.Pressed)
                {

                    // Moving down stops at maxEntryNums, so on a screen with a maximum of 0 the
                    // selection never moves down.
                    if ((MenuEntryTransition == false) && (IsMessageOn == false) && (IsMessage2On == false) && (selectedEntry < maxEntryNums))
                    {
                        selectedEntry_prev = selectedEntry;

                        selectedEntry = selectedEntry + 1;

                        MenuEntryTransition = true;

                        TransitionPosition = DefaultTransitionPosition;

                        IsDrawMessage = false;
                    }

                }

                // Left and right move ScoresRow1 within 0 to 3, copy it into gametypeFilter and
                // rebuild the highscore texts. This runs on every menu screen listed above, not
                // only on the scores screen.
                if (((currentGamePadState.ThumbSticks.Right.X > 0.3f) || (currentGamePadState.ThumbSticks.Left.X > 0.3f) || currentGamePadState.DPad.Right == ButtonState.Pressed) && ScoresRow1 < 3)
                {

                    if ((MenuEntryTransition == false) && (IsMessageOn == false) && (IsMessage2On == false))
                    {
                        ScoresRow1++;
                        gametypeFilter = ScoresRow1;

                        MenuEntryTransition = true;

                        TransitionPosition = DefaultTransitionPosition;

                        BuildHighscoreTexts();
                    }
                }
                if ((currentGamePadState.ThumbSticks.Right.X < -0.3f) || (currentGamePadState.ThumbSticks.Left.X < -0.3f) || currentGamePadState.DPad.Left == ButtonState.Pressed)
                {

                    if ((MenuEntryTransition == false) && (IsMessageOn == false) && (IsMessage2On == false) && ScoresRow1 > 0)
                    {
                        ScoresRow1--;
                        gametypeFilter = ScoresRow1;

                        MenuEntryTransition = true;

                        TransitionPosition = DefaultTransitionPosition;

                        BuildHighscoreTexts();
                    }

                }
                

                #region Keyboard

                // Keyboard Control
                keys = Keyboard.GetState();

                // N and M page the scores with the cooldown instead of edge detection. The
                // cooldown restarts even when the page is already at its limit.
                if ((keys.IsKeyDown(Keys.N) && ScreenScoresActive && TimeBetweenPress < 1))
                {
                    if (ScoresPage < MaxScoresPages)
                    {
                        ScoresPage++;
                    }

                    TimeBetweenPress = TimeBetweenPressDef;
                }

                if ((keys.IsKeyDown(Keys.M) && ScreenScoresActive && TimeBetweenPress < 1))
                {
                    if (ScoresPage > 1)
                    {
                        ScoresPage--;
                    }

                    TimeBetweenPress = TimeBetweenPressDef;
                }

                // The keyboard arrows are gated only by MenuEntryTransition and the same bounds as
                // the gamepad; unlike the stick and D-pad, they do not check the message flags.
                if (keys.IsKeyDown(Keys.Up) && !MenuEntryTransition && selectedEntry > 1)
                {
                    selectedEntry_prev = selectedEntry;
                    selectedEntry = selectedEntry - 1;
                        
                    MenuEntryTransition = true;

                    TransitionPosition = DefaultTransitionPosition;

                    IsDrawMessage = false;
                }

                if (keys.IsKeyDown(Keys.Left) && !MenuEntryTransition && ScoresRow1 > 0)
                {
                    ScoresRow1--;
                    gametypeFilter = ScoresRow1;


                    MenuEntryTransition = true;

                    TransitionPosition = DefaultTransitionPosition;

                    BuildHighscoreTexts();
                }

                if (keys.IsKeyDown(Keys.Right) && !MenuEntryTransition && ScoresRow1 < 3)
                {
                    ScoresRow1++;
                    gametypeFilter = ScoresRow1;


                    MenuEntryTransition = true;

                    TransitionPosition = DefaultTransitionPosition;

                    BuildHighscoreTexts();
                }

                if (keys.IsKeyDown(Keys.Down) && !MenuEntryTransition)
                {
                    if ((selectedEntry < maxEntryNums))
                    {
                        selectedEntry_prev = selectedEntry;

                        selectedEntry = selectedEntry + 1;

                        MenuEntryTransition = true;

                        TransitionPosition = DefaultTransitionPosition;

                        IsDrawMessage = false;
                    }
                }

                // Enter is gated only by the cooldown; PressNewGame restarts the cooldown on most
                // of its branches, which stops one held press from firing on every frame.
                if (keys.IsKeyDown(Keys.Enter) && TimeBetweenPress < 1)
                {
                    PressNewGame();

                }

                // Escape behaves like B/Back, but it also acts while a message is shown, and
                // closes it: nothing else on the keyboard does.
                if (keys.IsKeyDown(Keys.Escape) && TimeBetweenPress < 1)
                {
                    IsDrawMessage = false;
                    IsMessageOn = false;
                    IsMessage2On = false;
                    PressReturn();
                }

                #endregion

                // B and Back are not edge-detected; the cooldown limits them instead. While a
                // message is shown, the press only closes the messages and restarts the cooldown,
                // so a held button does not also leave the screen.
                if ((currentGamePadState.Buttons.B == ButtonState.Pressed) || (currentGamePadState.Buttons.Back == ButtonState.Pressed))
                {
                    if (TimeBetweenPress < 1)
                    {
                        if (IsMessageOn == false && IsMessage2On==false )
                        {
                            IsDrawMessage = false;
                            PressReturn();
                        }
                        else
                        {
                            IsMessageOn = false;
                            IsMessage2On = false;
                            TimeBetweenPress = TimeBetweenPressDef;
                        }
                    }
                }
               
                // reset_Menu is called once per frame while any screen listed above is active.
                reset_Menu();
            }
        }

        /// <summary>
        /// Maps the active screen to the one that back leads to. The checks are separate ifs in
        /// sequence, so a flag that an earlier branch sets can still be seen by a later one.
        /// Leaving the statistic screen sets ScreenScoresActive only after the scores check has
        /// already run, so the player lands on the scores screen rather than going on to the main
        /// menu.
        /// </summary>
        private void PressReturn()
        {
            if (ScreenScoresActive)
            {
                ScreenScoresActive = false;
                ScreenMenuActive = true;
            }
            if (GunSlinger.ScreenStatisticActive)
            {
                GunSlinger.ScreenStatisticActive = false;
                ScreenScoresActive = true;
                selectedEntry = 1;
                selectedEntry_prev = 1;
                ScoresRow1 = 0;
                gametypeFilter = 0;

                // Scores are loaded from storage only when the list is empty; then an entry is
                // added under the gamer tag of controllingPlayer, and the texts are rebuilt with
                // filter 0.
                if (CheckIfScoresEmpty() == true)
                {
                    Load();

                }

                AddEntry(GetGamerTag(controllingPlayer));

                BuildHighscoreTexts();
            }

            // Leaving pause goes back to the game and resumes the track that was playing; the
            // pause flag is cleared first because RestartMusic does nothing while it is set.
            if (GunSlinger.ScreenPauseActive)
            {
                GunSlinger.ScreenPauseActive = false;
                GunSlinger.GameScreenActive = true;

                RestartMusic();
            }
            if (GunSlinger.ScreenHelpActive)
            {
                GunSlinger.ScreenHelpActive = false;
                GunSlinger.ScreenMenuActive = true;
            }
            if (GunSlinger.ScreenOptionActive)
            {
                GunSlinger.ScreenMenuActive = true;
                GunSlinger.ScreenOptionActive = false;
                // Coming back from options lands on entry 2, the main menu entry that opens
                // options, while coming back from level select lands on entry 1.
                selectedEntry = 2;
                selectedEntry_prev = 2;
            }
            if (GunSlinger.ScreenLevelSelectActive)
            {
                GunSlinger.ScreenLevelSelectActive = false;
                GunSlinger.ScreenMenuActive = true;
                selectedEntry = 1;
                selectedEntry_prev = 1;
            }
            // The cooldown restarts even when no screen flag matched.
            TimeBetweenPress = TimeBetweenPressDef;
        }

        /// <summary>
        /// Resumes the track recorded in prevMusic (1, 2 or 3); any other value resumes nothing,
        /// and nothing happens while the pause screen is still active.
        /// </summary>
        private void RestartMusic()
        {
            if (!GunSlinger.ScreenPauseActive)
            {
                switch (prevMusic)
                {
                    case 1:
                        soundMusic.Resume();
                        break;
                    case 2:
                        soundMus2.Resume();
                        break;
                    case 3:
                        soundMus3.Resume();
                        break;
                }
            }
        }

        /// <summary>
        /// Acts on the selected entry of the active screen. The screen blocks are separate ifs, so
        /// their order matters: SelectNewGame stops the main-menu block at the end from acting in
        /// the same call after pause entry 2 has just set ScreenMenuActive and selectedEntry 1,
        /// which would otherwise open level select at once.
        /// </summary>
        private void PressNewGame()
        {
            bool SelectNewGame = false;

            if (GunSlinger.ScreenPauseActive)
            {
                if (selectedEntry == 1)
                {
                    GunSlinger.ScreenPauseActive = false;
                    GunSlinger.GameScreenActive = true;

                    RestartMusic();
                }
                if (selectedEntry == 2)
                {
                    GunSlinger.ScreenPauseActive = false;
                    GunSlinger.ScreenMenuActive = true;
                    selectedEntry = 1;
                    selectedEntry_prev = 1;
                    SelectNewGame = true;
                }

                TimeBetweenPress = TimeBetweenPressDef;
            }
            if (GunSlinger.ScreenOptionActive)
            {
                // Option entries: 1 toggles music, 2 cycles difficulty 1 to 4 (4 wraps to 1), 3
                // cycles sensitivity 1 to 3 (3 wraps to 1), and 4 toggles inverted Y.
                if (selectedEntry == 1)
                {
                    if (MusicOn == true)
                    {
                        MusicOn = false;
                    }
                    else
                    {
                        MusicOn = true;
                    }
                }

                if (selectedEntry == 2)
                {
                    DifficultyEntry++;
                    if (DifficultyEntry > 4)
                    {
                        DifficultyEntry = 1;
                    }
                }

                if (selectedEntry == 3)
                {
                    SensitivityEntry++;
                    if (SensitivityEntry > 3)
                    {
                        SensitivityEntry = 1;
                    }
                }
                
                if (selectedEntry == 4)
                {
                    if (InvertYOn == true)
                    {
                        InvertYOn = false;
                    }
                    else
                    {
                        InvertYOn = true;
                    }
                }
                TimeBetweenPress = TimeBetweenPressDef;
            }

            // The level-select block comes before the main-menu block, so the press that opens
            // level select from the menu cannot also start a level. The block is skipped while a
            // message is shown.
            if (GunSlinger.ScreenLevelSelectActive && IsMessageOn==false)
            {
                // The selected entry (1 to 7) is the level number; Boss_Draw later uses it to pick
                // the boss texture.
                LevelSelected = selectedEntry;

                // The menu sound stops before the trial check, so in trial mode it stops even when
                // a locked level only shows the message.
                SoundStop("Menu");

                if (MusicOn == true)
                {
                    // MusicIsOn takes a copy of the option for use during play.
                    MusicIsOn = true;
                }
                else
                {
                    MusicIsOn = false;
                }

                if (Guide.IsTrialMode)
                {
                    // In trial mode only level 1 starts; any higher level raises IsMessageOn,
                    // which then blocks confirm and navigation until B, Back or Escape closes it.
                    if (LevelSelected > 1)
                    {
                        IsMessageOn = true;
                    }
                    else
                    {
                        GunSlinger.ScreenLevelSelectActive = false;
                        GunSlinger.ScreenLoadingActive = true;
                        TimeBetweenPress = TimeBetweenPressDef;

                        NextStepLoad = 0;

                        // Loading starts at step 0 after the screen switches to the loading
                        // screen.
                        Start_Level(NextStepLoad);
                    }
                }
                else
                {
                    GunSlinger.ScreenLevelSelectActive = false;
                    GunSlinger.ScreenLoadingActive = true;
                    TimeBetweenPress = TimeBetweenPressDef;

                    NextStepLoad = 0;

                    Start_Level(NextStepLoad);
                }
            }


            // Menu entries: 1 opens level select, 2 options, 3 help, 4 credits, 5 scores, 6
            // purchase. The checks run in ascending order and the branches only ever reset
            // selectedEntry to 1, which no later check tests, so one press triggers a single
            // entry.
            if ((GunSlinger.ScreenMenuActive) && (!SelectNewGame))
            {

                if (selectedEntry == 1)
                {

                    GunSlinger.ScreenMenuActive = false;
                    GunSlinger.ScreenLevelSelectActive = true;
                    TimeBetweenPress = TimeBetweenPressDef;
                    selectedEntry = 1;
                }

                if (selectedEntry == 2)
                {

                    GunSlinger.ScreenOptionActive = true;
                    GunSlinger.ScreenMenuActive = false;
                    selectedEntry = 1;
                    selectedEntry_prev = 1;
                    TimeBetweenPress = TimeBetweenPressDef;
                    MenuEntryTransition = false;
                    reset_Menu();

                }
                if (selectedEntry == 3)
                {
                    GunSlinger.ScreenHelpActive = true;
                    GunSlinger.ScreenMenuActive = false;

                }

                if (selectedEntry == 4)
                {

                    ScreenCredits = true;
                    GunSlinger.ScreenMenuActive = false;

                    // Credits are shown for a count of 200 in TimeToShowScreen.
                    TimeToShowScreen = 200;
                }
                if (selectedEntry == 5)
                {
                    // Loads scores only when the list is empty, then builds the texts for the
                    // scores screen.
                    if (CheckIfScoresEmpty() == true)
                    {
                        Load();
                    }

                    GunSlinger.ScreenScoresActive = true;
                    GunSlinger.ScreenMenuActive = false;
                    selectedEntry = 1;
                    selectedEntry_prev = 1;


                    BuildHighscoreTexts();



                    TimeBetweenPress = TimeBetweenPressDef;
                    MenuEntryTransition = false;
                    reset_Menu();
                }
                if (selectedEntry == 6)
                {
                    // Only reachable in trial mode, where maxEntryNums is 6.
                    Purchase_Game();
                    selectedEntry = 1;
                    TimeBetweenPress = TimeBetweenPressDef;
                   
                }
            }
        }

        /// <summary>
        /// Rotates point about an axis that passes through originPoint: it moves the point so
        /// originPoint sits at zero, rotates it, then moves it back. For example, point (2,0,0)
        /// about origin (1,0,0) on the Y axis by π/2 gives p = (1,0,0), which rotates to (0,0,-1)
        /// and returns (1,0,-1).
        /// </summary>
        public Vector3 RotateAroundPoint(Vector3 point, Vector3 originPoint, Vector3 rotationAxis, float radiansToRotate)
        {

            Vector3 p = point - originPoint;
            Vector3 v = Vector3.Transform(p, Matrix.CreateFromAxisAngle(rotationAxis, radiansToRotate));
            v = v + originPoint;
            return v;

        }



        /// <summary>
        /// Draws one skinned bandit. A live bandit turns each frame toward world.Translation in the
        /// XZ plane and saves that angle in RotationY; a killed one keeps its last angle, so its
        /// body stays still.
        /// </summary>
        private void AnimatedBandit1_Draw(Bandit TheBandit)
        {
            float Angle = 0;

            if (!TheBandit.IsKilled)
            {
                
                Vector2 v1 = new Vector2(world.Translation.X, world.Translation.Z);
                Vector2 v2 = new Vector2(TheBandit.PosX, TheBandit.PosZ);

                Angle = (float)getAngle(v2, v1);

                TheBandit.RotationY = Angle;
            }
            else
            {
                Angle = TheBandit.RotationY;
            }




            // The bone transforms come from the bandit's own animation player, so every bandit
            // poses on its own even though they share a model.
            Matrix[] bones = TheBandit.animationPlayer.GetSkinTransforms();

            // The order is rotate about X, turn about Y by Angle, scale by 1.14, then move to the
            // bandit's position. The result is stored in TheBandit.world.
            Matrix wm = Matrix.CreateRotationX(-1.57f) * Matrix.CreateRotationY(Angle) *Matrix.CreateScale(1.14f)* Matrix.CreateTranslation(TheBandit.PosX, TheBandit.PosY, TheBandit.PosZ);


            TheBandit.world = wm;

            // Type 3 bandits use the Cowboy_NoFoot model; every other type uses BanditModel.
            if (TheBandit.BanditType == 3)
            {
                foreach (ModelMesh mesh in Cowboy_NoFoot.Meshes)
                {

                    foreach (Effect effect in mesh.Effects)
                    {
                        SkinnedEffect skinningEffect = (SkinnedEffect)effect;
                        skinningEffect.SetBoneTransforms(bones);
                        skinningEffect.View = view;
                        skinningEffect.Projection = projection;
                        skinningEffect.EnableDefaultLighting();
                        skinningEffect.EmissiveColor = Color.White.ToVector3();
                        skinningEffect.SpecularPower = 15f;
                        skinningEffect.AmbientLightColor = Color.White.ToVector3();
                        // Specular color and power are set twice; the later values, 0.25 gray and
                        // 16, are the ones used.
                        skinningEffect.SpecularColor = Color.White.ToVector3();

                        skinningEffect.SpecularColor = new Vector3(.25f);
                        skinningEffect.SpecularPower = 16f;

                        // Skins 1 to 5 pick a texture. The effects belong to the shared model, so
                        // any other skin value leaves the texture that was last set on that effect
                        // by an earlier bandit.
                        if (TheBandit.skin == 1) { skinningEffect.Texture = cowboy1; }
                        if (TheBandit.skin == 2) { skinningEffect.Texture = cowboy2; }
                        if (TheBandit.skin == 3) { skinningEffect.Texture = cowboy3; }
                        if (TheBandit.skin == 4) { skinningEffect.Texture = cowboy4; }
                        if (TheBandit.skin == 5) { skinningEffect.Texture = cowboy5; }
                    }




                    mesh.Draw();
                }
            } 
            else
            {


                // Render the skinned mesh.
                foreach (ModelMesh mesh in BanditModel.Meshes)
                {

                    foreach (Effect effect in mesh.Effects)
                    {
                        SkinnedEffect skinningEffect = (SkinnedEffect)effect;
                        // EnableDefaultLighting runs on every draw, so the directional light
                        // changes below apply only to this bandit, and a Direction outside 1 to 4
                        // keeps the default light.
                        skinningEffect.EnableDefaultLighting();
                        skinningEffect.EmissiveColor = Color.White.ToVector3();
                        skinningEffect.SpecularPower = 15f;
                        skinningEffect.AmbientLightColor = Color.White.ToVector3();
                        skinningEffect.SpecularColor = Color.White.ToVector3();
                        skinningEffect.SetBoneTransforms(bones);
                        skinningEffect.View = view;
                        skinningEffect.Projection = projection;
                     

                        if (TheBandit.skin == 1) { skinningEffect.Texture = cowboy1; }
                        if (TheBandit.skin == 2) { skinningEffect.Texture = cowboy2; }
                        if (TheBandit.skin == 3) { skinningEffect.Texture = cowboy3; }
                        if (TheBandit.skin == 4) { skinningEffect.Texture = cowboy4; }
                        if (TheBandit.skin == 5) { skinningEffect.Texture = cowboy5; }

                        if (TheBandit.Direction == 2)
                        {
                            skinningEffect.DirectionalLight0.Enabled = true;
                            skinningEffect.DirectionalLight0.Direction = new Vector3(1, 1, 2);
                            skinningEffect.DirectionalLight0.DiffuseColor = new Vector3(0, 0, -1);
                            skinningEffect.DirectionalLight0.SpecularColor = Vector3.One;
                        }
                        // Directions 1 and 3 get the same light; 2 and 4 each have their own
                        // direction.
                        if (TheBandit.Direction == 1)
                        {

                            skinningEffect.DirectionalLight0.Enabled = true;
                            skinningEffect.DirectionalLight0.Direction = new Vector3(2, 1, -1);
                            skinningEffect.DirectionalLight0.DiffuseColor = new Vector3(0, 0, -1);
                            skinningEffect.DirectionalLight0.SpecularColor = Vector3.One;
                        }
                        if (TheBandit.Direction == 3)
                        {

                            skinningEffect.DirectionalLight0.Enabled = true;
                            skinningEffect.DirectionalLight0.Direction = new Vector3(2, 1, -1);
                            skinningEffect.DirectionalLight0.DiffuseColor = new Vector3(0, 0, -1);
                            skinningEffect.DirectionalLight0.SpecularColor = Vector3.One;
                        }

                        if (TheBandit.Direction == 4)
                        {

                            skinningEffect.DirectionalLight0.Enabled = true;
                            skinningEffect.DirectionalLight0.Direction = new Vector3(-2, 1, -1);
                            skinningEffect.DirectionalLight0.DiffuseColor = new Vector3(0, 0, -1);
                            skinningEffect.DirectionalLight0.SpecularColor = Vector3.One;
                        }
                    }

                    mesh.Draw();
                }
            }

        }

        /// <summary>
        /// Draw Scores DrawBossScores()
        /// </summary>
        private void DrawBossScoresScreen(int Score,Vector3 Pos, bool Life)
        {

            // Draws a number of up to three digits as textured quads from the MuzzleFlash model,
            // turned by cameraRotation. Life tints the digits red, the colour used for the boss's
            // lives.
            Color BossColor = new Color(204, 00, 00); // cc0000
            Vector3 BossColorVector = BossColor.ToVector3();

            float scaleb = 1.14f;
            float scalel = .52f;

            // Draw Trouble Score Screen
            // Set the BlendState & Rasterizer states like in SpriteBatch
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            // The rasterizer and sampler states set here are not restored at the end; only blend
            // and depth are reset.
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;  // fix black

            int hundreds;
            int tens;
            int ones;
            foreach (ModelMesh modelmesh in MuzzleFlash.Meshes)
            {
                // Calculate the hundreds array index.
                hundreds = Score / 100;
                // Splits Score into digits. For 347: hundreds is 3, tens is (347 - 300) / 10 = 4
                // and ones is 347 - 300 - 40 = 7. The split is recomputed for each mesh, with the
                // same result every time.
                tens = (Score - hundreds * 100) / 10;
                ones = Score - hundreds * 100 - (tens * 10);

                // Set transparent effect
                foreach (Effect effect in modelmesh.Effects)
                {
                    BasicEffect wallFX = (BasicEffect)effect;

                 
                    wallFX.World = Matrix.CreateScale(scalel, scaleb, 1) *
                                         Matrix.CreateRotationY(cameraRotation) *
                                         Matrix.CreateTranslation(Pos);
                    wallFX.View = this.view;
                    wallFX.Projection = this.projection;
                    wallFX.TextureEnabled = true;
                

                   // The ones digit is always drawn, at Pos itself.
                   wallFX.Texture = GetNumTexture(ones);
                   if (Life) { wallFX.DiffuseColor = BossColorVector; }
                }
                modelmesh.Draw();

                // Second draw
                Vector3 Pos2 = Pos;
                // Each further digit is placed 0.9 units along (-cos r, 0, sin r), where r is
                // cameraRotation, from the digit before it.
                float temp_X = 0.9f * (float)Math.Cos(cameraRotation);
                float temp_Z = 0.9f * (float)Math.Sin(cameraRotation);

               
                Pos2.X = Pos2.X - temp_X;
                Pos2.Z = Pos2.Z + temp_Z;

                // Set transparent effect
                if (tens + hundreds > 0)
                {
                    foreach (Effect effect in modelmesh.Effects)
                    {
                        BasicEffect wallFX = (BasicEffect)effect;

                        wallFX.World = Matrix.CreateScale(scalel, scaleb, 1) *
                                             Matrix.CreateRotationY(cameraRotation) *
                                             Matrix.CreateTranslation(Pos2);
                        wallFX.View = this.view;
                        wallFX.Projection = this.projection;
                        wallFX.TextureEnabled = true;
                        
                        wallFX.Texture = GetNumTexture(tens);
                        if (Life) { wallFX.DiffuseColor = BossColorVector; }
                    }
                    modelmesh.Draw();
                }

                if (hundreds > 0)
                {
                    // Thrid draw

                    temp_X = 0.9f * (float)Math.Cos(cameraRotation);
                    temp_Z = 0.9f * (float)Math.Sin(cameraRotation);

                    Pos2.X = Pos2.X - temp_X;
                    Pos2.Z = Pos2.Z + temp_Z;

                    // Set transparent effect
                    foreach (Effect effect in modelmesh.Effects)
                    {
                        BasicEffect wallFX = (BasicEffect)effect;

                        wallFX.World = Matrix.CreateScale(scalel, scaleb, 1) *
                                             Matrix.CreateRotationY(cameraRotation) *
                                             Matrix.CreateTranslation(Pos2);
                        wallFX.View = this.view;
                        wallFX.Projection = this.projection;
                        wallFX.TextureEnabled = true;
                        
                        wallFX.Texture = GetNumTexture(hundreds);

                        if (Life)
                        {
                            wallFX.DiffuseColor = BossColorVector;
                        }
                    }
                    modelmesh.Draw();
                }
                // The MuzzleFlash effects are shared, so after a red draw the diffuse color is set
                // to 0.64 gray; later users of the model then start from gray instead of red. A
                // draw without Life leaves the diffuse color as it was.
                if (Life)
                {
                    foreach (Effect effect in modelmesh.Effects)
                    {
                        BasicEffect wallFX = (BasicEffect)effect;

                        wallFX.DiffuseColor = new Vector3(.64f, .64f, .64f);
                    }
                }
            }
            // -End transparent effect

            // Set the BlendState & Rasterizer states like in SpriteBatch
            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            // Blend is set to NonPremultiplied and depth to Default for the draws that follow.
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        }

        private void DrawBossScores()
        {

            // There are 24 score slots; a slot is active while its TimeToShowScores count is above
            // zero.
            for (int i = 0; i < 24; i++)
            {
                if (boss.TimeToShowScores[i] > 0)
                {
                    // A Y of zero or less marks an unplaced slot, which starts 3 units above the
                    // boss.
                    if (boss.scorePosition[i].Y <= 0)
                    {
                        boss.scorePosition[i] = new Vector3(boss.PosX, boss.PosY + 3, boss.PosZ);
                    }

                    DrawBossScoresScreen(BossScore, boss.scorePosition[i],false);
                    // Each active slot shows BossScore, with that slot's BossLives value in red 1
                    // unit lower and 1 unit further along Z.
                    DrawBossScoresScreen(boss.BossLives[i], new Vector3(boss.scorePosition[i].X, boss.scorePosition[i].Y - 1, boss.scorePosition[i].Z+1), true);

                    // Draw Score In Air
                    boss.scorePosition[i].Y = boss.scorePosition[i].Y + 0.1f;

                    // Remove Score after time
                    boss.TimeToShowScores[i]--;
                }

            }
        }


        /// <summary>
        /// Boss_Draw()
        /// </summary>
        private void Boss_Draw()
        {



            // The floating scores are drawn before the boss mesh on every call.
            DrawBossScores();


            float Angle = 0;

            if (!boss.IsKilled)
            {
                Vector2 v1 = new Vector2(world.Translation.X, world.Translation.Z);
                Vector2 v2 = new Vector2(boss.PosX, boss.PosZ);

                Angle = (float)getAngle(v2, v1);

                boss.RotationY = Angle;
            }
            else
            {
                Angle = boss.RotationY;
            }

            Matrix[] bones = boss.animationPlayer.GetSkinTransforms();

            // The same matrix order as for the bandits, at scale 1.44; the result is stored in
            // boss.world.
            Matrix wm = Matrix.CreateRotationX(-1.57f) * Matrix.CreateRotationY(Angle) * Matrix.CreateScale(1.44f) * Matrix.CreateTranslation(boss.PosX, boss.PosY, boss.PosZ);

            boss.world = wm;

            
            foreach (ModelMesh mesh in BossModel.Meshes)
            {

                foreach (Effect effect in mesh.Effects)
                {
                    SkinnedEffect skinningEffect = (SkinnedEffect)effect;
                    skinningEffect.SetBoneTransforms(bones);
                    skinningEffect.View = view;
                    skinningEffect.Projection = projection;
                    skinningEffect.EnableDefaultLighting();
                    skinningEffect.SpecularColor = new Vector3(.25f);
                    skinningEffect.SpecularPower = 16f;

                    // The boss texture follows the level number, 1 to 7. Any other value keeps the
                    // texture last set on the shared effect.
                    switch (LevelSelected)
                    {
                        case 1:
                            skinningEffect.Texture = bosstext1;
                            break;
                        case 2:
                            skinningEffect.Texture = bosstext2;
                            break;
                        case 3:
                            skinningEffect.Texture = bosstext3;
                            break;
                        case 4:
                            skinningEffect.Texture = bosstext4;
                            break;
                        case 5:
                            skinningEffect.Texture = bosstext5;
                            break;
                        case 6:
                            skinningEffect.Texture = bosstext6;
                            break;
                        case 7:
                            skinningEffect.Texture = bosstext7;
                            break;
                    }
                }

                mesh.Draw();
            }
        }

        private void Bandits_Draw()
        {
            // numBandits is reset at the start of each draw pass.
            numBandits = 0;

            // Normal levels draw bandits from the grid; boss levels draw every bandit in
            // bossBandites and then the boss with its scores.
            if (!IsBossLevel)
            {
                Bandits_Draw_New();
            }
            else
            {
                foreach (Bandit b1 in bossBandites)
                {
                        AnimatedBandit1_Draw(b1);
                }

                Boss_Draw();
            }
        }

        private void Bandits_Draw_New()
        {
            // A negative MinVer means there is no range to draw. Otherwise rows MinVer to MaxVer
            // and columns MinHor to MaxHor are scanned, both bounds inclusive.
            if (MinVer >= 0)
            {

                int X;
                int Y;

                for (int zs = MinVer; zs <= MaxVer; zs++)
                {
                    for (int xs = MinHor; xs <= MaxHor; xs++)
                    {
                        // A cell is drawn only when its index 4 holds 1; indexes 0 and 1 hold the
                        // values passed to Draw_Band_Text.
                        if (Squeres[zs, xs, 4] == 1)
                        {
                            X = Squeres[zs, xs, 0];
                            Y = Squeres[zs, xs, 1];

                            Draw_Band_Text(X, Y, 1);

                        }

                    }
                }
            }
        }
    }
}
#endregion
