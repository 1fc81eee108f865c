/*
 * Holds the game's state: sounds, textures, models, menu fade counters, camera defaults, gameplay
 * counters and the high-score subsystem. Init_HighScores builds the online sync manager, registers
 * it as a game component and creates the score container. Start_Network_Session,
 * Stop_Network_Session and Exit_Game_And_Stop_Network_Session all go through that manager, so
 * Init_HighScores has to run first. AddEntry writes one gamer tag into four score lists and then
 * saves. Exiting is routed through the manager's stop callback rather than called directly.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using System.Xml.Serialization;
using SpynDoctor;
using EasyStorage;
using SkinnedModel;

namespace GunSlinger {
    /// <summary>
    /// This is the main type for your game.
    /// </summary>
    public partial class GunSlinger : Microsoft.Xna.Framework.Game {
        /// <summary>
        /// Default camera arc in radians: 0.31415927 is π/10, about 18 degrees.
        /// </summary>
        private const float CameraDefaultArc = 0.31415927f;
        /// <summary>
        /// Default camera rotation in radians: 3.1415927 is π, a half turn of 180 degrees.
        /// </summary>
        private const float CameraDefaultRotation = 3.1415927f;
        /// <summary>
        /// Default camera distance. As a const, its value is fixed at compile time and copied into
        /// every place that uses it.
        /// </summary>
        private const float CameraDefaultDistance = 2.5f;

        /// <summary>
        /// Online score sync manager. It is null until Init_HighScores runs, and every network
        /// start and stop call below dereferences it.
        /// </summary>
        private OnlineDataSyncManager mSyncManager;
        /// <summary>
        /// Container of top-score lists. Init_HighScores creates it, and Start_Network_Session
        /// hands this same instance to the sync manager.
        /// </summary>
        private TopScoreListContainer mScores;
        private IAsyncSaveDevice saveDevice;

        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;

        private SoundEffect soundMusic1;
        private SoundEffect soundMusic2;
        private SoundEffect soundMusic3;
        private SoundEffect soundMenu1;
        private SoundEffect soundStart1;
        private SoundEffect soundBadShot;
        private SoundEffect soundPlayerShot;
        private SoundEffect soundShout;
        private SoundEffect soundShout1;
        private SoundEffect soundShout2;
        private SoundEffect soundShout3;
        private SoundEffect soundShout4;
        private SoundEffect soundScore;
        private SoundEffect soundIntro;
        /// <summary>
        /// Unlike a bare SoundEffect played fire-and-forget, each SoundEffectInstance is a handle
        /// that can be paused, stopped or looped on its own. That makes these fields the ones to
        /// hold for sounds that must be controlled after they start.
        /// </summary>
        private SoundEffectInstance soundMusic;
        private SoundEffectInstance soundMus2;
        private SoundEffectInstance soundMus3;
        private SoundEffectInstance soundMenu;
        private SoundEffectInstance soundStart;

        private int LevelSelected;
        private int BanditsKilled;
        private bool InvertYOn;
        /// <summary>
        /// Static, so one value is shared by every instance of the game class and can be read from
        /// other types without a reference to the game.
        /// </summary>
        public static int PlayerLife;
        private MouseState originalMouseState;
        private int TimeBetweenPress;
        private int IntroFrame1;
        private int IntroFrame;
        private bool FinishLevel;
        private bool PlayerWin;
        private int selectedEntry;
        private int selectedEntry_prev;
        private bool MenuEntryTransition;

        private Texture2D SelectSceneTexture;
        private Texture2D logoTexture;
        private Texture2D TitleTexture;
        private Texture2D WinTexture;
        private Texture2D CreditTexture;
        private Texture2D LostTexture;
        private Texture2D MenuTexture;
        private Texture2D OptionTexture;
        private Texture2D PauseTexture;
        private Texture2D ScoresTexture;
        private Texture2D HelpTexture;
        private Texture2D LoadingTexture;
        private Texture2D Bullet1;
        private Texture2D Bullet2;
        private Texture2D Poster1;
        private Texture2D Poster2;
        private Texture2D Poster3;
        private Texture2D Poster4;
        private Texture2D Poster5;
        private Texture2D Poster6;
        private Texture2D Poster7;
        private Texture2D SelectLevelName1;
        private Texture2D SelectLevelNameOver1;
        private Texture2D SelectLevelName2;
        private Texture2D SelectLevelNameOver2;
        private Texture2D SelectLevelName3;
        private Texture2D SelectLevelNameOver3;
        private Texture2D SelectLevelName4;
        private Texture2D SelectLevelNameOver4;
        private Texture2D SelectLevelName5;
        private Texture2D SelectLevelNameOver5;
        private Texture2D SelectLevelName6;
        private Texture2D SelectLevelNameOver6;
        private Texture2D SelectLevelName7;
        private Texture2D SelectLevelNameOver7;

        public Texture2D MenuButton_NewGame1;
        public Texture2D MenuButton_NewGame2;
        public Texture2D MenuButton_Title1;
        public Texture2D MenuButton_Title2;
        public Texture2D MenuButton_Continue1;
        public Texture2D MenuButton_Continue2;
        public Texture2D MenuButton_Help1;
        public Texture2D MenuButton_Help2;
        public Texture2D MenuButton_Exit1;
        public Texture2D MenuButton_Exit2;
        public Texture2D MenuButton_Purchase1;
        public Texture2D MenuButton_Purchase2;
        public Texture2D MenuButton_Scores2;
        public Texture2D Option_MusicOn1;
        public Texture2D Option_MusicOn2;
        public Texture2D Option_MusicOff1;
        public Texture2D Option_MusicOff2;
        public Texture2D Option_DiffE1;
        public Texture2D Option_DiffE2;
        public Texture2D Option_DiffN1;
        public Texture2D Option_DiffN2;
        public Texture2D Option_DiffH1;
        public Texture2D Option_DiffH2;
        public Texture2D Option_Exit1;
        public Texture2D Option_Exit2;
        public Texture2D Option_DiffIns1;
        public Texture2D Option_DiffIns2;
        public Texture2D Option_SensHigh1;
        public Texture2D Option_SensHigh2;
        public Texture2D Option_SensLow1;
        public Texture2D Option_SensLow2;
        public Texture2D Option_SensMid1;
        public Texture2D Option_SensMid2;
        public Texture2D Option_InvOn1;
        public Texture2D Option_InvOn2;
        public Texture2D Option_InvOff1;
        public Texture2D Option_InvOff2;
        public Texture2D Pause1;
        public Texture2D Pause2;
        public Texture2D PauseExit1;
        public Texture2D PauseExit2;

        /// <summary>
        /// Each MenuNfade int is paired with a byte MenuNfade1. A byte only holds 0 to 255, so any
        /// value stored into it from the int counters must be cast and stay within that range.
        /// </summary>
        private int Menu1fade;
        private byte Menu1fade1;
        private int timeToShowInfobar;
        private int timeToShowHelpbar;
        private int timeToShowLevelbar;
        private int timeToShowInfobar2;
        private int Menu2fade;
        private byte Menu2fade1;
        private int Menu3fade;
        private byte Menu3fade1;
        private int Menu4fade;
        private byte Menu4fade1;
        private int Menu5fade;
        private byte Menu5fade1;
        private int Menu6fade;
        private byte Menu6fade1;
        private int Menu7fade;
        private byte Menu7fade1;

        /// <summary>
        /// A PlayerIndex, which is one of One through Four, naming a gamepad slot.
        /// </summary>
        private PlayerIndex controllingPlayer;
        private int TimeInGame;
        private int BanditShoots;
        private int PlayerHits;
        private int TimeToShowScreen;
        private int TimeToShoot;
        private int TimeBetweenShoot;
        private bool IsShoot;
        private bool TriggerPulled;
        private bool TestHit;
        private bool RevolverShown1;
        private int Rounds;
        /// <summary>
        /// Rectangular two-dimensional arrays indexed [row, column]. Unlike jagged arrays, every
        /// row has the same length.
        /// </summary>
        private float[,] Bandits;
        private float[,] Band_var;
        private float[,] Band_var_Boss;
        private float[,] Buildings;
        private float[,] Scene;
        private bool IsBossLevel;
        private int TimeToHide;
        private int TimeToRise;

        private Model groundModel;
        private Model RevolverModel;
        private Model Hand;
        private Model BossLevel;
        private Model lPart1;
        private Model lPart2;
        private Model lPart3;
        private Model lPart4;
        private Model lPart5;
        private Model lPart51;
        private Model lPart52;
        private Model lPart53;
        private Model lPart6;
        private Model lPart7;
        private Model lPart1d;
        private Model lPart2d;
        private Model lPart3d;
        private Model lPart4d;
        private Model lPart5d;
        private Model lPart51d;
        private Model lPart52d;
        private Model lPart53d;
        private Model lPart6d;
        private Model lPart7d;
        private Model MuzzleFlash;
        private Model Hat;
        private Model Hat_Sombr;
        private Model Hat_Grey;
        private Model Hat_Cotel;

        private Texture2D ArrLeft;
        private Texture2D ArrRight;
        private Texture2D InfoBar;
        private Texture2D CongrText;
        private Texture2D InfoHelpBar;
        private Texture2D InfoLevelBar;
        private Texture2D InfoLevelBar2;
        private Texture2D HelpDifNormal;
        private Texture2D HelpDifEasy;
        private Texture2D HelpDifHard;
        private Texture2D HelpMusicOn;
        private Texture2D HelpMusicOff;
        private Texture2D HelpHide;
        private Texture2D HelpReload;
        private Texture2D HelpDifIns;
        private Texture2D Num0;
        private Texture2D Num1;
        private Texture2D Num2;
        private Texture2D Num3;
        private Texture2D Num4;
        private Texture2D Num5;
        private Texture2D Num6;
        private Texture2D Num7;
        private Texture2D Num8;
        private Texture2D Num9;
        private Texture2D ScorLocal;
        private Texture2D ScorLocal1;
        private Texture2D ScorNet;
        private Texture2D ScorNet1;
        private Texture2D ScorMenu1;
        private Texture2D ScorMenu11;
        private Texture2D ScorMenu2;
        private Texture2D ScorMenu21;
        private Texture2D ScorMenu3;
        private Texture2D ScorMenu31;
        private Texture2D ScorMenu4;
        private Texture2D ScorMenu41;
        private Texture2D ScorArr;
        private Texture2D ScorArr1;
        private Texture2D StatNum0;
        private Texture2D StatNum1;
        private Texture2D StatNum2;
        private Texture2D StatNum3;
        private Texture2D StatNum4;
        private Texture2D StatNum5;
        private Texture2D StatNum6;
        private Texture2D StatNum7;
        private Texture2D StatNum8;
        private Texture2D StatNum9;
        private Texture2D StatTexture;
        private Texture2D LetA;
        private Texture2D LetB;
        private Texture2D LetC;
        private Texture2D LetD;
        private Texture2D LetE;
        private Texture2D LetF;
        private Texture2D LetG;
        private Texture2D LetH;
        private Texture2D LetI;
        private Texture2D LetK;
        private Texture2D LetL;
        private Texture2D LetM;
        private Texture2D LetN;
        private Texture2D LetO;
        private Texture2D LetP;
        private Texture2D LetQ;
        private Texture2D LetR;
        private Texture2D LetS;
        private Texture2D LetT;
        private Texture2D LetU;
        private Texture2D LetV;
        private Texture2D LetW;
        private Texture2D LetX;
        private Texture2D LetY;
        private Texture2D LetZ;
        private Texture2D LetColon;
        private Texture2D LetComa;
        private Texture2D LetDot;
        private Texture2D LetSemicolon;
        private Texture2D GoldDot;
        private Texture2D GoldPerc;
        private Texture2D RoundDark;
        private Texture2D RoundLight;
        private Texture2D BigStarDark;
        private Texture2D BigStarLight;
        private Texture2D starDark;
        private Texture2D starLight;
        private Texture2D cowboy1;
        private Texture2D cowboy2;
        private Texture2D cowboy3;
        private Texture2D cowboy4;
        private Texture2D cowboy5;
        private Texture2D bosstext1;
        private Texture2D bosstext2;
        private Texture2D bosstext3;
        private Texture2D bosstext4;
        private Texture2D bosstext5;
        private Texture2D bosstext6;
        private Texture2D bosstext7;

        /// <summary>
        /// World, view and projection matrices of the usual 3D transform chain. A position is
        /// transformed by world, then view, then projection.
        /// </summary>
        private Matrix world;
        private Matrix view;
        private Matrix projection;
        private bool ModelsLoaded;
        /// <summary>
        /// The current and previous gamepad states. Keeping both lets a new press, down now and up
        /// last frame, be told apart from a button that is held.
        /// </summary>
        private GamePadState currentGamePadState;
        private GamePadState lastGamePadState;
        private KeyboardState keys;
        private float cameraRotationZ;
        private string TestParameter;

        private Texture2D Blood1;
        private Texture2D Blood2;
        private Texture2D Blood3;
        private Texture2D Blood4;
        private Texture2D Blood5;
        private Texture2D Blood6;
        private Texture2D Blood7;
        private Texture2D Blood8;
        private Texture2D Muzzle;
        private Texture2D Muzzle2;
        private Texture2D BloodP1;
        private Texture2D BloodP2;
        private Texture2D BloodP3;
        private Texture2D BloodP4;
        private Texture2D Message1;
        private Texture2D Message2;
        private bool NextStepLoading;
        private int[,] arrHat;
        private bool isHighscores;
        private int gametypeFilter;
        private Texture2D SkyMap;
        private Texture2D CloudsMap1;
        private Texture2D CloudsMap5;

        private Texture2D intro_0;
        private Texture2D intro_29;
        private Texture2D intro_49;
        private Texture2D intro_58;
        private Texture2D intro_66;
        private Texture2D intro_76;
        private Texture2D intro_130;
        private Texture2D intro_131;
        private Texture2D intro_132;
        private Texture2D intro_133;
        private Texture2D intro_134;
        private Texture2D intro_135;
        private Texture2D intro_136;
        private Texture2D intro_137;
        private Texture2D intro_138;
        private Texture2D intro_139;
        private Texture2D intro_171;
        private Texture2D intro_176;
        private Texture2D intro_181;
        private Texture2D intro_186;
        private Texture2D intro_191;
        private Texture2D intro_196;
        private Texture2D intro_201;
        private Texture2D intro_206;
        private Texture2D intro_211;
        private Texture2D intro_216;
        private Texture2D intro_221;
        private Texture2D intro_226;
        private Texture2D intro_231;
        private Texture2D intro_236;
        private Texture2D intro_241;
        private Texture2D intro_246;
        private Texture2D intro_mist;

        private Vector2 BossMin;
        private Vector2 BossMax;
        private Vector2 prevBoxMax;
        private Vector2 prevBoxMin;
        private int BossLives;
        private int PrevLevelNum;
        private Boss boss;
        private int BossLevelBandites;
        private Model BanditModel;
        private Model BossModel;
        private Model Cowboy_NoFoot;
        private SkinningData skinningData;
        private SkinningData skinningDataBoss;
        private bool IsMessageOn;
        private bool IsMessage2On;
        private bool MusicIsOn;
        private int ActiveBossBandits;
        private int CalcTimer;
        private int BanditsNum_OnBossLevel;
        private int BanditsNum_OnBossLevelCurrent;
        public int timeToSpawn;
        private int NumHats;
        private int HatEvenTimer;
        private bool HatEven;
        private string TestStr;
        private int PlayerHor;
        private int PlayerVer;
        private float bossPrevX;
        private float bossPrevY;
        private float bossPrevZ;
        private int AnimCount;
        private int prevCurrentAnimation;
        private bool IsDangerLeft;
        private bool IsDangerRight;
        private int TimeToShowDangerLeft;
        private int TimeToShowDangerRight;
        private int PrevKillTime;
        private int TimeInGame1;
        private int TestIndex;
        private bool CongratOn;
        private int TimeToShowCongrat;
        private int SeqInfo;
        private int ScoresRow1;
        private int MaxEntriesPrch;
        private bool IsDrawMessage;
        private float MaxY;
        private bool GamePause;
        private int numBandits;
        private int prevStreetNum;
        private bool BossLeveleIsShown;
        private int MaxNumSceneParts;
        private string LevelsOnScreen;
        private bool IsReloading;
        private int TimeToReload;
        private bool IsShoulderPressed;
        private bool IsTesting;
        private bool testLevel;
        private bool ShowPlayerBlood;
        private int prevScoreAdd;
        private int ScoreAdd;
        private int timeBetweenHits;
        private int BossScore;
        private int oneScore;
        private int scoreBonus;
        private int scoreBonusSpeed;
        private int PlayerScore;
        private int timeBetweenHitsPrev;
        private float TestCubeX;
        private float TestCubeY;
        private float TestCubeZ;
        private float TestCubeSizeX;
        private float TestCubeSizeY;
        private float TestCubeSizeZ;
        private float TargetHeight;
        private Vector3 currentCameraPosition;
        private double SignAngle;
        private float SRight;
        private float SDir;
        private int TransitionPosition;
        private int DefaultTransitionPosition;
        private Vector3 BossLevelCoord;
        private float BossRotation;
        private float[,] BossBandits;
        private float[,] fl_arr;
        private int[,] Streets;
        private float MinX;
        private float MinZ;
        /// <summary>
        /// Three-dimensional int array indexed [i, j, k]. Any index outside the bounds set when it
        /// is allocated throws IndexOutOfRangeException.
        /// </summary>
        private int[,,] Squeres;
        private int MaxSqrVert;
        private int MaxSqrHoris;
        private int BanditsAll;

        #region High scores

        /// <summary>
        /// Must run before the network methods, since they dereference mSyncManager and would throw
        /// NullReferenceException while it is null. Calling it a second time would add another
        /// manager to Components, leaving the first one still registered, and would replace the
        /// score container.
        /// </summary>
        void Init_HighScores()
        {
            mSyncManager = new OnlineDataSyncManager(0, this);
            // Components.Add only accepts an IGameComponent, so the manager is one. The game
            // framework then drives it alongside the other components in the game loop.
            Components.Add(mSyncManager);

            // The score container is built with the arguments 4 and Global.MaxTopCount. AddEntry
            // writes to four game types (Local, Local_LowLife, Network, Network_LowLife), which
            // fits the first argument being a list count.
            mScores = new TopScoreListContainer(4, Global.MaxTopCount);
        }

        /// <summary>
        /// Returns silently without starting anything in trial mode, when mPlayer is null, or when
        /// the gamer is not signed in to Live or lacks the online-session privilege. The &amp;&amp;
        /// chain stops at the first false test, so IsSignedInToLive is only read after the null
        /// check has passed.
        /// </summary>
        void Start_Network_Session(SignedInGamer mPlayer)
        {
            //  If we are not in trial mode and we have a player and
            //  that player is signed in and can play online
            if (!Guide.IsTrialMode && mPlayer != null && mPlayer.IsSignedInToLive
                && mPlayer.Privileges.AllowOnlineSessions)
            {
                // Passes the mScores instance built in Init_HighScores, so the manager works on
                // the same container that the rest of the class holds.
                mSyncManager.start(mPlayer, mScores);
            }
        }

        /// <summary>
        /// Passes no completion delegate, so nothing runs when stopping finishes. The false flag is
        /// the only other difference from the exit path below.
        /// </summary>
        void Stop_Network_Session()
        {
            mSyncManager.stop(null, false);
        }

        /// <summary>
        /// Exit is not called here directly. It is deferred into a delegate handed to stop, so the
        /// game closes only when the manager invokes that delegate after stopping.
        /// </summary>
        void Exit_Game_And_Stop_Network_Session()
        {
            // The anonymous method captures this, so Exit acts on this game instance whenever the
            // callback fires. The second argument is true here, while Stop_Network_Session passes
            // false.
            mSyncManager.stop(delegate()
            {
                // Once we have stopped the network we are free to exit the game
                this.Exit();
            }, true);
        }

        #endregion

        #region Add high scores

        /// <summary>
        /// Records the same gamer tag once in each of the four lists, one AddEntryScore call per
        /// GameType value, and then saves a single time.
        /// </summary>
        private void AddEntry(string GamerTag)
        {
            // Each GameType value is cast to int before being passed as the list index. The four
            // calls run in the order shown, Local first and Network_LowLife last.
            AddEntryScore((int)TopScoreListContainer.GameType.Local, GamerTag);
            AddEntryScore((int)TopScoreListContainer.GameType.Local_LowLife, GamerTag);
            AddEntryScore((int)TopScoreListContainer.GameType.Network, GamerTag);
            AddEntryScore((int)TopScoreListContainer.GameType.Network_LowLife, GamerTag);
            // Save runs only after all four entries are added, so one save covers every list
            // instead of one save per list.
            this.Save();
        }

        #endregion
    }
}
