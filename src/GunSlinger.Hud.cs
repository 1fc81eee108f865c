/*
 * Draws the heads-up display, the intro animation and the menu screens for the game class, all
 * through the shared spriteBatch. Draw_InfoBars runs a frame-counted rotation of bottom bars. The
 * info bar is shown for 240 frames, then the help, level or second info bar takes over for 120
 * frames, chosen by SeqInfo, and hands back to the info bar. Each swap is a 30-frame slide in
 * which the new bar rises over the old one. The bar and digit helpers only call spriteBatch.Draw,
 * so they must run between a Begin and End made elsewhere, while Draw_Menu opens and closes its
 * own batch.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;

#endregion

namespace GunSlinger
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Call once per frame. The active countdown is decremented here, so the rotation speed is
        /// tied to the draw rate. The info-bar block runs before the others, so a bar started when
        /// the info bar expires is already drawn and counted down in that same frame.
        /// </summary>
        void Draw_InfoBars()
        {
            if(timeToShowInfobar > 0)
            {
                slide_infobar();
                timeToShowInfobar--;
                // When the info bar's time runs out, SeqInfo picks the next bar. 0 gives the help
                // bar and moves to 1. 1 gives the help bar on boss levels or the level bar
                // otherwise, and moves to 2. Any other value gives the second info bar and moves
                // back to 0. The full cycle is info, help, info, help or level, info, info2, and
                // then it repeats.
                if(timeToShowInfobar <=0 )
                  {
                      if(SeqInfo == 0)
                      {
                      timeToShowHelpbar = 120; SeqInfo = 1;
                      }
                      else if (SeqInfo == 1)
                      {
                          if(IsBossLevel)
                          {
                          timeToShowHelpbar = 120;
                          }
                          else
                          {
                            timeToShowLevelbar = 120;
                          }
                          SeqInfo = 2;
                      }
                      else 
                      {
                          timeToShowInfobar2 = 120; SeqInfo = 0;
                      }
                  }
            }

             // Each secondary bar, once its 120 frames are spent, restarts the info bar at 240.
             // The info bar is therefore always the bar shown between any two of the others.
             if(timeToShowHelpbar > 0)
            {
                slide_Helpbar();
                timeToShowHelpbar--;
                if(timeToShowHelpbar <=0 )
                  {
                      timeToShowInfobar = 240;
                  }
            }

            if(timeToShowLevelbar > 0)
            {
                 slide_Levelbar();
                timeToShowLevelbar--;
                if(timeToShowLevelbar <=0 )
                  {
                      timeToShowInfobar = 240;
                  }
            }

               if(timeToShowInfobar2 > 0)
            {
                  slide_Infobar2();
                timeToShowInfobar2--;
                if(timeToShowInfobar2 <=0 )
                  {
                      timeToShowInfobar = 240;
                  }
            }
        }

        /// <summary>
        /// Draws the main status bar: a 1280x130 strip whose top is at y 590 plus Height, six ammo
        /// slots, a life display in stars and a six-digit score. Height is the slide offset, and 0
        /// is the resting position.
        /// </summary>
        void Draw_InfoBar(int Height)
        {
            spriteBatch.Draw(InfoBar, 
                      new Rectangle(0, 590+Height, 1280, 130), 
                     Color.White);

                        // The ammo slots are 22 px apart from x 361. The first Rounds slots are
                        // lit and the rest dark, so a Rounds value of 6 or more lights all of
                        // them.
                        for(int i=0; i<6; i++)
                            {
                                if(i < Rounds)
                                {
                                spriteBatch.Draw(RoundLight, 
                                 new Rectangle(361+i*22, 619+Height, 18, 63), 
                                Color.White);
                                }
                                else
                                {
                                 spriteBatch.Draw(RoundDark, 
                                 new Rectangle(361+i*22, 619+Height, 18, 63), 
                                Color.White);   
                                }
                            }

                            // Each big star stands for five life points. It lights only when life
                            // is strictly greater than its group's top value. With PlayerLife 12,
                            // stars 0 and 1 light because 5 and 10 are less than 12, and star 2
                            // stays dark because 15 is not.
                            for(int i=0; i<3; i++)
                            {
                                if( (i+1)*5 < PlayerLife )
                                {
                                spriteBatch.Draw(BigStarLight, 
                                 new Rectangle(694+i*43, 617+Height, 43, 40), 
                                Color.White);
                                }
                                else
                                {
                                 spriteBatch.Draw(BigStarDark, 
                                 new Rectangle(694+i*43, 617+Height, 43, 40), 
                                Color.White);   
                                }
                            }

                            // The small stars show the remainder, which is PlayerLife mod 5. When
                            // that remainder is 0 and life is above 0, the last group is shown as
                            // five small stars instead of another big star. So 10 draws one big
                            // star and five small ones, 12 draws two big and two small, and 0
                            // draws nothing lit. The most this can show is 20, as three big stars
                            // and five small ones.
                            int MyPlayerLightStar = PlayerLife - (5*(PlayerLife/5));

                            if(MyPlayerLightStar == 0 && PlayerLife > 0)
                                MyPlayerLightStar = 5;

                           for(int i=0; i<5; i++)
                            {
                                if( i < MyPlayerLightStar )
                                {
                                spriteBatch.Draw(starLight, 
                                 new Rectangle(689+i*26, 657+Height, 27, 26), 
                                Color.White);
                                }
                                else
                                {
                                 spriteBatch.Draw(starDark, 
                                 new Rectangle(689+i*26, 657+Height, 27, 26), 
                                Color.White);   
                                }
                            }


                           // The score is drawn one digit per 26 px slot from x 990, from the
                           // hundred-thousands digit at row 1 to the ones digit at row 6. Leading
                           // zeros are drawn, so a score of 450 reads 000450.
                           spriteBatch.Draw(GetNumText(1, PlayerScore), 
                                 new Rectangle(990, 622+Height, 26, 57), 
                                Color.White);   

                           spriteBatch.Draw(GetNumText(2, PlayerScore), 
                                 new Rectangle(1016, 622+Height, 26, 57), 
                                Color.White);   

                           spriteBatch.Draw(GetNumText(3, PlayerScore), 
                                 new Rectangle(1042, 622+Height, 26, 57), 
                                Color.White);   

                           spriteBatch.Draw(GetNumText(4, PlayerScore), 
                                 new Rectangle(1068, 622+Height, 26, 57), 
                                Color.White);   

                           spriteBatch.Draw(GetNumText(5, PlayerScore), 
                                 new Rectangle(1094, 622+Height, 26, 57), 
                                Color.White);

                           spriteBatch.Draw(GetNumText(6, PlayerScore), 
                                 new Rectangle(1120, 622+Height, 26, 57), 
                                Color.White);
            
        }

        /// <summary>
        /// While the level bar's countdown is above 90, which covers its first 30 of 120 frames,
        /// the info bar is drawn at rest behind it. The level bar slides up over it by an offset of
        /// (30 - (120 - t)) * 6. That offset is 180 at t=120 and 6 at t=91. From t=90 the level bar
        /// is drawn alone at offset 0.
        /// </summary>
        void slide_Levelbar()
        {
           int BarHeight = 0;
            if(timeToShowLevelbar > 90)
            Draw_InfoBar(0);

            if(timeToShowLevelbar > 90)
            {
            BarHeight = (30 - (120 - timeToShowLevelbar)) * 6;
             Draw_LevelBar(BarHeight);
            }
            else
            {
                Draw_LevelBar(0);
            }

        }

        /// <summary>
        /// This works like the other slide methods over the first 30 of the info bar's 240 frames.
        /// The bar underneath is the one that just finished, worked out from SeqInfo, which has
        /// already been advanced. A value of 2 means help or level depending on IsBossLevel, 1
        /// means help, and anything else means the second info bar.
        /// </summary>
        void slide_infobar()
        {
            int BarHeight = 0;
            if(timeToShowInfobar > 210)
            {
                if(SeqInfo == 2)
                {
                   if(IsBossLevel) 
                   Draw_HelpBar(0); 
                   else             
                   Draw_LevelBar(0);
                }
                else if(SeqInfo == 1)
                {
                   Draw_HelpBar(0);
                }
                else 
                    Draw_InfoBar2(0);

            }
            if(timeToShowInfobar > 210)
            {
            // The offset goes from (30-0)*6=180 at t=240 down to 6 at t=211, so the info bar rises
            // 6 px per frame from 180 px below its resting y of 590.
            BarHeight = (30 - (240 - timeToShowInfobar)) * 6;
             Draw_InfoBar(BarHeight);
            }
            else
            {
                Draw_InfoBar(0);
            }

        }
        
        /// <summary>
        /// This is the same 30-frame slide pattern as slide_Levelbar, with the help bar rising over
        /// the resting info bar.
        /// </summary>
        void slide_Helpbar()
        {
            int BarHeight = 0;
            if(timeToShowHelpbar > 90)
            Draw_InfoBar(0);

            if(timeToShowHelpbar > 90)
            {
            BarHeight = (30 - (120 - timeToShowHelpbar)) * 6;
             Draw_HelpBar(BarHeight);
            }
            else
            {
                Draw_HelpBar(0);
            }

        }

         /// <summary>
         /// This is the same 30-frame slide pattern, with the second info bar rising over the
         /// resting info bar.
         /// </summary>
         void slide_Infobar2()
        {
            int BarHeight = 0;
            if(timeToShowInfobar2 > 90)
            Draw_InfoBar(0);

            if(timeToShowInfobar2 > 90)
            {
                BarHeight = (30 - (120 - timeToShowInfobar2)) * 6;
                Draw_InfoBar2(BarHeight);
            }
            else
            {
                Draw_InfoBar2(0);
            }
        }

        /// <summary>
        /// Uses integer percent with truncation, so 7 killed out of 9 gives 700/9 = 77. Because
        /// this is integer division, a BanditsAll of 0 throws DivideByZeroException.
        /// </summary>
        int Calc_LevelPerc()
        {
            return (BanditsKilled*100) / BanditsAll;
        }

        /// <summary>
        /// Draws the level bar with the fastest-kill time and the kill percentage. The percentage
        /// is split into hundreds, tens and ones, drawn in 26 px slots starting at x 507, and
        /// followed by a percent glyph.
        /// </summary>
        void Draw_LevelBar(int BarHeight)
        {
             spriteBatch.Draw(InfoLevelBar, 
                      new Rectangle(0, 590+BarHeight, 1280, 130), 
                     Color.White);
             //Show Level nn:nn:nn
             show_level_time(BarHeight);
             //show Gold precents
             
             int Perc = Calc_LevelPerc();

             // Example: 77 splits into hundreds 0, tens 7 and ones 7.
             int hundreds = Perc / 100;
             int tenth = (Perc - (hundreds * 100)) / 10;
             int first = Perc - (hundreds * 100) - tenth * 10;

             int StartPos = 507;

             // Leading zeros are hidden, but their slots are still skipped. That keeps the ones
             // digit fixed at x 559 and the percent sign at x 585. So 7% draws a lone 7 at 559,
             // while 100% draws 1, 0 and 0.
             if(hundreds > 0)
                 show_num(StartPos, 622+BarHeight, 26, 57, hundreds);

             StartPos += 26;

             if(tenth > 0 || hundreds > 0)
                 show_num(StartPos, 622+BarHeight, 26, 57, tenth);

             StartPos += 26;

             // The ones digit is always drawn, so 0% shows a single 0.
             show_num(StartPos, 622+BarHeight, 26, 57, first);

             // After three slots StartPos is 507 + 78 = 585, which is where the percent glyph
             // goes.
             StartPos += 26;

             //Show Last Perc
             spriteBatch.Draw(GoldPerc, 
                      new Rectangle(StartPos, 622+BarHeight, 26, 57), 
                     Color.White);  
        }
        /// <summary>
        /// Draws Statistic.FastestKill from x 978 as up to two digits, a half-width dot, then two
        /// more digits. The value's own ones digit is dropped: 12345 is split into 1, 2, 3 and 4
        /// and is drawn as 12.34.
        /// </summary>
        void show_level_time(int BarHeight)
        {
            int myX = 978; int myY = 622+BarHeight; int myW = 26; int myH = 57;

            // A value of 9999999 or more is taken as having no time recorded, and three half-width
            // dots are drawn in place of the number.
            if(Statistic.FastestKill < 9999999)
            {
            int tenSeconds = Statistic.FastestKill / 10000;
            int seconds = (Statistic.FastestKill  - tenSeconds * 10000) / 1000;
            int tenths = (Statistic.FastestKill  - tenSeconds * 10000 - seconds * 1000) / 100;
            int hundredths = (Statistic.FastestKill  - tenSeconds * 10000 - seconds * 1000 - tenths*100) / 10;

            if(tenSeconds > 0)
                 show_num(myX, myY, myW, myH, tenSeconds);
                 // This advance is outside the if, so it always runs. A zero leading digit leaves
                 // a blank slot, which keeps the dot and later digits in fixed positions.
                 myX += myW;

            show_num(myX, myY, myW, myH, seconds);
                 myX += myW;

            spriteBatch.Draw(GoldDot, 
                      new Rectangle(myX, myY, myW/2, myH), 
                     Color.White);   
                myX += myW/2; 

                show_num(myX, myY, myW, myH, tenths);
                    myX += myW;
                    
                show_num(myX, myY, myW, myH, hundredths);
            
            }
            else
            {
                spriteBatch.Draw(GoldDot, 
                      new Rectangle(myX, myY, myW/2, myH), 
                     Color.White); 
                     myX += myW/2;

                spriteBatch.Draw(GoldDot, 
                      new Rectangle(myX, myY, myW/2, myH), 
                     Color.White);   
                     myX += myW/2;

                spriteBatch.Draw(GoldDot, 
                      new Rectangle(myX, myY, myW/2, myH), 
                     Color.White); 
            }
        }
        
        /// <summary>
        /// Draws the help bar: a control hint, the difficulty label and the music state, each
        /// offset by BarHeight for sliding.
        /// </summary>
        void Draw_HelpBar(int BarHeight)
        {
             spriteBatch.Draw(InfoHelpBar, 
                      new Rectangle(0, 590+BarHeight, 1280, 130), 
                     Color.White);

                    // Boss levels show the hide hint and every other level shows the reload hint,
                    // both in the same 121x42 spot.
                    if(IsBossLevel)
                    {
                    spriteBatch.Draw(HelpHide, 
                      new Rectangle(492, 650+BarHeight, 121, 42), 
                     Color.White);
                    }
                    else
                    {
                        spriteBatch.Draw(HelpReload, 
                      new Rectangle(492, 650+BarHeight, 121, 42), 
                     Color.White);
                    }

                    // Only DifficultyCoef values 1 to 4 have a label. Any other value leaves the
                    // label area empty.
                    if(DifficultyCoef == 1)
                    spriteBatch.Draw(HelpDifEasy, 
                      new Rectangle(488, 612+BarHeight, 133, 42), 
                     Color.White);

                     if(DifficultyCoef == 2)
                    spriteBatch.Draw(HelpDifNormal, 
                      new Rectangle(488, 612+BarHeight, 133, 42), 
                     Color.White);

                      if(DifficultyCoef == 3)
                    spriteBatch.Draw(HelpDifHard, 
                      new Rectangle(488, 612+BarHeight, 133, 42), 
                     Color.White);

                      if(DifficultyCoef == 4)
                    spriteBatch.Draw(HelpDifIns, 
                      new Rectangle(488, 612+BarHeight, 133, 42), 
                     Color.White);

                    // The music icon shows either the on state or the off state, according to
                    // MusicIsOn.
                    if(MusicIsOn)
                    spriteBatch.Draw(HelpMusicOn, 
                      new Rectangle(920, 612+BarHeight, 62, 42), 
                     Color.White);
                    else
                    spriteBatch.Draw(HelpMusicOff, 
                      new Rectangle(920, 612+BarHeight, 62, 42), 
                     Color.White);                    

        }

        void Draw_InfoBar2(int BarHeight)
        {
            spriteBatch.Draw(InfoLevelBar2, 
                      new Rectangle(0, 590+BarHeight, 1280, 130), 
                     Color.White);
        }
        
         /// <summary>
         /// Maps a character to its glyph texture. Every if is tested in turn, and since the keys
         /// are distinct at most one of them matches. Any character without a case returns null,
         /// which includes lowercase letters, spaces and 'J', for which there is no case.
         /// </summary>
         Texture2D GetLetter(char Str)
        {
            Texture2D letr = null;

            // The digits use the StatNum textures, not the Num textures that the score uses.
            if(Str == '0') letr = StatNum0;
            if(Str == '1') letr = StatNum1;
            if(Str == '2') letr = StatNum2;
            if(Str == '3') letr = StatNum3;
            if(Str == '4') letr = StatNum4;
            if(Str == '5') letr = StatNum5;
            if(Str == '6') letr = StatNum6;
            if(Str == '7') letr = StatNum7;
            if(Str == '8') letr = StatNum8;
            if(Str == '9') letr = StatNum9;
            if(Str == 'A') letr = LetA;
            if(Str == 'B') letr = LetB;
            if(Str == 'C') letr = LetC;
            if(Str == 'D') letr = LetD;
            if(Str == 'E') letr = LetE;
            if(Str == 'F') letr = LetF;
            if(Str == 'G') letr = LetG;
            if(Str == 'H') letr = LetH;
            if(Str == 'I') letr = LetI;
            if(Str == 'K') letr = LetK;
            if(Str == 'L') letr = LetL;
            if(Str == 'M') letr = LetM;
            if(Str == 'N') letr = LetN;
            if(Str == 'O') letr = LetO;
            if(Str == 'P') letr = LetP;
            if(Str == 'Q') letr = LetQ;
            if(Str == 'R') letr = LetR;
            if(Str == 'S') letr = LetS;
            if(Str == 'T') letr = LetT;
            if(Str == 'U') letr = LetU;
            if(Str == 'V') letr = LetV;
            if(Str == 'W') letr = LetW;
            if(Str == 'X') letr = LetX;
            if(Str == 'Y') letr = LetY;
            if(Str == 'Z') letr = LetZ;
            if(Str == ':') letr = LetColon;
            if(Str == '.') letr = LetDot;
            if(Str == ';') letr = LetSemicolon;
            // Both slash characters reuse the dot texture.
            if(Str == '/') letr = LetDot;
            if(Str == '\\') letr = LetDot;
            if(Str == ',') letr = LetComa;

            return letr;
         
        }

        /// <summary>
        /// Returns the StatNum texture for 0 to 9 and null for any other value, including negative
        /// numbers.
        /// </summary>
        Texture2D GetStatNum(int Num)
        {

              if(Num == 0)
               return StatNum0;

               if(Num == 1)
               return StatNum1;
               
               if(Num == 2)
               return StatNum2;
               
               if(Num == 3)
               return StatNum3;
               
               if(Num == 4)
               return StatNum4;
               
               if(Num == 5)
               return StatNum5;
               
               if(Num == 6)
               return StatNum6;
               
               if(Num == 7)
               return StatNum7;

               if(Num == 8)
               return StatNum8;
               
               if(Num == 9)
               return StatNum9;

               return null;
        }

       

        /// <summary>
        /// Returns the texture for one digit of a six-digit number, where Row 1 is the
        /// hundred-thousands digit and Row 6 is the ones digit. A Row outside 1 to 6 leaves
        /// GetDigit at 0 and returns the zero texture.
        /// </summary>
        Texture2D GetNumText(int Row, int Number)
        { 
            Texture2D letr = null;

            int hundred_thousand, ten_thousand, thousand, hundreds, tens, ones;

            int GetDigit = 0;
         
            // Each digit is found by removing the higher place values and then dividing. For
            // 123456 this gives 1, 2, 3, 4, 5 and 6. At 1,000,000 or more the first digit is 10 or
            // higher, and a negative Number gives negative digits.
            hundred_thousand = Number / 100000;
            ten_thousand = (Number - 100000 * hundred_thousand) / 10000;
            thousand = (Number - 100000 * hundred_thousand - 10000 * ten_thousand) / 1000;
            hundreds = (Number - 100000 * hundred_thousand - 10000 * ten_thousand - 1000 * thousand) / 100;
            tens = (Number - 100000 * hundred_thousand - 10000 * ten_thousand - 1000 * thousand - 100 * hundreds) / 10;
            ones = Number - 100000 * hundred_thousand - 10000 * ten_thousand - 1000 * thousand - 100 * hundreds - 10 * tens;

         
            if(Row == 1) GetDigit = hundred_thousand;
            if(Row == 2) GetDigit = ten_thousand;
            if(Row == 3) GetDigit = thousand;
            if(Row == 4) GetDigit = hundreds;
            if(Row == 5) GetDigit = tens;
            if(Row == 6) GetDigit = ones;

            // Only digit values 0 to 9 are matched. Anything else leaves letr null, and null is
            // what gets returned.
            if(GetDigit == 0)
            letr = Num0;

            if(GetDigit == 1)
            letr = Num1;

            if(GetDigit == 2)
            letr = Num2;

            if(GetDigit == 3)
            letr = Num3;

            if(GetDigit == 4)
            letr = Num4;

            if(GetDigit == 5)
            letr = Num5;

            if(GetDigit == 6)
            letr = Num6;

            if(GetDigit == 7)
            letr = Num7;

            if(GetDigit == 8)
            letr = Num8;

            if(GetDigit == 9)
            letr = Num9;

            return letr;


        }
        
        void Draw_Statistics()
        {
         }



        void Draw_StartIntro(Rectangle fullscreen)
        {
        }
        /// <summary>
        /// Draws one frame of the intro, chosen by IntroFrame, over the given rectangle. It then
        /// draws a mist sprite scrolling across on top. The picture is stepped through held images
        /// and alpha fades that each start from intro_0.
        /// </summary>
        void Draw_Intro(Rectangle fullscreen)
        {
            int fade = 0;
            // Frames 0 to 22 show intro_0 unchanged.
            if(IntroFrame < 23)
            {
            spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White);


            }
            
            // Frames 23 to 29 fade intro_29 in over intro_0 with an alpha of (IntroFrame - 22) *
            // 40. That is 40 at frame 23, and the 280 reached at frame 29 is capped to 255.
            if(IntroFrame > 22 && IntroFrame < 30 )
            {
             spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White);
            fade = (IntroFrame - 22) * 40;
            if(fade > 255)
                fade = 255;
            spriteBatch.Draw(intro_29, 
                      fullscreen, 
                     new Color(255,255,255,fade));
            }
            if(IntroFrame > 29 && IntroFrame < 53)
            {
            spriteBatch.Draw(intro_29, 
                      fullscreen, 
                     Color.White);
            }
            
             // Frames 53 to 59 fade intro_49 in over intro_0, not over intro_29, at 40 alpha per
             // frame. Frames 30 to 52 before this hold intro_29 at full colour.
             if(IntroFrame > 52 && IntroFrame < 60)
            {
             spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White);

            fade = (IntroFrame - 52) * 40;
            if(fade > 255)
                fade = 255;

            spriteBatch.Draw(intro_49, 
                      fullscreen, 
                     new Color(255,255,255,fade));
            }

           // Each following fade uses its own step. intro_58 gets 30 per frame over frames 60 to
           // 68, and intro_66 gets 35 per frame over frames 69 to 79. Both are capped at 255.
           if(IntroFrame > 59 && IntroFrame < 69)
            {
            spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White); 

             fade = (IntroFrame - 59) * 30;
            if(fade > 255)
                fade = 255;

            spriteBatch.Draw(intro_58, 
                      fullscreen, 
                     new Color(255,255,255,fade));
            }

            if(IntroFrame > 68 && IntroFrame < 80)
            {
                 spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White);  

            fade = (IntroFrame - 68) * 35;
            if(fade > 255)
                fade = 255;

            spriteBatch.Draw(intro_66, 
                      fullscreen, 
                     new Color(255,255,255,fade));
            }

            if(IntroFrame > 79 && IntroFrame < 91)
            {
                    spriteBatch.Draw(intro_0, 
                      fullscreen, 
                     Color.White);
            // The count starts at frame 80, so intro_76 starts fully transparent. It reaches only
            // 250 at frame 90, which means the cap never applies here.
            fade = (IntroFrame - 80) * 25;
            if(fade > 255)
                fade = 255;

            spriteBatch.Draw(intro_76, 
                      fullscreen, 
                     new Color(255,255,255,fade));
            }
            // Frames 91 to 134 hold intro_76.
            if(IntroFrame > 90 && IntroFrame < 135)
            {
                     spriteBatch.Draw(intro_76, 
                      fullscreen, 
                     Color.White);
            }
            if(IntroFrame > 134 && IntroFrame < 145)
            {
            // Frames 135 to 144 map to i values 130 to 139 and play intro_130 through intro_139,
            // one image per frame.
            int i = IntroFrame - 5 ;

            switch(i)
            {
            case 130: spriteBatch.Draw(intro_130, 
                      fullscreen, 
                     Color.White); break;

            case 131: spriteBatch.Draw(intro_131, 
                      fullscreen, 
                     Color.White); break;

            case 132: spriteBatch.Draw(intro_132, 
                      fullscreen, 
                     Color.White); break;

            case 133: spriteBatch.Draw(intro_133, 
                      fullscreen, 
                     Color.White); break;

            case 134: spriteBatch.Draw(intro_134, 
                      fullscreen, 
                     Color.White); break;

            case 135: spriteBatch.Draw(intro_135, 
                      fullscreen, 
                     Color.White); break;

            case 136: spriteBatch.Draw(intro_136, 
                      fullscreen, 
                     Color.White); break;

            case 137: spriteBatch.Draw(intro_137, 
                      fullscreen, 
                     Color.White); break;

            case 138: spriteBatch.Draw(intro_138, 
                      fullscreen, 
                     Color.White); break;

            case 139: spriteBatch.Draw(intro_139, 
                      fullscreen, 
                     Color.White); break;   
            }
            }
            if(IntroFrame > 144)
            {
                // From frame 145 the image changes every 5 frames: i = (IntroFrame - 5) / 5. Frame
                // 145 gives 28, so intro_139 is held until frame 174, which gives 33.
                int i = (IntroFrame - 5)/5 ;

                switch(i)
               {
                case 24: 
                case 25: 
                case 26: 
                case 27: 
                case 28: 
                case 29: 
                case 30: 
                case 31: 
                case 32: 
                case 33: spriteBatch.Draw(intro_139, fullscreen, Color.White); break;      
                // From i=34 onward there is one new image per step. Frames 175 to 179 show
                // intro_171 and frames 245 to 249 show intro_241.
                case 34: spriteBatch.Draw(intro_171, fullscreen, Color.White); break;
                case 35: spriteBatch.Draw(intro_176, fullscreen, Color.White); break;
                case 36: spriteBatch.Draw(intro_181, fullscreen, Color.White); break;
                case 37: spriteBatch.Draw(intro_186, fullscreen, Color.White); break;
                case 38: spriteBatch.Draw(intro_191, fullscreen, Color.White); break;
                case 39: spriteBatch.Draw(intro_196, fullscreen, Color.White); break;
                case 40: spriteBatch.Draw(intro_201, fullscreen, Color.White); break;
                case 41: spriteBatch.Draw(intro_206, fullscreen, Color.White); break;
                case 42: spriteBatch.Draw(intro_211, fullscreen, Color.White); break;
                case 43: spriteBatch.Draw(intro_216, fullscreen, Color.White); break;
                case 44: spriteBatch.Draw(intro_221, fullscreen, Color.White); break;
                case 45: spriteBatch.Draw(intro_226, fullscreen, Color.White); break;
                case 46: spriteBatch.Draw(intro_231, fullscreen, Color.White); break;
                case 47: spriteBatch.Draw(intro_236, fullscreen, Color.White); break;
                case 48: spriteBatch.Draw(intro_241, fullscreen, Color.White); break;
                // i from 49 to 63 covers frames 250 to 324 and holds intro_246. From frame 325 the
                // switch matches nothing and no picture is drawn, only the mist.
                case 49:
                case 50:
                case 51:
                case 52:
                case 53:
                case 54:
                case 55:
                case 56:
                case 57:
                case 58:
                case 59:
                case 60:
                case 61:
                case 62:
                case 63: spriteBatch.Draw(intro_246, fullscreen, Color.White); break;   
                }
            }

            //sprite mist animation

            spriteBatch.Draw(intro_mist, new Vector2(IntroFrame * 10 - 1000, fullscreen.Y), Color.White);

            // The mist moves 10 px per frame and starts 1000 px to the left. After frame 100 a
            // second copy follows 2000 px behind it, at x = -1990 for frame 101.
            if(IntroFrame > 100)
                spriteBatch.Draw(intro_mist, new Vector2(IntroFrame * 10 - 3000, fullscreen.Y), Color.White);
        }


        /// <summary>
        /// Draws every non-gameplay screen in a single Deferred, AlphaBlend batch, and does nothing
        /// while GameScreenActive is set.
        /// </summary>
        void Draw_Menu()
        {
            if (!GameScreenActive)
            {
                Viewport viewport = this.graphics.GraphicsDevice.Viewport;


                Rectangle fullscreen = new Rectangle(0, 0,viewport.Width, viewport.Height);
                // TransitionAlpha and TransitionAlpha1 are read once per call and passed to the
                // screen helpers as fade levels.
                byte fade = TransitionAlpha;
                byte fade1 = TransitionAlpha1;
            
                spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);

            // Each screen flag is tested on its own, so more than one screen can be drawn in a
            // frame. Screens later in this list are drawn on top of earlier ones.
            if (ScreenWinActive)
            {
                spriteBatch.Draw(WinTexture, 
                      fullscreen, 
                     Color.White);

                Draw_Statistics();
            }


            if (ScreenCredits)
            {
                spriteBatch.Draw(CreditTexture, 
                      fullscreen, 
                     Color.White);
            }


            if(ScreenLostActive)
            {
                spriteBatch.Draw(LostTexture, 
                      fullscreen, 
                     Color.White);

                Draw_Statistics();
            }

            if(ScreenIntroActive)
            {
                Draw_Intro(fullscreen);
            }
            // Draw the background
            if (ScreenTitleActive && TitleTexture != null)
            {
                spriteBatch.Draw(TitleTexture, 
                      fullscreen, 
                     Color.White);
                
                // The title prompt is tinted a warm yellow, and the current transition fade is
                // used as its alpha.
                spriteBatch.Draw(MenuButton_Title2, new Vector2(509, 587),
                                           new Color(255, 250, 205, (int)fade));
            }


            // Draw the Menu
            if(ScreenMenuActive)
            {
                spriteBatch.Draw(MenuTexture, 
                      fullscreen, 
                     Color.White);

                // Each menu button's highlight overlay is drawn only while its fade is below 255.
                // The buttons sit 85 px apart from y 105.
                if(Menu1fade < 255)
                spriteBatch.Draw(MenuButton_NewGame2, new Vector2(369, 105),
                                            new Color(255, 255, 255, Menu1fade));
                if(Menu2fade < 255)
                spriteBatch.Draw(MenuButton_Continue2, new Vector2(369, 190),
                                            new Color(255, 255, 255, Menu2fade));
                if(Menu3fade < 255)
                spriteBatch.Draw(MenuButton_Help2, new Vector2(369, 275),
                                            new Color(255, 255, 255, Menu3fade));
                if(Menu4fade < 255)
                spriteBatch.Draw(MenuButton_Exit2, new Vector2(369, 360),
                                            new Color(255, 255, 255, Menu4fade));
                if(Menu5fade < 255)
                spriteBatch.Draw(MenuButton_Scores2, new Vector2(369, 445),
                                            new Color(255, 255, 255, Menu5fade));
                // The purchase button exists only while Guide.IsTrialMode reports a trial.
                if (Guide.IsTrialMode && Menu6fade < 255)
                spriteBatch.Draw(MenuButton_Purchase2, new Vector2(369, 530),
                                            new Color(255, 255, 255, Menu6fade));
                
                DrawMessage();
            }
            //Draw ScreenStatisticActive
            if(ScreenStatisticActive)
            {
                DrawScreen_Statistic(fullscreen, fade, fade1);
            }
            //Draw Pause Screen
            if( ScreenPauseActive )
            {
              DrawScreen_Pause( fullscreen, fade, fade1);
            }

            if(ScreenScoresActive)
            {
                DrawScreen_Scores(fullscreen, fade, fade1);
            }
            if(ScreenHelpActive)
            {
                DrawScreen_Help(fullscreen, fade, fade1);
            }
            
             if(ScreenLevelSelectActive)
            {
                DrawScreen_LevelSelect(fullscreen, fade, fade1);
            }

            if(ScreenOptionActive)
            {
                DrawScreen_OptionSelect(fullscreen, fade, fade1);
            }

            if (ScreenLoadingActive)
            {
                DrawScreen_LoadingSelect(fullscreen);
            }

            // This End closes the Begin above and submits every draw made inside the menu block,
            // including those made by the helper screens.
            spriteBatch.End();

            }
           
        }


            /// <summary>
            /// Draws the loading screen and a 22-slot progress row of bullets, spaced 20 px apart
            /// from x 416. The first NextStepLoad slots use Bullet1 and the rest use Bullet2, so a
            /// value of 5 gives 5 and 17.
            /// </summary>
            void DrawScreen_LoadingSelect(Rectangle fullscreen)
            {
                spriteBatch.Draw(LoadingTexture, 
                      fullscreen, 
                     Color.White);

                for (int i = 0; i < NextStepLoad; i++)
                {
                    spriteBatch.Draw(Bullet1, new Vector2(416 + i * 20, 544),
                                            Color.White);
                }

                for (int i = NextStepLoad; i < 22; i++)
                {
                    spriteBatch.Draw(Bullet2, new Vector2(416 + i * 20, 544),
                                            Color.White);
                }


            }
              /// <summary>
              /// Draws the statistics background and then nine values, one per row, at fixed y
              /// positions from 206 to 513, starting with the score and the number of bad guys
              /// dead.
              /// </summary>
              void DrawScreen_Statistic(Rectangle fullscreen, byte fade, byte fade1)
              {
                 spriteBatch.Draw(StatTexture, 
                      fullscreen, 
                     Color.White);

                DrawScreen_StatisticNumbers(PlayerScore, 206, true);
                DrawScreen_StatisticNumbers(Statistic.BadGuysDead, 245, true);
                DrawScreen_StatisticNumbers(Statistic.TimeFinishLevel, 283, true);
                DrawScreen_StatisticNumbers(Statistic.FastestKill, 321, false);
                // The averages are passed through an int cast, while the other statistics are
                // passed as they are.
                DrawScreen_StatisticNumbers((int)Statistic.AvgKill, 360, false);
                DrawScreen_StatisticNumbers(Statistic.FastestKill10, 398, false);
                DrawScreen_StatisticNumbers((int)Statistic.AvgKill10, 437, false);
                DrawScreen_StatisticNumbers(Statistic.FastestKill30, 475, false);
                DrawScreen_StatisticNumbers((int)Statistic.AvgKill30, 513, false);


                
            }



        

    }
}
