using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Eases from toward to by a 1/n part of the gap each call; it converges for n >= 1.
        float Lerp1(float from, float to, float n)
        {
            return from + (to - from) / n;
        }

        // Back to the start of a round: objects, box, gauge, counters, effects and camera take
        // their first values again. Progress (Exp, Level, unlocks, outfit) stays.
        void InitialData()
        {
            for (int i = 0; i < 5; i++)
            {
                MilkPos[i] = MilkPos2[i] = MilkPos3[i] = MilkVec[i] = MilkVec2[i] = Vector3.Zero;
                MilkPow[i] = MilkAng[i] = MilkAng2[i] = MilkRot[i] = MilkRot2[i] = MilkArc[i] = MilkArc2[i] = MilkAlpha[i] = 0;
                MilkMoveMode[i] = MilkMoveAng[i] = MilkMoveCount[i] = 0;
                MilkPut[i] = MilkCut[i] = MilkBreak[i] = false;
            }
            for (int j = 0; j < 15; j++)
            {
                SP5pos[j] = SP5posP[j] = Vector3.Zero;
                SP5ang[j] = SP5angP[j] = SP5rot[j] = SP5rotP[j] = 0;
            }
            Box = false;
            BoxCount = 0;
            BoxPos = new Vector3(0f, 0f, 10f);
            MilkScl = 0;

            GameTimeCount = 60;
            GaugeStart = GaugeST = 0;
            GaugeEnd = GaugeED = 480;
            GaugeTOP = 0;
            GSP = 0;
            GaugeCount = 0;
            GaugeAlpha = 0;
            GaugeArrow = false;
            GaugeStop = false;
            GaugeEffect = false;
            GaugeEffectCount = 1;
            GaugeEffectW = false;

            GameCount = 0;
            SuccessCount = 0;
            FailMode = false;
            FailCount = 0;
            FailVoice = false;
            cutnumber = 0;
            chain = 0;
            ChainDraw = false;
            ChainBreak = false;
            ChainBreakCount = 0;
            MilkPointGet = 0;
            ExpEffect = false;
            ExpEffectCount = 0;
            SPcut = 0;
            SPop = 0;
            SPopCount = 0;
            SPtry = 0;
            SPtryDown = false;
            SPtryScl = 0.08f;
            SPbackPosX = 0;
            SPextra = false;
            SE_cut = 999;
            SE_cutN = 999;
            MenuOn = false;
            ChangeMode = false;
            MenuAlpha = 0;
            FontScale = FontAngle = FontAlpha = 0;

            HitEffect = false;
            HitCount = 0;
            ClashEffect = false;
            ClashCount = 0;
            CutEffectSize = CutEffectCount = CutEffectPow = CutEffectAlpha = 0;
            CutEffectDraw = false;
            MilkEffectDraw = false;
            MilkAnimation = false;
            smoke = comicsmoke = false;
            smokecount = comicsmokecount = 0;

            cameraPosition = new Vector3(0f, -10f, 0);
            cameraDistance = 40;
            cameraArc = 0;
            cameraRotation = 0;
            camXZ = 40;
            cameraReset = false;
        }

        // Lays out the objects of special stage SPstage, whole and at rest, as its intro leaves
        // them (the intro, started here at a round's start by SPop 1 to 5, moves them in from
        // there). MilkPut[0] marks the stage's objects as placed, as the menu puts them back;
        // stage 20 has five separate objects. MilkPos/MilkAng (MILK_01 or the stage model) and
        // MilkPos2/MilkAng2 (MILK_02) are the two halves of object i.
        void StageSetting()
        {
            for (int i = 0; i < 5; i++)
            {
                MilkPos[i] = new Vector3(0, 0, 10);
                MilkVec[i] = MilkVec2[i] = Vector3.Zero;
                MilkPow[i] = 0.5f;
                MilkAng[i] = 90;
                MilkRot[i] = MilkArc[i] = 0;
                MilkAlpha[i] = 1;
                MilkPut[i] = MilkCut[i] = MilkBreak[i] = false;
                MilkMoveMode[i] = 0;
            }
            int intro = 0;
            Box = false;
            BoxPos = new Vector3(0f, 0f, 10f);
            if (SPstage == 10)
            {
                // one object that rises out of the ground to y 0.2
                MilkPos[0].Y = 0.2f;
                intro = 1;
            }
            if (SPstage == 20)
            {
                // five objects in a row on the ground
                for (int i = 0; i < 5; i++)
                {
                    MilkPos[i].X = -8 + 4 * i;
                    MilkPut[i] = true;
                }
                intro = 2;
            }
            if (SPstage >= 30 && SPstage <= 34)
            {
                // a stack of five on the box; each stage of the series cuts the top one, so
                // stage 30 + k shows pieces 0 to 4 - k
                Box = true;
                for (int i = 0; i < 5; i++)
                {
                    MilkPos[i].Y = 7 + 3 * i;
                    MilkAng[i] = 0;
                    if (i > 34 - SPstage)
                    {
                        MilkAlpha[i] = 0;
                    }
                }
                if (SPstage == 30)
                {
                    intro = 3;
                }
            }
            if (SPstage == 40)
            {
                // the two parts of one object on the ground; they slide in together
                MilkAng[0] = MilkAng[1] = 0;
                intro = 4;
            }
            if (SPstage == 50)
            {
                // fifteen pieces on the box, rows of 5, 4, 3, 2 and 1 two units apart, at the
                // heights the intro lands them on (mode Z's pieces are lower)
                Box = true;
                MilkPos[0].Y = 7;
                float[] rowY = ModeZ == false ? new float[] { 7, 10.9f, 14.8f, 18.7f, 22.6f } : new float[] { 7, 9.5f, 12, 14.5f, 17 };
                int j = 0;
                for (int row = 0; row < 5; row++)
                {
                    for (int k = 0; k < 5 - row; k++)
                    {
                        SP5pos[j] = new Vector3(-4 + row + 2 * k, rowY[row], 10);
                        SP5ang[j] = SP5rot[j] = 0;
                        j++;
                    }
                }
                intro = 5;
            }
            if (SPstage >= 10 && SPstage <= 50)
            {
                MilkPut[0] = true;
            }
            for (int i = 0; i < 5; i++)
            {
                MilkPos2[i] = MilkPos[i];
                MilkAng2[i] = MilkAng[i];
                MilkRot2[i] = MilkRot[i];
                MilkArc2[i] = MilkArc[i];
            }
            MilkScl = 2;
            SPextra = true;
            // Between the cuts of a stage (SuccessCount 150) only the layout is renewed.
            if (GameMode == 1)
            {
                SPop = intro;
            }
        }

        // One frame of object i's cut motion (SuccessCount 150). A cut object's upper half
        // (MilkPos, MilkAng) flies off along MilkVec, turning by MilkMoveAng and falling, while
        // the lower half (MilkPos2) stays; a broken one (MilkBreak) tips over. Both fade out
        // (MilkAlpha) over 60 frames (MilkMoveCount); then MilkMoveMode 2 and true. In stages 30
        // to 34 the piece that flies is the top of the stack; in stage 50 the fifteen pieces fly
        // apart (SP5posP, SP5angP, SP5rotP).
        bool MilkCutMotion(int i)
        {
            // The loop at SuccessCount 150 goes on calling the later objects after StageSetting
            // has laid out the next cut of a stage: those wait for their own cut.
            if (SuccessCount != 150)
            {
                return false;
            }
            int k = i;
            if (SPstage >= 30 && SPstage <= 34)
            {
                k = 34 - SPstage;
            }
            if (MilkMoveMode[k] == 0)
            {
                MilkMoveMode[k] = 1;
                MilkMoveCount[k] = 0;
                MilkCut[k] = !MilkBreak[k];
                MilkMoveAng[k] = random.Next(-10, 11);
                float side = MathHelper.ToRadians(random.Next(0, 360));
                MilkVec[k] = new Vector3((float)Math.Cos(side), 2, (float)Math.Sin(side)) * MilkPow[k];
                if (SPstage == 50)
                {
                    for (int j = 0; j < 15; j++)
                    {
                        SP5posP[j] = new Vector3(random.Next(-10, 11) / 20f, random.Next(10, 21) / 20f, random.Next(-10, 11) / 20f);
                        SP5angP[j] = random.Next(-10, 11);
                        SP5rotP[j] = random.Next(-10, 11);
                    }
                }
            }
            if (MilkMoveMode[k] == 1)
            {
                MilkMoveCount[k]++;
                if (MilkCut[k] == true)
                {
                    MilkPos[k] += MilkVec[k];
                    MilkVec[k].Y -= 0.05f;
                    MilkAng[k] += MilkMoveAng[k];
                    MilkPos2[k] += MilkVec2[k];
                }
                else
                {
                    MilkArc[k] = Lerp1(MilkArc[k], 90, 8);
                    MilkArc2[k] = MilkArc[k];
                }
                if (SPstage == 50)
                {
                    for (int j = 0; j < 15; j++)
                    {
                        SP5pos[j] += SP5posP[j];
                        SP5posP[j].Y -= 0.05f;
                        SP5ang[j] += SP5angP[j];
                        SP5rot[j] += SP5rotP[j];
                    }
                }
                MilkAlpha[k] = 1 - MilkMoveCount[k] / 60f;
                if (MilkMoveCount[k] >= 60)
                {
                    MilkAlpha[k] = 0;
                    MilkMoveMode[k] = 2;
                }
            }
            return MilkMoveMode[k] == 2;
        }

        void UpdateCamera(GameTime gameTime, bool pad)
        {
            if (pad == true && PadCamera == true)
            {
                GamePadState state = GamePad.GetState(controllingPlayer);
                cameraRotation += state.ThumbSticks.Right.X * 2;
                cameraArc -= state.ThumbSticks.Right.Y * 1.5f;
                cameraPosition.X -= state.ThumbSticks.Left.X * 0.3f;
                cameraPosition.Y -= state.ThumbSticks.Left.Y * 0.3f;
                cameraDistance += state.Triggers.Left - state.Triggers.Right;
                cameraArc = MathHelper.Clamp(cameraArc, -90, 90);
                if (cameraDistance < 0)
                {
                    cameraDistance = 0;
                }
            }
            else if (cameraReset == true)
            {
                while (cameraRotation > 210)
                {
                    cameraRotation -= 360;
                }
                while (cameraRotation < -150)
                {
                    cameraRotation += 360;
                }
                cameraPosition.X = Ease(cameraPosition.X, 0);
                cameraPosition.Y = Ease(cameraPosition.Y, -10);
                cameraPosition.Z = Ease(cameraPosition.Z, 0);
                cameraRotation = Ease(cameraRotation, 30);
                cameraArc = Ease(cameraArc, -5);
                cameraDistance = Ease(cameraDistance, 40);
                camXZ = Ease(camXZ, 40);
                if (cameraPosition == new Vector3(0, -10, 0) && cameraRotation == 30 && cameraArc == -5
                    && cameraDistance == 40 && camXZ == 40)
                {
                    cameraReset = false;
                }
            }

            // Camera convention: the camera orbits the pivot -cameraPosition (cameraPosition.Y -10
            // looks at y 10, the character's middle; her feet are at the origin, she faces +Z towards
            // the objects at z 10), with camXZ turning that pivot's X/Z offset about the Y axis;
            // cameraDistance units away, turned cameraRotation degrees about Y (0 = in front, on
            // +Z) and cameraArc degrees about X (negative = above, looking down); distance 0 puts
            // the eye at the pivot, still facing the same way.
            Vector3 pivot = -Vector3.Transform(cameraPosition, Matrix.CreateRotationY(MathHelper.ToRadians(camXZ)));
            World = Matrix.Identity;
            View = Matrix.CreateTranslation(-pivot)
                 * Matrix.CreateRotationY(MathHelper.ToRadians(cameraRotation))
                 * Matrix.CreateRotationX(MathHelper.ToRadians(-cameraArc))
                 * Matrix.CreateTranslation(0, 0, -cameraDistance);
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, (float)screenW / screenH, 0.5f, 5000);
        }

        // One step of the camera reset: Lerp1 with a snap once within 0.01, as the callers do.
        float Ease(float from, float to)
        {
            if (from > to - 0.01f && from < to + 0.01f)
            {
                return to;
            }
            return Lerp1(from, to, 10);
        }

        // Called first in Update: a start from the title moves MainState on to InputSetup (which
        // marks the pad active); disconnectDetected holds while a pad marked active is unplugged.
        void UpdateInput()
        {
            if (gameState == GameState.MainState && TitleMode == false)
            {
                gameState = GameState.InputSetup;
            }
            disconnectDetected = false;
            for (int i = 0; i < 4; i++)
            {
                if (activeControllers[i] == true && GamePad.GetState((PlayerIndex)i).IsConnected == false)
                {
                    disconnectDetected = true;
                }
            }
        }

        // Called last in Update, before audioEngine.Update. The music of the state plays from
        // BGM[0] title, [1] main, [2] sub (gravure), [3] special stage, [4] mode Z, and the flags
        // titleBGM to modeZBGM record which; each set SE_*/VC_* flag plays its cue once and is
        // cleared. The effects are kept in SE[] so that the title, when it comes back, stops them.
        void SoundPlayer()
        {
            int music = 1;
            if (TitleMode == true)
            {
                music = 0;
            }
            else if (gravure == true)
            {
                music = 2;
            }
            else if (SPmode != 0)
            {
                music = 3;
            }
            else if (ModeZ == true)
            {
                music = 4;
            }
            string[] bgmName = { "titlebgm", "mainbgm", "subbgm", "spbgm", "modezbgm" };
            for (int i = 0; i < bgmName.Length; i++)
            {
                if (i == music)
                {
                    if (BGM[i] == null || BGM[i].IsStopped)
                    {
                        BGM[i] = soundBank.GetCue(bgmName[i]);
                        BGM[i].Play();
                    }
                }
                else if (BGM[i] != null && BGM[i].IsStopped == false)
                {
                    BGM[i].Stop(AudioStopOptions.Immediate);
                }
            }
            titleBGM = music == 0;
            mainBGM = music == 1;
            subBGM = music == 2;
            spBGM = music == 3;
            modeZBGM = music == 4;

            if (VC_title == true)
            {
                for (int i = 0; i < SE.Length; i++)
                {
                    if (SE[i] != null && SE[i].IsStopped == false)
                    {
                        SE[i].Stop(AudioStopOptions.Immediate);
                    }
                }
            }
            PlaySE(ref VC_title, "vc_title");
            PlaySE(ref SE_tarai, "se_tarai");
            PlaySE(ref SE_taraifall, "se_taraifall");
            PlaySE(ref SE_levelup, "se_levelup");
            PlaySE(ref SE_sandfall, "se_sandfall");
            PlaySE(ref SE_fallmilk, "se_fallmilk");
            PlaySE(ref SE_aircut, "se_aircut");
            PlaySE(ref SE_star, "se_star");
            PlaySE(ref SE_ok, "se_ok");
            PlaySE(ref SE_over, "se_over");
            PlaySE(ref VC_cut, "vc_cut");
            PlaySE(ref VC_cut2, "vc_cut2");
            PlaySE(ref VC_cutZ, "vc_cutz");
            PlaySE(ref SE_sisi, "se_sisi");
            PlaySE(ref VC_go, "vc_go");
            PlaySE(ref SE_clear, "se_clear");
            PlaySE(ref SE_sptitle, "se_sptitle");
            PlaySE(ref SE_sp2_2, "se_sp2_2");
            PlaySE(ref SE_sp2_3, "se_sp2_3");
            PlaySE(ref SE_sp2_4, "se_sp2_4");
            PlaySE(ref SE_sp2_5, "se_sp2_5");
            // The screen code sets the two counters to 1 for a sound.
            bool milk = SE_milk == 1;
            bool exp = SE_exp == 1;
            PlaySE(ref milk, "se_milk");
            PlaySE(ref exp, "se_exp");
            if (SE_milk == 1)
            {
                SE_milk = 0;
            }
            if (SE_exp == 1)
            {
                SE_exp = 0;
            }
        }

        // Plays a set flag's cue in a free slot of SE[] (or over the first) and clears the flag.
        void PlaySE(ref bool flag, string cue)
        {
            if (flag == true)
            {
                int slot = 0;
                for (int i = SE.Length - 1; i >= 0; i--)
                {
                    if (SE[i] == null || SE[i].IsStopped)
                    {
                        slot = i;
                    }
                }
                if (SE[slot] != null && SE[slot].IsStopped == false)
                {
                    SE[slot].Stop(AudioStopOptions.Immediate);
                }
                SE[slot] = soundBank.GetCue(cue);
                SE[slot].Play();
                flag = false;
            }
        }
    }
}
