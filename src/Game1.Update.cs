/*
 * Advances the whole game by one frame: pause and controller-disconnect state, the title screen,
 * the opening camera move and the round loop, then camera and effect updates, pad input and sound.
 * GameMode drives a round: 1 places the items and a random gauge window, 2 plays an optional stage
 * intro stepped by SPop, 3 and 4 are timed lead-ins, 6 runs the gauge until A or X is pressed, and
 * 7 scores the hit and steps SuccessCount through the cut, experience, save and next round, with 8
 * and 9 for a miss. Special stages add SPmode, SPstage and SPflag on top, and the outfit menu
 * parks the round at GameMode -1, which no block matches. The blocks are consecutive ifs, so a
 * block that sets the next value often lets that block run in the same frame, while input is read
 * after them and acts on the next frame's pass. Several steps wait for flags such as FadeOff,
 * MilkPointGet or ItemGet to change before moving on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SkinnedModel;
using System.Xml.Serialization;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Called once per frame by the XNA game loop. The order matters: pause is settled first,
        /// then the round state machine, then camera and effects, and the pad handlers last. A
        /// press therefore changes fields that the state machine only reads on the following frame.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // The storage selector is opened once: storageSelectorShown stays true after the
            // request, until StorageDeviceCheck finds no device. It is opened only in the full
            // game, while the Guide is closed, and when no connected device is held. The result
            // arrives in GetStorageDevice.
            if (Guide.IsTrialMode == false && storageSelectorShown == false && Guide.IsVisible == false)
            {
                if (storageDevice1 == null || storageDevice1.IsConnected == false)
                {
                    StorageDevice.BeginShowSelector(GetStorageDevice, null);
                    storageSelectorShown = true;
                }
            }

            // Pause is worked out again from scratch each frame. The Guide overlay or a
            // disconnected pad forces it on; otherwise it follows StartPause, which the Start
            // handler below toggles. Any other write to Pause later in the frame, such as the
            // title forcing it off, lasts only until this recalculation on the next frame.
            if (Guide.IsVisible == true)
            {
                Pause = true;
            }
            else
            {
                if (gameState != GameState.Disconnected)
                {
                    if (StartPause == false)
                    {
                        Pause = false;
                    }
                    else
                    {
                        Pause = true;
                    }
                }
                else
                {
                    Pause = true;
                }
            }


            UpdateInput();

            // gameState is separate from GameMode and only tracks input setup and pad
            // disconnection. InputSetup lasts a single frame: it marks pad slot 0 active and moves
            // to Game. UpdateInput has already run above when disconnectDetected is read here.
            switch (gameState)
            {
                case GameState.InputSetup:
                    activeControllers[0] = true;
                    gameState = GameState.Game;
                    break;

                case GameState.Game:
                    // A disconnect sets Pause at once rather than on the next frame, so the
                    // GameMode blocks below that test Pause stop counting in this same frame.
                    if (disconnectDetected == true)
                    {
                        Pause = true;
                        gameState = GameState.Disconnected;
                    }
                    break;

                case GameState.Disconnected:
                    // On reconnect, Pause is settled by the same rules as at the top of Update,
                    // Guide first and then StartPause, so a player who had paused with Start stays
                    // paused after plugging the pad back in.
                    if (disconnectDetected == false)
                    {
                        if (Guide.IsVisible == false)
                        {
                            if (StartPause == false)
                            {
                                Pause = false;
                            }
                            else
                            {
                                Pause = true;
                            }
                        }
                        else
                        {
                            Pause = true;
                        }
                        gameState = GameState.Game;
                    }
                    break;
            }





            // All three animation players advance by the real elapsed time whether or not the game
            // is paused. The background players are then handed to BackGroundMotion with index 0
            // for AP_bp1 and 1 for AP_bp2.
            AP_Main.Update(gameTime.ElapsedGameTime, true);

            AP_bp1.Update(gameTime.ElapsedGameTime, true);
            AP_bp2.Update(gameTime.ElapsedGameTime, true);
            BackGroundMotion(AP_bp1, 0);
            BackGroundMotion(AP_bp2, 1);

            // While the title shows, this block pins the round state every frame. GameMode 0
            // matches none of the round blocks, and Opening 999 matches none of the opening steps,
            // so nothing of the round moves until a title press sets Opening to 0.
            if (TitleMode == true)
            {
                // TitleCount counts title frames up to 999. The title input below treats 500 as
                // the point from which a press starts the game; before it, a press only skips
                // ahead.
                TitleCount++;
                if (TitleCount > 999)
                {
                    TitleCount = 999;
                }
                CharaPut = false;
                GameMode = 0;
                GameCount = 0;
                Opening = 999;
                Pause = false;
                FadeOff = true;
                // The title camera orbits 0.1 degrees a frame, one full turn every 3600 frames,
                // and is kept within 0 to 360 by subtracting 360 after passing it.
                cameraRotation += 0.1f;
                if (cameraRotation > 360)
                {
                    cameraRotation -= 360;
                }
            }
            else
            {
                // Leaving the title zeroes TitleCount, so on the next visit the first press again
                // only skips ahead to 500 instead of starting the game.
                TitleCount = 0;
            }



            // Opening is set to 0 here only by the title input, so this runs on the frame after
            // the start press. GameMode -1 matches no round block, which keeps the round idle
            // while the opening camera move plays.
            if (Opening == 0)
            {
                MotionPlay(AP_Main, 20, 47);
                InitialData();
                FadeColor = true;
                FadeCount = 1;
                FadeOff = true;
                GameMode = -1;
                Opening = 1;
            }

            // The opening steps are separate ifs, not else-ifs. Step 1 therefore falls straight
            // into step 2 in the same frame, and the frame on which step 2 finishes also runs step
            // 3.
            if (Opening > 0)
            {
                if (Opening == 1)
                {
                    // The camera starts far below and steep (Y -300, arc 90, rotation 240) and
                    // eases from there toward the play view of Y -10, rotation 30 and arc -5.
                    cameraPosition.Y = -300;
                    cameraArc = 90;
                    cameraRotation = 240;
                    Opening = 2;
                    Opp = 160;
                    // CharaPut is cleared every frame on the title and set again here, at the
                    // start of the camera move.
                    CharaPut = true;
                }
                if (Opening == 2)
                {
                    // Each eased value is snapped to its exact target once it comes within 0.01 of
                    // it. Without the snap, the end test below, which compares with ==, could wait
                    // on a float that keeps approaching its target without ever equalling it. The
                    // same snap-then-compare pattern is used by every eased value in this method.
                    if (cameraPosition.Y < -9.99f && cameraPosition.Y > -10.01f)
                    {
                        cameraPosition.Y = -10;
                    }
                    else
                    {
                        cameraPosition.Y = Lerp1(cameraPosition.Y, -10, 28);
                    }
                    if (cameraRotation > 29.99f && cameraRotation < 30.01f)
                    {
                        cameraRotation = 30;
                    }
                    else
                    {
                        cameraRotation = Lerp1(cameraRotation, 30, 24);
                    }
                    if (cameraArc < -4.99f && cameraArc > -5.01f)
                    {
                        cameraArc = -5;
                    }
                    else
                    {
                        cameraArc = Lerp1(cameraArc, -5, Opp);
                    }
                    // Opp starts at 160 and drops by one per frame to a minimum of 1. This makes
                    // cameraArc ease in slowly at first and then faster: the third argument of
                    // Lerp1 is the easing divisor.
                    Opp--;
                    if (Opp < 1)
                    {
                        Opp = 1;
                    }
                    // All three values must sit exactly on their targets, which the snaps make
                    // possible; the slowest of the three decides when the opening ends.
                    if (cameraPosition.Y == -10 && cameraRotation == 30 && cameraArc == -5)
                    {
                        Opening = 3;
                    }
                }
                // Step 3 hands over to the round loop: the GameMode 1 block below runs later in
                // this same frame, and Opening 999 parks the opening steps until the title starts
                // a new game.
                if (Opening == 3)
                {
                    RoundStage = 1;
                    GameMode = 1;
                    GameCount = 0;
                    Opening = 999;
                }
            }



            // GameMode 1 prepares a round. In trial-only mode, which the round end turns on when a
            // trial player reaches Level 20, the round does not start; this block only waits for
            // TrialCount, which an A or X press sets to 1.
            if (GameMode == 1)
            {
                if (TrialOnlyMode == true)
                {
                    // ShowMarketplace opens the Guide, so Guide.IsVisible turns true and the
                    // TrialCount 2 step below waits for it to close. If the call throws, the game
                    // returns to the title with TrialOnlyMode turned off.
                    if (TrialCount == 1)
                    {
                        if (Guide.IsVisible == false && Guide.IsTrialMode == true)
                        {
                            try
                            {
                                Guide.ShowMarketplace(controllingPlayer);
                                TrialCount = 2;
                            }
                            catch
                            {
                                // This reset to the title is the same sequence used after a
                                // purchase and by the Back button: title and fade flags set,
                                // stage, special and overlay state zeroed, then InitialData.
                                TrialOnlyMode = false;
                                TrialCount = 0;
                                TitleMode = true;
                                VC_title = true;
                                FadeOn = true;
                                FadeCount = 1;
                                FadeColor = true;
                                RoundStage = 0;
                                MilkAnimePutNum = 0;
                                maAlpha1 = 0;
                                maAlpha2 = 0;
                                maAlpha3 = 0;
                                endcount = 0;
                                gravure = false;
                                SPmode = 0;
                                SPstage = 0;
                                SPflag = 0;
                                SPcount = 0;
                                SPtryAlpha = 0;
                                cutnumber = 0;
                                SaveText = false;
                                InitialData();
                            }
                        }
                    }
                    // Once the Guide has closed, a player still in trial mode exits the game; a
                    // player for whom IsTrialMode is now false goes back to the title with
                    // trial-only mode off.
                    if (TrialCount == 2)
                    {
                        if (Guide.IsVisible == false && Guide.IsTrialMode == true)
                        {
                            Exit();
                        }

                        if (Guide.IsVisible == false && Guide.IsTrialMode == false)
                        {
                            TrialOnlyMode = false;
                            TrialCount = 0;
                            TitleMode = true;
                            VC_title = true;
                            FadeOn = true;
                            FadeCount = 1;
                            FadeColor = true;
                            RoundStage = 0;
                            MilkAnimePutNum = 0;
                            maAlpha1 = 0;
                            maAlpha2 = 0;
                            maAlpha3 = 0;
                            endcount = 0;
                            gravure = false;
                            SPmode = 0;
                            SPstage = 0;
                            SPflag = 0;
                            SPcount = 0;
                            SPtryAlpha = 0;
                            cutnumber = 0;
                            SaveText = false;
                            InitialData();
                        }
                    }
                }
                else
                {
                    // cutnumber still holds the previous round's score here, so a perfect normal
                    // cut in the last round asks for a camera reset before the next one.
                    if (SPmode == 0 && cutnumber == 5)
                    {
                        cameraReset = true;
                    }




                    // GameCount below 1 marks the first frame of the round, when the gauge, fonts,
                    // item check and smoke are reset once. Special rounds jump GameCount to 51, so
                    // after the increment below it passes 50 and they set up in the same frame;
                    // normal rounds wait 50 frames.
                    if (GameCount < 1)
                    {
                        ItemCheck = 0;
                        if (SPmode == 0 || gravure == true)
                        {
                            comicsmoke = true;
                            comicsmokecount = 0;
                        }
                        GaugeCount = 0;
                        GaugeArrow = false;
                        GaugeEffectW = false;
                        FontAngle = 90;
                        FontAlpha = 0;
                        FontScale = 0.1f;
                        if (SPmode > 0)
                        {
                            GameCount = 51;

                        }
                    }
                    GameCount++;
                    if (GameCount >= 50)
                    {
                        // Normal rounds place five items in a row at x -4, -2, 0, 2 and 4 (y 7, z
                        // 10), all at rest. SPop 0 makes GameMode 2 a plain count with no intro,
                        // SPtry 999 stays clear of the try count that only special rounds
                        // decrement, and SPextra true lets the round earn experience.
                        if (SPmode == 0)
                        {
                            SPop = 0;
                            SPtry = 999;
                            SPextra = true;
                            Box = true;
                            MilkScl = 2;
                            // This loop gives every slot the same neutral values; the fixed x
                            // positions are written after it.
                            for (int i = 0; i < 5; i++)
                            {
                                SetMilk = 5;
                                MilkPos[i] = new Vector3(0, 7, 10);
                                MilkVec2[i] = Vector3.Zero;
                                MilkPow[i] = 0.5f;
                                MilkAng[i] = 90;
                                MilkRot[i] = 0;
                                MilkArc[i] = 0;
                                MilkAlpha[i] = 0;
                                MilkPut[i] = false;
                                MilkCut[i] = false;
                                MilkMoveMode[i] = 0;
                            }
                            MilkPos[0] = new Vector3(-4, 7, 10);
                            MilkPos[1] = new Vector3(-2, 7, 10);
                            MilkPos[2] = new Vector3(0, 7, 10);
                            MilkPos[3] = new Vector3(2, 7, 10);
                            MilkPos[4] = new Vector3(4, 7, 10);
                            // The second set of arrays (MilkPos2, MilkAng2, MilkRot2, MilkArc2)
                            // starts as a copy of the live values, and every slot is marked as
                            // placed.
                            for (int i = 0; i < 5; i++)
                            {
                                MilkPut[i] = true;
                                MilkPos2[i] = MilkPos[i];
                                MilkAng2[i] = MilkAng[i];
                                MilkRot2[i] = MilkRot[i];
                                MilkArc2[i] = MilkArc[i];
                            }
                        }

                        if (SPmode > 0)
                        {
                            // Special rounds take their layout from StageSetting instead of the
                            // fixed row above.
                            StageSetting();
                        }

                        CutEffectSize = 1;
                        GameTimeCount = 0;
                        // GSET picks the centre of the gauge window. Each GaugeSPEED step k from
                        // 0.01 to 0.1 draws a random integer and multiplies it by k, so the centre
                        // is a multiple of k between about 10 and 290. At 0.03, for example,
                        // Next(3, 97) gives 3 to 96 and the centre is 9 to 288 in steps of 3. The
                        // bands of ±0.001 tolerate float drift from repeated ±0.01 changes; a
                        // speed in no band leaves GSET at 0.
                        int GSET = 0;
                        if (GaugeSPEED > 0.009f && GaugeSPEED < 0.011f)
                        {
                            GSET = random.Next(10, 290);
                        }
                        if (GaugeSPEED > 0.019f && GaugeSPEED < 0.021f)
                        {
                            GSET = random.Next(5, 145);
                            GSET *= 2;
                        }
                        if (GaugeSPEED > 0.029f && GaugeSPEED < 0.031f)
                        {
                            GSET = random.Next(3, 97);
                            GSET *= 3;
                        }
                        if (GaugeSPEED > 0.039f && GaugeSPEED < 0.041f)
                        {
                            GSET = random.Next(3, 72);
                            GSET *= 4;
                        }
                        if (GaugeSPEED > 0.049f && GaugeSPEED < 0.051f)
                        {
                            GSET = random.Next(2, 58);
                            GSET *= 5;
                        }
                        if (GaugeSPEED > 0.059f && GaugeSPEED < 0.061f)
                        {
                            GSET = random.Next(2, 48);
                            GSET *= 6;
                        }
                        if (GaugeSPEED > 0.069f && GaugeSPEED < 0.071f)
                        {
                            GSET = random.Next(2, 41);
                            GSET *= 7;
                        }
                        if (GaugeSPEED > 0.079f && GaugeSPEED < 0.081f)
                        {
                            GSET = random.Next(2, 36);
                            GSET *= 8;
                        }
                        if (GaugeSPEED > 0.089f && GaugeSPEED < 0.091f)
                        {
                            GSET = random.Next(2, 32);
                            GSET *= 9;
                        }
                        if (GaugeSPEED > 0.099f && GaugeSPEED < 0.101f)
                        {
                            GSET = random.Next(1, 29);
                            GSET *= 10;
                        }
                        // The window is 300 units wide around the centre: GSET 120 gives
                        // GaugeStart -30 and GaugeEnd 270. GaugeST and GaugeED keep these starting
                        // edges so GameMode 6 can limit how far the window narrows.
                        GaugeStart = GSET - 150;
                        GaugeEnd = GSET + 150;
                        GaugeST = GaugeStart;
                        GaugeED = GaugeEnd;
                        GameCount = 0;
                        GameMode = 2;
                    }
                }
            }




            // GameMode 2 is the lead-in before the gauge. With SPop 0 it just counts 100 frames; a
            // nonzero SPop first plays a stage intro as a chain of numbered steps (1x, 2x, 3x, 4x,
            // 5x), each of which ends at SPop 999. GameCount stays 0 during an intro, so the
            // 100-frame exit below cannot fire early.
            if (GameMode == 2)
            {
                // Nothing in the intro or in the count moves while paused, but the GameCount > 100
                // exit further down sits outside this check.
                if (Pause == false)
                {
                    if (SPop >= 1)
                    {
                        if (SPop == 1)
                        {
                            // SPtry -1 marks the long entry: the camera dollies in 0.5 a frame for
                            // 50 frames, 25 units in all, before the main shots. Any other SPtry
                            // jumps straight to step 17. Either way item 0 is parked at y -20 with
                            // angle 90 so it can rise into place later.
                            if (SPtry == -1)
                            {
                                SPopCount++;
                                cameraDistance -= 0.5f;
                                MilkPos[0].Y = -20;
                                MilkPos2[0].Y = -20;
                                MilkAng[0] = 90;
                                MilkAng2[0] = 90;
                                if (SPopCount >= 50)
                                {
                                    SPopCount = 0;
                                    SPop = 11;
                                }
                            }
                            else
                            {
                                MilkPos[0].Y = -20;
                                MilkPos2[0].Y = -20;
                                MilkAng[0] = 90;
                                MilkAng2[0] = 90;
                                SPopCount = 0;
                                SPop = 17;
                            }
                        }

                        // Step 11 holds until FadeOff is false, then starts a fade with the first
                        // wide shot (distance 50, arc 30, rotation -60) and falls into step 12 in
                        // the same frame.
                        if (SPop == 11)
                        {
                            if (FadeOff == false)
                            {
                                FadeColor = true;
                                FadeCount = 1;
                                FadeOff = true;
                                cameraArc = 30;
                                cameraRotation = -60;
                                cameraDistance = 50;
                                SPop = 12;
                            }
                        }
                        // Steps 12, 14 and 17 play se_op1 on their first frame and shake the
                        // backdrop. SPbackPosX cycles 0, 0.5, 0, -0.5 over frames 1, 2, 3, 4: odd
                        // frames give 0, multiples of 4 give -0.5 and other even frames 0.5. Steps
                        // 12 and 14 each last 100 frames.
                        if (SPop == 12)
                        {
                            SPopCount++;
                            if (SPopCount == 1)
                            {
                                soundBank.PlayCue("se_op1");
                            }
                            if (SPopCount % 2 == 1)
                            {
                                SPbackPosX = 0;
                            }
                            else
                            {
                                if (SPopCount % 4 == 0)
                                {
                                    SPbackPosX = -0.5f;
                                }
                                else
                                {
                                    SPbackPosX = 0.5f;
                                }
                            }
                            if (SPopCount >= 100)
                            {
                                SPopCount = 0;
                                SPop = 13;
                            }
                        }


                        // Step 13 runs for one frame only: a new fade and a closer shot (distance
                        // 30, arc 20, rotation 30), then step 14 starts in the same frame.
                        if (SPop == 13)
                        {
                            FadeColor = true;
                            FadeCount = 1;
                            FadeOff = true;
                            cameraArc = 20;
                            cameraRotation = 30;
                            cameraDistance = 30;
                            SPop = 14;
                        }
                        if (SPop == 14)
                        {
                            SPopCount++;
                            if (SPopCount == 1)
                            {
                                soundBank.PlayCue("se_op1");
                            }
                            if (SPopCount % 2 == 1)
                            {
                                SPbackPosX = 0;
                            }
                            else
                            {
                                if (SPopCount % 4 == 0)
                                {
                                    SPbackPosX = -0.5f;
                                }
                                else
                                {
                                    SPbackPosX = 0.5f;
                                }
                            }
                            if (SPopCount >= 100)
                            {
                                SPopCount = 0;
                                SPop = 15;
                            }
                        }



                        // Step 15 sets the low wide shot that step 17 eases in from: distance 100
                        // toward 40, arc -20 toward -5, and Y -20 toward -10.
                        if (SPop == 15)
                        {
                            FadeColor = true;
                            FadeCount = 1;
                            FadeOff = true;
                            cameraPosition = new Vector3(0, -20, 0);
                            cameraDistance = 100;
                            cameraArc = -20;
                            cameraRotation = 0;
                            camXZ = 0;
                            SPop = 17;
                        }
                        if (SPop == 17)
                        {
                            SPopCount++;
                            if (SPopCount == 1)
                            {
                                soundBank.PlayCue("se_op1");
                            }
                            if (SPopCount % 2 == 1)
                            {
                                SPbackPosX = 0;
                            }
                            else
                            {
                                if (SPopCount % 4 == 0)
                                {
                                    SPbackPosX = -0.5f;
                                }
                                else
                                {
                                    SPbackPosX = 0.5f;
                                }
                            }

                            // Item 0 rises from -20 toward 0.2 while its angle eases toward 810,
                            // more than two full turns, and three smoke plumes are added each
                            // frame until it settles. Its copy in MilkPos2 and MilkAng2 follows
                            // with the same easing; only MilkPos[0] is snapped and tested.
                            if (MilkPos[0].Y > 0.19f && MilkPos[0].Y < 0.21f)
                            {
                                MilkPos[0].Y = 0.2f;
                            }
                            else
                            {
                                MilkPos[0].Y = Lerp1(MilkPos[0].Y, 0.2f, 24);
                                MilkPos2[0].Y = Lerp1(MilkPos2[0].Y, 0.2f, 24);
                                MilkAng[0] = Lerp1(MilkAng[0], 810, 24);
                                MilkAng2[0] = Lerp1(MilkAng2[0], 810, 24);
                                smokePlumeParticles.AddParticle(new Vector3(-2, 0, 14), Vector3.Zero, FadeCount);
                                smokePlumeParticles.AddParticle(new Vector3(0, 0, 14), Vector3.Zero, FadeCount);
                                smokePlumeParticles.AddParticle(new Vector3(2, 0, 14), Vector3.Zero, FadeCount);
                            }
                            if (cameraDistance > 39.99f && cameraDistance < 40.01f)
                            {
                                cameraDistance = 40;
                            }
                            else
                            {
                                cameraDistance = Lerp1(cameraDistance, 40, 24);
                            }
                            if (cameraArc > -5.01f && cameraArc < -4.99f)
                            {
                                cameraArc = -5;
                            }
                            else
                            {
                                cameraArc = Lerp1(cameraArc, -5, 24);
                            }
                            if (cameraPosition.Y > -10.01f && cameraPosition.Y < -9.99f)
                            {
                                cameraPosition.Y = -10;
                            }
                            else
                            {
                                cameraPosition.Y = Lerp1(cameraPosition.Y, -10, 24);
                            }

                            // The intro ends once item 0 and all three camera values sit exactly
                            // on their targets. The shake and the angle are reset so play starts
                            // from a still pose.
                            if (MilkPos[0].Y == 0.2f && cameraDistance == 40 && cameraArc == -5 && cameraPosition.Y == -10)
                            {
                                SPbackPosX = 0;
                                MilkAng[0] = 90;
                                MilkAng2[0] = 90;
                                SPop = 999;
                            }
                        }




                        // Step 2 drops all five items from y 200, one after another. The y of 200
                        // and SE_spop2 0 are written again each frame while in step 2, and SPtry
                        // -1 adds 100 frames of dolly, 50 units, before the drop.
                        if (SPop == 2)
                        {
                            MilkPos[0].Y = 200;
                            MilkPos[1].Y = 200;
                            MilkPos[2].Y = 200;
                            MilkPos[3].Y = 200;
                            MilkPos[4].Y = 200;
                            SE_spop2 = 0;
                            if (SPtry == -1)
                            {
                                SPopCount++;
                                cameraDistance -= 0.5f;
                                if (SPopCount >= 100)
                                {
                                    SPopCount = 0;
                                    SPop = 21;
                                }
                            }
                            else
                            {
                                SPop = 21;
                            }
                        }
                        // Each item falls 8 a frame, and only when it passes below 0 is it
                        // clamped; that clamp is what moves the next item. From 200, item 0 is at
                        // 0 after 25 frames and lands on the 26th, and item 1 starts falling that
                        // frame at 192. A landed item goes below 0 again each frame and is clamped
                        // again, so it keeps adding smoke and keeps pushing the next item down.
                        if (SPop == 21)
                        {
                            MilkPos[0].Y -= 8;
                            if (MilkPos[0].Y < 0)
                            {
                                MilkPos[0].Y = 0;
                                smokePlumeParticles.AddParticle(MilkPos[0], Vector3.Zero, FadeCount);
                                // SE_spop2 advances from 0 to 5 one landing at a time, so each
                                // landing sound plays once and in order although the landing
                                // branch runs on every frame.
                                if (SE_spop2 == 0)
                                {
                                    soundBank.PlayCue("se_op2");
                                    SE_spop2 = 1;
                                }
                                MilkPos[1].Y -= 8;

                            }
                            if (MilkPos[1].Y < 0)
                            {
                                MilkPos[1].Y = 0;
                                smokePlumeParticles.AddParticle(MilkPos[1], Vector3.Zero, FadeCount);
                                if (SE_spop2 == 1)
                                {
                                    soundBank.PlayCue("se_op2");
                                    SE_spop2 = 2;
                                }
                                MilkPos[2].Y -= 8;

                            }
                            if (MilkPos[2].Y < 0)
                            {
                                MilkPos[2].Y = 0;
                                smokePlumeParticles.AddParticle(MilkPos[2], Vector3.Zero, FadeCount);
                                if (SE_spop2 == 2)
                                {
                                    soundBank.PlayCue("se_op2");
                                    SE_spop2 = 3;
                                }
                                MilkPos[3].Y -= 8;
                            }
                            if (MilkPos[3].Y < 0)
                            {
                                MilkPos[3].Y = 0;
                                smokePlumeParticles.AddParticle(MilkPos[3], Vector3.Zero, FadeCount);
                                if (SE_spop2 == 3)
                                {
                                    soundBank.PlayCue("se_op2");
                                    SE_spop2 = 4;
                                }
                                MilkPos[4].Y -= 8;

                            }
                            if (MilkPos[4].Y < 0)
                            {
                                MilkPos[4].Y = 0;
                                smokePlumeParticles.AddParticle(MilkPos[4], Vector3.Zero, FadeCount);
                                if (SE_spop2 == 4)
                                {
                                    soundBank.PlayCue("se_op2");
                                    SE_spop2 = 5;
                                }
                                // The fifth landing ends the intro.
                                SPop = 999;
                            }
                            // During a long entry the camera eases at the same time toward
                            // distance 30, rotation -20, arc -12 and position x -10, y -10.
                            // Nothing waits for it: the intro ends on the last landing wherever
                            // the camera is.
                            if (SPtry == -1)
                            {
                                if (cameraDistance > 29.99f && cameraDistance < 30.01f)
                                {
                                    cameraDistance = 30;
                                }
                                else
                                {
                                    cameraDistance = Lerp1(cameraDistance, 30, 24);
                                }
                                if (cameraRotation > -20.01f && cameraRotation < -19.99f)
                                {
                                    cameraRotation = -20;
                                }
                                else
                                {
                                    cameraRotation = Lerp1(cameraRotation, -20, 24);
                                }
                                if (cameraArc > -12.01f && cameraArc < -11.99f)
                                {
                                    cameraArc = -12;
                                }
                                else
                                {
                                    cameraArc = Lerp1(cameraArc, -12, 24);
                                }
                                if (cameraPosition.X > -10.01f && cameraPosition.X < -9.99f)
                                {
                                    cameraPosition.X = -10;
                                }
                                else
                                {
                                    cameraPosition.X = Lerp1(cameraPosition.X, -10, 24);
                                }
                                if (cameraPosition.Y > -10.01f && cameraPosition.Y < -9.99f)
                                {
                                    cameraPosition.Y = -10;
                                }
                                else
                                {
                                    cameraPosition.Y = Lerp1(cameraPosition.Y, -10, 24);
                                }
                            }
                        }





                        // Step 3 hides the items at y 200, lays item 4 at angle 180 and puts the
                        // box at y -50. With SPtry -1 the camera dollies in 0.5 and raises its arc
                        // 0.3 a frame for 50 frames, 15 degrees in all, before se_op1 plays.
                        if (SPop == 3)
                        {
                            MilkPos[0].Y = 200;
                            MilkPos[1].Y = 200;
                            MilkPos[2].Y = 200;
                            MilkPos[3].Y = 200;
                            MilkPos[4].Y = 200;
                            MilkAng[4] = 180;
                            BoxPos.Y = -50;
                            if (SPtry == -1)
                            {
                                SPopCount++;
                                cameraDistance -= 0.5f;
                                cameraArc += 0.3f;
                                if (SPopCount >= 50)
                                {
                                    SPopCount = 0;
                                    soundBank.PlayCue("se_op1");
                                    SPop = 31;
                                }
                            }
                            else
                            {
                                soundBank.PlayCue("se_op1");
                                SPop = 31;
                            }
                        }
                        // The box eases up from -50 to 0, adding smoke each frame, and is snapped
                        // within ±0.01; SE_spop3 is reset there for the stacking sounds.
                        if (SPop == 31)
                        {
                            if (BoxPos.Y > -0.01f && BoxPos.Y < 0.01f)
                            {
                                BoxPos.Y = 0;
                                SE_spop3 = 0;
                                SPop = 32;
                            }
                            else
                            {
                                BoxPos.Y = Lerp1(BoxPos.Y, 0, 8);
                                smokePlumeParticles.AddParticle(new Vector3(0, 0, 10), Vector3.Zero, FadeCount);
                            }
                        }
                        // Step 32 stacks the items on the box. They stop at y 7, 10, 13, 16 and
                        // 19, three apart, each starting to fall once the one below has landed,
                        // with se_op3a for each landing in order through SE_spop3.
                        if (SPop == 32)
                        {
                            MilkPos[0].Y -= 8;
                            if (MilkPos[0].Y < 7)
                            {
                                MilkPos[0].Y = 7;
                                if (SE_spop3 == 0)
                                {
                                    soundBank.PlayCue("se_op3a");
                                    SE_spop3 = 1;
                                }
                                MilkPos[1].Y -= 8;
                            }
                            if (MilkPos[1].Y < 10)
                            {
                                MilkPos[1].Y = 10;
                                if (SE_spop3 == 1)
                                {
                                    soundBank.PlayCue("se_op3a");
                                    SE_spop3 = 2;
                                }
                                MilkPos[2].Y -= 8;
                            }
                            if (MilkPos[2].Y < 13)
                            {
                                MilkPos[2].Y = 13;
                                if (SE_spop3 == 2)
                                {
                                    soundBank.PlayCue("se_op3a");
                                    SE_spop3 = 3;
                                }
                                MilkPos[3].Y -= 8;
                            }
                            if (MilkPos[3].Y < 16)
                            {
                                MilkPos[3].Y = 16;
                                if (SE_spop3 == 3)
                                {
                                    soundBank.PlayCue("se_op3a");
                                    SE_spop3 = 4;
                                }
                                MilkPos[4].Y -= 8;
                            }
                            if (MilkPos[4].Y < 19)
                            {
                                MilkPos[4].Y = 19;
                                if (SE_spop3 == 4)
                                {
                                    soundBank.PlayCue("se_op3a");
                                }
                                SPopCount = 0;
                                SPop = 33;
                            }
                        }
                        // Step 33 plays se_op3b, waits 50 frames, then tips item 4 from 180 down
                        // by 5 a frame while SPopCount is held at 50. From 180 that reaches 0
                        // after 36 frames and passes it on the 37th, where it is clamped and the
                        // intro ends. With SPtry -1 the camera keeps closing in 0.8 a frame and
                        // lowering 0.05 during the tilt.
                        if (SPop == 33)
                        {
                            SPopCount++;
                            if (SPopCount == 1)
                            {
                                soundBank.PlayCue("se_op3b");
                            }


                            if (SPopCount > 50)
                            {
                                SPopCount = 50;
                                MilkAng[4] -= 5;
                                if (SPtry == -1)
                                {
                                    cameraDistance -= 0.8f;
                                    cameraPosition.Y -= 0.05f;
                                }
                            }
                            if (MilkAng[4] < 0)
                            {
                                MilkAng[4] = 0;
                                SPop = 999;
                            }
                        }



                        // Step 4 moves items 0 and 1 out to x 200 with angle 0 and falls into step
                        // 41 in the same frame.
                        if (SPop == 4)
                        {
                            MilkPos[0].X = 200;
                            MilkPos[1].X = 200;
                            MilkAng[0] = 0;
                            MilkAng[1] = 0;
                            SPopCount = 0;
                            SPop = 41;
                        }
                        // With SPtry -1, the camera dollies, tilts and rises until SPopCount
                        // exceeds 50, 51 frames, before se_op4; otherwise the sound and step 42
                        // follow at once.
                        if (SPop == 41)
                        {
                            if (SPtry == -1)
                            {
                                SPopCount++;
                                cameraDistance -= 0.5f;
                                cameraArc += 0.3f;
                                cameraPosition.Y += 0.3f;
                                if (SPopCount > 50)
                                {
                                    soundBank.PlayCue("se_op4");
                                    SPop = 42;
                                }
                            }
                            else
                            {
                                soundBank.PlayCue("se_op4");
                                SPop = 42;
                            }
                        }
                        // Items 0 and 1 slide in from x 200 toward 0 while spinning toward eight
                        // turns (2880 degrees). The step ends when item 0 is within 0.01 of 0.
                        if (SPop == 42)
                        {
                            if (MilkPos[0].X > -0.01f && MilkPos[0].X < 0.01f)
                            {
                                MilkPos[0].X = 0;
                                SPop = 999;
                            }
                            else
                            {
                                MilkPos[0].X = Lerp1(MilkPos[0].X, 0, 16);
                                MilkPos[1].X = Lerp1(MilkPos[1].X, 0, 16);
                                MilkAng[0] = Lerp1(MilkAng[0], 8 * 360, 16);
                                MilkAng[1] = Lerp1(MilkAng[1], 8 * 360, 16);
                            }
                        }


                        // Step 5 lifts all 15 pieces to y 70 and drops the box to -50. The long
                        // entry dollies in 0.5 and lowers the arc 0.1 a frame for 50 frames before
                        // se_op1.
                        if (SPop == 5)
                        {
                            for (int j = 0; j < 15; j++)
                            {
                                SP5pos[j].Y = 70;
                            }
                            BoxPos.Y = -50;

                            if (SPtry == -1)
                            {
                                SPopCount++;
                                cameraDistance -= 0.5f;
                                cameraArc -= 0.1f;

                                if (SPopCount >= 50)
                                {
                                    SPopCount = 0;
                                    soundBank.PlayCue("se_op1");
                                    SPop = 51;
                                }
                            }
                            else
                            {
                                soundBank.PlayCue("se_op1");
                                SPop = 51;
                            }


                        }
                        // The box rises one unit a frame: from -50 it is at 0 after 50 frames and
                        // passes it on the 51st, where it is clamped and the pyramid starts.
                        if (SPop == 51)
                        {
                            BoxPos.Y += 1;
                            smokePlumeParticles.AddParticle(new Vector3(0, 0, 10), Vector3.Zero, FadeCount);
                            if (BoxPos.Y > 0)
                            {
                                BoxPos.Y = 0;
                                SE_spop5 = 0;
                                SPop = 52;
                            }
                        }
                        // Step 52 builds a pyramid of 15 pieces in rows of 5, 4, 3, 2 and 1
                        // (indices 0-4, 5-8, 9-11, 12-13, 14). Each piece falls 3 a frame and
                        // starts once the previous index is below 50, which from 70 takes 7
                        // frames, so pieces follow each other 7 frames apart. Rows rest at 7,
                        // 10.9, 14.8, 18.7 and 22.6, or at 7, 9.5, 12, 14.5 and 17 with ModeZ.
                        if (SPop == 52)
                        {
                            SP5pos[0].Y -= 3;
                            if (SP5pos[0].Y < 7)
                            {
                                SP5pos[0].Y = 7;
                                // SE_spop5 holds the index whose landing sound is due; a landing
                                // plays se_op5, or se_modez3 with ModeZ, only when its index
                                // matches, so the sounds come once each and in index order.
                                if (SE_spop5 == 0)
                                {
                                    if (ModeZ == false)
                                    {
                                        soundBank.PlayCue("se_op5");
                                    }
                                    else
                                    {
                                        soundBank.PlayCue("se_modez3");
                                    }
                                    SE_spop5 = 1;
                                }
                            }
                            // Pieces 1 to 4 share piece 0's row height of 7; the loops for 5 to 8,
                            // 9 to 11 and 12 to 13 differ only in their row heights for each mode.
                            for (int j = 1; j < 5; j++)
                            {
                                if (SP5pos[j - 1].Y < 50)
                                {
                                    SP5pos[j].Y -= 3;
                                    if (SP5pos[j].Y < 7)
                                    {
                                        SP5pos[j].Y = 7;
                                        if (SE_spop5 == j)
                                        {
                                            if (ModeZ == false)
                                            {
                                                soundBank.PlayCue("se_op5");
                                            }
                                            else
                                            {
                                                soundBank.PlayCue("se_modez3");
                                            }
                                            SE_spop5 = j + 1;
                                        }
                                    }
                                }
                            }
                            for (int j = 5; j < 9; j++)
                            {
                                if (SP5pos[j - 1].Y < 50)
                                {
                                    SP5pos[j].Y -= 3;
                                    if (ModeZ == false)
                                    {

                                        if (SP5pos[j].Y < 10.9f)
                                        {
                                            SP5pos[j].Y = 10.9f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (SP5pos[j].Y < 9.5f)
                                        {
                                            SP5pos[j].Y = 9.5f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                }
                            }
                            for (int j = 9; j < 12; j++)
                            {
                                if (SP5pos[j - 1].Y < 50)
                                {
                                    SP5pos[j].Y -= 3;
                                    if (ModeZ == false)
                                    {

                                        if (SP5pos[j].Y < 14.8f)
                                        {
                                            SP5pos[j].Y = 14.8f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (SP5pos[j].Y < 12f)
                                        {
                                            SP5pos[j].Y = 12f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                }
                            }
                            for (int j = 12; j < 14; j++)
                            {
                                if (SP5pos[j - 1].Y < 50)
                                {
                                    SP5pos[j].Y -= 3;
                                    if (ModeZ == false)

                                    {
                                        if (SP5pos[j].Y < 18.7f)
                                        {
                                            SP5pos[j].Y = 18.7f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (SP5pos[j].Y < 14.5f)
                                        {
                                            SP5pos[j].Y = 14.5f;
                                            if (SE_spop5 == j)
                                            {
                                                if (ModeZ == false)
                                                {
                                                    soundBank.PlayCue("se_op5");
                                                }
                                                else
                                                {
                                                    soundBank.PlayCue("se_modez3");
                                                }
                                                SE_spop5 = j + 1;
                                            }
                                        }
                                    }
                                }
                            }
                            // The top piece ends the intro when it lands. Its sound is the last in
                            // the chain, and SE_spop5 is not advanced after it.
                            if (SP5pos[13].Y < 50)
                            {
                                SP5pos[14].Y -= 3;
                                if (ModeZ == false)
                                {

                                    if (SP5pos[14].Y < 22.6f)
                                    {
                                        SP5pos[14].Y = 22.6f;
                                        if (SE_spop5 == 14)
                                        {
                                            if (ModeZ == false)
                                            {
                                                soundBank.PlayCue("se_op5");
                                            }
                                            else
                                            {
                                                soundBank.PlayCue("se_modez3");
                                            }
                                        }
                                        SPop = 999;
                                    }
                                }
                                else
                                {
                                    if (SP5pos[14].Y < 17)
                                    {
                                        SP5pos[14].Y = 17f;
                                        if (SE_spop5 == 14)
                                        {
                                            if (ModeZ == false)
                                            {
                                                soundBank.PlayCue("se_op5");
                                            }
                                            else
                                            {
                                                soundBank.PlayCue("se_modez3");
                                            }
                                        }
                                        SPop = 999;
                                    }
                                }
                            }
                        }



                        // SPop 999 is the shared end of every intro: it returns to the plain
                        // 100-frame count, starting from 0.
                        if (SPop == 999)
                        {
                            SPop = 0;
                            GameCount = 0;
                        }

                    }
                    else
                    {
                        GameCount++;
                        // In special stages SPtry climbs with GameCount during the lead-in. Stages
                        // 10, 20, 40 and 50 reach 3 (0 after 10 frames, then one more every 20, 3
                        // at frame 71); stage 30 reaches 9, one more every 10 frames. Later tests
                        // overwrite earlier ones, so GameCount 55 gives SPtry 2 in stage 10. A
                        // missed cut in GameMode 7 takes one off.
                        if (SPstage == 10 || SPstage == 20 || SPstage == 40 || SPstage == 50)
                        {
                            if (GameCount > 10)
                            {
                                SPtry = 0;
                            }
                            if (GameCount > 30)
                            {
                                SPtry = 1;
                            }
                            if (GameCount > 50)
                            {
                                SPtry = 2;
                            }
                            if (GameCount > 70)
                            {
                                SPtry = 3;
                            }
                        }
                        if (SPstage == 30)
                        {
                            if (GameCount > 10)
                            {
                                SPtry = 0;
                            }
                            if (GameCount > 20)
                            {
                                SPtry = 1;
                            }
                            if (GameCount > 30)
                            {
                                SPtry = 2;
                            }
                            if (GameCount > 40)
                            {
                                SPtry = 3;
                            }
                            if (GameCount > 50)
                            {
                                SPtry = 4;
                            }
                            if (GameCount > 60)
                            {
                                SPtry = 5;
                            }
                            if (GameCount > 70)
                            {
                                SPtry = 6;
                            }
                            if (GameCount > 80)
                            {
                                SPtry = 7;
                            }
                            if (GameCount > 90)
                            {
                                SPtry = 8;
                            }
                            if (GameCount > 100)
                            {
                                SPtry = 9;
                            }
                        }
                    }
                }


                // After 100 counted frames the lead-in ends. Special rounds turn CharaPut back on
                // and request a camera reset, since their entry may have cleared CharaPut and
                // moved the camera.
                if (GameCount > 100)
                {
                    if (SPmode != 0)
                    {
                        CharaPut = true;
                        cameraReset = true;
                    }
                    FontAngle = 90;
                    FontAlpha = 0;
                    FontScale = 0.1f;
                    GameMode = 3;
                    GameCount = 0;
                }
            }




            // GameMode 3 raises MenuOn on every frame, which enables the Start, Back and Y/B
            // handlers below, and counts 100 unpaused frames; GameMode 4 then counts 80 more
            // before the gauge starts in GameMode 6. Both zero GameCount on exit.
            if (GameMode == 3)
            {
                MenuOn = true;
                if (Pause == false)
                {
                    GameCount++;
                }

                if (GameCount > 100)
                {
                    FontAngle = 0;
                    FontAlpha = 0;
                    FontScale = 2;
                    GameMode = 4;
                    GameCount = 0;
                }
            }



            if (GameMode == 4)
            {
                if (Pause == false)
                {
                    GameCount++;
                }
                if (GameCount > 80)
                {
                    GameMode = 6;
                    GameCount = 0;
                }
            }



            // GameMode 6 runs the gauge. In normal rounds, after 60 frames, every second frame
            // moves both edges in by 1 until each has moved 120 from GaugeST or GaugeED. A
            // 300-wide window thus shrinks to 60 over 240 frames: -30 to 270 becomes 90 to 150.
            if (GameMode == 6)
            {
                if (GaugeStop == false && Pause == false)
                {
                    GameTimeCount++;
                    if (GameTimeCount > 60 && GameTimeCount % 2 == 0 && SPmode == 0)
                    {
                        GaugeStart++;
                        GaugeEnd--;
                    }
                    if (GaugeStart > GaugeST + 120)
                    {
                        GaugeStart = GaugeST + 120;
                    }
                    if (GaugeEnd < GaugeED - 120)
                    {
                        GaugeEnd = GaugeED - 120;
                    }
                }
                // GaugeEffectW is set by an A or X press during GameMode 6 in the button handling
                // below. On the next frame this block turns it into scoring at SuccessCount 0, and
                // the GameMode 7 block runs in that same frame.
                if (GaugeEffectW == true)
                {
                    MenuOn = false;
                    GameMode = 7;
                    SuccessCount = 0;
                }
                // With gravure set, the camera turns 0.5 a frame unless a reset is pending, and
                // once GameTimeCount passes 900 the round jumps to SuccessCount 261. That skips
                // the cut and lands inside the save window of the end-of-round step.
                if (gravure == true && Pause == false)
                {
                    if (cameraReset == false)
                    {
                        cameraRotation += 0.5f;
                    }
                    GameTimeCount++;
                    if (GameTimeCount > 900)
                    {
                        GVcount = 0;
                        GameMode = 7;
                        SuccessCount = 261;
                    }
                }
            }



            if (GameMode == 7)
            {


                // SuccessCount 0 scores the press once, comparing GaugeCount * 100 with the
                // window; SCT is one percent of its width. Later tests overwrite earlier ones, so
                // the innermost matching zone wins: the outer 19% on either side, plus 5 beyond
                // each edge, gives 1; 19% to 29% in gives 2; 29% to 39% gives 3; the middle 22%
                // gives 4; within 5 of the centre gives 5. More than 5 outside the window gives 0.
                if (SuccessCount == 0)
                {
                    float SCT = (GaugeEnd - GaugeStart) / 100f;
                    if (GaugeCount * 100 < GaugeStart - 5 || GaugeCount * 100 > GaugeEnd + 5)
                    {
                        cutnumber = 0;
                    }
                    else
                    {
                        // Example with the window -30 to 270: SCT is 3 and the centre 120. A
                        // position of 50 lies inside the 19% bounds (27 to 213) but not the 29%
                        // ones (57 to 183), giving 2; 100 lies inside the 39% bounds (87 to 153),
                        // giving 4; 118 falls within 115 to 125, giving 5.
                        if (GaugeCount * 100 <= GaugeStart + SCT * 19 || GaugeCount * 100 >= GaugeEnd - SCT * 19)
                        {
                            // Special rounds count only a centre hit: zones 1 to 4 become 0 there,
                            // which step 132 treats as a miss.
                            if (SPmode == 0)
                            {
                                cutnumber = 1;
                            }
                            else
                            {
                                cutnumber = 0;
                            }
                        }
                        if (GaugeCount * 100 >= GaugeStart + SCT * 19 && GaugeCount * 100 <= GaugeEnd - SCT * 19)
                        {
                            if (SPmode == 0)
                            {
                                cutnumber = 2;
                            }
                            else
                            {
                                cutnumber = 0;
                            }
                        }
                        if (GaugeCount * 100 >= GaugeStart + SCT * 29 && GaugeCount * 100 <= GaugeEnd - SCT * 29)
                        {
                            if (SPmode == 0)
                            {
                                cutnumber = 3;
                            }
                            else
                            {
                                cutnumber = 0;
                            }
                        }
                        if (GaugeCount * 100 >= GaugeStart + SCT * 39 && GaugeCount * 100 <= GaugeEnd - SCT * 39)
                        {
                            if (SPmode == 0)
                            {
                                cutnumber = 4;
                            }
                            else
                            {
                                cutnumber = 0;
                            }
                        }
                        if (GaugeCount * 100 >= GaugeStart + (GaugeEnd - GaugeStart) / 2 - 5 && GaugeCount * 100 <= GaugeStart + (GaugeEnd - GaugeStart) / 2 + 5)
                        {
                            cutnumber = 5;
                        }
                    }
                }




                // A perfect normal cut starts a close-up sequence: the gauge stops and its alpha
                // drops to 0, a fade starts, and the camera jumps to position (5, -14, 0) at
                // distance 0 and rotation -30.
                if (SuccessCount == 0 && cutnumber >= 5 && SPmode == 0)
                {
                    GaugeStop = true;
                    GaugeAlpha = 0;
                    FadeColor = false;
                    FadeCount = 1;
                    FadeOff = true;
                    cameraReset = false;
                    cameraPosition.X = 5;
                    cameraPosition.Y = -14;
                    cameraPosition.Z = 0;
                    camXZ = 0;
                    cameraDistance = 0;
                    cameraArc = 0;
                    cameraRotation = -30;
                }

                // For SuccessCount 2 to 49, MotionPlay gets the range SuccessCount + 49 to itself,
                // which moves on by one each update (51 at 2, 66 at 17). When MotionIf(AP_Main,
                // 66) is true the pose is held at 66, and anything but a perfect normal cut skips
                // to step 130; a perfect normal cut keeps going while the camera sinks 0.015 a
                // frame.
                if (SuccessCount > 1 && SuccessCount < 50)
                {
                    MotionPlay(AP_Main, SuccessCount + 49, SuccessCount + 49);
                    if (MotionIf(AP_Main, 66))
                    {
                        MotionPlay(AP_Main, 66, 66);
                        if (cutnumber < 5 || SPmode >= 1)
                        {
                            SuccessCount = 130;
                        }
                    }
                    if (cutnumber >= 5 && SPmode == 0)
                    {
                        cameraPosition.Y -= 0.015f;
                    }
                }


                // The perfect-cut cinematic is a fixed timeline on SuccessCount: a new shot at 50
                // that rises 0.03 a frame through 99, distance 0 at 99, a front shot at 100, then
                // distance grows by 1 a frame from 102. The growth test covers up to 199, so it
                // carries on through the later steps until it reaches 40.
                if (SuccessCount == 50 && cutnumber >= 5 && SPmode == 0)
                {
                    FadeCount = 1;
                    FadeOff = true;
                    cameraPosition.X = 0;
                    cameraPosition.Y = -15;
                    cameraPosition.Z = 0;
                    camXZ = 0;
                    cameraDistance = 8;
                    cameraArc = -10;
                    cameraRotation = 60;
                }
                if (SuccessCount > 50 && SuccessCount < 100 && cutnumber >= 5 && SPmode == 0)
                {
                    cameraPosition.Y += 0.03f;
                }


                if (SuccessCount == 99 && cutnumber >= 5 && SPmode == 0)
                {
                    cameraDistance = 0;
                }
                if (SuccessCount == 100 && cutnumber >= 5 && SPmode == 0)
                {
                    FadeCount = 1;
                    FadeOff = true;
                    cameraPosition.X = 0;
                    cameraPosition.Y = -10;
                    cameraPosition.Z = 0;
                    camXZ = 0;
                    cameraArc = 0;
                    cameraRotation = 0;
                }
                if (SuccessCount > 101 && SuccessCount < 200 && cutnumber >= 5 && SPmode == 0)
                {
                    if (cameraDistance < 40)
                    {
                        cameraDistance++;
                    }
                    else
                    {
                        cameraDistance = 40;
                    }

                }

                // SuccessCount counts frames up to 130; above that it changes only when a step
                // sets it.
                if (SuccessCount < 130)
                {
                    SuccessCount++;
                }
                // Step 130 starts the cut swing: AP_Main plays 66 to 78 and cut sounds are held
                // off (SE_cut 999) until step 131 arms them. Special stages outside SPflag 30 to
                // 34 come back here after each perfect cut, and SPcut 1 and 2 pick a fresh camera
                // angle, rotation 45 and then -60, for the second and third cuts.
                if (SuccessCount == 130)
                {

                    if (SPmode >= 1 && cutnumber >= 5)
                    {
                        if (SPflag < 30 || SPflag > 34)
                        {
                            if (SPcut == 1)
                            {
                                FadeColor = false;
                                FadeCount = 1;
                                FadeOff = true;
                                cameraRotation = 45;
                                cameraPosition.X = 0;
                                cameraPosition.Y = -10;
                                cameraPosition.Z = 0;
                                camXZ = 0;
                                cameraDistance = 50;
                                cameraArc = 20;
                            }
                            if (SPcut == 2)
                            {
                                FadeColor = false;
                                FadeCount = 1;
                                FadeOff = true;
                                cameraRotation = -60;
                                cameraPosition.X = 0;
                                cameraPosition.Y = -10;
                                cameraPosition.Z = 0;
                                camXZ = 0;
                                cameraDistance = 50;
                                cameraArc = 20;
                            }
                        }
                    }
                    SE_cut = 999;
                    GameCount = 0;
                    MotionPlay(AP_Main, 66, 78);
                    SuccessCount = 131;
                }

                // Step 131 waits for MotionIf(AP_Main, 77), then holds frame 78 and moves to 132
                // on every branch. In a special stage outside SPflag 30 to 34, a perfect cut also
                // adds one to SPcut, and the third one (SPcut 3) plays se_sp.
                if (SuccessCount == 131)
                {
                    if (MotionIf(AP_Main, 77))
                    {
                        MotionPlay(AP_Main, 78, 78);
                        if (SPmode == 0)
                        {
                            SuccessCount = 132;
                        }
                        else
                        {
                            if (cutnumber == 5)
                            {
                                if (SPflag >= 30 && SPflag <= 34)
                                {
                                    SuccessCount = 132;
                                }
                                else
                                {
                                    SPcut++;
                                    if (SPcut > 2)
                                    {
                                        soundBank.PlayCue("se_sp");
                                        SuccessCount = 132;
                                    }
                                    else
                                    {
                                        SuccessCount = 132;
                                    }
                                }
                            }
                            else
                            {
                                SuccessCount = 132;
                            }
                        }
                    }
                    // GameCount counts this step's frames, and at 10 the cut sounds are armed.
                    // Each frame after that plays one sound while SE_cutN is below cutnumber, so a
                    // normal cut of 3 plays three sounds on three frames. Special stages other
                    // than 50 jump SE_cutN to 5 after one sound; stage 50 counts up like normal
                    // play, alternating se_sp5a and se_sp5b unless ModeZ.
                    GameCount++;
                    if (GameCount == 10)
                    {
                        SE_cut = 0;
                        SE_cutN = 0;
                    }
                    if (SE_cut == 0)
                    {
                        if (SE_cutN < cutnumber)
                        {
                            // The sound depends on SPstage; a stage not listed here, such as 60,
                            // plays nothing but still advances SE_cutN.
                            if (SPstage == 0 || SPstage == 10)
                            {
                                if (ModeZ == false)
                                {
                                    soundBank.PlayCue("se_cut");
                                }
                                else
                                {
                                    soundBank.PlayCue("se_modez1");
                                }
                            }
                            else if (SPstage == 20)
                            {
                                soundBank.PlayCue("se_sp3");
                            }
                            else if (SPstage >= 30 && SPstage <= 35)
                            {
                                soundBank.PlayCue("se_sp3");
                            }
                            else if (SPstage == 40)
                            {
                                soundBank.PlayCue("se_taraifall");
                            }
                            else if (SPstage == 50)
                            {
                                if (ModeZ == false)
                                {
                                    if (SE_cutN % 2 == 0)
                                    {
                                        soundBank.PlayCue("se_sp5a");
                                    }
                                    else
                                    {
                                        soundBank.PlayCue("se_sp5b");
                                    }
                                }
                                else
                                {
                                    soundBank.PlayCue("se_modez1");
                                }
                            }
                            if (SPmode == 0)
                            {
                                SE_cutN++;
                            }
                            else
                            {
                                if (SPstage == 50)
                                {
                                    SE_cutN++;
                                }
                                else
                                {
                                    SE_cutN = 5;
                                }
                            }
                        }
                        // Reaching 5 disarms the sounds for the rest of this cut. With fewer than
                        // 5 cuts SE_cutN stops at cutnumber, and the test above keeps any further
                        // sound from playing.
                        if (SE_cutN >= 5)
                        {
                            SE_cut = 999;
                            SE_cutN = 999;
                        }
                    }
                }


                // Step 132 applies the result. cutnumber 0 is a miss and starts GameMode 8: a
                // normal round loses its chain, and a special round loses one try, not below 0,
                // with SPtryScl and SPtryDown set alongside.
                if (SuccessCount == 132)
                {
                    if (cutnumber == 0)
                    {
                        GameMode = 8;
                        FailCount = 0;
                        if (SPmode == 0)
                        {
                            if (chain > 1)
                            {
                                ChainBreak = true;
                            }
                            chain = 0;
                        }
                        else
                        {
                            SPtry--;
                            SPtryScl = 0.16f;
                            SPtryDown = true;
                            if (SPtry < 0)
                            {
                                SPtry = 0;
                            }
                        }
                    }
                    else
                    {
                        if (cutnumber < 5 && SPmode == 0)
                        {
                            if (chain > 1)
                            {
                                ChainBreak = true;
                            }
                            chain = 0;
                        }
                        // Cuts of 4 or 5 in normal play add one to MilkAnimePutNum, capped at 3,
                        // while any normal cut below 5 breaks the chain just as a miss does.
                        if (cutnumber >= 4 && SPmode == 0)
                        {
                            MilkAnimePutNum++;
                            if (MilkAnimePutNum > 3)
                            {
                                MilkAnimePutNum = 3;
                            }
                        }
                        // cutnumber is also the number of items cut, counted from index 0. With 3,
                        // items 0 to 2 get MilkBreak false and start the cut effects, and items 3
                        // and 4 get MilkBreak true; only placed items are touched.
                        for (int i = 0; i < cutnumber; i++)
                        {
                            if (MilkPut[i] == true)
                            {
                                MilkBreak[i] = false;
                                MilkAnimation = true;
                                CutEffectDraw = true;
                                MilkEffectDraw = true;
                                CutEffectPow = 1;
                                CutEffectAlpha = 1;
                                CutEffectCount = 0;
                            }
                        }
                        for (int i = cutnumber; i < 5; i++)
                        {
                            if (MilkPut[i] == true)
                            {
                                MilkBreak[i] = true;
                            }
                        }
                        // Any hit of 1 or more restarts the hit effect from HitCount 0 and moves
                        // on to wait for the cut motion.
                        HitEffect = true;
                        HitCount = 0;
                        SuccessCount = 150;
                    }
                }



                // Step 150 waits until MilkCutMotion returns true for a placed item. A special
                // stage outside SPflag 30 to 34 with SPcut up to 2 calls StageSetting, stops the
                // gauge and goes back to 130 for the next cut; everything else moves to 155. A
                // first perfect cut makes SPcut 1 and loops, the second makes 2 and loops, and the
                // third makes 3 and continues.
                if (SuccessCount == 150)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (MilkPut[i] == true && MilkCutMotion(i) == true)
                        {
                            if (SPmode != 0 && SPcut <= 2)
                            {
                                if (SPflag >= 30 && SPflag <= 34)
                                {
                                    SuccessCount = 155;
                                }
                                else
                                {
                                    StageSetting();
                                    GaugeStop = true;
                                    SuccessCount = 130;

                                }
                            }
                            else
                            {
                                SuccessCount = 155;
                            }
                        }
                    }
                }

                if (SuccessCount == 155)
                {
                    MilkEffectDraw = false;
                    MilkAnimation = false;



                    // Experience is awarded only when SPextra is set, which normal rounds do and a
                    // special picked from the menu does not, and not while SPflag is 30 to 34.
                    if (SPextra == true)
                    {
                        if (SPflag < 30 || SPflag > 34)
                        {
                            // ExpBounus scales with gauge speed: 0.01 to 0.04 give 0.3, 0.4, 0.5
                            // and 0.8, and faster speeds give 1, except that a perfect cut earns
                            // 1, 1.2, 1.5, 2, 2.5 and 3 for 0.05 up to 0.1. The ±0.001 bands are
                            // the same ones used to place the window.
                            MilkPointGet = 1;
                            ExpBounus = 1;
                            if (GaugeSPEED > 0.009f && GaugeSPEED < 0.011f)
                            {
                                ExpBounus = 0.3f;
                            }
                            if (GaugeSPEED > 0.019f && GaugeSPEED < 0.021f)
                            {
                                ExpBounus = 0.4f;
                            }
                            if (GaugeSPEED > 0.029f && GaugeSPEED < 0.031f)
                            {
                                ExpBounus = 0.5f;
                            }
                            if (GaugeSPEED > 0.039f && GaugeSPEED < 0.041f)
                            {
                                ExpBounus = 0.8f;
                            }
                            if (cutnumber == 5)
                            {
                                if (GaugeSPEED > 0.049f && GaugeSPEED < 0.051f)
                                {
                                    ExpBounus = 1;
                                }
                                if (GaugeSPEED > 0.059f && GaugeSPEED < 0.061f)
                                {
                                    ExpBounus = 1.2f;
                                }
                                if (GaugeSPEED > 0.069f && GaugeSPEED < 0.071f)
                                {
                                    ExpBounus = 1.5f;
                                }
                                if (GaugeSPEED > 0.079f && GaugeSPEED < 0.081f)
                                {
                                    ExpBounus = 2;
                                }
                                if (GaugeSPEED > 0.089f && GaugeSPEED < 0.091f)
                                {
                                    ExpBounus = 2.5f;
                                }
                                if (GaugeSPEED > 0.099f && GaugeSPEED < 0.101f)
                                {
                                    ExpBounus = 3;
                                }
                            }
                            // The gain is cutnumber squared, times a factor that falls with Level
                            // (5 below 20, 4 up to 39, 3 up to 59, 2 from 60), times ExpBounus,
                            // truncated to int. At Level 10, a perfect cut at 0.07 gives 25 × 5 ×
                            // 1.5 = 187.5, so ExpAf becomes Exp + 187.
                            if (Level < 20)
                            {
                                ExpAf = Exp + (int)((cutnumber * cutnumber * 5) * ExpBounus);
                            }
                            if (Level >= 20 && Level < 40)
                            {
                                ExpAf = Exp + (int)((cutnumber * cutnumber * 4) * ExpBounus);
                            }
                            if (Level >= 40 && Level < 60)
                            {
                                ExpAf = Exp + (int)((cutnumber * cutnumber * 3) * ExpBounus);
                            }
                            if (Level >= 60)
                            {
                                ExpAf = Exp + (int)((cutnumber * cutnumber * 2) * ExpBounus);
                            }
                            // Only perfect normal cuts extend the chain, capped at 999. MAXchain
                            // records the best chain of 2 or more, and ChainDraw is raised from 2
                            // on so that step 160 pays a chain bonus.
                            if (cutnumber >= 5 && SPmode == 0)
                            {
                                chain++;
                            }
                            if (chain > 999)
                            {
                                chain = 999;
                            }
                            if (chain >= 2 && MAXchain < chain)
                            {
                                MAXchain = chain;
                            }
                            if (chain > 1 && SPmode == 0)
                            {
                                ChainDraw = true;
                            }
                            ChainFontAngle = 180;
                            ChainFontAlpha = 0;
                        }
                    }
                    SuccessCount = 156;
                }
                // This waits for MilkPointGet to return to 0, which MilkPointStep does once the
                // points have shown, before starting the experience effect.
                if (SuccessCount == 156 && MilkPointGet == 0)
                {
                    if (SPextra == true)
                    {
                        if (SPflag < 30 || SPflag > 34)
                        {
                            ExpEffect = true;
                        }
                    }
                    ExpEffectCount = 1;
                    SuccessCount = 157;
                }



                // Step 157 raises Exp by one a frame until it reaches ExpAf, so a gain of 187
                // takes 187 frames. Exp is capped at 1900 in trial mode and 9900 otherwise, and
                // reaching the cap ends the count at once.
                if (SuccessCount == 157)
                {
                    if (Exp < ExpAf)
                    {
                        Exp++;
                        ExpFontAngle += 20;
                        if (Guide.IsTrialMode == true)
                        {
                            if (Exp > 1900)
                            {
                                Exp = 1900;
                                SuccessCount = 158;
                            }
                        }
                        else
                        {
                            if (Exp > 9900)
                            {
                                Exp = 9900;
                                SuccessCount = 158;
                            }
                        }
                    }
                    else
                    {
                        SuccessCount = 158;
                    }
                }
                if (SuccessCount == 158)
                {
                    ExpFontAngle = 0;

                    ItemCheck = 0;
                    // The next step (160) only starts once no entry in ItemGet is set. ItemGetStep
                    // clears these flags once the item notice has shown.
                    for (int i = 0; i < ItemGet.Length; i++)
                    {
                        if (ItemGet[i] == true)
                        {
                            ItemCheck++;
                        }
                    }
                    if (ItemCheck == 0)
                    {
                        SuccessCount = 160;
                    }
                }

                // Step 160 either finishes by playing AP_Main 13 to 17, or first pays a chain
                // bonus of chain × 30, capped at 200 (chain 7 gives 210, cut to 200), scaled by
                // the ExpBounus from step 155. It then goes back to 156 with ChainDraw cleared, so
                // the points, count-up and item check run again for the bonus before the second
                // visit here finishes.
                if (SuccessCount == 160)
                {
                    if (!ChainDraw)
                    {
                        MotionPlay(AP_Main, 13, 17);
                        SuccessCount = 170;
                    }
                    else
                    {
                        if (SPextra == true)
                        {
                            if (SPflag < 30 || SPflag > 34)
                            {
                                MilkPointGet = 2;
                                int Bonus = chain * 30;
                                if (Bonus > 200)
                                {
                                    Bonus = 200;
                                }
                                ExpAf = Exp + (int)(Bonus * ExpBounus);
                            }
                        }
                        ChainDraw = false;
                        SuccessCount = 156;
                    }
                }

                // Step 170 waits for MotionIf(AP_Main, 16), then plays 20 to 47 and starts the
                // end-of-round count at 180.
                if (SuccessCount == 170)
                {
                    if (MotionIf(AP_Main, 16))
                    {
                        MotionPlay(AP_Main, 20, 47);
                        SuccessCount = 180;
                    }
                }

                // From 180 SuccessCount counts frames while the Guide is closed. After 240 the
                // items and box are cleared and the gauge stopped, except in stages 30 to 33,
                // where they are left in place.
                if (SuccessCount >= 180 && SuccessCount < 500)
                {
                    if (Guide.IsVisible == false)
                    {
                        SuccessCount++;
                    }

                    if (SuccessCount > 240)
                    {
                        if (SPstage < 30 || SPstage > 33)
                        {
                            GaugeStop = true;
                            Box = false;
                            for (int i = 0; i < 5; i++)
                            {
                                MilkPut[i] = false;
                            }
                        }
                    }
                    // Between frames 260 and 300 the save message shows and the storage device is
                    // checked. At frame 300 the full game saves, once: StorageDeviceCheck clears
                    // AutoSave while the device is there, and the save sets it again.
                    if (SuccessCount > 260 && SuccessCount < 300)
                    {
                        SaveText = true;
                        if (Guide.IsTrialMode == false)
                        {
                            StorageDeviceCheck();
                        }
                    }
                    // From 301 the round ends. It runs on the first frame it is reached, since
                    // each branch below either leaves GameMode 7 or moves SuccessCount out of this
                    // range.
                    if (SuccessCount > 300)
                    {
                        if (AutoSave == false)
                        {
                            if (Guide.IsTrialMode == false)
                            {
                                StorageDeviceSave();
                            }
                            AutoSave = true;
                        }
                        FailVoice = false;
                        // Normal rounds add cutnumber to SeasonCount. Passing 100 resets it and,
                        // when ENDING is nonzero at Level 100, queues stage 60 through SPflag.
                        if (SPmode == 0)
                        {
                            SeasonCount += cutnumber;
                            if (SeasonCount > 100)
                            {
                                SeasonCount = 0;
                                if (Level == 100 && ENDING != 0)
                                {
                                    SPflag = 60;
                                }
                            }
                        }
                        // A trial player at Level 20 enters trial-only mode: the next GameMode 1
                        // holds until A or X, then opens the marketplace.
                        if (Level == 20 && Guide.IsTrialMode == true)
                        {
                            TrialOnlyMode = true;
                            TrialCount = 0;
                        }
                        // Level 100 with ENDING still 0 goes to the ending at SuccessCount 500
                        // instead of a new round.
                        if (Level == 100 && ENDING == 0)
                        {
                            SuccessCount = 500;
                            endcount = 0;
                            SE_clear = false;
                        }
                        else
                        {
                            // A special request in SPflag raised during a normal round switches
                            // SPmode to 1. With no request, a normal round restarts at GameMode 1
                            // with SPcount 999, which keeps the special-mode block below idle.
                            if (SPflag > 0 && SPmode == 0)
                            {
                                SPmode = 1;
                            }
                            if (SPmode == 0)
                            {
                                GameMode = 1;
                                GameCount = 0;
                                MilkAnimation = false;
                                GaugeStop = false;
                                SPcount = 999;
                            }
                            else
                            {
                                // SuccessCount 600 parks the step counter outside every step,
                                // SPstage takes the requested stage and SPcount 0 lets the
                                // special-mode block run. Single stages clear SPflag, but the 30
                                // series advances it, so stages 30 to 34 run in successive rounds
                                // and 34 clears it. With SPflag already 0, SPstage becomes 0 and
                                // SPmode 997 starts the way back to normal play. GVmode is on only
                                // for stage 60.
                                SPcount = 0;
                                SuccessCount = 600;
                                SPstage = SPflag;
                                if (SPstage >= 10 && SPstage <= 50)
                                {
                                    GVmode = false;
                                }
                                else if (SPstage == 60)
                                {
                                    GVmode = true;
                                }
                                if (SPflag == 10 || SPflag == 20 || SPflag == 34 || SPflag == 40 || SPflag == 50 || SPflag == 60)
                                {
                                    SPflag = 0;
                                }
                                if (SPflag >= 30 && SPflag <= 33)
                                {
                                    SPflag++;
                                }
                                if (SPstage == 0)
                                {
                                    SPmode = 997;
                                }
                            }
                        }
                    }
                }

                // endcount counts ending frames. For endcount 1 to 999 the character and worn
                // parts fade out 0.05 a frame, socks 0.1, along with the overlay chosen by
                // MilkAnimePutNum. From 1 that passes 0 after about 21 frames, where every alpha
                // is set to 0 and held for the rest of that time.
                if (SuccessCount == 500)
                {
                    endcount++;
                    // ENDING becomes 1 on the first ending frame, so the Level 100 test at the
                    // round end does not send the player here again, and a full SeasonCount queues
                    // stage 60 from then on.
                    ENDING = 1;
                    // PartsSelectSox is -1 while no socks are worn: there is no sock alpha then.
                    if (endcount < 1000)
                    {
                        MainAlpha -= 0.05f;
                        PartsFadeIn = 0;
                        PartsNeckAlpha[PartsSelectNeck] -= 0.05f;
                        PartsBodyAlpha[PartsSelectBody] -= 0.05f;
                        PartsHandAlpha[PartsSelectHand] -= 0.05f;
                        PartsSkirtAlpha[PartsSelectSkirt] -= 0.05f;
                        if (PartsSelectSox >= 0) PartsSoxAlpha[PartsSelectSox] -= 0.1f;
                        PartsBootsAlpha[PartsSelectBoots] -= 0.05f;
                        switch (MilkAnimePutNum)
                        {
                            case 1: maAlpha1 -= 0.05f; break;
                            case 2: maAlpha2 -= 0.05f; break;
                            case 3: maAlpha3 -= 0.05f; break;
                        }
                        if (MainAlpha < 0)
                        {
                            MainAlpha = 0;
                            PartsNeckAlpha[PartsSelectNeck] = 0;
                            PartsBodyAlpha[PartsSelectBody] = 0;
                            PartsHandAlpha[PartsSelectHand] = 0;
                            PartsSkirtAlpha[PartsSelectSkirt] = 0;
                            if (PartsSelectSox >= 0) PartsSoxAlpha[PartsSelectSox] = 0;
                            PartsBootsAlpha[PartsSelectBoots] = 0;
                            maAlpha1 = 0;
                            maAlpha2 = 0;
                            maAlpha3 = 0;
                        }
                    }
                    else
                    {
                        // From endcount 1000 the save message shows, the storage device is
                        // checked, and the character fades back in 0.05 a frame while the Guide is
                        // closed. At full alpha the game saves once, as at a round end, and a new
                        // round starts at GameMode 1; SuccessCount stays 500 until then, since the
                        // counting step stops below 500.
                        SaveText = true;
                        StorageDeviceCheck();
                        if (Guide.IsVisible == false)
                        {
                            MainAlpha += 0.05f;
                        }
                        PartsFadeIn = 0.1f;
                        if (PartsSelectSox >= 0) PartsSoxAlpha[PartsSelectSox] += 0.05f;
                        switch (MilkAnimePutNum)
                        {
                            case 1: maAlpha1 += 0.05f; break;
                            case 2: maAlpha2 += 0.05f; break;
                            case 3: maAlpha3 += 0.05f; break;
                        }
                        if (MainAlpha >= 1)
                        {
                            MainAlpha = 1;
                            if (PartsSelectSox >= 0) PartsSoxAlpha[PartsSelectSox] = 1;
                            switch (MilkAnimePutNum)
                            {
                                case 1: maAlpha1 = 1; break;
                                case 2: maAlpha2 = 1; break;
                                case 3: maAlpha3 = 1; break;
                            }
                            SE_clear = false;
                            if (AutoSave == false)
                            {
                                if (Guide.IsTrialMode == false)
                                {
                                    StorageDeviceSave();
                                }
                                AutoSave = true;
                            }
                            GameMode = 1;
                            GameCount = 0;
                            MilkAnimation = false;
                            GaugeStop = false;
                            endcount = 0;
                        }
                    }
                }


                // While SPmode is 1 to 3 or 997 to 999 the menu is hidden, which also shuts off
                // the Back and Y/B handlers below, since both need MenuOn; the Start handler
                // excludes the same ranges itself.
                if (SPmode >= 1 && SPmode <= 3 ||
                    SPmode >= 997 && SPmode <= 999)
                {
                    MenuOn = false;
                    MenuAlpha = 0;
                }
                // Special-mode phases, active once SPcount leaves 999. SPmode 2 and 998 are timed:
                // SPcount counts to 80, then SPmode steps on, 2 to 3 and 998 to 999. Stage 60
                // turns gravure on at SPmode 2, and SPmode 998 turns it off.
                if (SPmode >= 1 && SPcount != 999)
                {
                    if (SPstage == 60 && SPmode == 2)
                    {
                        gravure = true;
                    }
                    if (gravure == true && SPmode == 998)
                    {
                        gravure = false;
                    }
                    if (SPmode == 2 || SPmode == 998)
                    {
                        SPcut = 0;
                        MilkAnimePutNum = 0;
                        SPcount++;
                        if (SPcount > 80)
                        {
                            SPcount = 80;
                            // Leaving SPmode 2 arms the long intro (SPtry -1) and, for stages 10
                            // to 50, clears CharaPut and sets the wide start shot at distance 80
                            // that the SPmode 3 and 4 dolly and the GameMode 2 intro close in
                            // from.
                            if (SPmode == 2)
                            {
                                SPtry = -1;
                                if (SPstage >= 10 && SPstage <= 50)
                                {
                                    CharaPut = false;
                                    cameraPosition = new Vector3(0, -20, 0);
                                    cameraDistance = 80;
                                    cameraArc = -20;
                                    cameraRotation = 0;
                                    camXZ = 0;
                                    SPopCount = 0;
                                    cameraReset = false;
                                }

                            }
                            SPmode++;
                        }

                        // Each frame of these phases picks the pose. Stage 60 with gravure holds
                        // AP_Main on frame 82 at MainRot 0 with the camera shifted 2.5 on X;
                        // otherwise gravure is cleared and the 20 to 47 loop plays at MainRot -16.
                        if (gravure == true && SPstage == 60)
                        {
                            MotionPlay(AP_Main, 82, 82);
                            MainRot = 0;
                            cameraPosition.X = 2.5f;
                        }
                        else
                        {
                            gravure = false;
                            MotionPlay(AP_Main, 20, 47);
                            MainRot = -16;
                            cameraPosition.X = 0;
                        }
                    }

                    // SPmode 3 and 4 dolly the camera in 0.5 a frame, except in stage 60 and
                    // stages 31 to 34.
                    if (SPmode >= 3 && SPmode <= 4 && SPstage != 60)
                    {
                        if (SPstage < 31 || SPstage > 34)
                        {
                            cameraDistance -= 0.5f;
                        }
                    }
                    // SPmode 4 starts the special round itself, and SPmode 1000 finishes the
                    // return to normal play by setting SPmode 0. SPcount 999 then stops this
                    // block. With gravure the gauge stays stopped, because that round ends through
                    // the 900-frame timeout in GameMode 6 and the gauge press needs GaugeStop
                    // false.
                    if (SPmode == 4 || SPmode == 1000)
                    {
                        if (gravure == false)
                        {
                            GameMode = 1;
                            GameCount = 0;
                            MilkAnimation = false;
                            GaugeStop = false;
                            SPcount = 999;
                            if (SPmode == 1000)
                            {
                                SPmode = 0;
                            }
                        }
                        else
                        {
                            GameMode = 1;
                            GameCount = 0;
                            MilkAnimation = false;
                            GaugeStop = true;
                            SPcount = 999;

                            if (SPmode == 1000)
                            {
                                SPmode = 0;
                                GaugeStop = false;
                            }
                        }
                    }
                }
            }



            // GameMode 8 is the miss sequence. TaraiPos starts at y 250 with TaraiPow -1, both set
            // every frame outside this mode, and TaraiPow drops 0.1 a frame, so the fall speeds
            // up: y is 20.9 after 58 frames and 14 after 59.
            if (GameMode == 8)
            {
                FailMode = true;
                FailVoice = true;
                TaraiPow -= 0.1f;
                // FailCount times the scene: stars 1 and 2 are placed again at 90 and 120, and
                // from 251 FailAlpha fades 0.05 a frame from 1, so after about 21 frames it is
                // below 0 and the mode moves on to 9.
                FailCount++;
                if (FailCount == 90)
                {
                    StarPos[1] = new Vector3(-6, 15, 3);
                    StarAng[1] = 0;
                }
                if (FailCount == 120)
                {
                    StarPos[2] = new Vector3(-6, 15, 3);
                    StarAng[2] = 0;
                }

                if (FailCount > 250)
                {
                    FailAlpha -= 0.05f;
                    if (FailAlpha < 0)
                    {
                        GameMode = 9;
                        MotionPlay(AP_Main, 13, 17);
                    }
                }


                // Going below 0 clamps y to exactly 0, which stops the motion test below for the
                // rest of this mode, and runs the landing once: SE_sandfall, plus 20 smoke
                // particles in normal play.
                if (TaraiPos.Y < 0)
                {
                    TaraiPos.Y = 0;
                    for (int i = 0; i < 20; i++)
                    {
                        SE_sandfall = true;
                        if (SPmode == 0)
                        {
                            smokePlumeParticles.AddParticle(new Vector3(TaraiPos.X, -2, TaraiPos.Z + 5), Vector3.Zero, FadeCount);
                        }
                    }
                }
                // The first frame below 20 is the hit: the stars go to y 15, the clash effect
                // starts and TaraiPow becomes +1.5, so the object bounces up and falls again under
                // the same 0.1 pull. After the hit it drifts 0.5 a frame in x and, in normal play
                // without ModeZ, spins 1.5 a frame.
                if (TaraiPos.Y < 20 && TaraiHit == false)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        StarPos[i].Y = 15;
                    }
                    ClashEffect = true;
                    ClashCount = 0;
                    TaraiPow = 1.5f;
                    TaraiHit = true;
                }

                if (TaraiPos.Y != 0)
                {
                    TaraiPos.Y += TaraiPow;
                    if (TaraiHit == true)
                    {
                        if (SPmode == 0 && ModeZ == false)
                        {
                            TaraiAng += 1.5f;
                        }
                        TaraiPos.X += 0.5f;
                    }
                }

                // Each star turns 5 degrees and moves half a unit along its heading every frame,
                // so it circles with a period of 72 frames and, for a 36-unit circumference, a
                // radius of about 5.7.
                for (int i = 0; i < 3; i++)
                {
                    StarVec[i] = new Vector3(0, 0, 1);
                    StarAng[i] += 5;
                    if (StarAng[i] > 360)
                    {
                        StarAng[i] = StarAng[i] - 360;
                    }
                    StarVec[i] = Vector3.TransformNormal(Vector3.UnitZ, Matrix.CreateRotationY(MathHelper.ToRadians(StarAng[i])));
                    StarPos[i] += StarVec[i] / 2;
                }
            }
            else
            {
                // Outside GameMode 8 the miss scene is set back to its start every frame, so each
                // miss begins from the same positions, speeds and alpha.
                FailCount = 0;
                TaraiHit = false;
                TaraiPos = new Vector3(0, 250, 3);
                TaraiPow = -1;
                TaraiAng = 0;
                StarPos[0] = new Vector3(-6, -20, 3);
                StarAng[0] = 0;
                StarPos[1] = new Vector3(-6, -20, 3);
                StarAng[1] = 0;
                StarPos[2] = new Vector3(-6, -20, 3);
                StarAng[2] = 0;
                FailAlpha = 1;
            }






            // GameMode 9 waits for MotionIf(AP_Main, 16). A special round out of tries (SPtry 0)
            // gives up: SPflag is cleared and GameMode 7 resumes at 241, past the cut and
            // experience, so only the clear-up, save and round end remain, and the round end then
            // sends SPmode to 997. Any other SPtry, such as a normal round's 999, retries from
            // GameMode 3 with the gauge reset but GaugeStart and GaugeEnd kept.
            if (GameMode == 9)
            {
                if (MotionIf(AP_Main, 16))
                {
                    if (SPtry == 0)
                    {
                        MotionPlay(AP_Main, 20, 47);
                        GameMode = 7;
                        SuccessCount = 241;
                        SPflag = 0;
                        FailMode = false;
                    }
                    else
                    {
                        FailMode = false;
                        GaugeStop = false;
                        GaugeEffectW = false;
                        GaugeCount = 0;
                        GaugeArrow = false;

                        MotionPlay(AP_Main, 20, 47);
                        GameMode = 3;
                        MenuOn = true;
                    }
                }
            }

            // Gravure rounds turn the camera themselves in GameMode 6, and UpdateCamera is passed
            // false for them.
            if (gravure == false)
            {
                UpdateCamera(gameTime, true);
            }
            else
            {
                UpdateCamera(gameTime, false);
            }

            // In normal play only items that are placed and were cut (MilkBreak false) get effect
            // updates; special rounds update all five slots.
            if (MilkEffectDraw == true)
            {
                if (SPmode == 0)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        if (MilkPut[i] == true && MilkBreak[i] == false)
                        {
                            UpdateMilkEffect(i);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 5; i++)
                    {
                        UpdateMilkEffect(i);
                    }
                }
            }



            UpdateBloodEffect();
            UpdateSmokePlume();
            UpdateComicSmoke();



            if (TitleMode == true)
            {
                if (TitleButtonWait > 0)
                {
                    TitleButtonWait--;
                }
                // On the title screen, pads One to Three can press Start, X or A. A press
                // before TitleCount reaches 500 only skips ahead to 500 and sets a 24-frame
                // lockout, so one press cannot also start the game. A later press makes that pad
                // the controlling player and starts the opening (Opening = 0).
                for (PlayerIndex playerIndex = PlayerIndex.One; playerIndex <= PlayerIndex.Three; playerIndex++)
                {
                    if (GamePad.GetState(playerIndex).Buttons.Start == ButtonState.Pressed
                     || GamePad.GetState(playerIndex).Buttons.X == ButtonState.Pressed
                     || GamePad.GetState(playerIndex).Buttons.A == ButtonState.Pressed)
                    {
                        if (TitleButtonWait == 0)
                        {
                            if (TitleCount < 500)
                            {
                                TitleCount = 500;
                                TitleButtonWait = 24;
                                break;
                            }
                            // The pad that starts the game becomes controllingPlayer, the only pad
                            // the menu and button handlers below read. Opening 0 is picked up by
                            // the opening block at the start of the next frame.
                            controllingPlayer = playerIndex;
                            TitleMode = false;
                            Opening = 0;
                            break;
                        }
                    }
                }
            }

            if (ChangeMode == true)
            {
                // Each menu direction works on press, not hold: the DPad* flag blocks repeats
                // until the D-pad is released. Rows 0 to 5 are outfit parts; rows 6 to 9 are
                // extras whose icons are laid out right to left. That is why the X direction is
                // reversed for rows above 5.
                if (GamePad.GetState(controllingPlayer).DPad.Right == ButtonState.Pressed)
                {
                    if (DPadR == false)
                    {
                        DPadR = true;
                        if (ChangeModeCursor.Y <= 5)
                        {
                            ChangeModeCursor.X++;
                        }
                        else
                        {
                            ChangeModeCursor.X--;
                        }

                        // Moving Right past the end of a part row jumps to an extras row. Each
                        // part row prefers its partner (row 0 to 6, 1 to 7, 2 to 8, 3 to 5 to 9)
                        // and falls back through the others in a fixed order, landing on that
                        // row's slot GetX - 1. With every extras count at 0 it wraps to slot 0 of
                        // the same row.
                        if (ChangeModeCursor.Y == 0 && ChangeModeCursor.X > GetNeckParts - 1)
                        {
                            if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 1 && ChangeModeCursor.X > GetBodyParts - 1)
                        {
                            if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 2 && ChangeModeCursor.X > GetHandParts - 1)
                        {
                            if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 3 && ChangeModeCursor.X > GetSkirtParts - 1)
                        {
                            if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 4 && ChangeModeCursor.X > GetSoxParts - 1)
                        {
                            if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 5 && ChangeModeCursor.X > GetBootsParts - 1)
                        {
                            if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = GetSP - 1; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = GetCamera - 1; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = GetMilk - 1; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = GetMode - 1; }
                            else { ChangeModeCursor.X = 0; }
                        }
                        else if (ChangeModeCursor.Y == 6 && ChangeModeCursor.X < 0)
                        {
                            // In an extras row Right lowers X; going below 0 returns to the
                            // partner part row at slot 0 (6 to 0, 7 to 1, 8 to 2, 9 to 3).
                            ChangeModeCursor.X = 0;
                            ChangeModeCursor.Y = 0;
                        }
                        else if (ChangeModeCursor.Y == 7 && ChangeModeCursor.X < 0)
                        {
                            ChangeModeCursor.X = 0;
                            ChangeModeCursor.Y = 1;
                        }
                        else if (ChangeModeCursor.Y == 8 && ChangeModeCursor.X < 0)
                        {
                            ChangeModeCursor.X = 0;
                            ChangeModeCursor.Y = 2;
                        }
                        else if (ChangeModeCursor.Y == 9 && ChangeModeCursor.X < 0)
                        {
                            ChangeModeCursor.X = 0;
                            ChangeModeCursor.Y = 3;
                        }
                        SE_over = true;
                    }
                }
                else
                {
                    DPadR = false;
                }








                // Left mirrors Right. Off the start of a part row the cursor goes to slot 0 of an
                // extras row in the same preference order, or wraps to the last slot of its own
                // row when no extras row has a nonzero count.
                if (GamePad.GetState(controllingPlayer).DPad.Left == ButtonState.Pressed)
                {
                    if (DPadL == false)
                    {
                        DPadL = true;
                        if (ChangeModeCursor.Y <= 5)
                        {
                            ChangeModeCursor.X--;
                        }
                        else
                        {
                            ChangeModeCursor.X++;
                        }
                        if (ChangeModeCursor.X < 0)
                        {
                            if (ChangeModeCursor.Y == 0)
                            {
                                if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetNeckParts - 1; }
                            }
                            if (ChangeModeCursor.Y == 1)
                            {
                                if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetBodyParts - 1; }
                            }
                            if (ChangeModeCursor.Y == 2)
                            {
                                if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetHandParts - 1; }
                            }
                            if (ChangeModeCursor.Y == 3)
                            {
                                if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetSkirtParts - 1; }
                            }
                            if (ChangeModeCursor.Y == 4)
                            {
                                if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetSoxParts - 1; }
                            }
                            if (ChangeModeCursor.Y == 5)
                            {
                                if (GetSP >= 1) { ChangeModeCursor.Y = 9; ChangeModeCursor.X = 0; }
                                else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; ChangeModeCursor.X = 0; }
                                else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; ChangeModeCursor.X = 0; }
                                else if (GetMode >= 1) { ChangeModeCursor.Y = 6; ChangeModeCursor.X = 0; }
                                else { ChangeModeCursor.X = GetBootsParts - 1; }
                            }
                        }
                        else
                        {
                            // In an extras row Left raises X; past the last slot the cursor
                            // returns to the partner part row at its last slot.
                            if (ChangeModeCursor.Y == 6 && ChangeModeCursor.X > GetMode - 1)
                            {
                                ChangeModeCursor.X = GetNeckParts - 1; ChangeModeCursor.Y = 0;
                            }

                            if (ChangeModeCursor.Y == 7 && ChangeModeCursor.X > GetMilk - 1)
                            {
                                ChangeModeCursor.X = GetBodyParts - 1; ChangeModeCursor.Y = 1;
                            }

                            if (ChangeModeCursor.Y == 8 && ChangeModeCursor.X > GetCamera - 1)
                            {
                                ChangeModeCursor.X = GetHandParts - 1; ChangeModeCursor.Y = 2;
                            }

                            if (ChangeModeCursor.Y == 9 && ChangeModeCursor.X > GetSP - 1)
                            {
                                ChangeModeCursor.X = GetSkirtParts - 1; ChangeModeCursor.Y = 3;
                            }
                        }
                        SE_over = true;
                    }







                }
                else
                {
                    DPadL = false;
                }
                if (GamePad.GetState(controllingPlayer).DPad.Up == ButtonState.Pressed)
                {
                    if (DPadU == false)
                    {
                        DPadU = true;
                        // Up and Down keep two separate cycles: part rows 0 to 5 and extras rows 6
                        // to 9. Up from row 6 gives 5, read as a wrap to the last extras row with
                        // a nonzero count (checking 9, 8, 7, then 6); landing on an empty extras
                        // row moves on upward, wrapping. Up from row 0 gives -1, turned into 5
                        // only after these checks, so it stays among the part rows.
                        ChangeModeCursor.Y--;

                        if (ChangeModeCursor.Y == 5)
                        {
                            if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else { ChangeModeCursor.Y = 6; }
                        }
                        else if (ChangeModeCursor.Y == 6)
                        {
                            if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else { ChangeModeCursor.Y = 7; }
                        }
                        else if (ChangeModeCursor.Y == 7)
                        {
                            if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else { ChangeModeCursor.Y = 8; }
                        }
                        else if (ChangeModeCursor.Y == 8)
                        {
                            if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else { ChangeModeCursor.Y = 9; }
                        }
                        if (ChangeModeCursor.Y < 0)
                        {
                            ChangeModeCursor.Y = 5;
                        }

                        // After a vertical move X is clamped to the new row's last slot, so a
                        // cursor from a longer row never points past a shorter one.
                        if (ChangeModeCursor.Y == 0 && ChangeModeCursor.X > GetNeckParts - 1) { ChangeModeCursor.X = GetNeckParts - 1; }
                        if (ChangeModeCursor.Y == 1 && ChangeModeCursor.X > GetBodyParts - 1) { ChangeModeCursor.X = GetBodyParts - 1; }
                        if (ChangeModeCursor.Y == 2 && ChangeModeCursor.X > GetHandParts - 1) { ChangeModeCursor.X = GetHandParts - 1; }
                        if (ChangeModeCursor.Y == 3 && ChangeModeCursor.X > GetSkirtParts - 1) { ChangeModeCursor.X = GetSkirtParts - 1; }
                        if (ChangeModeCursor.Y == 4 && ChangeModeCursor.X > GetSoxParts - 1) { ChangeModeCursor.X = GetSoxParts - 1; }
                        if (ChangeModeCursor.Y == 5 && ChangeModeCursor.X > GetBootsParts - 1) { ChangeModeCursor.X = GetBootsParts - 1; }
                        if (ChangeModeCursor.Y == 6 && ChangeModeCursor.X > GetMode - 1) { ChangeModeCursor.X = GetMode - 1; }
                        if (ChangeModeCursor.Y == 7 && ChangeModeCursor.X > GetMilk - 1) { ChangeModeCursor.X = GetMilk - 1; }
                        if (ChangeModeCursor.Y == 8 && ChangeModeCursor.X > GetCamera - 1) { ChangeModeCursor.X = GetCamera - 1; }
                        if (ChangeModeCursor.Y == 9 && ChangeModeCursor.X > GetSP - 1) { ChangeModeCursor.X = GetSP - 1; }
                        SE_over = true;
                    }
                }
                else
                {
                    DPadU = false;
                }
                if (GamePad.GetState(controllingPlayer).DPad.Down == ButtonState.Pressed)
                {
                    if (DPadD == false)
                    {
                        DPadD = true;
                        // Down from row 5 gives 6, which wraps to 0; from row 9 it gives 10, which
                        // wraps to the first extras row with a nonzero count. Empty rows among 7
                        // to 9 are passed over downward, wrapping back to 6.
                        ChangeModeCursor.Y++;
                        if (ChangeModeCursor.Y == 6)
                        {
                            ChangeModeCursor.Y = 0;
                        }
                        if (ChangeModeCursor.Y == 7)
                        {
                            if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else { ChangeModeCursor.Y = 6; }
                        }
                        else if (ChangeModeCursor.Y == 8)
                        {
                            if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else { ChangeModeCursor.Y = 7; }
                        }
                        else if (ChangeModeCursor.Y == 9)
                        {
                            if (GetSP >= 1) { ChangeModeCursor.Y = 9; }
                            else if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else { ChangeModeCursor.Y = 8; }
                        }
                        else if (ChangeModeCursor.Y == 10)
                        {
                            if (GetMode >= 1) { ChangeModeCursor.Y = 6; }
                            else if (GetMilk >= 1) { ChangeModeCursor.Y = 7; }
                            else if (GetCamera >= 1) { ChangeModeCursor.Y = 8; }
                            else { ChangeModeCursor.Y = 9; }
                        }



                        if (ChangeModeCursor.Y == 0 && ChangeModeCursor.X > GetNeckParts - 1) { ChangeModeCursor.X = GetNeckParts - 1; }
                        if (ChangeModeCursor.Y == 1 && ChangeModeCursor.X > GetBodyParts - 1) { ChangeModeCursor.X = GetBodyParts - 1; }
                        if (ChangeModeCursor.Y == 2 && ChangeModeCursor.X > GetHandParts - 1) { ChangeModeCursor.X = GetHandParts - 1; }
                        if (ChangeModeCursor.Y == 3 && ChangeModeCursor.X > GetSkirtParts - 1) { ChangeModeCursor.X = GetSkirtParts - 1; }
                        if (ChangeModeCursor.Y == 4 && ChangeModeCursor.X > GetSoxParts - 1) { ChangeModeCursor.X = GetSoxParts - 1; }
                        if (ChangeModeCursor.Y == 5 && ChangeModeCursor.X > GetBootsParts - 1) { ChangeModeCursor.X = GetBootsParts - 1; }
                        if (ChangeModeCursor.Y == 6 && ChangeModeCursor.X > GetMode - 1) { ChangeModeCursor.X = GetMode - 1; }
                        if (ChangeModeCursor.Y == 7 && ChangeModeCursor.X > GetMilk - 1) { ChangeModeCursor.X = GetMilk - 1; }
                        if (ChangeModeCursor.Y == 8 && ChangeModeCursor.X > GetCamera - 1) { ChangeModeCursor.X = GetCamera - 1; }
                        if (ChangeModeCursor.Y == 9 && ChangeModeCursor.X > GetSP - 1) { ChangeModeCursor.X = GetSP - 1; }
                        SE_over = true;
                    }
                }
                else
                {
                    DPadD = false;
                }
            }




            // Y or B toggles the outfit menu (ChangeMode), but only while MenuOn is set. buttonYB
            // latches the press so a held button toggles once.
            if (GamePad.GetState(controllingPlayer).Buttons.Y == ButtonState.Pressed ||
                GamePad.GetState(controllingPlayer).Buttons.B == ButtonState.Pressed)
            {
                if (buttonYB == false && MenuOn == true)
                {
                    buttonYB = true;
                    icondel = false;
                    if (ChangeMode == true)
                    {
                        // Closing the menu restores the round. The gauge runs again unless gravure
                        // is on, the box returns in stages 0, 30 to 34 and 50, and all five items
                        // return in stages 0 and 20 but only item 0 elsewhere. The round resumes
                        // at GameMode 3, repeating the lead-in to the gauge, or straight at
                        // GameMode 6 for gravure.
                        if (gravure == true)
                        {
                            GaugeStop = true;
                        }
                        else
                        {
                            GaugeStop = false;
                        }
                        ChangeMode = false;
                        cameraReset = true;
                        if (SPstage == 0 || SPstage == 30 || SPstage == 31 || SPstage == 32 || SPstage == 33 || SPstage == 34 || SPstage == 50)
                        {
                            Box = true;
                        }
                        if (SPstage == 0 || SPstage == 20)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                MilkPut[i] = true;
                            }
                        }
                        else
                        {
                            MilkPut[0] = true;
                        }

                        if (gravure == false)
                        {
                            GameMode = 3;
                        }
                        else
                        {
                            GameMode = 6;
                        }
                        GameCount = 0;
                    }
                    else
                    {
                        // Opening the menu freezes the round: GameMode -1 matches no mode block,
                        // the gauge stops, pause is cleared so the menu can be used, and the box
                        // and items are hidden.
                        GaugeStop = true;
                        ChangeMode = true;
                        cameraReset = true;
                        Box = false;
                        StartPause = false;
                        Pause = false;
                        SPtryAlpha = 0;
                        for (int i = 0; i < 5; i++)
                        {
                            MilkPut[i] = false;
                        }
                        GameMode = -1;


                        IconCount = 0;
                        for (int i = 0; i < 6; i++)
                        {
                            // Icons start above the screen (negative y), staggered by 80 units
                            // along x and 16 upward per slot. Each has alpha 0: DrawMenu slides
                            // them down and fades them in.
                            IconPos_neck[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_neck[i] = 1;
                            IconAlpha_neck[i] = 0;
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            IconPos_body[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_body[i] = 1;
                            IconAlpha_body[i] = 0;
                        }
                        for (int i = 0; i < 3; i++)
                        {
                            IconPos_hand[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_hand[i] = 1;
                            IconAlpha_hand[i] = 0;
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            IconPos_skirt[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_skirt[i] = 1;
                            IconAlpha_skirt[i] = 0;
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            IconPos_sox[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_sox[i] = 1;
                            IconAlpha_sox[i] = 0;
                        }
                        for (int i = 0; i < 6; i++)
                        {
                            IconPos_boots[i] = new Vector2(screenW - 540 + 80 * i, -64 - 16 * i);
                            IconScl_boots[i] = 1;
                            IconAlpha_boots[i] = 0;
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            // The extras icons start at the screen middle minus 180 and step 80 to
                            // the left per slot (80 * -i), so slot 1 starts at screenW / 2 - 260
                            // and y -80.
                            IconPos_mode[i] = new Vector2(screenW / 2 - 180 + 80 * -i, -64 - 16 * i);
                            IconScl_mode[i] = 1;
                            IconAlpha_mode[i] = 0;
                        }
                        for (int i = 0; i < 2; i++)
                        {
                            IconPos_milk[i] = new Vector2(screenW / 2 - 180 + 80 * -i, -64 - 16 * i);
                            IconScl_milk[i] = 1;
                            IconAlpha_milk[i] = 0;
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            IconPos_camera[i] = new Vector2(screenW / 2 - 180 + 80 * -i, -64 - 16 * i);
                            IconScl_camera[i] = 1;
                            IconAlpha_camera[i] = 0;
                        }
                        for (int i = 0; i < 5; i++)
                        {
                            IconPos_sp[i] = new Vector2(screenW / 2 - 180 + 80 * -i, -64 - 16 * i);
                            IconScl_sp[i] = 1;
                            IconAlpha_sp[i] = 0;
                        }
                    }
                }
            }
            else
            {
                buttonYB = false;
            }
            // A or X is latched by buttonXA and serves several purposes in turn: a menu selection,
            // the gauge press, skipping the perfect-cut cinematic and confirming trial-only mode.
            if (GamePad.GetState(controllingPlayer).Buttons.A == ButtonState.Pressed ||
                GamePad.GetState(controllingPlayer).Buttons.X == ButtonState.Pressed)
            {
                if (buttonXA == false)
                {
                    buttonXA = true;
                    if (ChangeMode == true)
                    {
                        // Any press on a part row clears the overlay count and its alphas, even
                        // when the part chosen is already worn.
                        if (ChangeModeCursor.Y < 6)
                        {
                            MilkAnimePutNum = 0;
                            maAlpha1 = 0;
                            maAlpha2 = 0;
                            maAlpha3 = 0;
                        }
                        // Choosing a different neck part restarts that part's alpha from 0 and
                        // clears its new mark; the other part rows work the same way. A press on
                        // the part already worn changes nothing for that part.
                        if (ChangeModeCursor.Y == 0 && PartsSelectNeck != ChangeModeCursor.X)
                        {
                            PartsSelectNeck = (int)ChangeModeCursor.X;
                            PartsNeckAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_neck[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_neck[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 1 && PartsSelectBody != ChangeModeCursor.X)
                        {
                            PartsSelectBody = (int)ChangeModeCursor.X;
                            PartsBodyAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_body[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_body[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 2 && PartsSelectHand != ChangeModeCursor.X)
                        {
                            PartsSelectHand = (int)ChangeModeCursor.X;
                            PartsHandAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_hand[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_hand[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 3 && PartsSelectSkirt != ChangeModeCursor.X)
                        {
                            PartsSelectSkirt = (int)ChangeModeCursor.X;
                            PartsSkirtAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_skirt[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_skirt[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 4 && PartsSelectSox != ChangeModeCursor.X)
                        {
                            PartsSelectSox = (int)ChangeModeCursor.X;
                            PartsSoxAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_sox[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_sox[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 5 && PartsSelectBoots != ChangeModeCursor.X)
                        {
                            PartsSelectBoots = (int)ChangeModeCursor.X;
                            PartsBootsAlpha[(int)ChangeModeCursor.X] = 0;
                            SE_ok = true;
                            if (NewIcon_boots[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_boots[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        if (ChangeModeCursor.Y == 6)
                        {
                            SE_ok = true;
                            if (NewIcon_mode[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_mode[(int)ChangeModeCursor.X] = false;
                            }
                            // Row 6 slot 0 turns ModeZ off and slot 1 turns it on. In stage 50 the
                            // pyramid already built is moved to the row heights of the new mode,
                            // the same heights its intro drops pieces onto; piece 0 stays at 7,
                            // which both modes share.
                            if (ChangeModeCursor.X == 0)
                            {
                                ModeZ = false;
                                cameraReset = true;
                                if (SPstage == 50)
                                {
                                    for (int i = 1; i < 5; i++)
                                    {
                                        SP5pos[i].Y = 7;
                                    }
                                    for (int i = 5; i < 9; i++)
                                    {
                                        SP5pos[i].Y = 10.9f;
                                    }
                                    for (int i = 9; i < 12; i++)
                                    {
                                        SP5pos[i].Y = 14.8f;
                                    }
                                    for (int i = 12; i < 14; i++)
                                    {
                                        SP5pos[i].Y = 18.7f;
                                    }
                                    SP5pos[14].Y = 22.6f;
                                }
                            }
                            if (ChangeModeCursor.X == 1)
                            {
                                ModeZ = true;
                                cameraReset = true;
                                if (SPstage == 50)
                                {
                                    for (int i = 1; i < 5; i++)
                                    {
                                        SP5pos[i].Y = 7;
                                    }
                                    for (int i = 5; i < 9; i++)
                                    {
                                        SP5pos[i].Y = 9.5f;
                                    }
                                    for (int i = 9; i < 12; i++)
                                    {
                                        SP5pos[i].Y = 12f;
                                    }
                                    for (int i = 12; i < 14; i++)
                                    {
                                        SP5pos[i].Y = 14.5f;
                                    }
                                    SP5pos[14].Y = 17f;
                                }
                            }
                        }
                        if (ChangeModeCursor.Y == 7)
                        {
                            SE_ok = true;
                            if (NewIcon_milk[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_milk[(int)ChangeModeCursor.X] = false;
                            }
                            // Slot 0 steps MilkAnimePutNum through 1, 2, 3 and back to 0. Each
                            // step shows one more overlay (maAlpha1, then 2, then 3) without
                            // hiding the earlier ones, and the wrap clears all three.
                            if (ChangeModeCursor.X == 0)
                            {
                                MilkAnimePutNum++;
                                if (MilkAnimePutNum == 1)
                                {
                                    maAlpha1 = 1;
                                }
                                if (MilkAnimePutNum == 2)
                                {
                                    maAlpha2 = 1;
                                }
                                if (MilkAnimePutNum == 3)
                                {
                                    maAlpha3 = 1;
                                }
                                if (MilkAnimePutNum > 3)
                                {
                                    MilkAnimePutNum = 0;
                                    maAlpha1 = 0;
                                    maAlpha2 = 0;
                                    maAlpha3 = 0;
                                }
                            }

                            // Slot 1 picks a random outfit: random.Next(0, n) returns 0 to n - 1,
                            // so each part is drawn from 0 to its row's count minus one.
                            if (ChangeModeCursor.X == 1)
                            {
                                MilkAnimePutNum = 0;
                                maAlpha1 = 0;
                                maAlpha2 = 0;
                                maAlpha3 = 0;
                                PartsSelectNeck = random.Next(0, GetNeckParts);
                                PartsSelectBody = random.Next(0, GetBodyParts);
                                PartsSelectHand = random.Next(0, GetHandParts);
                                PartsSelectSkirt = random.Next(0, GetSkirtParts);
                                PartsSelectSox = random.Next(0, GetSoxParts);
                                PartsSelectBoots = random.Next(0, GetBootsParts);
                            }
                        }
                        // Row 8 applies one of five fixed outfits, each slot setting all six parts
                        // at once and clearing the overlays.
                        if (ChangeModeCursor.Y == 8)
                        {
                            SE_ok = true;
                            MilkAnimePutNum = 0;
                            maAlpha1 = 0;
                            maAlpha2 = 0;
                            maAlpha3 = 0;
                            if (ChangeModeCursor.X == 0)
                            {
                                PartsSelectNeck = 1;
                                PartsSelectBody = 1;
                                PartsSelectHand = 1;
                                PartsSelectSkirt = 1;
                                PartsSelectSox = 0;
                                PartsSelectBoots = 1;
                            }
                            if (ChangeModeCursor.X == 1)
                            {
                                PartsSelectNeck = 0;
                                PartsSelectBody = 2;
                                PartsSelectHand = 0;
                                PartsSelectSkirt = 2;
                                PartsSelectSox = 2;
                                PartsSelectBoots = 2;
                            }
                            if (ChangeModeCursor.X == 2)
                            {
                                PartsSelectNeck = 0;
                                PartsSelectBody = 3;
                                PartsSelectHand = 0;
                                PartsSelectSkirt = 3;
                                PartsSelectSox = 4;
                                PartsSelectBoots = 3;
                            }
                            if (ChangeModeCursor.X == 3)
                            {
                                PartsSelectNeck = 2;
                                PartsSelectBody = 4;
                                PartsSelectHand = 0;
                                PartsSelectSkirt = 4;
                                PartsSelectSox = 5;
                                PartsSelectBoots = 4;
                            }
                            if (ChangeModeCursor.X == 4)
                            {
                                PartsSelectNeck = 3;
                                PartsSelectBody = 5;
                                PartsSelectHand = 2;
                                PartsSelectSkirt = 5;
                                PartsSelectSox = 3;
                                PartsSelectBoots = 5;
                            }
                            if (NewIcon_camera[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_camera[(int)ChangeModeCursor.X] = false;
                            }
                        }
                        // Row 9 starts a special stage: slots 0 to 4 request stages 10, 20, 30, 40
                        // and 50 through SPflag. The menu closes and GameMode 7 jumps to
                        // SuccessCount 301, the round-end step, which on the next frame turns the
                        // request into SPmode and SPstage. cutnumber 0 leaves SeasonCount
                        // unchanged, and SPextra false withholds experience from the stage.
                        if (ChangeModeCursor.Y == 9)
                        {
                            SE_ok = true;
                            if (ChangeModeCursor.X == 0)
                            {
                                SPflag = 10;
                            }
                            if (ChangeModeCursor.X == 1)
                            {
                                SPflag = 20;
                            }
                            if (ChangeModeCursor.X == 2)
                            {
                                SPflag = 30;
                            }
                            if (ChangeModeCursor.X == 3)
                            {
                                SPflag = 40;
                            }
                            if (ChangeModeCursor.X == 4)
                            {
                                SPflag = 50;
                            }
                            if (NewIcon_sp[(int)ChangeModeCursor.X] == true)
                            {
                                NewIcon_sp[(int)ChangeModeCursor.X] = false;
                            }
                            // With gravure on, SPmode goes to 0 so the round end picks up the
                            // request the same way as from a normal round. SPtry is -2 from SPmode
                            // 4 and -1 otherwise; the GameMode 2 intros play their long camera
                            // moves only for -1.
                            if (gravure == true)
                            {
                                SPmode = 0;
                            }
                            SPextra = false;
                            GameMode = 7;
                            if (SPmode == 4)
                            {
                                SPtry = -2;
                            }
                            else
                            {
                                SPtry = -1;
                            }
                            MenuOn = false;
                            ChangeMode = false;
                            cutnumber = 0;
                            SuccessCount = 301;
                        }
                    }

                    // The gauge press: in GameMode 6, with the gauge running and the game not
                    // paused, A or X sets GaugeEffectW, which GameMode 6 turns into scoring on the
                    // next frame.
                    if (GameMode == 6 && GaugeStop == false && Pause == false)
                    {
                        GaugeEffectW = true;
                    }
                    // During a perfect normal cut, a press skips the cinematic to step 130 and
                    // sets the final camera at distance 40.
                    if (SuccessCount > 0 && SuccessCount < 130 && cutnumber == 5 && SPmode == 0)
                    {
                        SuccessCount = 130;
                        cameraPosition.X = 0;
                        cameraPosition.Y = -10;
                        cameraArc = 0;
                        cameraRotation = 0;
                        cameraDistance = 40;
                    }
                    // In trial-only mode the round waits at GameMode 1 for this press, which
                    // starts the marketplace step.
                    if (TrialOnlyMode == true && GameMode == 1 && TrialCount == 0 && Guide.IsTrialMode == true)
                    {
                        TrialCount = 1;
                    }
                }
            }
            else
            {
                buttonXA = false;
            }




            // On the title the shoulder buttons change GaugeSPEED by 0.01 between 0.01 and 0.1.
            // The end clamps test 0.098 and 0.012 rather than the exact limits, so a sum that
            // lands a little off either end is still snapped to exactly 0.1 or 0.01. Values in
            // between are not snapped, which is why the speed tests use ±0.001 bands.
            if (GamePad.GetState(controllingPlayer).Buttons.RightShoulder == ButtonState.Pressed)
            {
                if (buttonRight == false)
                {
                    buttonRight = true;
                    if (TitleMode == true)
                    {
                        GaugeSPEED += 0.01f;
                        if (GaugeSPEED > 0.098f)
                        {
                            GaugeSPEED = 0.1f;
                        }
                        SE_over = true;
                    }
                }
            }
            else
            {
                buttonRight = false;
            }
            if (GamePad.GetState(controllingPlayer).Buttons.LeftShoulder == ButtonState.Pressed)
            {
                if (buttonLeft == false)
                {
                    buttonLeft = true;
                    if (TitleMode == true)
                    {
                        GaugeSPEED -= 0.01f;
                        if (GaugeSPEED < 0.012f)
                        {
                            GaugeSPEED = 0.01f;
                        }
                        SE_over = true;
                    }
                }
            }
            else
            {
                buttonLeft = false;
            }






            // Start toggles StartPause, which sets Pause at the top of the next frame. It works
            // only with the menu up and the outfit menu closed, and not during SPmode 1 to 3 or
            // 997 to 999. In the outfit menu Start is latched without effect, so holding it while
            // closing the menu does not toggle pause; in the other blocked cases it is not latched
            // and takes effect once allowed.
            if (GamePad.GetState(controllingPlayer).Buttons.Start == ButtonState.Pressed)
            {
                if (SPmode < 1 || SPmode > 3)
                {
                    if (SPmode < 997 || SPmode > 999)
                    {
                        if (buttonStart == false)
                        {
                            if (MenuOn == true)
                            {
                                if (ChangeMode == false)
                                {
                                    buttonStart = true;
                                    if (StartPause == false)
                                    {
                                        StartPause = true;
                                    }
                                    else
                                    {
                                        StartPause = false;
                                    }
                                }
                            }
                        }
                    }
                }
                if (ChangeMode == true)
                {
                    buttonStart = true;
                }
            }
            else
            {
                buttonStart = false;
            }


            // Back returns to the title from any screen with the menu up, using the same reset as
            // the trial paths plus clearing StartPause; TitleButton latches it so a held Back acts
            // once.
            if (GamePad.GetState(controllingPlayer).Buttons.Back == ButtonState.Pressed)
            {
                if (TitleButton == false)
                {
                    if (MenuOn == true)
                    {
                        TitleButton = true;
                        if (TitleMode == false)
                        {
                            StartPause = false;
                            TitleMode = true;
                            VC_title = true;
                            FadeOn = true;
                            FadeCount = 1;
                            FadeColor = true;
                            RoundStage = 0;
                            MilkAnimePutNum = 0;
                            maAlpha1 = 0;
                            maAlpha2 = 0;
                            maAlpha3 = 0;
                            endcount = 0;
                            gravure = false;
                            SPmode = 0;
                            SPstage = 0;
                            SPflag = 0;
                            SPcount = 0;
                            SPtryAlpha = 0;
                            cutnumber = 0;
                            SaveText = false;
                            InitialData();
                        }
                    }
                }
            }
            else
            {
                TitleButton = false;
            }




            // Any stick or trigger beyond 0.05 sets PadCamera for this frame; inside that dead
            // zone it is false.
            if ((GamePad.GetState(controllingPlayer).ThumbSticks.Left.X > 0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Left.X < -0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y > 0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Left.Y < -0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X > 0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Right.X < -0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y > 0.05f)
                || (GamePad.GetState(controllingPlayer).ThumbSticks.Right.Y < -0.05f)
                || (GamePad.GetState(controllingPlayer).Triggers.Left > 0.05f)
                || (GamePad.GetState(controllingPlayer).Triggers.Right > 0.05f))
            {
                PadCamera = true;
            }
            else
            {
                PadCamera = false;
            }


            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
            {
                Exit();
            }





            // SoundPlayer runs after every state change of this frame. The XACT AudioEngine needs
            // Update once per frame to keep its cues playing.
            SoundPlayer();
            audioEngine.Update();

            // base.Update lets the framework update the game's registered components.
            base.Update(gameTime);

        }
    }
}
