using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using System.Collections.Generic;
using EasyStorage;
using SpynDoctor;


namespace GunSlinger
{

    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {
        private bool MusicOn = true;

        // Difficulty level.
        int DifficultyEntry = 2;
        int DifficultyCoef = 2;
        int SensitivityEntry = 2;


        Vector3 startPoint = new Vector3(5, .5f, 12);

        int TimeBetweenPressDef = 15;

        // Attack per 10sec
        int DefaultTimeBetweenShoot = 15;
        // Time for aiming
        int DefaultTimeToShoot = 6;


        float[,] test_Cubs = new float[2, 10];


        List<Bandit> Bandites = new List<Bandit>();

        // Position of final boss level
        Vector3 BossLevelPosition = new Vector3(168, .5f, 201);

        // Angle of camera in vertical plane
        Quaternion cameraRotationQ = Quaternion.Identity;
        float cameraArc = CameraDefaultArc;
        // Angle of camera in horizontal plane
        float cameraRotation = CameraDefaultRotation;
        // Distance of camera to turret
        float cameraDistance = CameraDefaultDistance;



        Random rand = new Random();

        List<string> hiscoreText = new List<string>();

        List<String> texts = new List<String>();

        // Position of roads
        List<Vector4> Roads = new List<Vector4>();

        int NextStepLoad = 1;

        // Target speed
        float TargetSpeed = .03f;


        // New Road Spawnin mechanism
        bool Spawn = true;
        bool IsFirstSpawn = true;
        int timeToSpawnNew = 600;
        int[,] SpawnIndex = new int[10, 2];

        // Shape of road made for certain configuration
        int MinVer = -1;
        int MaxVer = -1;
        int MinHor = -1;
        int MaxHor = -1;
        // Shape of road made for previous configuration
        int MinVer1 = -1;
        int MaxVer1 = -1;
        int MinHor1 = -1;
        int MaxHor1 = -1;


        int skinType = 1;

        bool SpawnLeft = true;

        int prevMusic = 3;
        int prevShot = 1;

        // Time between red sign and enemy appearence
        int DefaultTimeToShowDangerSign = 100;

        // Left side sign position
        Vector3 posDangerLeft = Vector3.Zero;

        // Right side sign position
        Vector3 posDangerRight = Vector3.Zero;
        // Current record page ( first page is 1)
        int ScoresPage = 1;

        // Max page for curent configuration
        int MaxScoresPages = 1;

        // Bandit movement direction
        string Direction = "";

        // Indexer for draw order
        int[] arrSceneToDraw = new int[15];

        Vector3 clouds1 = new Vector3(0f, 0, 0);
        Vector3 clouds11 = new Vector3(0f, 0, 0);


        Vector3 clouds21 = new Vector3(0f, 0, 0);
        Vector3 clouds2 = new Vector3(0f, 0, 0);

        // Set order for cloud creation
        List<Vector4> CloudsList = new List<Vector4>();
        Vector3 grnd = new Vector3(100, 1, 0);

        List<LevelCube> LevelCubes = new List<LevelCube>();

        Vector3 LastCube = new Vector3(2, 1, 13);

        int CubeInd = -1;

        int DefaultTimeToReload = 30;
        int TimeBetweenPress1 = 30;

        int timeShowPlayerBlood = 8;
        int levelScore = 10;
        int levelBonusScore = 10;
        int levelBonusSpeed = 10;
        Vector3 TestCube1 = new Vector3(0, 0, 0);
        Vector3 TestCube2 = new Vector3(0, 0, 0);
        Vector3 TestCube3 = new Vector3(0, 0, 0);

        int TriggerShots = 1;
        int FadeStep = 1;

        int TranStep = 10;
        List<Bandit> bossBandites = new List<Bandit>();

        float SquereSize = 30f;





        public GunSlinger()
        {
            graphics = new GraphicsDeviceManager(this);

            Content.RootDirectory = "Content";
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferMultiSampling = false;

            Components.Add(new GamerServicesComponent(this));
            ScreenIntroActive = true;
        }




        void Init_Storage(PlayerIndex player)
        {

            //
            // Init Highscore
            //
            Init_HighScores();

            //
            // Init Save Device
            //
            EasyStorageSettings.SetSupportedLanguages(Language.English, Language.Russian);
#if XBOX
            SharedSaveDevice saveDevice = new SharedSaveDevice(PlayerIndex.One);
#else
            SharedSaveDevice saveDevice = new SharedSaveDevice();
#endif
            Components.Add(saveDevice);
            this.saveDevice = saveDevice;

            // If the user cancels the device selector, take no action.
            saveDevice.DeviceSelectorCanceled += (s, e) => e.Response = SaveDeviceEventResponse.Nothing;

            // If the user disconnected their storage device, take no action.
            saveDevice.DeviceDisconnected += (s, e) => e.Response = SaveDeviceEventResponse.Nothing;


            saveDevice.PromptForDevice();


            saveDevice.DeviceSelected += (s, e) =>
            {
                Global.SaveDevice = (SaveDevice)s;
            };
        }

        void st_LoadComplete(object sender, EventArgs e)
        {
            BuildHighscoreTexts();
        }

        public void HighscoresChanged(Object sender, EventArgs e)
        {
            if (isHighscores)
            {
                BuildHighscoreTexts();
            }
        }

        void BuildHighscoreTexts()
        {
            hiscoreText.Clear();
            BuildListScores();
        }

        void AddEntryScore( int Filtr, string GamerTag)
        {

            int[] arrScore = new int[11];
            int[] arrInd = new int[11];
            int ind = 0;
            int j = 0;
            int score=0;
            string name;
            string slotText;
            
            int ScoreMin = 999999999;

            int LengthData = mScores.getFullListSize(Filtr);

            TopScoreEntry[] arrPage = new TopScoreEntry[Global.MaxTopCount];

            mScores.fillPageFromFullList(Filtr, 0, arrPage);
            int count = 0;
            for (ind = 0; ind < 11; ind++)
            { arrInd[ind] = -1; }


                for (j = 0; j < LengthData; j++)
                {
                    ind = arrPage[j].Gamertag.IndexOf('&');
                    if ( ind > 0 )
                    {
                        name = arrPage[j].Gamertag.Substring( 0, ind);
                        slotText = arrPage[j].Gamertag.Substring(ind + 1);
                    }
                    else
                    { 
                        name = arrPage[j].Gamertag; 
                        slotText = "0";
                    }

                    if (name == GamerTag)
                        if (count < Global.MaxTopPersonal)
                        {
                            arrScore[count] = arrPage[j].Score;
                            if (arrScore[count] < ScoreMin)
                            { ScoreMin = arrScore[count]; }
                            arrInd[count] = Convert.ToInt32(slotText);
                            count++;
                        }

                }


                score = 0;
                if ( Filtr == 0 )
                    score = PlayerScore;
                if (Filtr == 1)
                    score = 9999999 - Statistic.FastestKill;
                if (Filtr == 2)
                    score = 9999999 - Statistic.FastestKill10;
                if (Filtr == 3)
                    score = 9999999 - Statistic.FastestKill30;

                if ((count < Global.MaxTopPersonal) )
                {
                    bool isFree;
                    int freeSlot = -1;
                    for (int slot = 0; slot < Global.MaxTopPersonal; slot++)
                    {
                        isFree = true;

                        for (int p = 0; p < Global.MaxTopPersonal; p++)
                        {
                            if (arrInd[p] == slot)
                            {
                                isFree = false;
                                break;
                            
                            }
                        }

                        if (isFree)
                        {
                            freeSlot = slot; 
                            break;
                        }



                    }

                    TopScoreEntry entryTopScores_1 = new TopScoreEntry(GamerTag + "&" + freeSlot.ToString(), score);
                    mScores.addEntry( Filtr, entryTopScores_1, mSyncManager);
                }
                else
                {
                    if (score > ScoreMin)
                    { 
                        for (int m = 0; m < Global.MaxTopPersonal; m++)
                        {
                            if (arrScore[m] == ScoreMin)
                            {
                            TopScoreEntry entryTopScores_1 = new TopScoreEntry(GamerTag + "&" +  arrInd[m].ToString() , score);
                                    mScores.addEntry(Filtr, entryTopScores_1, mSyncManager);
                                break;
                            }
                        
                        }
                    
                    }

                }



        }

        void AddEntry_old(string GamerTag)
        {

            TopScoreEntry entryTopScores_1 = new TopScoreEntry(GamerTag, PlayerScore);
            mScores.addEntry(0, entryTopScores_1, mSyncManager);


            TopScoreEntry entryTopScores_2 = new TopScoreEntry(GamerTag, 9999999 - Statistic.FastestKill);
            mScores.addEntry(1, entryTopScores_2, mSyncManager);


            TopScoreEntry entryTopScores_3 = new TopScoreEntry(GamerTag, 9999999 - Statistic.FastestKill10);
            mScores.addEntry(2, entryTopScores_3, mSyncManager);

            TopScoreEntry entryTopScores_4 = new TopScoreEntry(GamerTag, 9999999 - Statistic.FastestKill30);
            mScores.addEntry(3, entryTopScores_4, mSyncManager);

            Save();

        }




        void Load()
        {
                    FileAction fileAction1 = null;

                   // Temp variables for use in lambdas below.
                    int i=0, strLength, ind;

                   string GamerTag = "";
                   int PlayerScore = 0;
                   try
                   {
                   // Each file holds one list as Save writes it: a name line and a score line per
                   // entry. list is the list that the file being read goes back into.
                   int list = 0;
                   fileAction1 =  (Stream stream) =>
                       {
                           using (StreamReader reader = new StreamReader(stream))
                           {
                               // Read your saved variables here
                               i = 0;
                               while(reader.EndOfStream!=true)
                               {
                                   GamerTag = reader.ReadLine();
                                   PlayerScore = Convert.ToInt32(reader.ReadLine());

                                   ind = GamerTag.IndexOf('&');
                                   strLength = ind; 

                                   if (PlayerScore > 0 & strLength > 0)
                                   {
                                       LoadEntry(list, GamerTag, PlayerScore); 
                                   }

                                   i++;

                                   if (i > (Global.MaxTopPersonal+Global.MaxTopCount) ) break;
                               
                               }
                            }
                    };
                   string[] files = { Global.fileName_score, Global.fileName_fast1, Global.fileName_fast2, Global.fileName_fast3 };
                   for (list = 0; list < files.Length; list++)
                   {
                   // Check to see whether the save exists.
                   if (Global.SaveDevice.FileExists(Global.containerName, files[list]))
                   { 
                   // Load our game settings here, synchronously.
                    Global.SaveDevice.Load(Global.containerName, files[list], fileAction1);
                   }
                   }
                   }
                   catch
                   { }


        }



        void LoadEntry(int List, string GamerTag, int PlayerScore)
        {
            TopScoreEntry entryTopScores = new TopScoreEntry(GamerTag, PlayerScore);
            mScores.addEntry(List, entryTopScores, mSyncManager);
        }


        //
        // Check if the highscorelist empty
        //
        bool CheckIfScoresEmpty()
        {
            int Length = 0;
            try
            {
                Length = mScores.getFullListSize(0) + mScores.getFullListSize(1) + mScores.getFullListSize(2) + mScores.getFullListSize(3);
            }
            catch { return true; }


            if (Length > 0) return false;


            return true;
        }



        void BuildListScores()
        {
            try
            {

                

                int Length = mScores.getFullListSize(gametypeFilter);


                // Holds the entries of the leaderboard we want to display.
                TopScoreEntry[] arrPage = new TopScoreEntry[Global.MaxTopCount];
                mScores.fillPageFromFullList(gametypeFilter, 0, arrPage);
                for (int i = 0; i < Length; i++)
                {
                    int ind = arrPage[i].Gamertag.IndexOf('&');
                    if (ind < 0)
                    {
                        ind = arrPage[i].Gamertag.Length;
                        if (ind > 15)
                            ind = 15;
                    }
                    hiscoreText.Add(arrPage[i].Gamertag.Substring(0, ind) + "| |" + arrPage[i].Score.ToString());
                }

                if (Length > 0)
                {
                    MaxScoresPages = Length / 8;
                    if (Length > (MaxScoresPages * 8))
                        MaxScoresPages++;
                }
            }
            catch
            { }
        }






        void Save()
        {
                   // Temp variables for use in lambdas below.

                int Length1 = mScores.getFullListSize(0);
                int Length2 = mScores.getFullListSize(1);
                int Length3 = mScores.getFullListSize(2);
                int Length4 = mScores.getFullListSize(3);

                TopScoreEntry[] arrPage1 = new TopScoreEntry[Global.MaxTopCount];
                mScores.fillPageFromFullList(0, 0, arrPage1);

                TopScoreEntry[] arrPage2 = new TopScoreEntry[Global.MaxTopCount];
                mScores.fillPageFromFullList(1, 0, arrPage2);

                TopScoreEntry[] arrPage3 = new TopScoreEntry[Global.MaxTopCount];
                mScores.fillPageFromFullList(2, 0, arrPage3);

                TopScoreEntry[] arrPage4 = new TopScoreEntry[Global.MaxTopCount];
                mScores.fillPageFromFullList(3, 0, arrPage4);


                        try
                        {
                            if (Global.SaveDevice.IsReady)
                            {
                                // Save our game settings here, asynchronously.

                                Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_score, (Stream stream) =>
                                {
                                    using (StreamWriter writer = new StreamWriter(stream))
                                    {
                                        // Write your game state here
                                        int j = 0;
                                        for (j = 0; j < Length1; j++)
                                        {
                                            writer.WriteLine(arrPage1[j].Gamertag);
                                            writer.WriteLine(arrPage1[j].Score);
                                        }

                                    }
                                });
                            }

                            if (Global.SaveDevice.IsReady)
                            {
                                // Save our game settings here, asynchronously.

                                Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_fast1, (Stream stream) =>
                                {
                                    using (StreamWriter writer = new StreamWriter(stream))
                                    {
                                        // Write your game state here
                                        int j = 0;
                                        for (j = 0; j < Length2; j++)
                                        {
                                            writer.WriteLine(arrPage2[j].Gamertag);
                                            writer.WriteLine(arrPage2[j].Score);
                                        }

                                    }
                                });
                            }

                            if (Global.SaveDevice.IsReady)
                            {
                                // Save our game settings here, asynchronously.

                                Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_fast2, (Stream stream) =>
                                {
                                    using (StreamWriter writer = new StreamWriter(stream))
                                    {
                                        // Write your game state here
                                        int j = 0;
                                        for (j = 0; j < Length3; j++)
                                        {
                                            writer.WriteLine(arrPage3[j].Gamertag);
                                            writer.WriteLine(arrPage3[j].Score);
                                        }

                                    }
                                });
                            }


                            if (Global.SaveDevice.IsReady)
                            {
                                // Save our game settings here, asynchronously.

                                Global.SaveDevice.SaveAsync(Global.containerName, Global.fileName_fast3, (Stream stream) =>
                                {
                                    using (StreamWriter writer = new StreamWriter(stream))
                                    {
                                        // Write your game state here
                                        int j = 0;
                                        for (j = 0; j < Length4; j++)
                                        {
                                            writer.WriteLine(arrPage4[j].Gamertag);
                                            writer.WriteLine(arrPage4[j].Score);
                                        }

                                    }
                                });
                            }

                        }
                        catch
                        { }



        }

        void Check_controller()
        {

            if ( GameScreenActive)
            {
                bool MusicIsOn1;
                if (currentGamePadState.IsConnected&& Guide.IsVisible==false)
                {
                    if ((currentGamePadState.Buttons.Back == ButtonState.Pressed) && (lastGamePadState.Buttons.Back == ButtonState.Released))
                    {

                        GameScreenActive = false;
                        ScreenPauseActive = true;
                        MusicIsOn1 = MusicIsOn;
                        SoundStop("");
                        if (MusicIsOn1) { MusicIsOn = true; }

                        selectedEntry = 1;
                        selectedEntry_prev = 1;
                    }

                    if ((currentGamePadState.Buttons.Start == ButtonState.Pressed) && (lastGamePadState.Buttons.Start == ButtonState.Released))
                    {

                        GameScreenActive = false;
                        ScreenPauseActive = true;
                        MusicIsOn1 = MusicIsOn;
                        SoundStop("");
                        if (MusicIsOn1) { MusicIsOn = true; }
                        selectedEntry = 1;
                        selectedEntry_prev = 1;
                    
                    }

                }
                else
                {

                    GameScreenActive = false;
                    ScreenPauseActive = true;

                    MusicIsOn1 = MusicIsOn;
                    SoundStop("");
                    if (MusicIsOn1) { MusicIsOn = true; }
                    selectedEntry = 1;
                    selectedEntry_prev = 1;

                    Stop_Network_Session();
                }
            }
        }

        void Purchase_Game()
        {
            if (Guide.IsTrialMode)
            {
                if (CanPlayerBuyGame(controllingPlayer))
                {
                    Guide.ShowMarketplace(controllingPlayer);
                }
                else
                {
                    IsMessage2On = true;
                }
            }
        }





        private SignedInGamer GetGamer(PlayerIndex player)
        {
            // Get the gamer object for the player
            SignedInGamer gamer = Gamer.SignedInGamers[player];
            return gamer;
        }

        string GetGamerTag(PlayerIndex player)
        {
            SignedInGamer gamer = Gamer.SignedInGamers[player];

            // If they are not currently signed in, use "Guest" as the tag.
            if (gamer == null)
            {
                return "Guest" + rand.Next(1000);
            }
                // Otherwise, return their gamertag
            else
            {
                return gamer.Gamertag;
            }
        }


        // Returns whether the give player can buy the full version of the game or not.
        public static bool CanPlayerBuyGame(PlayerIndex player)
        {
            // First go through the SignedInGamers object to get the player's
            // gamer object
            SignedInGamer gamer = SignedInGamer.SignedInGamers[player];

            // If they are not signed in, then I use a default value of false.
            // (You could choose whatever behavior makes sense for your game.)
            if (gamer == null)
            {
                return false;
            }

            // If they aren't connected to the network, they cannot
            // make purchases anyway.
            if (!gamer.IsSignedInToLive)
            {
                return false;
            }

            // Otherwise, a LIVE-enabled gamer can buy the full version and we 
            // can ask the gamer's privileges object whether they are allowed
            // to purchase content or not.
            return gamer.Privileges.AllowPurchaseContent;
        }
 






        protected override void Initialize()
        {
            base.Initialize();
        }

        // Checks whether the player can use Live sessions.
       void init_network( PlayerIndex player )
        {

            try
            {
                SignedInGamer signedInGamer = SignedInGamer.SignedInGamers[player];

              // If the gamer is null, or they are not signed into Live, or they
                // don't have the privilege to host sessions, we cannot use Live
                // so there is nothing more to do here
                if (!signedInGamer.IsSignedInToLive)
                    return;
                if (!signedInGamer.Privileges.AllowOnlineSessions)
                    return;
            }
            catch
            {
            
            }

        }


        void load_intro()
        {
            {
                intro_0 = Content.Load<Texture2D>("Intro/intro_0");
                intro_mist = Content.Load<Texture2D>("Intro/mist");
                intro_29 = Content.Load<Texture2D>("Intro/intro_29");
                intro_49 = Content.Load<Texture2D>("Intro/intro_49");
                intro_58 = Content.Load<Texture2D>("Intro/intro_58");
                intro_66 = Content.Load<Texture2D>("Intro/intro_66");
                intro_76 = Content.Load<Texture2D>("Intro/intro_76");
                intro_130 = Content.Load<Texture2D>("Intro/intro_130");
                intro_131 = Content.Load<Texture2D>("Intro/intro_131");
                intro_132 = Content.Load<Texture2D>("Intro/intro_132");
                intro_133 = Content.Load<Texture2D>("Intro/intro_133");
                intro_134 = Content.Load<Texture2D>("Intro/intro_134");
                intro_135 = Content.Load<Texture2D>("Intro/intro_135");
                intro_136 = Content.Load<Texture2D>("Intro/intro_136");
                intro_137 = Content.Load<Texture2D>("Intro/intro_137");
                intro_138 = Content.Load<Texture2D>("Intro/intro_138");
                intro_139 = Content.Load<Texture2D>("Intro/intro_139");
                intro_171 = Content.Load<Texture2D>("Intro/intro_171");
                intro_176 = Content.Load<Texture2D>("Intro/intro_176");
                intro_181 = Content.Load<Texture2D>("Intro/intro_181");
                intro_186 = Content.Load<Texture2D>("Intro/intro_186");
                intro_191 = Content.Load<Texture2D>("Intro/intro_191");
                intro_196 = Content.Load<Texture2D>("Intro/intro_196");
                intro_201 = Content.Load<Texture2D>("Intro/intro_201");
                intro_206 = Content.Load<Texture2D>("Intro/intro_206");
                intro_211 = Content.Load<Texture2D>("Intro/intro_211");
                intro_216 = Content.Load<Texture2D>("Intro/intro_216");
                intro_221 = Content.Load<Texture2D>("Intro/intro_221");
                intro_226 = Content.Load<Texture2D>("Intro/intro_226");
                intro_231 = Content.Load<Texture2D>("Intro/intro_231");
                intro_236 = Content.Load<Texture2D>("Intro/intro_236");
                intro_241 = Content.Load<Texture2D>("Intro/intro_241");
                intro_246 = Content.Load<Texture2D>("Intro/intro_246-274");
            }
        }

        protected override void LoadContent()
        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            CloudsMap1 = Content.Load<Texture2D>("Clouds/cloud1");
            CloudsMap5 = Content.Load<Texture2D>("Clouds/ground-brown");
            SkyMap = Content.Load<Texture2D>("Clouds/mount_3200");


            load_intro();


            LoadContent_Menu();
            LoadContent_Alphabet();
            LoadContentSound();

        }








    }
}
