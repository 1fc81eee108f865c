/*
 * Draws the game's menu screens, the high-score table and numeric statistics as textured sprites
 * through the shared spriteBatch, so each method here expects a batch already begun by its caller.
 * Numbers flow from DrawScreen_StatisticNumbers, which splits an integer into decimal digits, to a
 * PrintScreen_StatisticNumbers variant that places one glyph per digit, stepping by GetSizeNum's
 * narrow or wide width. The scores screen slices hiscoreText into pages of eight and hands each
 * '|'-separated line to DrawScoreRow, which lays out rank, name, a dotted leader and the score.
 * Menu screens draw a full-screen background, then tint highlight images with the MenuNfade bytes,
 * where 255 suppresses the overlay.
 */
using System.Linq;
using System.IO.Compression;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SkinnedModel;
using System;

namespace GunSlinger
{
    public partial class GunSlinger : Game
    {
        /// <summary>
        /// Draws up to six digits, most significant first, left-aligned at x 864 with leading zeros
        /// suppressed. Once any nonzero digit appears, later zeros are drawn too, and an all-zero
        /// input draws nothing. Example: 1050 arrives as 0,0,1,0,5,0. The 1 lands at 864, the 0 at
        /// 873 because a 1 is 9 wide, the 5 at 886 and the last 0 at 899.
        /// </summary>
        private void PrintScreen_StatisticNumbers_whole(int top, int Num1, int Num2, int Num3, int Num4, int Num5, int Num6)
        {
            int left = 864;
            int digit = 0;
            // Becomes true at the first nonzero digit and stays true. This switches drawing on and
            // lets the cursor advance past zeros that follow.
            bool nextFuture = false;
            for (int i = 0; i < 6; i++)
            {
                // Each case first moves the cursor past the previous digit, but only if that digit
                // was drawn, so skipped leading zeros take no space. It then loads the digit for
                // this pass.
                switch (i)
                {
                    case 0:
                        digit = Num1;
                        break;
                    case 1:
                        // Num1 > 0 is the same test as nextFuture here, since only Num1 has been
                        // seen so far.
                        if (Num1 > 0)
                        {
                            left += GetSizeNum(Num1);
                        }
                        digit = Num2;
                        break;
                    case 2:
                        if (Num2 > 0 || nextFuture)
                        {
                            left += GetSizeNum(Num2);
                        }
                        digit = Num3;
                        break;
                    case 3:
                        if (Num3 > 0 || nextFuture)
                        {
                            left += GetSizeNum(Num3);
                        }
                        digit = Num4;
                        break;
                    case 4:
                        if (Num4 > 0 || nextFuture)
                        {
                            left += GetSizeNum(Num4);
                        }
                        digit = Num5;
                        break;
                    case 5:
                        if (Num5 > 0 || nextFuture)
                        {
                            left += GetSizeNum(Num5);
                        }
                        digit = Num6;
                        break;
                }
                if (digit > 0)
                {
                    nextFuture = true;
                }
                if (nextFuture)
                {
                    // Values outside 0 to 9 match no case and leave a blank. The cursor still
                    // advances past them on the next pass, by the 13-pixel width.
                    switch (digit)
                    {
                        case 0:
                            spriteBatch.Draw(StatNum0, new Vector2(left, top), Color.White);
                            break;
                        case 1:
                            spriteBatch.Draw(StatNum1, new Vector2(left, top), Color.White);
                            break;
                        case 2:
                            spriteBatch.Draw(StatNum2, new Vector2(left, top), Color.White);
                            break;
                        case 3:
                            spriteBatch.Draw(StatNum3, new Vector2(left, top), Color.White);
                            break;
                        case 4:
                            spriteBatch.Draw(StatNum4, new Vector2(left, top), Color.White);
                            break;
                        case 5:
                            spriteBatch.Draw(StatNum5, new Vector2(left, top), Color.White);
                            break;
                        case 6:
                            spriteBatch.Draw(StatNum6, new Vector2(left, top), Color.White);
                            break;
                        case 7:
                            spriteBatch.Draw(StatNum7, new Vector2(left, top), Color.White);
                            break;
                        case 8:
                            spriteBatch.Draw(StatNum8, new Vector2(left, top), Color.White);
                            break;
                        case 9:
                            spriteBatch.Draw(StatNum9, new Vector2(left, top), Color.White);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Four-digit variant with fixed steps instead of per-glyph widths. The first two slots
        /// share x 896 because neither case advances, the third sits at 911 and the fourth at 924.
        /// Leading zeros are suppressed the same way as in the six-digit version.
        /// </summary>
        private void PrintScreen_StatisticNumbers_whole_old(int top, int Num1, int Num2, int Num3, int Num4)
        {
            int left = 896;
            int digit = 0;
            bool nextFuture = false;
            for (int i = 0; i < 4; i++)
            {
                switch (i)
                {
                    case 0:
                        digit = Num1;
                        break;
                    case 1:
                        digit = Num2;
                        break;
                    case 2:
                        digit = Num3;
                        left += 15;
                        break;
                    case 3:
                        digit = Num4;
                        left += 13;
                        break;
                }
                if (digit > 0)
                {
                    nextFuture = true;
                }
                if (nextFuture)
                {
                    switch (digit)
                    {
                        case 0:
                            spriteBatch.Draw(StatNum0, new Vector2(left, top), Color.White);
                            break;
                        case 1:
                            spriteBatch.Draw(StatNum1, new Vector2(left, top), Color.White);
                            break;
                        case 2:
                            spriteBatch.Draw(StatNum2, new Vector2(left, top), Color.White);
                            break;
                        case 3:
                            spriteBatch.Draw(StatNum3, new Vector2(left, top), Color.White);
                            break;
                        case 4:
                            spriteBatch.Draw(StatNum4, new Vector2(left, top), Color.White);
                            break;
                        case 5:
                            spriteBatch.Draw(StatNum5, new Vector2(left, top), Color.White);
                            break;
                        case 6:
                            spriteBatch.Draw(StatNum6, new Vector2(left, top), Color.White);
                            break;
                        case 7:
                            spriteBatch.Draw(StatNum7, new Vector2(left, top), Color.White);
                            break;
                        case 8:
                            spriteBatch.Draw(StatNum8, new Vector2(left, top), Color.White);
                            break;
                        case 9:
                            spriteBatch.Draw(StatNum9, new Vector2(left, top), Color.White);
                            break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Draws a value as four integer digits, a dot and two decimals, advancing by each glyph's
        /// width. Each of the first three integer digits is skipped while it and every digit before
        /// it are zero. Num4 is always drawn, so 0.05 arrives as 0,0,0,0,0,5 and shows "0.05".
        /// </summary>
        private void PrintScreen_StatisticNumbers(int top, int Num1, int Num2, int Num3, int Num4, int Num5, int Num6)
        {

            int left = 864;
            if (Num1 > 0)
            {
                spriteBatch.Draw(GetStatNum(Num1), new Vector2(left, top), Color.White);
                left += GetSizeNum(Num1);
            }     
            if (Num2 > 0 || Num1 > 0)
            {    
                spriteBatch.Draw(GetStatNum(Num2), new Vector2(left, top), Color.White);  
                left += GetSizeNum(Num2);  
            }  
            // The OR chain spells out the leading-zero rule: a digit is drawn once it or any digit
            // before it is nonzero.
            if (Num3 > 0 || Num2 > 0 || Num1 > 0)
            {           
                spriteBatch.Draw(GetStatNum(Num3), new Vector2(left, top), Color.White);  
                left += GetSizeNum(Num3);  
            }                      
            spriteBatch.Draw(GetStatNum(Num4), new Vector2(left, top), Color.White);  
            left += GetSizeNum(Num4);              
            // The dot glyph takes a fixed 6 pixels rather than a GetSizeNum width.
            spriteBatch.Draw(LetDot, new Vector2(left, top), Color.White);
            left += 6;            
            spriteBatch.Draw(GetStatNum(Num5), new Vector2(left, top), Color.White);
            left += GetSizeNum(Num5);              
            spriteBatch.Draw(GetStatNum(Num6), new Vector2(left, top), Color.White);     
        }       
        
        /// <summary>
        /// Horizontal advance for a digit glyph: a 1 takes 9 pixels and every other value takes 13.
        /// </summary>
        private int GetSizeNum(int Num)
        {
            if (Num == 1)
            {
                return 9;
            }
            return 13;
        }         
     
        /// <summary>
        /// Fixed-pitch variant starting at x 844. Each of the first three slots is drawn only when
        /// its own digit is nonzero, yet the cursor moves 13 pixels regardless. Skipped digits
        /// therefore leave gaps, and the dot and the two decimals always sit at x 896, 909 and 922.
        /// </summary>
        private void PrintScreen_StatisticNumbers_old(int top, int Num1, int Num2, int Num3, int Num4, int Num5, int Num6)
        {
            int left = 844;

            if (Num1 > 0)
            {        
                spriteBatch.Draw(GetStatNum(Num1), new Vector2(left, top), Color.White);  
            }      
            left += 13;      
            if (Num2 > 0)
            {           
                spriteBatch.Draw(GetStatNum(Num2), new Vector2(left, top), Color.White);  
            }      
            left += 13;        
            if (Num3 > 0)
            {           
                spriteBatch.Draw(GetStatNum(Num3), new Vector2(left, top), Color.White);  
            }        
            left += 13;        
            spriteBatch.Draw(GetStatNum(Num4), new Vector2(left, top), Color.White);  
            left += 13;              
            spriteBatch.Draw(LetDot, new Vector2(left, top), Color.White);
            left += 13;            
            spriteBatch.Draw(GetStatNum(Num5), new Vector2(left, top), Color.White);
            left += 13;              
            spriteBatch.Draw(GetStatNum(Num6), new Vector2(left, top), Color.White);     
        } 
        /// <summary>
        /// Splits NumF into decimal digits and hands them to a printer. With whole set, the six
        /// digits are printed as an integer. Otherwise NumF is read as thousandths: its last digit
        /// is dropped and the rest is printed as four integer digits and two decimals, so 12345
        /// becomes Num10 1234 and shows "12.34".
        /// </summary>
        private void DrawScreen_StatisticNumbers(int NumF, int top, bool whole) 
        {
            int Num10 = 0;       
            int Num1end = 0;      
            int Num1 = 0;       
            int Num2 = 0;           
            int Num3 = 0;       
            int Num4 = 0;         
            int Num5 = 0;      
            int Num6 = 0;    
            // Any exception raised while splitting or drawing is swallowed, so that frame shows no
            // number instead of aborting the rest of the draw.
            try       
            {           
                if (whole)
                {
                    Num10 = NumF;
                    // Each line peels off one place value by subtracting the higher digits already
                    // found. A value of a million or more leaves Num6 above 9, which no glyph case
                    // matches. Negative inputs yield negative digits that the whole printer never
                    // draws.
                    Num6 = Num10 / 100000;
                    Num5 = (Num10 - Num6 * 100000) / 10000;
                    Num4 = (Num10 - Num6 * 100000 - Num5 * 10000) / 1000;
                    Num3 = (Num10 - Num6 * 100000 - Num5 * 10000 - Num4 * 1000) / 100;
                    Num2 = (Num10 - Num6 * 100000 - Num5 * 10000 - Num4 * 1000 - Num3 * 100) / 10;
                    Num1 = Num10 - Num6 * 100000 - Num5 * 10000 - Num4 * 1000 - Num3 * 100 - Num2 * 10;
                    // Arguments go in most-significant-first order, the reverse of the local
                    // names.
                    PrintScreen_StatisticNumbers_whole(top, Num6, Num5, Num4, Num3, Num2, Num1);
                }
                else
                {
                    // Dropping the last digit leaves a value with two implied decimals. Num4,
                    // Num3, Num2 and Num1end (hundred-thousands down to hundreds of Num10) become
                    // the integer part, and Num1 and Num5 become the tens and units shown after
                    // the dot.
                    Num10 = NumF / 10;
                    Num4 = Num10 / 100000;
                    Num3 = (Num10 - Num4 * 100000) / 10000;
                    Num2 = (Num10 - Num4 * 100000 - Num3 * 10000) / 1000;
                    Num1end = (Num10 - Num4 * 100000 - Num3 * 10000 - Num2 * 1000) / 100;
                    Num1 = (Num10 - Num4 * 100000 - Num3 * 10000 - Num2 * 1000 - Num1end * 100) / 10;
                    Num5 = Num10 - Num4 * 100000 - Num3 * 10000 - Num2 * 1000 - Num1end * 100 - Num1 * 10;
                    PrintScreen_StatisticNumbers(top,  Num4, Num3, Num2, Num1end, Num1, Num5);
                }
            }
            catch
            {
            }
        }   
        /// <summary>
        /// Stretches the help image over the given rectangle; nothing else is drawn on this screen.
        /// </summary>
        private void DrawScreen_Help(Rectangle fullscreen, byte fade, byte fade1)
        {
            spriteBatch.Draw(HelpTexture, fullscreen, Color.White);
        }
               
        /// <summary>
        /// Shows one page of eight high-score lines from hiscoreText, with ScoresPage counting from
        /// 1. Page 2 of 11 entries gives start 8 and end 16, clamped to 11, so rows 0 to 2 are
        /// drawn with ranks 9 to 11.
        /// </summary>
        private void DrawScreen_Scores(Rectangle fullscreen, byte fade, byte fade1)
        {
            spriteBatch.Draw(ScoresTexture, fullscreen, Color.White);

            int count = hiscoreText.Count();

            int start = ((ScoresPage * 8) - 8);
            int end = (ScoresPage * 8);
            if (count < end)
            {
                end = count;
            }

            // Tabs and arrows go on after the background and before the rows, keeping the rows on
            // top.
            draw_score_Menu();

            for (int i = start; i < end; i++)
            {
                // row is the slot on the page (0 to 7) and sets the y position. start is passed so
                // the rank shown counts across pages.
                DrawScoreRow(hiscoreText[i], i - start, start);
            }
        }
              
        /// <summary>
        /// Draws the highlighted score tab plus the two page arrows at fixed positions.
        /// </summary>
        private void draw_score_Menu()
        {
            draw_score_Menu_row2();
            spriteBatch.Draw(ScorArr, new Vector2(351f, 572f), Color.White);
            spriteBatch.Draw(ScorArr1, new Vector2(862f, 572f), Color.White);
        }
               
        /// <summary>
        /// Picks the tab image for ScoresRow1 values 0 to 3; any other value draws no tab.
        /// </summary>
        private void draw_score_Menu_row2()
        {
            if (ScoresRow1 == 0)
            {
                spriteBatch.Draw(ScorMenu11, new Vector2(238f, 160f), Color.White);
            }
            if (ScoresRow1 == 1)
            {
                spriteBatch.Draw(ScorMenu21, new Vector2(238f, 160f), Color.White);
            }
            if (ScoresRow1 == 2)
            {
                spriteBatch.Draw(ScorMenu31, new Vector2(238f, 160f), Color.White);
            }
            if (ScoresRow1 == 3)
            {
                spriteBatch.Draw(ScorMenu41, new Vector2(238f, 160f), Color.White);
            }
        }
               
        /// <summary>
        /// Each flag draws its own message at its own position, and both may be on together.
        /// </summary>
        private void DrawMessage()
        {

            if (IsMessageOn)
            {
                spriteBatch.Draw(Message1, new Vector2(434f, 207f), Color.White);
            }
            if (IsMessage2On)
            {
                spriteBatch.Draw(Message2, new Vector2(77f, 50f), Color.White);
            }
        }
                               
        /// <summary>
        /// Lays out one table line at y 246 plus 38 per row. The rank is right-aligned to x 306 and
        /// followed by a dot, the name starts at x 326, a leader of dots follows, and the score is
        /// right-aligned near x 976. Every glyph steps 15 pixels. The line must carry at least
        /// three '|'-separated fields: field 0 is the name, field 2 the score, and field 1 is not
        /// read.
        /// </summary>
        private void DrawScoreRow(string str, int row, int start)
        {
            int i;
            string[] fields = str.Split(new char[] { '|' });
            string name = fields[0].ToUpper();
            string scoreText;
            // With a game-type filter active, the stored number is transformed. Integer division
            // by 10 happens before the subtraction, so "9998765" gives 999876 and is shown as 123.
            // A non-numeric field makes Convert.ToInt32 throw FormatException, which nothing here
            // catches.
            if (gametypeFilter > 0)
            {
                int score = 999999 - Convert.ToInt32(fields[2]) / 10;
                scoreText = score.ToString();
            }
            else
            {
                scoreText = fields[2];
            }
            int offset = 15;
            Texture2D texLetter;
            // The rank counts from 1 across pages and is right-aligned before x 306. For rank 10,
            // posX is 276, the digits land at 276 and 291, and the dot lands at 306.
            string position = (start + row + 1).ToString();
            int textLength = position.Length;
            int posX = 306 - textLength * offset;
            int j = 0;
            for (int k = 0; k < textLength; k++)
            {
                texLetter = GetLetter(position[k]);
                if (texLetter != null)
                {
                    spriteBatch.Draw(texLetter, new Vector2(posX + k * offset, 246 + row * 38), Color.White);
                }
                // j keeps the last index drawn and carries into the name loop. If the name is
                // empty, j still holds the rank's last index when the leader start is worked out.
                j = k;
            }
            spriteBatch.Draw(LetDot, new Vector2(posX + j * offset + 15, 246 + row * 38), Color.White);
            textLength = name.Length;
            for (int l = 0; l < textLength; l++)
            {
                texLetter = GetLetter(name[l]);
                if (texLetter != null)
                {
                    spriteBatch.Draw(texLetter, new Vector2(326 + l * offset, 246 + row * 38), Color.White);
                }
                j = l;
            }
            textLength = scoreText.Length;
            // constScorPos marks where the score begins. On tabs other than 0 it sits 10 pixels
            // further left to leave room for the decimal point.
            int constScorPos = 0;
            if (ScoresRow1 == 0)
            {
                constScorPos = 946 - textLength * offset;
            }
            else
            {
                constScorPos = 946 - textLength * offset - 10;
            }
            // Leader dots fill every second 15-pixel slot, from one slot past the name up to the
            // score. For name "BOB" and score "1500" on tab 0, CurrentPos is 371 and constScorPos
            // is 886, so 515 / 30 gives 17 dots from x 401 to 881. A name reaching the score gives
            // zero or a negative count, and no dots are drawn.
            int CurrentPos = 326 + (j + 1) * offset;
            int numDot = (constScorPos - CurrentPos) / (offset * 2);
            for (i = 0; i < numDot; i++)
            {
                spriteBatch.Draw(LetDot, new Vector2(CurrentPos + 2*offset + 2 * i * offset, 246 + row * 38), Color.White);
            }
            // Tab 0 prints the score as a plain integer whose last glyph starts at x 961.
            if (ScoresRow1 == 0)
            {
                posX = 976 - textLength * offset;
                for (int m = 0; m < textLength; m++)
                {
                    texLetter = GetLetter(scoreText[m]);
                    if (texLetter != null)
                    {
                        spriteBatch.Draw(texLetter, new Vector2(posX + m * offset, 246 + row * 38), Color.White);
                    }
                }
            }
            else
            {
                // Other tabs read the score as hundredths: the digits before the last two are
                // drawn, then a dot, then the last two. For "12345", posX is 891, "123" lands at
                // 891, 906 and 921, the dot at 933, and "45" at 941 and 956.
                posX = 976 - textLength * offset - 10;
                for (int n = 0; n < textLength - 2; n++)
                {
                    texLetter = GetLetter(scoreText[n]);
                    if (texLetter != null)
                    {
                        spriteBatch.Draw(texLetter, new Vector2(posX + n * offset, 246 + row * 38), Color.White);
                    }
                    j = n;
                }
                if (textLength > 2)
                {
                    j++;
                    spriteBatch.Draw(LetDot, new Vector2(posX + j * offset - 3, 246 + row * 38), Color.White);
                    j++;
                    // j is now one past the character wanted, so j - 1 reads the second-to-last
                    // character here and the last one below.
                    texLetter = GetLetter(scoreText[j - 1]);
                    spriteBatch.Draw(texLetter, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
                    j++;
                    texLetter = GetLetter(scoreText[j - 1]);
                    spriteBatch.Draw(texLetter, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
                    return;
                }
                // A two-character score is padded to "0.xx". Shifting posX one slot left puts the
                // pieces on the same x values as longer scores: for "45", the 0 lands at 918, the
                // dot at 933, the 4 at 941 and the 5 at 956.
                if (textLength == 2)
                {
                    posX -= offset;
                    j = 0;
                    spriteBatch.Draw(StatNum0, new Vector2(posX + j * offset - 3, 246 + row * 38), Color.White);
                    j = 1;
                    spriteBatch.Draw(LetDot, new Vector2(posX + j * offset - 3, 246 + row * 38), Color.White);
                    j++;
                    texLetter = GetLetter(scoreText[0]);
                    spriteBatch.Draw(texLetter, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
                    j++;
                    texLetter = GetLetter(scoreText[1]);
                    spriteBatch.Draw(texLetter, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
                    return;
                }
                // Shorter scores are padded to "0.0x" and shifted two slots left, so the last
                // digit again lands at 956. This path reads scoreText[0], so it needs at least one
                // character.
                posX -= offset * 2;
                j = 0;
                spriteBatch.Draw(StatNum0, new Vector2(posX + j * offset - 3, 246 + row * 38), Color.White);
                j = 1;
                spriteBatch.Draw(LetDot, new Vector2(posX + j * offset - 3, 246 + row * 38), Color.White);
                j++;
                spriteBatch.Draw(StatNum0, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
                j++;
                texLetter = GetLetter(scoreText[0]);
                spriteBatch.Draw(texLetter, new Vector2(posX + j * offset - 10, 246 + row * 38), Color.White);
            }
        }
        /// <summary>
        /// Draws the pause background and two buttons. Each button's base image is always drawn.
        /// While its MenuNfade is below 255, the alternate image is laid over it with that value as
        /// the tint's alpha; at 255 only the base shows.
        /// </summary>
        private void DrawScreen_Pause(Rectangle fullscreen, byte fade, byte fade1)
        {
            spriteBatch.Draw(PauseTexture, fullscreen, Color.White);
            if (Menu1fade < 255)
            {
                spriteBatch.Draw(PauseExit1, new Vector2(314f, 427f), Color.White);
                spriteBatch.Draw(PauseExit2, new Vector2(314f, 427f), new Color(255, 255, 255, Menu1fade));
            }
            else
            {
                spriteBatch.Draw(PauseExit1, new Vector2(314f, 427f), Color.White);
            }
            if (Menu2fade < 255)
            {
                spriteBatch.Draw(Pause1, new Vector2(314f, 527f), Color.White);
                spriteBatch.Draw(Pause2, new Vector2(314f, 527f), new Color(255, 255, 255, Menu2fade));
                // The return only skips the base-only draw below, which is the other branch for
                // the second button.
                return;
            }
            spriteBatch.Draw(Pause1, new Vector2(314f, 527f), Color.White);
        }
               
        /// <summary>
        /// Shows the poster for selectedEntry 1 to 7; other values show none. Each of the seven
        /// level-name images is then drawn only when its fade byte is below 255, with that byte as
        /// the tint's alpha, so 255 hides it.
        /// </summary>
        private void DrawScreen_LevelSelect(Rectangle fullscreen, byte fade, byte fade1)
        {
            spriteBatch.Draw(SelectSceneTexture, fullscreen, Color.White);
            if (selectedEntry == 1)
            {
                spriteBatch.Draw(Poster1, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 2)
            {
                spriteBatch.Draw(Poster2, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 3)
            {
                spriteBatch.Draw(Poster3, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 4)
            {
                spriteBatch.Draw(Poster4, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 5)
            {
                spriteBatch.Draw(Poster5, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 6)
            {
                spriteBatch.Draw(Poster6, new Vector2(667f, 72f), Color.White);
            }
            if (selectedEntry == 7)
            {
                spriteBatch.Draw(Poster7, new Vector2(667f, 72f), Color.White);
            }
            if (Menu1fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver1, new Vector2(103f, 157f), new Color(255, 255, 255, Menu1fade));
            }
            if (Menu2fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver2, new Vector2(103f, 227f), new Color(255, 255, 255, Menu2fade));
            }
            if (Menu3fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver3, new Vector2(103f, 292f), new Color(255, 255, 255, Menu3fade));
            }
            if (Menu4fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver4, new Vector2(103f, 360f), new Color(255, 255, 255, Menu4fade));
            }
            if (Menu5fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver5, new Vector2(103f, 426f), new Color(255, 255, 255, Menu5fade));
            }
            if (Menu6fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver6, new Vector2(103f, 492f), new Color(255, 255, 255, Menu6fade));
            }
            if (Menu7fade < 255)
            {
                spriteBatch.Draw(SelectLevelNameOver7, new Vector2(103f, 560f), new Color(255, 255, 255, Menu7fade));
            }
            // Messages are drawn last so they sit above the posters and name overlays.
            DrawMessage();
        }
     
        /// <summary>
        /// Draws four option rows, each picked by its current setting: music, difficulty 1 to 4,
        /// sensitivity 1 to 3, and invert Y. MusicOn false selects the MusicOn images and true
        /// selects the MusicOff ones. Below 255, a row's fade byte tints the "1" image over an
        /// opaque "2" image; at 255 only the "2" image is drawn, with alpha 255. A DifficultyEntry
        /// or SensitivityEntry outside its range leaves that row empty.
        /// </summary>
        private void DrawScreen_OptionSelect(Rectangle fullscreen, byte fade, byte fade1)
        {
            spriteBatch.Draw(OptionTexture, fullscreen, Color.White);
            if (!MusicOn)
            {
                if (Menu1fade < 255)
                {
                    spriteBatch.Draw(Option_MusicOn2, new Vector2(251f, 257f), Color.White);
                    spriteBatch.Draw(Option_MusicOn1, new Vector2(251f, 257f), new Color(255, 255, 255, Menu1fade));
                }
                else
                {
                    spriteBatch.Draw(Option_MusicOn2, new Vector2(251f, 257f), new Color(255, 255, 255, Menu1fade));
                }
            }
            else if (Menu1fade < 255)
            {
                spriteBatch.Draw(Option_MusicOff2, new Vector2(251f, 257f), Color.White);
                spriteBatch.Draw(Option_MusicOff1, new Vector2(251f, 257f), new Color(255, 255, 255, Menu1fade));
            }
            else
            {
                spriteBatch.Draw(Option_MusicOff2, new Vector2(251f, 257f), new Color(255, 255, 255, Menu1fade));
            }
            if (DifficultyEntry == 1)
            {
                if (Menu2fade < 255)
                {
                    spriteBatch.Draw(Option_DiffE2, new Vector2(251f, 337f), Color.White);
                    spriteBatch.Draw(Option_DiffE1, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
                else
                {
                    spriteBatch.Draw(Option_DiffE2, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
            }
            if (DifficultyEntry == 2)
            {
                if (Menu2fade < 255)
                {
                    spriteBatch.Draw(Option_DiffN2, new Vector2(251f, 337f), Color.White);
                    spriteBatch.Draw(Option_DiffN1, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
                else
                {
                    spriteBatch.Draw(Option_DiffN2, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
            }
            if (DifficultyEntry == 3)
            {
                if (Menu2fade < 255)
                {
                    spriteBatch.Draw(Option_DiffH2, new Vector2(251f, 337f), Color.White);
                    spriteBatch.Draw(Option_DiffH1, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
                else
                {
                    spriteBatch.Draw(Option_DiffH2, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
            }
            if (DifficultyEntry == 4)
            {
                if (Menu2fade < 255)
                {
                    spriteBatch.Draw(Option_DiffIns2, new Vector2(251f, 337f), Color.White);
                    spriteBatch.Draw(Option_DiffIns1, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
                else
                {
                    spriteBatch.Draw(Option_DiffIns2, new Vector2(251f, 337f), new Color(255, 255, 255, Menu2fade));
                }
            }
            if (SensitivityEntry == 1)
            {
                if (Menu3fade < 255)
                {
                    spriteBatch.Draw(Option_SensLow2, new Vector2(245f, 417f), Color.White);
                    spriteBatch.Draw(Option_SensLow1, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
                else
                {
                    spriteBatch.Draw(Option_SensLow2, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
            }
            if (SensitivityEntry == 2)
            {
                if (Menu3fade < 255)
                {
                    spriteBatch.Draw(Option_SensMid2, new Vector2(245f, 417f), Color.White);
                    spriteBatch.Draw(Option_SensMid1, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
                else
                {
                    spriteBatch.Draw(Option_SensMid2, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
            }
            if (SensitivityEntry == 3)
            {
                if (Menu3fade < 255)
                {
                    spriteBatch.Draw(Option_SensHigh2, new Vector2(245f, 417f), Color.White);
                    spriteBatch.Draw(Option_SensHigh1, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
                else
                {
                    spriteBatch.Draw(Option_SensHigh2, new Vector2(245f, 417f), new Color(255, 255, 255, Menu3fade));
                }
            }
            // This is the last row, so each branch can return as soon as it has drawn.
            if (InvertYOn)
            {
                if (Menu4fade < 255)
                {
                    spriteBatch.Draw(Option_InvOn2, new Vector2(251f, 497f), Color.White);
                    spriteBatch.Draw(Option_InvOn1, new Vector2(251f, 497f), new Color(255, 255, 255, Menu4fade));
                    return;
                }
                spriteBatch.Draw(Option_InvOn2, new Vector2(251f, 497f), new Color(255, 255, 255, Menu4fade));
                return;
            }
            else
            {
                if (Menu4fade < 255)
                {
                    spriteBatch.Draw(Option_InvOff2, new Vector2(251f, 497f), Color.White);
                    spriteBatch.Draw(Option_InvOff1, new Vector2(251f, 497f), new Color(255, 255, 255, Menu4fade));
                    return;
                }
                spriteBatch.Draw(Option_InvOff2, new Vector2(251f, 497f), new Color(255, 255, 255, Menu4fade));
            }
        }
    }
}
