/*
 * Loads the models, textures and sprites used by Game1 into its fields through the ContentManager,
 * and starts the three skinned animations. LoadContent runs top to bottom. Its only branch is the
 * trial-mode sprite, and its only check is the SkinningData test, so a failing Content.Load stops
 * the whole method with an exception. Costume part models and their menu icons sit in arrays whose
 * slot numbers differ from file numbers for some parts, so each pairing rests on matching slot
 * indices. The three AnimationPlayer objects are built from the SkinningData kept in each skinned
 * model's Tag, and each starts the clip named "Take 001" before the first Update or Draw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using SkinnedModel;

namespace NinjaChop {
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game {

        /// <summary>
        /// The XNA framework calls this once, after the graphics device exists and before the first
        /// Update and Draw. Every asset is loaded here, so later frames only read fields. The
        /// ContentManager caches assets by name, so loading a name twice would give back the same
        /// object.
        /// </summary>
        protected override void LoadContent() {

            // SpriteBatch takes the GraphicsDevice, which is available by the time LoadContent
            // runs but not yet in the Game constructor.
            spriteBatch = new SpriteBatch( GraphicsDevice );

            // Guide.IsTrialMode is read once, at load time. In a full-license run this method does
            // not assign TrialPng, so any code that draws it has to be gated by the same trial
            // check.
            if ( Guide.IsTrialMode ) {
                TrialPng = Content.Load<Texture2D>( "sprite/trial" );
            }

            // Four textures share one base name with suffixes 0 to 3. They are separate fields
            // rather than an array, so a caller picks one by field name.
            FontColor0 = Content.Load<Texture2D>( "font/changecolor0" );
            FontColor1 = Content.Load<Texture2D>( "font/changecolor1" );
            FontColor2 = Content.Load<Texture2D>( "font/changecolor2" );
            FontColor3 = Content.Load<Texture2D>( "font/changecolor3" );

            // Digit models go into fontnum so that slot n holds the model for digit n; for
            // example, fontnum[7] is font/font_7. The array needs at least ten slots.
            fontnum[0] = Content.Load<Model>( "font/font_0" );
            fontnum[1] = Content.Load<Model>( "font/font_1" );
            fontnum[2] = Content.Load<Model>( "font/font_2" );
            fontnum[3] = Content.Load<Model>( "font/font_3" );
            fontnum[4] = Content.Load<Model>( "font/font_4" );
            fontnum[5] = Content.Load<Model>( "font/font_5" );
            fontnum[6] = Content.Load<Model>( "font/font_6" );
            fontnum[7] = Content.Load<Model>( "font/font_7" );
            fontnum[8] = Content.Load<Model>( "font/font_8" );
            fontnum[9] = Content.Load<Model>( "font/font_9" );
            // Letter models are single fields, one per letter. This method assigns a through i, k
            // through p and r through y.
            font_a = Content.Load<Model>( "font/font_a" );
            font_b = Content.Load<Model>( "font/font_b" );
            font_c = Content.Load<Model>( "font/font_c" );
            font_d = Content.Load<Model>( "font/font_d" );
            font_e = Content.Load<Model>( "font/font_e" );
            font_f = Content.Load<Model>( "font/font_f" );
            font_g = Content.Load<Model>( "font/font_g" );
            font_h = Content.Load<Model>( "font/font_h" );
            font_i = Content.Load<Model>( "font/font_i" );

            font_k = Content.Load<Model>( "font/font_k" );
            font_l = Content.Load<Model>( "font/font_l" );
            font_m = Content.Load<Model>( "font/font_m" );
            font_n = Content.Load<Model>( "font/font_n" );
            font_o = Content.Load<Model>( "font/font_o" );
            font_p = Content.Load<Model>( "font/font_p" );

            font_r = Content.Load<Model>( "font/font_r" );
            font_s = Content.Load<Model>( "font/font_s" );
            font_t = Content.Load<Model>( "font/font_t" );
            font_u = Content.Load<Model>( "font/font_u" );
            font_v = Content.Load<Model>( "font/font_v" );
            font_w = Content.Load<Model>( "font/font_w" );
            font_x = Content.Load<Model>( "font/font_x" );
            font_y = Content.Load<Model>( "font/font_y" );

            // FontPlus1 loads from the fbx folder, unlike the glyph models above, which load from
            // font.
            FontPlus1 = Content.Load<Model>( "fbx/fontplus1" );

            // Main is read again below, where its Tag supplies the SkinningData for AP_Main, so
            // this load must stay ahead of that step.
            Main = Content.Load<Model>( "fbx/XNA_body_00" );

            Head = Content.Load<Model>( "fbx/XNA_head_00" );
            Hair = Content.Load<Model>( "fbx/XNA_hair_00" );

            // The four 05p models are single fields kept outside the part arrays. They are
            // separate from the slot entries below that load the plain 05 files.
            Md_NeckPlus = Content.Load<Model>( "fbx/XNA_neck_05p" );
            Md_BodyPlus = Content.Load<Model>( "fbx/XNA_body_05p" );
            Md_HandPlus = Content.Load<Model>( "fbx/XNA_hand_05p" );
            Md_SkirtPlus = Content.Load<Model>( "fbx/XNA_skirt_05p" );

            // Part arrays fill from slot 1 upward, and slot 0 of Md_Neck, Md_Body, Md_Hand,
            // Md_Skirt and Md_Boots is not assigned here. Body, skirt and boots slots match their
            // file numbers 01 to 05.
            Md_Neck[1] = Content.Load<Model>( "fbx/XNA_neck_01" );
            Md_Body[1] = Content.Load<Model>( "fbx/XNA_body_01" );
            Md_Hand[1] = Content.Load<Model>( "fbx/XNA_hand_01" );
            Md_Skirt[1] = Content.Load<Model>( "fbx/XNA_skirt_01" );
            Md_Boots[1] = Content.Load<Model>( "fbx/XNA_boots_01" );

            Md_Body[2] = Content.Load<Model>( "fbx/XNA_body_02" );
            Md_Skirt[2] = Content.Load<Model>( "fbx/XNA_skirt_02" );
            Md_Boots[2] = Content.Load<Model>( "fbx/XNA_boots_02" );

            Md_Body[3] = Content.Load<Model>( "fbx/XNA_body_03" );
            Md_Skirt[3] = Content.Load<Model>( "fbx/XNA_skirt_03" );
            Md_Boots[3] = Content.Load<Model>( "fbx/XNA_boots_03" );

            // Neck slots do not follow file numbers: slot 2 loads neck_04, slot 3 neck_05, slot 4
            // neck_06 and slot 5 neck_07. iconTex_neck uses the same mapping, so Md_Neck[3] and
            // iconTex_neck[3] both refer to the 05 item.
            Md_Neck[2] = Content.Load<Model>( "fbx/XNA_neck_04" );
            Md_Body[4] = Content.Load<Model>( "fbx/XNA_body_04" );
            Md_Skirt[4] = Content.Load<Model>( "fbx/XNA_skirt_04" );
            Md_Boots[4] = Content.Load<Model>( "fbx/XNA_boots_04" );

            Md_Neck[3] = Content.Load<Model>( "fbx/XNA_neck_05" );
            Md_Body[5] = Content.Load<Model>( "fbx/XNA_body_05" );
            // Hand slot 2 is the 05 file, so Md_Hand gets only slots 1 and 2 in this method.
            Md_Hand[2] = Content.Load<Model>( "fbx/XNA_hand_05" );
            Md_Skirt[5] = Content.Load<Model>( "fbx/XNA_skirt_05" );
            Md_Boots[5] = Content.Load<Model>( "fbx/XNA_boots_05" );

            Md_Neck[4] = Content.Load<Model>( "fbx/XNA_neck_06" );

            Md_Neck[5] = Content.Load<Model>( "fbx/XNA_neck_07" );

            // The toon textures load as the base Texture type rather than Texture2D, as do SoxTex,
            // BasicTex and the liquid and blood sets.
            ToonTex00 = Content.Load<Texture>( "tex/toontex00" );
            ToonTex01 = Content.Load<Texture>( "tex/toontex01" );

            // SoxTex slot n loads file knee0n for n from 0 to 5. That is the same range as
            // iconTex_sox, so every index in 0 to 5 has an entry in both arrays.
            SoxTex[0] = Content.Load<Texture>( "tex/tex_girl_body_knee00" );
            SoxTex[1] = Content.Load<Texture>( "tex/tex_girl_body_knee01" );
            SoxTex[2] = Content.Load<Texture>( "tex/tex_girl_body_knee02" );
            SoxTex[3] = Content.Load<Texture>( "tex/tex_girl_body_knee03" );
            SoxTex[4] = Content.Load<Texture>( "tex/tex_girl_body_knee04" );
            SoxTex[5] = Content.Load<Texture>( "tex/tex_girl_body_knee05" );

            // bgplus1 and bgplus2 are read for SkinningData below to build AP_bp1 and AP_bp2, so
            // both loads must come before that step.
            Ring = Content.Load<Model>( "fbx/waterring" );
            bgplus1 = Content.Load<Model>( "fbx/bg_plus1" );
            bgplus2 = Content.Load<Model>( "fbx/bg_plus2" );

            BasicTex = Content.Load<Texture>( "tex/basictex" );

            // The three liquid models are held in separate fields for body1, body2 and face1.
            LiquidModel_body1 = Content.Load<Model>( "fbx/liquid01" );
            LiquidModel_body2 = Content.Load<Model>( "fbx/liquid02" );
            LiquidModel_face1 = Content.Load<Model>( "fbx/liquid03" );

            // The skinned model processor stores bone and clip data in Model.Tag. The as cast
            // gives null instead of throwing when a Tag holds another type or nothing.
            SkinningData skd = Main.Tag as SkinningData;
            SkinningData bg1 = bgplus1.Tag as SkinningData;
            SkinningData bg2 = bgplus2.Tag as SkinningData;

            // The null test on bg2 runs before any AnimationPlayer is built. A bgplus2 model whose
            // Tag holds no SkinningData therefore stops loading here, with a message saying to set
            // SkinnedModelProcessor as the processor.
            if ( bg2 == null ) {
                throw new System.InvalidOperationException( "このモデルのTagにはSkinningDataが設定されていません。\nプロセッサにSkinnedModelProcessorを指定してください" );
            }
            //アニメーション再生クラスを作ります
            AP_Main = new AnimationPlayer( skd );

            // Clips are looked up by name string, so Main, bgplus1 and bgplus2 must each carry a
            // clip named exactly "Take 001". A take with another name in the source file breaks
            // this lookup.
            AnimationClip sc = skd.AnimationClips[ "Take 001" ];

            //再生するアニメーションを設定
            AP_Main.StartClip( sc );


            //アニメーション再生クラスを作ります
            AP_bp1 = new AnimationPlayer( bg1 );

            // bgplus1 gets its own AnimationPlayer instance, started on the clip object taken from
            // its own SkinningData rather than the one from Main.
            AnimationClip sc2 = bg1.AnimationClips[ "Take 001" ];

            //再生するアニメーションを設定
            AP_bp1.StartClip( sc2 );


            //アニメーション再生クラスを作ります
            AP_bp2 = new AnimationPlayer( bg2 );

            // bgplus2 is the last skinned model set up, so all three players have a clip started
            // before any background model below is loaded.
            AnimationClip sc3 = bg2.AnimationClips[ "Take 001" ];

            //再生するアニメーションを設定
            AP_bp2.StartClip( sc3 );

            // None of these background models is read for SkinningData here, so they depend on no
            // load order among themselves.
            Model_bg000 = Content.Load<Model>( "fbx/bg_000" );
            Model_bg001 = Content.Load<Model>( "fbx/bg_001" );
            Model_bg002 = Content.Load<Model>( "fbx/bg_002" );
            Model_bg003 = Content.Load<Model>( "fbx/bg_003" );
            Model_bg004 = Content.Load<Model>( "fbx/bg_004" );
            Model_bg005 = Content.Load<Model>( "fbx/bg_005" );
            Model_bg006 = Content.Load<Model>( "fbx/bg_006" );
            Model_bg007 = Content.Load<Model>( "fbx/bg_007" );
            // bg_007p loads into its own field, next to bg_007.
            Model_bg007p = Content.Load<Model>( "fbx/bg_007p" );
            Model_bg008 = Content.Load<Model>( "fbx/bg_008" );
            Model_bg090 = Content.Load<Model>( "fbx/bg_090" );
            Model_bg096 = Content.Load<Model>( "fbx/bg_096" );
            Model_bg097 = Content.Load<Model>( "fbx/bg_097" );
            Model_bg098 = Content.Load<Model>( "fbx/bg_098" );
            Model_bg099 = Content.Load<Model>( "fbx/bg_099" );
            Model_bg999 = Content.Load<Model>( "fbx/bg_999" );

            // bg2_000 and bg3_000 go into Model_bg2 and Model_bg3, without the number in the field
            // name.
            Model_bg2 = Content.Load<Model>( "fbx/bg2_000" );
            Model_bg3 = Content.Load<Model>( "fbx/bg3_000" );

            // The background textures come in four sets of the same ten base names. The _a fields
            // load the plain file name, and the _b, _c and _d fields load the name with that
            // suffix; for example, changeTex03_a is tex/bg_tex03 and changeTex03_c is
            // tex/bg_tex03_c.
            changeTex01_a = Content.Load<Texture2D>( "tex/bg_tex01" );
            changeTex02a_a = Content.Load<Texture2D>( "tex/bg_tex02a" );
            changeTex02b_a = Content.Load<Texture2D>( "tex/bg_tex02b" );
            changeTex02c_a = Content.Load<Texture2D>( "tex/bg_tex02c" );
            changeTex02d_a = Content.Load<Texture2D>( "tex/bg_tex02d" );
            changeTex02e_a = Content.Load<Texture2D>( "tex/bg_tex02e" );
            changeTex03_a = Content.Load<Texture2D>( "tex/bg_tex03" );
            changeTex04_a = Content.Load<Texture2D>( "tex/bg_tex04" );
            changeTex042_a = Content.Load<Texture2D>( "tex/bg_tex042" );
            changeTex05_a = Content.Load<Texture2D>( "tex/bg_tex05" );

            // Set _b: each field lines up with the _a field of the same base name.
            changeTex01_b = Content.Load<Texture2D>( "tex/bg_tex01_b" );
            changeTex02a_b = Content.Load<Texture2D>( "tex/bg_tex02a_b" );
            changeTex02b_b = Content.Load<Texture2D>( "tex/bg_tex02b_b" );
            changeTex02c_b = Content.Load<Texture2D>( "tex/bg_tex02c_b" );
            changeTex02d_b = Content.Load<Texture2D>( "tex/bg_tex02d_b" );
            changeTex02e_b = Content.Load<Texture2D>( "tex/bg_tex02e_b" );
            changeTex03_b = Content.Load<Texture2D>( "tex/bg_tex03_b" );
            changeTex04_b = Content.Load<Texture2D>( "tex/bg_tex04_b" );
            changeTex042_b = Content.Load<Texture2D>( "tex/bg_tex042_b" );
            changeTex05_b = Content.Load<Texture2D>( "tex/bg_tex05_b" );

            // Set _c holds the same ten entries, in the same order.
            changeTex01_c = Content.Load<Texture2D>( "tex/bg_tex01_c" );
            changeTex02a_c = Content.Load<Texture2D>( "tex/bg_tex02a_c" );
            changeTex02b_c = Content.Load<Texture2D>( "tex/bg_tex02b_c" );
            changeTex02c_c = Content.Load<Texture2D>( "tex/bg_tex02c_c" );
            changeTex02d_c = Content.Load<Texture2D>( "tex/bg_tex02d_c" );
            changeTex02e_c = Content.Load<Texture2D>( "tex/bg_tex02e_c" );
            changeTex03_c = Content.Load<Texture2D>( "tex/bg_tex03_c" );
            changeTex04_c = Content.Load<Texture2D>( "tex/bg_tex04_c" );
            changeTex042_c = Content.Load<Texture2D>( "tex/bg_tex042_c" );
            changeTex05_c = Content.Load<Texture2D>( "tex/bg_tex05_c" );

            // Set _d is the last of the four sets.
            changeTex01_d = Content.Load<Texture2D>( "tex/bg_tex01_d" );
            changeTex02a_d = Content.Load<Texture2D>( "tex/bg_tex02a_d" );
            changeTex02b_d = Content.Load<Texture2D>( "tex/bg_tex02b_d" );
            changeTex02c_d = Content.Load<Texture2D>( "tex/bg_tex02c_d" );
            changeTex02d_d = Content.Load<Texture2D>( "tex/bg_tex02d_d" );
            changeTex02e_d = Content.Load<Texture2D>( "tex/bg_tex02e_d" );
            changeTex03_d = Content.Load<Texture2D>( "tex/bg_tex03_d" );
            changeTex04_d = Content.Load<Texture2D>( "tex/bg_tex04_d" );
            changeTex042_d = Content.Load<Texture2D>( "tex/bg_tex042_d" );
            changeTex05_d = Content.Load<Texture2D>( "tex/bg_tex05_d" );


            // Leaf is a single model. The four textures that follow give it the a to d variants.
            Leaf = Content.Load<Model>( "fbx/leaf" );

            // The four leaf textures mirror the a to d sets, but the third, tex/leaf_c, goes into
            // the field snow rather than a changeTexLeaf_ field. Code that picks the c variant has
            // to read snow.
            changeTexLeaf_a = Content.Load<Texture2D>( "tex/leaf" );
            changeTexLeaf_b = Content.Load<Texture2D>( "tex/leaf_b" );
            snow = Content.Load<Texture2D>( "tex/leaf_c" );
            changeTexLeaf_d = Content.Load<Texture2D>( "tex/leaf_d" );

            // These box and modeZ models are single fields, each loaded from the fbx file of the
            // same name.
            modeZ_bg = Content.Load<Model>( "fbx/modeZ_bg" );
            mdBox = Content.Load<Model>( "fbx/box" );
            mdBox2 = Content.Load<Model>( "fbx/box2" );
            mdBox3 = Content.Load<Model>( "fbx/box3" );
            box_s = Content.Load<Model>( "fbx/box_s" );
            box3_s = Content.Load<Model>( "fbx/box3_s" );
            modeZ_box = Content.Load<Model>( "fbx/modeZ_box" );
            modeZ_head01 = Content.Load<Model>( "fbx/modeZ_head01" );
            modeZ_head02 = Content.Load<Model>( "fbx/modeZ_head02" );

            // Field and file numbers are crossed here: MILK_01 loads milk_02 and MILK_02 loads
            // milk_01. The m models follow the same swap.
            MILK_01 = Content.Load<Model>( "fbx/milk_02" );
            MILK_02 = Content.Load<Model>( "fbx/milk_01" );
            MILK_01m = Content.Load<Model>( "fbx/milk_02m" );
            MILK_02m = Content.Load<Model>( "fbx/milk_01m" );

            Tarai = Content.Load<Model>( "fbx/tarai" );
            Star = Content.Load<Model>( "fbx/star" );

            // The two cut effect models load as separate fields numbered 01 and 02.
            CutEffect01 = Content.Load<Model>( "fbx/cuteffect01" );
            CutEffect02 = Content.Load<Model>( "fbx/cuteffect02" );

            // sp_model_03 and sp_model_04 come in a and b model pairs, and sp_model_05 has an m
            // variant. The four sp_tex_03 textures below share the 03 number and use suffixes a to
            // d.
            SP_model_02 = Content.Load<Model>( "fbx/sp_model_02" );
            SP_model_03a = Content.Load<Model>( "fbx/sp_model_03a" );
            SP_model_03b = Content.Load<Model>( "fbx/sp_model_03b" );
            SP_model_04a = Content.Load<Model>( "fbx/sp_model_04a" );
            SP_model_04b = Content.Load<Model>( "fbx/sp_model_04b" );
            SP_model_05 = Content.Load<Model>( "fbx/sp_model_05" );
            SP_model_05m = Content.Load<Model>( "fbx/sp_model_05m" );

            // These textures load from the tex folder under the same sp_model_03 names as the
            // models, so the model and texture asset names differ only by folder.
            sp_tex_03a = Content.Load<Texture2D>( "tex/sp_model_03a" );
            sp_tex_03b = Content.Load<Texture2D>( "tex/sp_model_03b" );
            sp_tex_03c = Content.Load<Texture2D>( "tex/sp_model_03c" );
            sp_tex_03d = Content.Load<Texture2D>( "tex/sp_model_03d" );

            // The title and clear images load as Texture2D from the sprite folder.
            Title1 = Content.Load<Texture2D>( "sprite/title1" );
            Title2 = Content.Load<Texture2D>( "sprite/title2" );
            Title3 = Content.Load<Texture2D>( "sprite/title3" );
            Title4 = Content.Load<Texture2D>( "sprite/title4" );
            GameClear = Content.Load<Texture2D>( "sprite/clear" );

            // The HUD sprites below, including the exp frame, gauge, effect and black, are single
            // Texture2D fields.
            Clash = Content.Load<Texture2D>( "sprite/clash" );
            Black = Content.Load<Texture2D>( "sprite/black" );
            White = Content.Load<Texture2D>( "sprite/white" );
            LevelUP = Content.Load<Texture2D>( "sprite/levelup" );
            Exp_frame = Content.Load<Texture2D>( "sprite/exp_frame" );
            Exp_gauge = Content.Load<Texture2D>( "sprite/exp_gauge" );
            Exp_effect = Content.Load<Texture2D>( "sprite/exp_effect" );
            Exp_black = Content.Load<Texture2D>( "sprite/expblack" );

            Hit = Content.Load<Texture2D>( "sprite/hit" );

            // MilkPoint loads from the tex folder, not sprite, even though it sits among the HUD
            // sprites.
            MilkPoint = Content.Load<Texture2D>( "tex/milk_tex2" );

            SPEED = Content.Load<Texture2D>( "sprite/speed" );

            // Each button image has a second texture with a 2 suffix, kept in a paired field such
            // as Bt_RB and Bt_RB2.
            Bt_RB = Content.Load<Texture2D>( "sprite/bt_rb" );
            Bt_RB2 = Content.Load<Texture2D>( "sprite/bt_rb2" );
            Bt_LB = Content.Load<Texture2D>( "sprite/bt_lb" );
            Bt_LB2 = Content.Load<Texture2D>( "sprite/bt_lb2" );
            Bt_XA = Content.Load<Texture2D>( "sprite/bt_xa" );
            Bt_XA2 = Content.Load<Texture2D>( "sprite/bt_xa2" );
            Bt_YB = Content.Load<Texture2D>( "sprite/bt_yb" );
            Bt_YB2 = Content.Load<Texture2D>( "sprite/bt_yb2" );
            Bt_camera = Content.Load<Texture2D>( "sprite/bt_camera" );
            Bt_camera2 = Content.Load<Texture2D>( "sprite/bt_camera2" );
            Bt_start = Content.Load<Texture2D>( "sprite/bt_start" );
            Bt_start2 = Content.Load<Texture2D>( "sprite/bt_start2" );
            Bt_back = Content.Load<Texture2D>( "sprite/bt_back" );
            Bt_back2 = Content.Load<Texture2D>( "sprite/bt_back2" );

            // The SP and GV mode images come in pairs suffixed 1 and 2.
            SPmode1 = Content.Load<Texture2D>( "sprite/spmode1" );
            SPmode2 = Content.Load<Texture2D>( "sprite/spmode2" );
            GVmode1 = Content.Load<Texture2D>( "sprite/gvmode1" );
            GVmode2 = Content.Load<Texture2D>( "sprite/gvmode2" );

            // The circle gauge exists both as models from fbx and as sprites. The sprite set adds
            // back and effect images, plus three more gauge sprites with r, b and b2 suffixes.
            CircleGauge = Content.Load<Model>( "fbx/circlegauge" );
            CircleFrame = Content.Load<Model>( "fbx/circleframe" );
            CircleGaugeSP = Content.Load<Texture2D>( "sprite/circlegauge" );
            CircleFrameSP = Content.Load<Texture2D>( "sprite/circleframe" );
            CircleBackSP = Content.Load<Texture2D>( "sprite/circleback" );
            CircleEffectSP = Content.Load<Texture2D>( "sprite/circleeffect" );
            CircleGaugeRSP = Content.Load<Texture2D>( "sprite/circlegauge_r" );
            CircleGaugeBSP = Content.Load<Texture2D>( "sprite/circlegauge_b" );
            CircleGaugeB2SP = Content.Load<Texture2D>( "sprite/circlegauge_b2" );

            // Neck icons use the same slot-to-file mapping as Md_Neck: slots 2 to 5 load files 04
            // to 07. Slot 0 loads icon 00, a slot Md_Neck does not get in this method.
            iconTex_neck[0] = Content.Load<Texture2D>( "sprite/ico_neck_00" );
            iconTex_neck[1] = Content.Load<Texture2D>( "sprite/ico_neck_01" );
            iconTex_neck[2] = Content.Load<Texture2D>( "sprite/ico_neck_04" );
            iconTex_neck[3] = Content.Load<Texture2D>( "sprite/ico_neck_05" );
            iconTex_neck[4] = Content.Load<Texture2D>( "sprite/ico_neck_06" );
            iconTex_neck[5] = Content.Load<Texture2D>( "sprite/ico_neck_07" );

            // Body icons follow their file numbers directly, so slot n matches Md_Body[n] for n
            // from 1 to 5.
            iconTex_body[0] = Content.Load<Texture2D>( "sprite/ico_body_00" );
            iconTex_body[1] = Content.Load<Texture2D>( "sprite/ico_body_01" );
            iconTex_body[2] = Content.Load<Texture2D>( "sprite/ico_body_02" );
            iconTex_body[3] = Content.Load<Texture2D>( "sprite/ico_body_03" );
            iconTex_body[4] = Content.Load<Texture2D>( "sprite/ico_body_04" );
            iconTex_body[5] = Content.Load<Texture2D>( "sprite/ico_body_05" );

            // Only hand icons 0 to 2 are loaded. Slot 2 is file 05, matching Md_Hand[2].
            iconTex_hand[0] = Content.Load<Texture2D>( "sprite/ico_hand_00" );
            iconTex_hand[1] = Content.Load<Texture2D>( "sprite/ico_hand_01" );
            iconTex_hand[2] = Content.Load<Texture2D>( "sprite/ico_hand_05" );

            // Skirt icons also follow file numbers, so slot n matches Md_Skirt[n] for n from 1 to
            // 5.
            iconTex_skirt[0] = Content.Load<Texture2D>( "sprite/ico_skirt_00" );
            iconTex_skirt[1] = Content.Load<Texture2D>( "sprite/ico_skirt_01" );
            iconTex_skirt[2] = Content.Load<Texture2D>( "sprite/ico_skirt_02" );
            iconTex_skirt[3] = Content.Load<Texture2D>( "sprite/ico_skirt_03" );
            iconTex_skirt[4] = Content.Load<Texture2D>( "sprite/ico_skirt_04" );
            iconTex_skirt[5] = Content.Load<Texture2D>( "sprite/ico_skirt_05" );

            // Sox icon slot n matches SoxTex[n] for every n from 0 to 5.
            iconTex_sox[0] = Content.Load<Texture2D>( "sprite/ico_sox_00" );
            iconTex_sox[1] = Content.Load<Texture2D>( "sprite/ico_sox_01" );
            iconTex_sox[2] = Content.Load<Texture2D>( "sprite/ico_sox_02" );
            iconTex_sox[3] = Content.Load<Texture2D>( "sprite/ico_sox_03" );
            iconTex_sox[4] = Content.Load<Texture2D>( "sprite/ico_sox_04" );
            iconTex_sox[5] = Content.Load<Texture2D>( "sprite/ico_sox_05" );

            // Boots icon slot n matches Md_Boots[n] for n from 1 to 5.
            iconTex_boots[0] = Content.Load<Texture2D>( "sprite/ico_boots_00" );
            iconTex_boots[1] = Content.Load<Texture2D>( "sprite/ico_boots_01" );
            iconTex_boots[2] = Content.Load<Texture2D>( "sprite/ico_boots_02" );
            iconTex_boots[3] = Content.Load<Texture2D>( "sprite/ico_boots_03" );
            iconTex_boots[4] = Content.Load<Texture2D>( "sprite/ico_boots_04" );
            iconTex_boots[5] = Content.Load<Texture2D>( "sprite/ico_boots_05" );

            // icon_New and icon_Not are single sprites, separate from the per-part icon arrays.
            icon_New = Content.Load<Texture2D>( "sprite/new" );
            icon_Not = Content.Load<Texture2D>( "sprite/not" );

            // icon_mode has two slots: 0 holds ico_modeM and 1 holds ico_modeZ.
            icon_mode[ 0 ] = Content.Load<Texture2D>( "sprite/ico_modeM" );
            icon_mode[ 1 ] = Content.Load<Texture2D>( "sprite/ico_modeZ" );

            // icon_milk slot 0 is ico_milk and slot 1 is ico_random.
            icon_milk[ 0 ] = Content.Load<Texture2D>( "sprite/ico_milk" );
            icon_milk[ 1 ] = Content.Load<Texture2D>( "sprite/ico_random" );

            // Camera icons ico_set1 to ico_set5 fill slots 0 to 4, so slot n holds set n+1; for
            // example, icon_camera[4] is ico_set5.
            icon_camera[ 0 ] = Content.Load<Texture2D>( "sprite/ico_set1" );
            icon_camera[ 1 ] = Content.Load<Texture2D>( "sprite/ico_set2" );
            icon_camera[ 2 ] = Content.Load<Texture2D>( "sprite/ico_set3" );
            icon_camera[ 3 ] = Content.Load<Texture2D>( "sprite/ico_set4" );
            icon_camera[ 4 ] = Content.Load<Texture2D>( "sprite/ico_set5" );

            // icon_sp follows the same off-by-one naming, with ico_sp1 in slot 0 and ico_sp5 in
            // slot 4.
            icon_sp[ 0 ] = Content.Load<Texture2D>( "sprite/ico_sp1" );
            icon_sp[ 1 ] = Content.Load<Texture2D>( "sprite/ico_sp2" );
            icon_sp[ 2 ] = Content.Load<Texture2D>( "sprite/ico_sp3" );
            icon_sp[ 3 ] = Content.Load<Texture2D>( "sprite/ico_sp4" );
            icon_sp[ 4 ] = Content.Load<Texture2D>( "sprite/ico_sp5" );

            // In the liquid and blood arrays, slot n holds file number n+1; for example,
            // LiquidTex_body1[8] is liquid_body09. These element writes need each array to exist
            // already, with enough slots. The method fills the arrays but does not allocate them.
            LiquidTex_body1[ 0 ] = Content.Load<Texture>( "liquid/liquid_body01" );
            LiquidTex_body1[ 1 ] = Content.Load<Texture>( "liquid/liquid_body02" );
            LiquidTex_body1[ 2 ] = Content.Load<Texture>( "liquid/liquid_body03" );
            LiquidTex_body1[ 3 ] = Content.Load<Texture>( "liquid/liquid_body04" );
            LiquidTex_body1[ 4 ] = Content.Load<Texture>( "liquid/liquid_body05" );
            LiquidTex_body1[ 5 ] = Content.Load<Texture>( "liquid/liquid_body06" );
            LiquidTex_body1[ 6 ] = Content.Load<Texture>( "liquid/liquid_body07" );
            LiquidTex_body1[ 7 ] = Content.Load<Texture>( "liquid/liquid_body08" );
            LiquidTex_body1[ 8 ] = Content.Load<Texture>( "liquid/liquid_body09" );

            // LiquidTex_body2 takes six drip textures, in slots 0 to 5.
            LiquidTex_body2[ 0 ] = Content.Load<Texture>( "liquid/body_drip01" );
            LiquidTex_body2[ 1 ] = Content.Load<Texture>( "liquid/body_drip02" );
            LiquidTex_body2[ 2 ] = Content.Load<Texture>( "liquid/body_drip03" );
            LiquidTex_body2[ 3 ] = Content.Load<Texture>( "liquid/body_drip04" );
            LiquidTex_body2[ 4 ] = Content.Load<Texture>( "liquid/body_drip05" );
            LiquidTex_body2[ 5 ] = Content.Load<Texture>( "liquid/body_drip06" );

            // LiquidTex_face1 takes twelve textures, in slots 0 to 11; for example, slot 9 is
            // liquid_face10.
            LiquidTex_face1[ 0 ] = Content.Load<Texture>( "liquid/liquid_face01" );
            LiquidTex_face1[ 1 ] = Content.Load<Texture>( "liquid/liquid_face02" );
            LiquidTex_face1[ 2 ] = Content.Load<Texture>( "liquid/liquid_face03" );
            LiquidTex_face1[ 3 ] = Content.Load<Texture>( "liquid/liquid_face04" );
            LiquidTex_face1[ 4 ] = Content.Load<Texture>( "liquid/liquid_face05" );
            LiquidTex_face1[ 5 ] = Content.Load<Texture>( "liquid/liquid_face06" );
            LiquidTex_face1[ 6 ] = Content.Load<Texture>( "liquid/liquid_face07" );
            LiquidTex_face1[ 7 ] = Content.Load<Texture>( "liquid/liquid_face08" );
            LiquidTex_face1[ 8 ] = Content.Load<Texture>( "liquid/liquid_face09" );
            LiquidTex_face1[ 9 ] = Content.Load<Texture>( "liquid/liquid_face10" );
            LiquidTex_face1[ 10 ] = Content.Load<Texture>( "liquid/liquid_face11" );
            LiquidTex_face1[ 11 ] = Content.Load<Texture>( "liquid/liquid_face12" );

            // LiquidTex_face2 takes six face drip textures, in slots 0 to 5.
            LiquidTex_face2[ 0 ] = Content.Load<Texture>( "liquid/face_drip01" );
            LiquidTex_face2[ 1 ] = Content.Load<Texture>( "liquid/face_drip02" );
            LiquidTex_face2[ 2 ] = Content.Load<Texture>( "liquid/face_drip03" );
            LiquidTex_face2[ 3 ] = Content.Load<Texture>( "liquid/face_drip04" );
            LiquidTex_face2[ 4 ] = Content.Load<Texture>( "liquid/face_drip05" );
            LiquidTex_face2[ 5 ] = Content.Load<Texture>( "liquid/face_drip06" );

            // The three p textures are single fields rather than array entries.
            LiquidTex_p1 = Content.Load<Texture>( "liquid/liquid_face_p1" );
            LiquidTex_p2 = Content.Load<Texture>( "liquid/liquid_face_p2" );
            LiquidTex_p3 = Content.Load<Texture>( "liquid/liquid_face_p3" );

            // The blood arrays mirror the liquid arrays in count and slot order: 9 body, 6 body
            // drip, 12 face and 6 face drip textures. So an index valid for a LiquidTex_ array is
            // also valid for its BloodTex_ counterpart.
            BloodTex_body1[ 0 ] = Content.Load<Texture>( "liquid/blood_body01" );
            BloodTex_body1[ 1 ] = Content.Load<Texture>( "liquid/blood_body02" );
            BloodTex_body1[ 2 ] = Content.Load<Texture>( "liquid/blood_body03" );
            BloodTex_body1[ 3 ] = Content.Load<Texture>( "liquid/blood_body04" );
            BloodTex_body1[ 4 ] = Content.Load<Texture>( "liquid/blood_body05" );
            BloodTex_body1[ 5 ] = Content.Load<Texture>( "liquid/blood_body06" );
            BloodTex_body1[ 6 ] = Content.Load<Texture>( "liquid/blood_body07" );
            BloodTex_body1[ 7 ] = Content.Load<Texture>( "liquid/blood_body08" );
            BloodTex_body1[ 8 ] = Content.Load<Texture>( "liquid/blood_body09" );

            // BloodTex_body2 takes six textures; its file names put body before blood, unlike
            // BloodTex_body1.
            BloodTex_body2[ 0 ] = Content.Load<Texture>( "liquid/body_blood01" );
            BloodTex_body2[ 1 ] = Content.Load<Texture>( "liquid/body_blood02" );
            BloodTex_body2[ 2 ] = Content.Load<Texture>( "liquid/body_blood03" );
            BloodTex_body2[ 3 ] = Content.Load<Texture>( "liquid/body_blood04" );
            BloodTex_body2[ 4 ] = Content.Load<Texture>( "liquid/body_blood05" );
            BloodTex_body2[ 5 ] = Content.Load<Texture>( "liquid/body_blood06" );

            // BloodTex_face1 takes twelve textures, with slot 11 being blood_face12.
            BloodTex_face1[ 0 ] = Content.Load<Texture>( "liquid/blood_face01" );
            BloodTex_face1[ 1 ] = Content.Load<Texture>( "liquid/blood_face02" );
            BloodTex_face1[ 2 ] = Content.Load<Texture>( "liquid/blood_face03" );
            BloodTex_face1[ 3 ] = Content.Load<Texture>( "liquid/blood_face04" );
            BloodTex_face1[ 4 ] = Content.Load<Texture>( "liquid/blood_face05" );
            BloodTex_face1[ 5 ] = Content.Load<Texture>( "liquid/blood_face06" );
            BloodTex_face1[ 6 ] = Content.Load<Texture>( "liquid/blood_face07" );
            BloodTex_face1[ 7 ] = Content.Load<Texture>( "liquid/blood_face08" );
            BloodTex_face1[ 8 ] = Content.Load<Texture>( "liquid/blood_face09" );
            BloodTex_face1[ 9 ] = Content.Load<Texture>( "liquid/blood_face10" );
            BloodTex_face1[ 10 ] = Content.Load<Texture>( "liquid/blood_face11" );
            BloodTex_face1[ 11 ] = Content.Load<Texture>( "liquid/blood_face12" );

            // BloodTex_face2 takes six textures, in slots 0 to 5.
            BloodTex_face2[ 0 ] = Content.Load<Texture>( "liquid/face_blood01" );
            BloodTex_face2[ 1 ] = Content.Load<Texture>( "liquid/face_blood02" );
            BloodTex_face2[ 2 ] = Content.Load<Texture>( "liquid/face_blood03" );
            BloodTex_face2[ 3 ] = Content.Load<Texture>( "liquid/face_blood04" );
            BloodTex_face2[ 4 ] = Content.Load<Texture>( "liquid/face_blood05" );
            BloodTex_face2[ 5 ] = Content.Load<Texture>( "liquid/face_blood06" );

            // These three p fields end the method. They mirror LiquidTex_p1 to LiquidTex_p3, using
            // the blood_face_p file names.
            BloodTex_p1 = Content.Load<Texture>( "liquid/blood_face_p1" );
            BloodTex_p2 = Content.Load<Texture>( "liquid/blood_face_p2" );
            BloodTex_p3 = Content.Load<Texture>( "liquid/blood_face_p3" );


        }
    }
}
