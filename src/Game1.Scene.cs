using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// The 3D scene: background, character, objects, fail sequence, effects and round cards,
        /// under the View and Projection of UpdateCamera. The display state that only the scene
        /// reads (season, part fades, leaves, rings, cut effect, liquid, card) moves here a frame
        /// at a time.
        /// </summary>
        void DrawScene()
        {
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            // Background, shifted by the shake of the special-stage intros. The ten models bg_000
            // to bg_008 (with bg_007p) take the ten textures of the season's set in order
            // (bg_007/bg_007p with bg_tex04/bg_tex042); bg_096 to bg_099 have bgAlpha1 to 4.
            Season = SeasonOf(SeasonCount);
            Texture2D[] set = TextureSet(TextureSetOf(Season, ModeZ));
            Matrix back = Matrix.CreateTranslation(SPbackPosX, 0, 0) * World;
            Model[] bg = { Model_bg000, Model_bg001, Model_bg002, Model_bg003, Model_bg004,
                           Model_bg005, Model_bg006, Model_bg007, Model_bg007p, Model_bg008 };
            for (int i = 0; i < 10; i++)
            {
                DrawModel(bg[i], back, 1, set[i]);
            }
            DrawModel(Model_bg090, back, 1, null);
            DrawModel(Model_bg096, back, bgAlpha1, null);
            DrawModel(Model_bg097, back, bgAlpha2, null);
            DrawModel(Model_bg098, back, bgAlpha3, null);
            DrawModel(Model_bg099, back, bgAlpha4, null);
            DrawModel(Model_bg999, back, 1, null);
            DrawModel(Model_bg2, back, 1, null);
            DrawModel(Model_bg3, back, 1, null);
            if (ModeZ == true)
            {
                DrawModel(modeZ_bg, back, 1, null);
            }
            DrawSkinned(bgplus1, AP_bp1, back, 1, BasicTex);
            DrawSkinned(bgplus2, AP_bp2, back, 1, BasicTex);

            // The character, with the parts fading in after a change and out when taken off.
            Matrix chara = Matrix.CreateRotationY(MathHelper.ToRadians(MainRot)) * Matrix.CreateTranslation(0, MainPosY, 0) * World;
            for (int i = 0; i < 6; i++)
            {
                PartsNeckAlpha[i] = PartAlpha(PartsNeckAlpha[i], i == PartsSelectNeck, PartsFadeIn, PartsFadeOut);
                PartsBodyAlpha[i] = PartAlpha(PartsBodyAlpha[i], i == PartsSelectBody, PartsFadeIn, PartsFadeOut);
                PartsHandAlpha[i] = PartAlpha(PartsHandAlpha[i], i == PartsSelectHand, PartsFadeIn, PartsFadeOut);
                PartsSkirtAlpha[i] = PartAlpha(PartsSkirtAlpha[i], i == PartsSelectSkirt, PartsFadeIn, PartsFadeOut);
                PartsSoxAlpha[i] = PartAlpha(PartsSoxAlpha[i], i == PartsSelectSox, PartsFadeIn, PartsFadeOut);
                PartsBootsAlpha[i] = PartAlpha(PartsBootsAlpha[i], i == PartsSelectBoots, PartsFadeIn, PartsFadeOut);
            }
            if (CharaPut == true)
            {
                DrawSkinned(Main, AP_Main, chara, MainAlpha, BasicTex);
                DrawModel(ModeZ ? modeZ_head01 : Head, chara, MainAlpha, null);
                DrawModel(ModeZ ? modeZ_head02 : Hair, chara, MainAlpha, null);
                for (int i = 0; i < 6; i++)
                {
                    DrawPart(Md_Neck, Md_NeckPlus, 0, i, PartsNeckAlpha[i], chara);
                    DrawPart(Md_Body, Md_BodyPlus, 1, i, PartsBodyAlpha[i], chara);
                    DrawPart(Md_Hand, Md_HandPlus, 2, i, PartsHandAlpha[i], chara);
                    DrawPart(Md_Skirt, Md_SkirtPlus, 3, i, PartsSkirtAlpha[i], chara);
                    DrawPart(Md_Boots, null, 5, i, PartsBootsAlpha[i], chara);
                }
            }

            // The objects; the box (its three models; modeZ_box in mode Z); the fifteen pieces of
            // stage 50 (box3_s for mode Z's lower layout).
            for (int i = 0; i < 5; i++)
            {
                DrawObject(i);
            }
            if (Box == true)
            {
                Matrix box = Matrix.CreateTranslation(BoxPos) * World;
                if (ModeZ == true)
                {
                    DrawModel(modeZ_box, box, 1, null);
                }
                else
                {
                    DrawModel(mdBox, box, 1, null);
                    DrawModel(mdBox2, box, 1, null);
                    DrawModel(mdBox3, box, 1, null);
                }
            }
            if (SPstage == 50 && MilkPut[0] == true)
            {
                for (int j = 0; j < 15; j++)
                {
                    DrawModel(ModeZ ? box3_s : box_s, Pose(SP5pos[j], SP5ang[j], SP5rot[j], 0, 1), 1, null);
                }
            }

            // The fail sequence: the tub and the stars, fading with the fail overlay.
            if (GameMode == 8)
            {
                DrawModel(Tarai, Matrix.CreateRotationX(MathHelper.ToRadians(TaraiAng)) * Matrix.CreateTranslation(TaraiPos) * World, FailAlpha, null);
                for (int i = 0; i < 3; i++)
                {
                    DrawModel(Star, Pose(StarPos[i], StarAng[i], 0, 0, 1), FailAlpha, null);
                }
            }

            // See-through layers: read the depth of what is drawn, don't hide what comes after.
            GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            if (CharaPut == true)
            {
                // The socks are a body texture: laid over the body, fading like a part.
                if (PartsSelectSox >= 0)
                {
                    DrawSkinned(Main, AP_Main, chara, PartsSoxAlpha[PartsSelectSox], SoxTex[PartsSelectSox]);
                }
                DrawLiquid(chara);
            }
            DrawLeaves(set[10]);
            for (int i = 0; i < 3; i++)
            {
                // Three rings spread from the character's feet one after another and fade.
                if (i == 0 || RingScale[i] > 0 || RingScale[i - 1] > 1)
                {
                    RingScale[i] += 0.02f;
                    if (RingScale[i] > 3)
                    {
                        RingScale[i] = 0;
                    }
                }
                RingAlpha[i] = 1 - RingScale[i] / 3;
                DrawModel(Ring, Matrix.CreateScale(RingScale[i], 1, RingScale[i]) * World, RingAlpha[i], null);
            }
            if (CutEffectDraw == true)
            {
                // The cut flash at the character grows, slowing down, and fades out in 20 frames.
                CutEffectCount++;
                CutEffectSize += CutEffectPow;
                CutEffectPow /= 2;
                CutEffectAlpha -= 0.05f;
                if (CutEffectCount >= 20)
                {
                    CutEffectDraw = false;
                }
                DrawModel(CutEffect01, Matrix.CreateScale(CutEffectSize) * chara, CutEffectAlpha, null);
                DrawModel(CutEffect02, Matrix.CreateScale(CutEffectSize) * chara, CutEffectAlpha, null);
            }

            // The round cards (ready in GameMode 3, go in 4) and the 3D gauge lie over the scene,
            // on the screen. A card's letters turn, grow and fade in from the FontAngle, FontScale
            // and FontAlpha that Update gives each card.
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            if (GameMode == 3 || GameMode == 4)
            {
                // The go card's voice, as the card comes up (Update gives it FontScale 2).
                if (GameMode == 4 && FontScale == 2)
                {
                    VC_go = true;
                }
                FontAngle = Lerp1(FontAngle, 0, 8);
                FontScale = Lerp1(FontScale, 1, 8);
                FontAlpha = Math.Min(FontAlpha + 0.1f, 1);
                Model[] letters = GameMode == 3 ? new Model[] { font_r, font_e, font_a, font_d, font_y } : new Model[] { font_g, font_o };
                for (int k = 0; k < letters.Length; k++)
                {
                    float x = screenW / 2 + (k - (letters.Length - 1) / 2f) * 100 * FontScale;
                    DrawOnScreen(letters[k], x, 300, 80 * FontScale, FontAngle, 0, FontAlpha);
                }
            }
            // The gauge's circle on the HUD's bar (Game1.Screen.cs): the frame at its middle, the
            // gauge at the marker, a turn over the gauge's travel (GaugeCount 0 to 3).
            DrawOnScreen(CircleFrame, screenW / 2, 620, 60, 0, 0, GaugeAlpha);
            DrawOnScreen(CircleGauge, screenW / 2 - 300 + GaugeCount * 200, 620, 40, 0, GaugeCount * 120, GaugeAlpha);
        }

        // Object i while MilkPut, at MilkPos with MilkAng/MilkRot/MilkArc, MilkScl and MilkAlpha:
        // the two halves are one object until it is cut (MilkCut), then the second keeps its own
        // pose (MilkPos2, MilkAng2, MilkRot2, MilkArc2). A special-stage model is one piece: cut,
        // it shows at both poses. The stack of stages 30 to 34 and the two parts of stage 40 are
        // put with object 0 (StageSetting, the menu).
        void DrawObject(int i)
        {
            int put = i;
            if ((SPstage >= 30 && SPstage <= 34) || (SPstage == 40 && i < 2))
            {
                put = 0;
            }
            if (MilkPut[put] == false)
            {
                return;
            }
            // A normal round puts its objects in at alpha 0: they come in while at rest.
            if (SPstage == 0 && MilkMoveMode[i] == 0)
            {
                MilkAlpha[i] = Math.Min(MilkAlpha[i] + 0.05f, 1);
            }
            Model model = ModeZ ? MILK_01m : MILK_01;
            Model half = ModeZ ? MILK_02m : MILK_02;
            Texture2D tex = null;
            switch (SPstage / 10)
            {
                case 2:
                    model = half = SP_model_02;
                    break;
                case 3:
                    // The stack: four pieces, one of each texture, under a lid.
                    model = half = i < 4 ? SP_model_03a : SP_model_03b;
                    tex = i == 0 ? sp_tex_03a : i == 1 ? sp_tex_03b : i == 2 ? sp_tex_03c : i == 3 ? sp_tex_03d : null;
                    break;
                case 4:
                    model = half = i == 0 ? SP_model_04a : SP_model_04b;
                    break;
                case 5:
                    model = half = ModeZ ? SP_model_05m : SP_model_05;
                    break;
            }
            Matrix pose = Pose(MilkPos[i], MilkAng[i], MilkRot[i], MilkArc[i], MilkScl);
            DrawModel(model, pose, MilkAlpha[i], tex);
            if (MilkCut[i] == true)
            {
                DrawModel(half, Pose(MilkPos2[i], MilkAng2[i], MilkRot2[i], MilkArc2[i], MilkScl), MilkAlpha[i], tex);
            }
            else if (half != model)
            {
                DrawModel(half, pose, MilkAlpha[i], tex);
            }
        }

        // Part slot i of one row (slot 0 has no model), with its "05p" extra on the outfit-5 slot.
        void DrawPart(Model[] parts, Model plus, int row, int i, float alpha, Matrix chara)
        {
            if (parts[i] == null)
            {
                return;
            }
            DrawModel(parts[i], chara, alpha, null);
            if (PlusWorn(row, i))
            {
                DrawModel(plus, chara, alpha, null);
            }
        }

        // The milk (blood in mode Z) overlay of level MilkAnimePutNum, with that level's alpha:
        // the spreads run up to the level's share of their frames (a third a level), the drips
        // loop, and the level's face mark lies on top.
        void DrawLiquid(Matrix chara)
        {
            int level = MilkAnimePutNum;
            if (level < 1 || level > 3)
            {
                LiquidCount1_body = 0;
                LiquidCount1_face = 0;
                return;
            }
            float alpha = level == 1 ? maAlpha1 : level == 2 ? maAlpha2 : maAlpha3;
            Texture[] body1 = ModeZ ? BloodTex_body1 : LiquidTex_body1;
            Texture[] body2 = ModeZ ? BloodTex_body2 : LiquidTex_body2;
            Texture[] face1 = ModeZ ? BloodTex_face1 : LiquidTex_face1;
            Texture[] face2 = ModeZ ? BloodTex_face2 : LiquidTex_face2;
            Texture mark = level == 1 ? (ModeZ ? BloodTex_p1 : LiquidTex_p1)
                         : level == 2 ? (ModeZ ? BloodTex_p2 : LiquidTex_p2)
                         : (ModeZ ? BloodTex_p3 : LiquidTex_p3);
            // The counts step a frame of their sequence every 4 draws.
            LiquidCount1_body = Math.Min(LiquidCount1_body + 1, body1.Length * level / 3 * 4 - 1);
            LiquidCount1_face = Math.Min(LiquidCount1_face + 1, face1.Length * level / 3 * 4 - 1);
            LiquidCount2 = (LiquidCount2 + 1) % (body2.Length * 4);
            DrawModel(LiquidModel_body1, chara, alpha * LiqAlphaBody, body1[LiquidCount1_body / 4]);
            DrawModel(LiquidModel_body2, chara, alpha * LiqAlphaBody, body2[LiquidCount2 / 4]);
            DrawModel(LiquidModel_face1, chara, alpha * LiqAlphaFace, face1[LiquidCount1_face / 4]);
            DrawModel(LiquidModel_face1, chara, alpha * LiqAlphaFace, face2[LiquidCount2 / 4]);
            DrawModel(LiquidModel_face1, chara, alpha * LiqAlphaFace, mark);
        }

        // A hundred leaves (petals, leaves or snow by the season) fall, drift and turn; one that
        // reaches the ground starts again from a new point of its season's set.
        void DrawLeaves(Texture2D tex)
        {
            Vector3[][] sets = { LeafPos1, LeafPos2, LeafPos3, LeafPos4 };
            Vector3[] start = sets[LeafSetOf(Season, ModeZ) - 1];
            for (int i = 0; i < 100; i++)
            {
                if (LeafPos[i].Y <= 0)
                {
                    start[i] = new Vector3(random.Next(-60, 60), random.Next(20, 60), random.Next(-60, 40));
                    LeafPos[i] = start[i];
                    LeafVec[i] = random.Next(5, 20) / 100f;
                    LeafVecPow[i] = random.Next(-5, 6) / 100f;
                    LeafScl[i] = random.Next(3, 8) / 10f;
                }
                LeafPos[i] += new Vector3(LeafVecPow[i], -LeafVec[i], 0);
                LeafRot[i] += 3;
                LeafArc[i] += 2;
                DrawModel(Leaf, Pose(LeafPos[i], 0, LeafRot[i], LeafArc[i], LeafScl[i]), 1, tex);
            }
        }

        // A model on the screen: a unit a pixel, at x, y from the top left, turned angleY degrees
        // about Y and angleZ about Z.
        void DrawOnScreen(Model model, float x, float y, float size, float angleY, float angleZ, float alpha)
        {
            Matrix view = View;
            Matrix projection = Projection;
            View = Matrix.Identity;
            Projection = Matrix.CreateOrthographicOffCenter(0, screenW, 0, screenH, -1000, 1000);
            DrawModel(model, Matrix.CreateScale(size) * Matrix.CreateRotationY(MathHelper.ToRadians(angleY))
                * Matrix.CreateRotationZ(MathHelper.ToRadians(angleZ)) * Matrix.CreateTranslation(x, screenH - y, 0), alpha, null);
            View = view;
            Projection = projection;
        }

        // Scale, then Arc about X, Rot about Z, Ang about Y (degrees), then the position.
        Matrix Pose(Vector3 pos, float ang, float rot, float arc, float scale)
        {
            return Matrix.CreateScale(scale)
                 * Matrix.CreateRotationX(MathHelper.ToRadians(arc))
                 * Matrix.CreateRotationZ(MathHelper.ToRadians(rot))
                 * Matrix.CreateRotationY(MathHelper.ToRadians(ang))
                 * Matrix.CreateTranslation(pos) * World;
        }

        // A plain model with its own BasicEffects; the texture, when given, replaces its own.
        void DrawModel(Model model, Matrix world, float alpha, Texture texture)
        {
            if (alpha <= 0)
            {
                return;
            }
            Matrix[] bones = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(bones);
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = bones[mesh.ParentBone.Index] * world;
                    effect.View = View;
                    effect.Projection = Projection;
                    effect.Alpha = alpha;
                    if (texture != null)
                    {
                        effect.TextureEnabled = true;
                        effect.Texture = (Texture2D)texture;
                    }
                }
                mesh.Draw();
            }
        }

        // A skinned model (SkinnedEffect) in the pose of its animation player.
        void DrawSkinned(Model model, AnimationPlayer player, Matrix world, float alpha, Texture texture)
        {
            if (alpha <= 0)
            {
                return;
            }
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (SkinnedEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.SetBoneTransforms(player.GetSkinTransforms());
                    effect.World = world;
                    effect.View = View;
                    effect.Projection = Projection;
                    effect.Alpha = alpha;
                    effect.Texture = (Texture2D)texture;
                }
                mesh.Draw();
            }
        }

        // The ten background textures and the leaf texture of set 0 to 3 (_a to _d). Set _c's
        // leaf file is the snow (LoadContent), which mode Z has too (its field's comment).
        Texture2D[] TextureSet(int set)
        {
            switch (set)
            {
                case 0:
                    return new Texture2D[] { changeTex01_a, changeTex02a_a, changeTex02b_a, changeTex02c_a, changeTex02d_a,
                        changeTex02e_a, changeTex03_a, changeTex04_a, changeTex042_a, changeTex05_a, changeTexLeaf_a };
                case 1:
                    return new Texture2D[] { changeTex01_b, changeTex02a_b, changeTex02b_b, changeTex02c_b, changeTex02d_b,
                        changeTex02e_b, changeTex03_b, changeTex04_b, changeTex042_b, changeTex05_b, changeTexLeaf_b };
                case 2:
                    return new Texture2D[] { changeTex01_c, changeTex02a_c, changeTex02b_c, changeTex02c_c, changeTex02d_c,
                        changeTex02e_c, changeTex03_c, changeTex04_c, changeTex042_c, changeTex05_c, snow };
                default:
                    return new Texture2D[] { changeTex01_d, changeTex02a_d, changeTex02b_d, changeTex02c_d, changeTex02d_d,
                        changeTex02e_d, changeTex03_d, changeTex04_d, changeTex042_d, changeTex05_d, snow };
            }
        }

        // Season (0 spring to 3 winter) from SeasonCount, the cuts counted 0 to 100 before it
        // restarts: the year turns once over those 101 values, a quarter each season, starting
        // in summer, Season's start value (0-25 summer, 26-50 autumn, 51-75 winter, 76-100 spring).
        static int SeasonOf(int seasonCount)
        {
            return (1 + seasonCount * 4 / 101) % 4;
        }

        // The texture set of a season: _a for spring and summer, _b for autumn, _c (snow) for
        // winter; mode Z always has _d.
        static int TextureSetOf(int season, bool modeZ)
        {
            if (modeZ == true)
            {
                return 3;
            }
            return season <= 1 ? 0 : season - 1;
        }

        // Which LeafPos set falls (Game1.Initialize.cs: 1 cherry petals, 2 autumn leaves, 3 leaves,
        // 4 snow): spring 1, summer 3, autumn 2, winter and mode Z 4.
        static int LeafSetOf(int season, bool modeZ)
        {
            if (modeZ == true)
            {
                return 4;
            }
            return season == 0 ? 1 : season == 1 ? 3 : season == 2 ? 2 : 4;
        }

        // Rows 0 to 5 are neck, body, hand, skirt, socks, boots: the "05p" extras go with the
        // outfit-5 parts in neck slot 3, body slot 5, hand slot 2 and skirt slot 5 (LoadContent).
        static bool PlusWorn(int row, int slot)
        {
            return (row == 0 && slot == 3) || (row == 1 && slot == 5) || (row == 2 && slot == 2) || (row == 3 && slot == 5);
        }

        // A part's alpha one frame on: the worn one fades in, the others fade out.
        static float PartAlpha(float alpha, bool worn, float fadeIn, float fadeOut)
        {
            return MathHelper.Clamp(worn ? alpha + fadeIn : alpha - fadeOut, 0, 1);
        }
    }
}
