using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // The menu rows: neck, body, hand, skirt, socks, boots, mode, milk, camera, special stage.
        // Icon counts, and the counts a new game starts with (the mode row starts full).
        static readonly int[] UnlockMax = { 6, 6, 3, 6, 6, 6, 2, 2, 5, 5 };
        static readonly int[] UnlockStart = { 2, 2, 2, 2, 1, 2, 2, 0, 0, 0 };
        // The preset outfits of menu row 8 (Update): neck, body, hand, skirt, socks, boots.
        static readonly int[,] PresetParts =
        {
            { 1, 1, 1, 1, 0, 1 }, { 0, 2, 0, 2, 2, 2 }, { 0, 3, 0, 3, 4, 3 }, { 2, 4, 0, 4, 5, 4 }, { 3, 5, 2, 5, 3, 5 }
        };

        /// <summary>
        /// Called by Draw after the 3D scene and the particles: moves the display state that
        /// Update waits on by one frame, then draws the 2D screen.
        /// </summary>
        void DrawScreen()
        {
            ScreenStep();

            spriteBatch.Begin();
            if (TitleMode == true)
            {
                DrawTitle();
            }
            else
            {
                DrawPlay();
            }
            if (ChangeMode == true)
            {
                DrawMenu();
            }
            if (MenuAlpha > 0)
            {
                DrawButton(Bt_XA, Bt_XA2, buttonXA, 40);
                DrawButton(Bt_YB, Bt_YB2, buttonYB, 140);
                DrawButton(Bt_start, Bt_start2, buttonStart, 240);
                DrawButton(Bt_back, Bt_back2, TitleButton, 340);
                DrawButton(Bt_camera, Bt_camera2, PadCamera, 440);
            }
            if (PauseAlpha > 0)
            {
                spriteBatch.Draw(Black, new Rectangle(0, 0, screenW, screenH), Color.Black * (0.5f * PauseAlpha));
                DrawSprite(Bt_start, new Vector2(screenW / 2, screenH / 2), 128, 64, 0, Color.White * PauseAlpha);
            }
            // Update raises SaveText on each frame the save notice shows.
            if (SaveText == true)
            {
                DrawSprite(White, new Vector2(screenW - 60, screenH - 60), 40, 40, 0, Color.White * 0.8f);
                SaveText = false;
            }
            if (endalpha > 0)
            {
                spriteBatch.Draw(GameClear, new Rectangle(0, 0, screenW, screenH), Color.White * endalpha);
            }
            // TrialPng is loaded only in the trial: on the title, and as the buy prompt at the gate.
            if (Guide.IsTrialMode == true && TrialAlpha > 0)
            {
                if (TitleMode == true)
                {
                    DrawSprite(TrialPng, new Vector2(180, 80), 240, 80, 0, Color.White * TrialAlpha);
                }
                else
                {
                    DrawSprite(TrialPng, new Vector2(screenW / 2, screenH / 2), 640, 200, 0, Color.White * TrialAlpha);
                }
            }
            if (FadeCount > 0)
            {
                spriteBatch.Draw(FadeColor ? Black : White, new Rectangle(0, 0, screenW, screenH),
                    (FadeColor ? Color.Black : Color.White) * FadeCount);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// One frame of the display state.
        /// </summary>
        void ScreenStep()
        {
            // Title: each picture comes in from TitleCount, so a press that jumps it to 500 shows
            // the finished title; Title4 (press start) shows from 500 and pulses with TitlePow.
            TitleAlpha1 = MathHelper.Clamp(TitleCount / 60f, 0, 1);
            TitleSize1 = 1.2f - 0.2f * TitleAlpha1;
            TitleAlpha2 = MathHelper.Clamp((TitleCount - 120) / 30f, 0, 1);
            TitleSize2 = 3 - 2 * TitleAlpha2;
            TitleAlpha3 = MathHelper.Clamp((TitleCount - 240) / 60f, 0, 1);
            TitleAlpha4 = TitleCount >= 500 ? 1 : 0;
            TitlePow += 0.1f;
            TitleSize4 = 1 + 0.05f * (float)Math.Sin(TitlePow);
            TrialAlpha = Toward(TrialAlpha, TitleMode == true || TrialOnlyMode == true ? 1 : 0, 0.05f);

            if (GameMode == 6 && GaugeStop == false && Pause == false)
            {
                GaugeStep();
            }
            GaugeAlpha = Toward(GaugeAlpha, (GameMode == 3 || GameMode == 4 || GameMode == 6) && gravure == false ? 1 : 0, 0.05f);
            // The flash where the gauge stopped: once per press (GaugeEffectW), fading out.
            if (GaugeEffectW == false)
            {
                GaugeEffectCount = 1;
            }
            else if (GaugeEffectCount == 1)
            {
                GaugeEffect = true;
            }
            if (GaugeEffect == true)
            {
                GaugeEffectCount -= 0.05f;
                if (GaugeEffectCount <= 0)
                {
                    GaugeEffectCount = 0;
                    GaugeEffect = false;
                }
            }

            if (HitEffect == true)
            {
                HitCount++;
                if (HitCount > 30)
                {
                    HitEffect = false;
                }
            }
            if (ClashEffect == true && GameMode != 8)
            {
                ClashEffect = false;
            }

            MilkPointStep();
            if (ExpEffect == true)
            {
                if (ExpEffectCount == 1)
                {
                    SE_exp = 1;
                }
                ExpEffectCount -= 0.02f;
                if (ExpEffectCount <= 0)
                {
                    ExpEffectCount = 0;
                    ExpEffect = false;
                }
            }
            ExpFontAlpha = Toward(ExpFontAlpha, TitleMode == false ? 1 : 0, 0.05f);
            LevelStep();
            ItemGetStep();

            if (chain > 1 && SPmode == 0)
            {
                ChainFontAlpha = Toward(ChainFontAlpha, 1, 0.08f);
                ChainFontScale = 2 - ChainFontAlpha;
                ChainFontAngle = Lerp1(ChainFontAngle, 0, 8);
            }
            ChainBreakStep();

            if (SPtryDown == true)
            {
                SPtryScl -= 0.004f;
                if (SPtryScl <= 0.08f)
                {
                    SPtryScl = 0.08f;
                    SPtryDown = false;
                }
            }
            SPtryAlpha = Toward(SPtryAlpha, SPmode == 4 && SPtry >= 0 && SPtry < 999 && ChangeMode == false ? 1 : 0, 0.05f);
            BannerStep();

            if (FadeOn == true || FadeOff == true)
            {
                FadeCount -= 0.04f;
                if (FadeCount <= 0)
                {
                    FadeCount = 0;
                    FadeOn = false;
                    FadeOff = false;
                }
            }

            // The clear picture comes in once the character has faded out, and goes as she
            // fades back in (endcount 1000 on).
            bool ending = GameMode == 7 && SuccessCount == 500 && endcount > 40 && endcount < 1000;
            if (ending == true && endalpha == 0)
            {
                SE_clear = true;
            }
            endalpha = Toward(endalpha, ending ? 1 : 0, 0.02f);
            MenuAlpha = Toward(MenuAlpha, MenuOn ? 1 : 0, 0.1f);
            PauseAlpha = Toward(PauseAlpha, Pause == true && TitleMode == false ? 1 : 0, 0.1f);
        }

        static float Toward(float value, float target, float step)
        {
            return value < target ? Math.Min(value + step, target) : Math.Max(value - step, target);
        }

        /// <summary>
        /// One frame of the gauge: GaugeCount runs by GaugeSPEED between 0 and 3 and turns at
        /// either end (GaugeArrow: running back down).
        /// </summary>
        void GaugeStep()
        {
            if (GaugeArrow == false)
            {
                GaugeCount += GaugeSPEED;
                if (GaugeCount >= 3)
                {
                    GaugeCount = 3;
                    GaugeArrow = true;
                }
            }
            else
            {
                GaugeCount -= GaugeSPEED;
                if (GaugeCount <= 0)
                {
                    GaugeCount = 0;
                    GaugeArrow = false;
                }
            }
        }

        /// <summary>
        /// One frame of the milk points (MilkPointGet 1 for a cut, 2 for the chain bonus): the
        /// points won pop up, rise and fade, and after 50 frames MilkPointGet returns to 0, which
        /// Update waits for at SuccessCount 156.
        /// </summary>
        void MilkPointStep()
        {
            if (MilkPointGet == 0)
            {
                return;
            }
            if (mpScl == 0)
            {
                SE_milk = 1;
                mpPos[0] = new Vector3(screenW / 2, screenH / 2 - 80, 0);
                mpVec = 0;
                mpAngle = 0;
                mpAlpha = 1;
            }
            mpScl = Math.Min(mpScl + 0.1f, 1);
            mpVec += mpVecPow;
            mpPos[0].Y -= mpVec;
            mpAngle += 0.2f;
            if (mpScl >= 1)
            {
                mpAlpha -= 0.025f;
            }
            if (mpAlpha <= 0)
            {
                mpAlpha = 0;
                mpScl = 0;
                MilkPointGet = 0;
            }
        }

        static int LevelFromExp(int exp)
        {
            return exp / 100 + 1;
        }

        /// <summary>
        /// Level follows experience. On the title (a new game, a loaded save) LevelBF follows it
        /// quietly; in play each new level shows the LevelUP banner and unlocks the next item.
        /// </summary>
        void LevelStep()
        {
            Level = LevelFromExp(Exp);
            if (TitleMode == true)
            {
                LevelBF = Level;
            }
            while (LevelBF < Level)
            {
                LevelBF++;
                LevelUPflag = true;
                LevelUPcount = 0;
                LevelUPalpha = 1;
                LevelUPscale = new Vector2(0, 1);
                LevelScale = 2;
                SE_levelup = true;
                UnlockNext();
            }
            if (LevelUPflag == true)
            {
                LevelUPcount++;
                LevelUPscale.X = Math.Min(LevelUPscale.X + 0.1f, 1);
                if (LevelUPcount > 80)
                {
                    LevelUPalpha -= 0.05f;
                }
                if (LevelUPalpha <= 0)
                {
                    LevelUPalpha = 0;
                    LevelUPflag = false;
                }
            }
            LevelScale = Toward(LevelScale, 1, 0.05f);
        }

        ref int UnlockCount(int row)
        {
            switch (row)
            {
                case 0: return ref GetNeckParts;
                case 1: return ref GetBodyParts;
                case 2: return ref GetHandParts;
                case 3: return ref GetSkirtParts;
                case 4: return ref GetSoxParts;
                case 5: return ref GetBootsParts;
                case 6: return ref GetMode;
                case 7: return ref GetMilk;
                case 8: return ref GetCamera;
                default: return ref GetSP;
            }
        }

        // Built on each call: loading a save replaces the New-mark arrays.
        bool[][] NewMarkRows()
        {
            return new bool[][] { NewIcon_neck, NewIcon_body, NewIcon_hand, NewIcon_skirt, NewIcon_sox, NewIcon_boots,
                NewIcon_mode, NewIcon_milk, NewIcon_camera, NewIcon_sp };
        }

        Texture2D[][] IconRows()
        {
            return new Texture2D[][] { iconTex_neck, iconTex_body, iconTex_hand, iconTex_skirt, iconTex_sox, iconTex_boots,
                icon_mode, icon_milk, icon_camera, icon_sp };
        }

        /// <summary>
        /// The menu row the next unlock goes to, or -1 when all are full. The rows take turns in
        /// the order neck, body, hand, skirt, socks, boots, milk, camera, special stage: the row
        /// that has gained the fewest items so far, the first on a tie, skipping full rows and
        /// skipping the camera row while its next preset outfit needs a part still locked.
        /// </summary>
        int NextUnlockRow()
        {
            int next = -1;
            for (int row = 0; row < 10; row++)
            {
                if (row == 6 || UnlockCount(row) >= UnlockMax[row])
                {
                    continue;
                }
                if (row == 8 && PresetFits(GetCamera) == false)
                {
                    continue;
                }
                if (next == -1 || UnlockCount(row) - UnlockStart[row] < UnlockCount(next) - UnlockStart[next])
                {
                    next = row;
                }
            }
            return next;
        }

        bool PresetFits(int preset)
        {
            for (int part = 0; part < 6; part++)
            {
                if (PresetParts[preset, part] >= UnlockCount(part))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlocks the next item: raises its row's count, sets its New mark and the row's ItemGet
        /// flag, and starts the "get" notice (GetFlug is the row it shows).
        /// </summary>
        void UnlockNext()
        {
            int row = NextUnlockRow();
            if (row < 0)
            {
                return;
            }
            NewMarkRows()[row][UnlockCount(row)] = true;
            UnlockCount(row)++;
            ItemGet[row] = true;
            GetFlug = row;
            ItemCount = 0;
            GetAlpha = 0;
            GetPosY = -80;
        }

        /// <summary>
        /// The "get" notice slides in, holds and fades; then the ItemGet flags clear, which Update
        /// waits for at SuccessCount 158.
        /// </summary>
        void ItemGetStep()
        {
            if (ItemGet[GetFlug] == false)
            {
                return;
            }
            ItemCount++;
            GetPosY += (120 - GetPosY) / 6;
            GetAlpha = ItemCount < 90 ? Math.Min(GetAlpha + 0.1f, 1) : Math.Max(GetAlpha - 0.05f, 0);
            if (ItemCount > 110)
            {
                Array.Clear(ItemGet, 0, ItemGet.Length);
            }
        }

        /// <summary>
        /// The broken chain's 18 pieces fly off and fade; after 60 frames ChainBreak clears.
        /// </summary>
        void ChainBreakStep()
        {
            if (ChainBreak == false)
            {
                return;
            }
            if (ChainBreakCount == 0)
            {
                for (int i = 0; i < 18; i++)
                {
                    ChainBreakPos[i] = new Vector2(chainX + (i % 6) * 16, chainY + (i / 6) * 16);
                    ChainBreakPow[i] = new Vector2(random.Next(-40, 41) / 10f, random.Next(-80, -20) / 10f);
                    ChainBreakRot[i] = 0;
                    ChainBreakScl[i] = 1;
                    ChainBreakAlp[i] = 1;
                }
            }
            ChainBreakCount++;
            for (int i = 0; i < 18; i++)
            {
                ChainBreakPos[i] += ChainBreakPow[i];
                ChainBreakPow[i].Y += 0.4f;
                ChainBreakRot[i] += 0.2f;
                ChainBreakScl[i] -= 0.01f;
                ChainBreakAlp[i] -= 1 / 60f;
            }
            if (ChainBreakCount >= 60)
            {
                ChainBreak = false;
                ChainBreakCount = 0;
            }
        }

        /// <summary>
        /// The special-stage banners: SPmode 1 (entering) and 997 (leaving) bring them in from
        /// both sides to the middle, where they hold while Update counts SPmode 2 / 998; SPmode 3
        /// and 999 carry them on off the other side. Each then goes on to the next SPmode.
        /// </summary>
        void BannerStep()
        {
            if (SPmode == 1 || SPmode == 3 || SPmode == 997 || SPmode == 999)
            {
                if (SPmodeX1 == -750)
                {
                    SE_sptitle = true;
                }
                SPmodeX1 += SPmodePow;
                SPmodeX2 -= SPmodePow;
                if ((SPmode == 1 || SPmode == 997) && SPmodeX1 >= 0)
                {
                    SPmodeX1 = 0;
                    SPmodeX2 = 0;
                    SPmode++;
                }
                else if (SPmodeX1 >= 750)
                {
                    SPmodeX1 = -750;
                    SPmodeX2 = 750;
                    SPmode++;
                }
            }
        }

        void DrawTitle()
        {
            DrawSprite(Title1, new Vector2(screenW / 2, 200), 640 * TitleSize1, 240 * TitleSize1, 0, Color.White * TitleAlpha1);
            DrawSprite(Title2, new Vector2(screenW / 2, 370), 480 * TitleSize2, 80 * TitleSize2, 0, Color.White * TitleAlpha2);
            DrawSprite(Title3, new Vector2(screenW / 2, 450), 400, 40, 0, Color.White * TitleAlpha3);
            DrawSprite(Title4, new Vector2(screenW / 2, 560), 320 * TitleSize4, 48 * TitleSize4, 0, Color.White * TitleAlpha4);
            // The gauge speed, 1 to 10, changed with LB/RB.
            DrawSprite(SPEED, new Vector2(940, 650), 120, 40, 0, Color.White * TitleAlpha3);
            DrawSprite(buttonLeft ? Bt_LB2 : Bt_LB, new Vector2(1050, 650), 64, 40, 0, Color.White * TitleAlpha3);
            DrawNumber((int)Math.Round(GaugeSPEED * 100), new Vector2(1100, 630), 40, 0, TitleAlpha3);
            DrawSprite(buttonRight ? Bt_RB2 : Bt_RB, new Vector2(1190, 650), 64, 40, 0, Color.White * TitleAlpha3);
        }

        void DrawPlay()
        {
            // Experience: the bar shows the way to the next level, with the level and the total.
            spriteBatch.Draw(Exp_frame, new Rectangle(36, 26, 408, 32), Color.Gray * ExpFontAlpha);
            spriteBatch.Draw(Exp_black, new Rectangle(40, 30, 400, 24), Color.Black * ExpFontAlpha);
            spriteBatch.Draw(Exp_gauge, new Rectangle(40, 30, 4 * (Exp % 100), 24), Color.White * ExpFontAlpha);
            if (ExpEffect == true)
            {
                spriteBatch.Draw(Exp_effect, new Rectangle(30, 20, 420, 44), Color.White * (0.5f * ExpEffectCount));
            }
            // ExpFontAngle turns while the experience rolls up: the total's digits spin with it.
            DrawNumber(Exp, new Vector2(460, 30), 1000 * ExpFontScale, ExpFontAngle, ExpFontAlpha);
            DrawNumber(Level, new Vector2(330, 66), 32 * LevelScale, 0, ExpFontAlpha);
            if (LevelUPflag == true)
            {
                DrawSprite(LevelUP, LevelUPposition, 256 * LevelUPscale.X, 64 * LevelUPscale.Y, 0, Color.White * LevelUPalpha);
            }

            if (GaugeAlpha > 0)
            {
                DrawGauge();
            }
            if (HitEffect == true)
            {
                DrawSprite(Hit, new Vector2(screenW / 2, 300), 256 * (1 + HitCount / 30), 128 * (1 + HitCount / 30), 0, Color.White * (1 - HitCount / 30));
            }
            if (ClashEffect == true)
            {
                DrawSprite(Clash, new Vector2(screenW / 2, 260), 320, 160, 0, Color.White * FailAlpha);
            }

            if (MilkPointGet != 0)
            {
                Vector2 mp = new Vector2(mpPos[0].X, mpPos[0].Y);
                DrawSprite(MilkPoint, mp, 64 * mpScl, 64 * mpScl, mpAngle, Color.White * mpAlpha);
                DrawNumber(ExpAf - Exp, mp + new Vector2(48, -20), 40 * mpScl, 0, mpAlpha);
            }
            if (chain > 1 && SPmode == 0)
            {
                DrawNumber(chain, new Vector2(chainX, chainY), 48 * ChainFontScale, ChainFontAngle, ChainFontAlpha);
            }
            if (ChainBreak == true)
            {
                for (int i = 0; i < 18; i++)
                {
                    DrawSprite(White, ChainBreakPos[i], 12 * ChainBreakScl[i], 12 * ChainBreakScl[i], ChainBreakRot[i], Color.White * ChainBreakAlp[i]);
                }
            }
            if (SPtryAlpha > 0)
            {
                DrawNumber(Math.Max(SPtry, 0), new Vector2(screenW - 120, 30), SPtryScl * 500, 0, SPtryAlpha);
            }

            if (SPmode >= 1 && SPmode <= 3 || SPmode >= 997 && SPmode <= 999)
            {
                DrawSprite(GVmode ? GVmode1 : SPmode1, new Vector2(screenW / 2 + SPmodeX1, 300), 512, 80, 0, Color.White);
                DrawSprite(GVmode ? GVmode2 : SPmode2, new Vector2(screenW / 2 + SPmodeX2, 400), 512, 80, 0, Color.White);
            }

            // The "get" notice: the new item's icon with its New mark.
            if (ItemGet[GetFlug] == true)
            {
                spriteBatch.Draw(Black, new Rectangle(screenW / 2 - 160, (int)GetPosY - 48, 320, 96), Color.Black * (0.6f * GetAlpha));
                DrawSprite(IconRows()[GetFlug][UnlockCount(GetFlug) - 1], new Vector2(screenW / 2, GetPosY), 64, 64, 0, Color.White * GetAlpha);
                DrawSprite(icon_New, new Vector2(screenW / 2 + 40, GetPosY - 32), 40, 20, 0, Color.White * GetAlpha);
            }
        }

        /// <summary>
        /// The gauge as a bar, 2 pixels a unit over GaugeCount x 100 (0 to 300): the target
        /// window GaugeStart..GaugeEnd, its inner band and its centre (the perfect cut), and the
        /// marker at GaugeCount.
        /// </summary>
        void DrawGauge()
        {
            int x = screenW / 2 - 300;
            int y = 600;
            Color a = Color.White * GaugeAlpha;
            float sct = (GaugeEnd - GaugeStart) / 100f;
            int centre = GaugeStart + (GaugeEnd - GaugeStart) / 2;
            spriteBatch.Draw(CircleFrameSP, new Rectangle(x - 10, y - 10, 620, 60), Color.Gray * GaugeAlpha);
            spriteBatch.Draw(CircleBackSP, new Rectangle(x, y, 600, 40), Color.Black * GaugeAlpha);
            DrawGaugeBand(CircleGaugeBSP, GaugeStart, GaugeEnd, x, y, Color.RoyalBlue * GaugeAlpha);
            DrawGaugeBand(CircleGaugeB2SP, GaugeStart + sct * 39, GaugeEnd - sct * 39, x, y, Color.LightSkyBlue * GaugeAlpha);
            DrawGaugeBand(CircleGaugeRSP, centre - 5, centre + 5, x, y, Color.Red * GaugeAlpha);
            Vector2 marker = new Vector2(x + GaugeCount * 200, y + 20);
            DrawSprite(CircleGaugeSP, marker, 8, 56, 0, Color.Yellow * GaugeAlpha);
            if (GaugeEffect == true)
            {
                DrawSprite(CircleEffectSP, marker, 64 * (2 - GaugeEffectCount), 64 * (2 - GaugeEffectCount), 0, a * GaugeEffectCount);
            }
        }

        void DrawGaugeBand(Texture2D tex, float from, float to, int x, int y, Color color)
        {
            from = MathHelper.Clamp(from, 0, 300);
            to = MathHelper.Clamp(to, 0, 300);
            if (to > from)
            {
                spriteBatch.Draw(tex, new Rectangle(x + (int)(from * 2), y, (int)((to - from) * 2), 40), color);
            }
        }

        /// <summary>
        /// The outfit menu: each row's icons slide down into place (staggered by IconCount),
        /// locked ones as icon_Not, New marks, and the cursor. Rows 0-5 run left to right from the
        /// right half; rows 6-9 right to left from the left half, as Update lays them out.
        /// </summary>
        void DrawMenu()
        {
            Texture2D[][] icons = IconRows();
            Vector2[][] pos = { IconPos_neck, IconPos_body, IconPos_hand, IconPos_skirt, IconPos_sox, IconPos_boots,
                IconPos_mode, IconPos_milk, IconPos_camera, IconPos_sp };
            float[][] scl = { IconScl_neck, IconScl_body, IconScl_hand, IconScl_skirt, IconScl_sox, IconScl_boots,
                IconScl_mode, IconScl_milk, IconScl_camera, IconScl_sp };
            float[][] alpha = { IconAlpha_neck, IconAlpha_body, IconAlpha_hand, IconAlpha_skirt, IconAlpha_sox, IconAlpha_boots,
                IconAlpha_mode, IconAlpha_milk, IconAlpha_camera, IconAlpha_sp };
            bool[][] marks = NewMarkRows();

            IconCount = Math.Min(IconCount + 1, 100);
            for (int row = 0; row < 10; row++)
            {
                float y = 100 + 90 * (row < 6 ? row : row - 6);
                for (int i = 0; i < UnlockMax[row]; i++)
                {
                    if (IconCount > row * 3)
                    {
                        pos[row][i].Y += (y - pos[row][i].Y) / 6;
                        alpha[row][i] = Math.Min(alpha[row][i] + 0.05f, 1);
                    }
                    bool cursor = ChangeModeCursor.Y == row && ChangeModeCursor.X == i;
                    scl[row][i] = Toward(scl[row][i], cursor ? 1.25f : 1, 0.05f);
                    float size = 64 * scl[row][i];
                    Color c = Color.White * alpha[row][i];
                    if (cursor == true)
                    {
                        DrawSprite(White, pos[row][i], size + 12, size + 12, 0, Color.Yellow * alpha[row][i]);
                    }
                    if (i < UnlockCount(row))
                    {
                        DrawSprite(icons[row][i], pos[row][i], size, size, 0, c);
                    }
                    else
                    {
                        DrawSprite(icon_Not, pos[row][i], size, size, 0, Color.Gray * alpha[row][i]);
                    }
                    if (marks[row][i] == true)
                    {
                        DrawSprite(icon_New, pos[row][i] + new Vector2(24, -28), 40, 20, 0, c);
                    }
                }
            }
        }

        void DrawButton(Texture2D up, Texture2D down, bool pressed, int x)
        {
            DrawSprite(pressed ? down : up, new Vector2(x + 40, screenH - 50), 80, 40, 0, Color.White * MenuAlpha);
        }

        // Draws tex centred on centre, w x h pixels, turned by rotation.
        void DrawSprite(Texture2D tex, Vector2 centre, float w, float h, float rotation, Color color)
        {
            spriteBatch.Draw(tex, centre, null, color, rotation, new Vector2(tex.Width / 2f, tex.Height / 2f),
                new Vector2(w / tex.Width, h / tex.Height), SpriteEffects.None, 0);
        }

        // Draws a number with the digit models (fontnum), each size pixels, from its top-left
        // corner, turned angleY degrees about Y. The models draw at once, under this frame's sprites.
        void DrawNumber(int value, Vector2 pos, float size, float angleY, float alpha)
        {
            string text = value.ToString();
            for (int n = 0; n < text.Length; n++)
            {
                DrawOnScreen(fontnum[text[n] - '0'], pos.X + (n + 0.5f) * size, pos.Y + size / 2, size, angleY, 0, alpha);
            }
        }
    }
}
