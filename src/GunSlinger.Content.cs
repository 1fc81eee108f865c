/*
 * Loads the game's models and textures through the Content manager into fields of this partial
 * game class. Load_Content runs one numbered step per call, from 1 to 21, so a caller can spread
 * the loading over several calls. Model loads are skipped once ModelsLoaded is set, which only
 * step 21 does, while the texture steps 17 to 20 and step 21's two models run on every pass. Step
 * 1 also builds the projection and places the world matrix at startPoint, and step 4 passes
 * control to Load_Level_Data. LoadContent_Alphabet and LoadContent_Menu each load a fixed batch of
 * menu, score, digit and letter textures in a single call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;
using GunSlinger;
using SkinnedModel;

namespace GunSlinger
{
    /// <summary>
    /// Класс для управления игровой сценой
    /// </summary>
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        #region Loading models to memory
        /// <summary>
        /// Only the branch whose number equals Step runs, so a full load means calling this with 1
        /// through 21; any other value, such as 0 or 22, loads nothing and only clears FinishLevel.
        /// On the first pass, step 21 must come after steps 1 to 16, because it sets ModelsLoaded
        /// and every guarded model load after that is skipped, leaving any field not yet loaded at
        /// its earlier value. Content.Load throws ContentLoadException when an asset name is not in
        /// the built content.
        /// </summary>
        private void Load_Content(int Step)
        {
            // Cleared on every call, whatever Step is, so any loading step also resets the
            // level-finished state.
            FinishLevel = false;

            // Step 1 is split in two: the boss model and its skinning data here, then the camera
            // matrices in the last block of this method, both within the same call.
            if (Step == 1)
            {   // first action

                // ModelsLoaded stays false until step 21 has run once; on later passes the model
                // already held in BossModel is reused instead of being loaded again.
                if (!ModelsLoaded)
                {
                    BossModel = Content.Load<Model>("Models/Boss");
                }

                // Runs even when the load above is skipped, so it reads the Tag of whatever
                // BossModel already holds; the as cast gives null instead of throwing when Tag is
                // not a SkinningData, and a NullReferenceException comes only if BossModel itself
                // is still null.
                skinningDataBoss = BossModel.Tag as SkinningData;
            }

            if (Step == 2)
            {   // second action

                if (!ModelsLoaded)
                {
                    BanditModel = Content.Load<Model>("Models/Anim8");
                }

                // Same pattern as step 1. BanditModel must already be loaded, and skinningData
                // becomes null if Tag holds some other type.
                skinningData = BanditModel.Tag as SkinningData;
            }

            if (Step == 3)
            {   // third action

                if (!ModelsLoaded)
                {
                    // Unlike steps 1 and 2, this step takes no skinning data from the model's Tag.
                    Cowboy_NoFoot = Content.Load<Model>("Models/Anim3_NoFoot");
                }
            }


            if (Step == 4)
            {   // fourth action

                // Not guarded by ModelsLoaded, so it runs on every pass and always passes the
                // fixed argument 1.
                Load_Level_Data(1);
            }

            if (Step == 5)
            {   // fifth action

                if (!ModelsLoaded)
                {
                    groundModel = Content.Load<Model>("Models/ground");
                }
            }

            if (Step == 6)
            {   // sixth action

                if (!ModelsLoaded)
                {
                    BossLevel = Content.Load<Model>("Levels/Boss_Level");
                }
            }

            if (Step == 7)
            {   // 7th action

                if (!ModelsLoaded)
                {
                    // Steps 7 to 15 each load a level part together with its _d asset. Field
                    // numbers do not follow asset numbers: lPart5, lPart51, lPart52 and lPart53
                    // hold Level_Part21 to Level_Part24, and lPart6 and lPart7 hold Level_Part3
                    // and Level_Part7.
                    lPart1 = Content.Load<Model>("Levels/Level_Part11");
                    lPart1d = Content.Load<Model>("Levels/Level_Part11_d");
                }
            }

            if (Step == 8)
            {   // 8th action

                if (!ModelsLoaded)
                {
                    lPart2 = Content.Load<Model>("Levels/Level_Part12");
                    lPart2d = Content.Load<Model>("Levels/Level_Part12_d");
                }
            }

            if (Step == 9)
            {   // 9th action

                if (!ModelsLoaded)
                {
                    lPart3 = Content.Load<Model>("Levels/Level_Part13");
                    lPart3d = Content.Load<Model>("Levels/Level_Part13_d");
                }
            }

            if (Step == 10)
            {   // 10th action

                if (!ModelsLoaded)
                {
                    lPart4 = Content.Load<Model>("Levels/Level_Part14");
                    lPart4d = Content.Load<Model>("Levels/Level_Part14_d");
                }
            }

            if (Step == 11)
            {   // 11th action

                if (!ModelsLoaded)
                {
                    lPart5 = Content.Load<Model>("Levels/Level_Part21");
                    lPart5d = Content.Load<Model>("Levels/Level_Part21_d");
                }
            }

            if (Step == 12)
            {   // 12th action

                if (!ModelsLoaded)
                {
                    lPart51 = Content.Load<Model>("Levels/Level_Part22");
                    lPart51d = Content.Load<Model>("Levels/Level_Part22_d");
                }
            }

            if (Step == 13)
            {   // 13th action

                if (!ModelsLoaded)
                {
                    lPart52 = Content.Load<Model>("Levels/Level_Part23");
                    lPart52d = Content.Load<Model>("Levels/Level_Part23_d");
                }
            }

            if (Step == 14)
            {   // 14th action

                if (!ModelsLoaded)
                {
                    lPart53 = Content.Load<Model>("Levels/Level_Part24");
                    lPart53d = Content.Load<Model>("Levels/Level_Part24_d");
                }
            }

            if (Step == 15)
            {   // 15th action

                if (!ModelsLoaded)
                {
                    // The only level step that loads two parts and both of their _d assets at
                    // once.
                    lPart6 = Content.Load<Model>("Levels/Level_Part3");
                    lPart7 = Content.Load<Model>("Levels/Level_Part7");
                    lPart6d = Content.Load<Model>("Levels/Level_Part3_d");
                    lPart7d = Content.Load<Model>("Levels/Level_Part7_d");
                }
            }

            if (Step == 16)
            {   // 16th action

                if (!ModelsLoaded)
                {
                    // MuzzleFlash and three of the hats load from the content root, not from a
                    // subfolder; MuzzleFlash is a Model and is separate from the Muzzle and
                    // Muzzle2 textures loaded in step 20.
                    MuzzleFlash = Content.Load<Model>("Muzzle");

                    Hat = Content.Load<Model>("Models/hat");
                    Hat_Sombr = Content.Load<Model>("Hats_sombr");
                    Hat_Grey = Content.Load<Model>("Hats_Grey");
                    Hat_Cotel = Content.Load<Model>("Hats_Cotel");
                }
            }

            if (Step == 17)
            {   // 17th action

                // Steps 17 to 20 have no ModelsLoaded check, so they run on every pass.
                // ContentManager keeps assets it has already loaded and returns the same instance
                // for a repeated name, so a later pass does not read these files again.
                InfoBar = Content.Load<Texture2D>("InfoBar/INFO-BAR_bg");
                InfoHelpBar = Content.Load<Texture2D>("InfoBar/INFO-BAR_bg_2");
                HelpDifNormal = Content.Load<Texture2D>("InfoBar/INFO-BAR_normal");
                HelpDifEasy = Content.Load<Texture2D>("InfoBar/INFO-BAR_easy");
                HelpDifHard = Content.Load<Texture2D>("InfoBar/INFO-BAR_hard");
                HelpMusicOn = Content.Load<Texture2D>("InfoBar/INFO-BAR_on");
                HelpMusicOff = Content.Load<Texture2D>("InfoBar/INFO-BAR_off");
                HelpDifIns = Content.Load<Texture2D>("InfoBar/INFO-BAR_insane");
                InfoLevelBar = Content.Load<Texture2D>("InfoBar/INFO-BAR_bg_3");
                InfoLevelBar2 = Content.Load<Texture2D>("InfoBar/INFO-BAR_bg_4");
                HelpHide = Content.Load<Texture2D>("InfoBar/INFO-BAR_hide");
                HelpReload = Content.Load<Texture2D>("InfoBar/INFO-BAR_reload");
            }

            if (Step == 18)
            {   // 18th action

                ArrLeft = Content.Load<Texture2D>("InfoBar/INFO-BAR_arrow-left");
                ArrRight = Content.Load<Texture2D>("InfoBar/INFO-BAR_arrow-right");
                // The info-bar digits are split across two steps, 0 to 4 here and 5 to 9 in step
                // 19, so all ten are available only after both steps have run.
                Num0 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-0");
                Num1 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-1");
                Num2 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-2");
                Num3 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-3");
                Num4 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-4");
            }

            if (Step == 19)
            {   // 19th action

                Num5 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-5");
                Num6 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-6");
                Num7 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-7");
                Num8 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-8");
                Num9 = Content.Load<Texture2D>("InfoBar/INFO-BAR_n-9");

                // Loaded alongside the digits even though it comes from Menu rather than InfoBar.
                StatTexture = Content.Load<Texture2D>("Menu/statistics_bg");
            }

            if (Step == 20)
            {   // 20th action

                // Dark and light textures are loaded in pairs for the round, big-star and
                // small-star icons.
                RoundDark = Content.Load<Texture2D>("InfoBar/INFO-BAR_round-dark");
                RoundLight = Content.Load<Texture2D>("InfoBar/INFO-BAR_round");
                BigStarDark = Content.Load<Texture2D>("InfoBar/INFO-BAR_big-star-dark");
                BigStarLight = Content.Load<Texture2D>("InfoBar/INFO-BAR_big-star");
                starDark = Content.Load<Texture2D>("InfoBar/INFO-BAR_small-star-dark");
                starLight = Content.Load<Texture2D>("InfoBar/INFO-BAR_small-star");
                CongrText = Content.Load<Texture2D>("InfoBar/INFO-BAR_fastest-kill");


                // Five cowboy textures and seven bandit textures follow; the bosstext fields take
                // their assets from Models/bandit1 to bandit7, not from the Boss model.
                cowboy1 = Content.Load<Texture2D>("Models/cowboy-1");
                cowboy2 = Content.Load<Texture2D>("Models/cowboy-2");
                cowboy3 = Content.Load<Texture2D>("Models/cowboy-3");
                cowboy4 = Content.Load<Texture2D>("Models/cowboy-4");
                cowboy5 = Content.Load<Texture2D>("Models/cowboy-5");

                bosstext1 = Content.Load<Texture2D>("Models/bandit1");
                bosstext2 = Content.Load<Texture2D>("Models/bandit2");
                bosstext3 = Content.Load<Texture2D>("Models/bandit3");
                bosstext4 = Content.Load<Texture2D>("Models/bandit4");
                bosstext5 = Content.Load<Texture2D>("Models/bandit5");
                bosstext6 = Content.Load<Texture2D>("Models/bandit6");
                bosstext7 = Content.Load<Texture2D>("Models/bandit7");

                // Eight general blood textures here and four separate player-blood textures below,
                // each in its own numbered field.
                Blood1 = Content.Load<Texture2D>("Textures/blood1");
                Blood2 = Content.Load<Texture2D>("Textures/blood2");
                Blood3 = Content.Load<Texture2D>("Textures/blood3");
                Blood4 = Content.Load<Texture2D>("Textures/blood4");
                Blood5 = Content.Load<Texture2D>("Textures/blood5");
                Blood6 = Content.Load<Texture2D>("Textures/blood6");
                Blood7 = Content.Load<Texture2D>("Textures/blood7");
                Blood8 = Content.Load<Texture2D>("Textures/blood8");

                BloodP1 = Content.Load<Texture2D>("Textures/blood-player-1");
                BloodP2 = Content.Load<Texture2D>("Textures/blood-player-2");
                BloodP3 = Content.Load<Texture2D>("Textures/blood-player-3");
                BloodP4 = Content.Load<Texture2D>("Textures/blood-player-4");

                Muzzle = Content.Load<Texture2D>("Textures/Muzzle1");
                Muzzle2 = Content.Load<Texture2D>("Textures/MuzzleR2");
            }

            if (Step == 21)
            {   // 21th action

                // This step has no ModelsLoaded check, so these two models are requested on every
                // pass and come back as the cached instances after the first.
                RevolverModel = Content.Load<Model>("Models/revolver");
                Hand = Content.Load<Model>("Models/Hand");

                // Set only after the revolver and hand are assigned and never cleared in this
                // method, so from here on every guarded model load in steps 1 to 16 is skipped
                // while the flag stays true.
                ModelsLoaded = true;
            }

            if (Step == 1)
            {   // first action

                // A 45 degree vertical field of view with the current viewport's aspect ratio; a
                // 1280 by 720 viewport gives 1280 / 720 ≈ 1.78. Anything nearer than 0.01 or
                // farther than 18000 units is clipped.
                projection = Matrix.CreatePerspectiveFieldOfView(
            MathHelper.ToRadians(45.0f), GraphicsDevice.Viewport.AspectRatio,
            0.01f, 18000.0f);

                // Reset to identity first, so nothing from an earlier pass remains, and then moved
                // so its origin sits at startPoint with no rotation or scale.
                world = Matrix.Identity;
                world.Translation = startPoint;
            }
        }

        /// <summary>
        /// Loads every score-screen, digit, letter and punctuation texture in one call. Nothing
        /// checks ModelsLoaded here, so each call requests all of these assets again.
        /// </summary>
        void LoadContent_Alphabet()
        {
            // In this method a field ending in 1 holds the -OVER image and the field without that
            // suffix holds the plain image, as with ScorLocal and ScorLocal1.
            ScorLocal = Content.Load<Texture2D>("Menu/Scores/scores_local");
            ScorLocal1 = Content.Load<Texture2D>("Menu/Scores/scores_local-OVER");
            ScorNet = Content.Load<Texture2D>("Menu/Scores/scores_xbox");
            ScorNet1 = Content.Load<Texture2D>("Menu/Scores/scores_xbox-OVER");
            ScorMenu2 = Content.Load<Texture2D>("Menu/Scores/scores_1-kill");
            ScorMenu21 = Content.Load<Texture2D>("Menu/Scores/scores_1-kill-OVER");
            ScorMenu3 = Content.Load<Texture2D>("Menu/Scores/scores_10-kills");
            ScorMenu31 = Content.Load<Texture2D>("Menu/Scores/scores_10-kills-OVER");
            ScorMenu4 = Content.Load<Texture2D>("Menu/Scores/scores_30-kills");
            ScorMenu41 = Content.Load<Texture2D>("Menu/Scores/scores_30-kills-OVER");
            ScorMenu1 = Content.Load<Texture2D>("Menu/Scores/scores_scores");
            ScorMenu11 = Content.Load<Texture2D>("Menu/Scores/scores_scores-OVER");

            // The two arrows are separate images, arrowX and arrowY, not a plain and -OVER pair.
            ScorArr = Content.Load<Texture2D>("Menu/Scores/scores_arrowX");
            ScorArr1 = Content.Load<Texture2D>("Menu/Scores/scores_arrowY");

            // StatNum0 to StatNum9 are a second set of digits from Menu/Numbers, separate from the
            // Num0 to Num9 info-bar digits loaded in steps 18 and 19.
            StatNum0 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-0");
            StatNum1 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-1");
            StatNum2 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-2");
            StatNum3 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-3");
            StatNum4 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-4");
            StatNum5 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-5");
            StatNum6 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-6");
            StatNum7 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-7");
            StatNum8 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-8");
            StatNum9 = Content.Load<Texture2D>("Menu/Numbers/statistics_n-9");

            LetA = Content.Load<Texture2D>("Menu/Letters/statistics_A");
            LetB = Content.Load<Texture2D>("Menu/Letters/statistics_B");
            LetC = Content.Load<Texture2D>("Menu/Letters/statistics_C");
            LetD = Content.Load<Texture2D>("Menu/Letters/statistics_D");
            LetE = Content.Load<Texture2D>("Menu/Letters/statistics_E");
            LetF = Content.Load<Texture2D>("Menu/Letters/statistics_F");
            LetG = Content.Load<Texture2D>("Menu/Letters/statistics_G");
            LetH = Content.Load<Texture2D>("Menu/Letters/statistics_H");
            LetI = Content.Load<Texture2D>("Menu/Letters/statistics_I");
            LetK = Content.Load<Texture2D>("Menu/Letters/statistics_K");
            LetL = Content.Load<Texture2D>("Menu/Letters/statistics_L");
            LetM = Content.Load<Texture2D>("Menu/Letters/statistics_M");
            LetN = Content.Load<Texture2D>("Menu/Letters/statistics_N");
            LetO = Content.Load<Texture2D>("Menu/Letters/statistics_O");
            LetP = Content.Load<Texture2D>("Menu/Letters/statistics_P");
            LetQ = Content.Load<Texture2D>("Menu/Letters/statistics_Q");
            LetR = Content.Load<Texture2D>("Menu/Letters/statistics_R");
            LetS = Content.Load<Texture2D>("Menu/Letters/statistics_S");
            LetT = Content.Load<Texture2D>("Menu/Letters/statistics_T");
            LetU = Content.Load<Texture2D>("Menu/Letters/statistics_U");
            LetV = Content.Load<Texture2D>("Menu/Letters/statistics_V");
            LetW = Content.Load<Texture2D>("Menu/Letters/statistics_W");
            LetX = Content.Load<Texture2D>("Menu/Letters/statistics_X");
            LetY = Content.Load<Texture2D>("Menu/Letters/statistics_Y");
            LetZ = Content.Load<Texture2D>("Menu/Letters/statistics_Z");

            // Punctuation assets use spelled-out names, COLON, COMA, DOT and SEMICOLON, instead of
            // the symbols themselves.
            LetColon = Content.Load<Texture2D>("Menu/Letters/statistics_COLON");
            LetComa = Content.Load<Texture2D>("Menu/Letters/statistics_COMA");
            LetDot = Content.Load<Texture2D>("Menu/Letters/statistics_DOT");
            LetSemicolon = Content.Load<Texture2D>("Menu/Letters/statistics_SEMICOLON");

            // These two come from InfoBar rather than Menu, and the percent asset name contains
            // the % character itself.
            GoldPerc = Content.Load<Texture2D>("InfoBar/INFO-BAR_%");
            GoldDot = Content.Load<Texture2D>("InfoBar/INFO-BAR_dot");
        }
        /// <summary>
        /// Loads the textures of the title, menu, option, pause, level-select, help, scores,
        /// credits, win, lost and loading screens, and the two menu messages.
        /// </summary>
        void LoadContent_Menu()
        {
            // Only the -OVER form of the title and main-menu buttons is loaded in this method,
            // each in a field ending in 2.
            TitleTexture = Content.Load<Texture2D>("Menu/title_bg");
            MenuButton_Title2 = Content.Load<Texture2D>("Menu/Buttons/title-OVER");
            MenuTexture = Content.Load<Texture2D>("Menu/menu_bg");
            MenuButton_NewGame2 = Content.Load<Texture2D>("Menu/Buttons/new-game-OVER");
            MenuButton_Continue2 = Content.Load<Texture2D>("Menu/Buttons/continue-OVER");
            MenuButton_Help2 = Content.Load<Texture2D>("Menu/Buttons/help-OVER");
            MenuButton_Exit2 = Content.Load<Texture2D>("Menu/Buttons/exit-OVER");
            MenuButton_Scores2 = Content.Load<Texture2D>("Menu/Buttons/scores-OVER");
            MenuButton_Purchase2 = Content.Load<Texture2D>("Menu/Buttons/purchase-OVER");
            OptionTexture = Content.Load<Texture2D>("Menu/options_bg");
            // The option toggles reverse the score-menu pattern: 1 is the -OVER image and 2 the
            // plain one, as with Option_MusicOn1 and Option_MusicOn2.
            Option_MusicOn1 = Content.Load<Texture2D>("Menu/Options/music-on-OVER");
            Option_MusicOn2 = Content.Load<Texture2D>("Menu/Options/music-on");
            Option_MusicOff1 = Content.Load<Texture2D>("Menu/Options/music-off-OVER");
            Option_MusicOff2 = Content.Load<Texture2D>("Menu/Options/music-off");
            Option_DiffE1 = Content.Load<Texture2D>("Menu/Options/difficulty-easy-OVER");
            Option_DiffE2 = Content.Load<Texture2D>("Menu/Options/difficulty-easy");
            Option_DiffN1 = Content.Load<Texture2D>("Menu/Options/difficulty-normal-OVER");
            Option_DiffN2 = Content.Load<Texture2D>("Menu/Options/difficulty-normal");
            Option_DiffH1 = Content.Load<Texture2D>("Menu/Options/difficulty-hard-OVER");
            Option_DiffH2 = Content.Load<Texture2D>("Menu/Options/difficulty-hard");
            Option_DiffIns1 = Content.Load<Texture2D>("Menu/Options/difficulty-insane-OVER");
            Option_DiffIns2 = Content.Load<Texture2D>("Menu/Options/difficulty-insane");
            Option_SensLow1 = Content.Load<Texture2D>("Menu/Options/sensitivity-low-OVER");
            Option_SensLow2 = Content.Load<Texture2D>("Menu/Options/sensitivity-low");
            Option_SensMid1 = Content.Load<Texture2D>("Menu/Options/sensitivity-mid-OVER");
            Option_SensMid2 = Content.Load<Texture2D>("Menu/Options/sensitivity-mid");
            Option_SensHigh1 = Content.Load<Texture2D>("Menu/Options/sensitivity-high-OVER");
            Option_SensHigh2 = Content.Load<Texture2D>("Menu/Options/sensitivity-high");
            Option_InvOn1 = Content.Load<Texture2D>("Menu/Options/invert-on-OVER");
            Option_InvOn2 = Content.Load<Texture2D>("Menu/Options/invert-on");
            Option_InvOff1 = Content.Load<Texture2D>("Menu/Options/invert-off-OVER");
            Option_InvOff2 = Content.Load<Texture2D>("Menu/Options/invert-off");
            PauseTexture = Content.Load<Texture2D>("Menu/pause_bg");
            // The pause buttons use a third pattern, 1 plain and 2 -OVER, as Pause1 with Pause2
            // and PauseExit1 with PauseExit2 show.
            Pause1 = Content.Load<Texture2D>("Menu/Pause/pause_continue");
            Pause2 = Content.Load<Texture2D>("Menu/Pause/pause_continue-OVER");
            PauseExit1 = Content.Load<Texture2D>("Menu/Pause/pause_exit");
            PauseExit2 = Content.Load<Texture2D>("Menu/Pause/pause_exit-OVER");
            SelectSceneTexture = Content.Load<Texture2D>("Menu/select-level_bg");
            // Seven posters and seven -OVER level names follow, both numbered 1 to 7 so each
            // poster matches the level name with the same number.
            Poster1 = Content.Load<Texture2D>("Menu/Levels/poster-1");
            Poster2 = Content.Load<Texture2D>("Menu/Levels/poster-2");
            Poster3 = Content.Load<Texture2D>("Menu/Levels/poster-3");
            Poster4 = Content.Load<Texture2D>("Menu/Levels/poster-4");
            Poster5 = Content.Load<Texture2D>("Menu/Levels/poster-5");
            Poster6 = Content.Load<Texture2D>("Menu/Levels/poster-6");
            Poster7 = Content.Load<Texture2D>("Menu/Levels/poster-7");
            SelectLevelNameOver1 = Content.Load<Texture2D>("Menu/Levels/level-1-OVER");
            SelectLevelNameOver2 = Content.Load<Texture2D>("Menu/Levels/level-2-OVER");
            SelectLevelNameOver3 = Content.Load<Texture2D>("Menu/Levels/level-3-OVER");
            SelectLevelNameOver4 = Content.Load<Texture2D>("Menu/Levels/level-4-OVER");
            SelectLevelNameOver5 = Content.Load<Texture2D>("Menu/Levels/level-5-OVER");
            SelectLevelNameOver6 = Content.Load<Texture2D>("Menu/Levels/level-6-OVER");
            SelectLevelNameOver7 = Content.Load<Texture2D>("Menu/Levels/level-7-OVER");
            HelpTexture = Content.Load<Texture2D>("Menu/help_bg");
            ScoresTexture = Content.Load<Texture2D>("Menu/scores_bg");
            CreditTexture = Content.Load<Texture2D>("Menu/credits_bg");
            WinTexture = Content.Load<Texture2D>("Menu/win_bg");
            LostTexture = Content.Load<Texture2D>("Menu/lost_bg");
            LoadingTexture = Content.Load<Texture2D>("Menu/loading_bg");
            // Bullet2 is the dark form of the Bullet1 image.
            Bullet1 = Content.Load<Texture2D>("Menu/Loading/bullet");
            Bullet2 = Content.Load<Texture2D>("Menu/Loading/bullet-dark");
            Message1 = Content.Load<Texture2D>("Menu/message_trial");
            Message2 = Content.Load<Texture2D>("Menu/message_purchase");
        }
        #endregion
    }
}
