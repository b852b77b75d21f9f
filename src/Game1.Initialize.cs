/*
 * Holds the shared state of the game class and sets up the framework before play. Field
 * initializers build fixed-size arrays for the mode icons, body-part models, blood and liquid
 * textures, sound cues, leaf, milk, chain and star effects, and the part-selection icons. The
 * constructor runs first: it creates the graphics manager, sizes the back buffer from screenW and
 * screenH, and registers gamer services and the particle systems as components. Initialize then
 * opens the XACT audio engine and its wave and sound banks before calling base.Initialize. Most
 * groups here are parallel arrays, where one index names the same slot across every array of the
 * group.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using SkinnedModel;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // 使用したいもの全般
        int screenW = 1280;
        /// <summary>
        /// screenW and screenH are only read by the constructor. The back buffer takes these sizes
        /// when the graphics device is created, so changing them later has no effect unless the
        /// device settings are applied again.
        /// </summary>
        int screenH = 720;
        bool AutoSave = true;       //  オートセーブフラグ

        bool[] activeControllers = new bool[4];

        // モード
        Texture2D[] icon_mode = new Texture2D[2];       // Items_Kira
        /// <summary>
        /// Starts equal to the length of the two-entry mode arrays below. Those arrays share an
        /// index: slot i of SelectMode, IconPos_mode, IconScl_mode, IconAlpha_mode and NewIcon_mode
        /// all describe the same icon_mode entry.
        /// </summary>
        int GetMode = 2;
        bool[] SelectMode = new bool[2];
        Vector2[] IconPos_mode = new Vector2[2];
        float[] IconScl_mode = new float[2];
        float[] IconAlpha_mode = new float[2];
        bool[] NewIcon_mode = new bool[2];


        // ボディ部
        Texture[] BloodTex_body1 = new Texture[9];
        /// <summary>
        /// The blood texture groups have 9, 6, 12 and 6 entries. The liquid texture groups further
        /// down use the same four lengths, so a slot index valid for one blood array is also valid
        /// for its liquid counterpart.
        /// </summary>
        Texture[] BloodTex_body2 = new Texture[6];
        Texture[] BloodTex_face1 = new Texture[12];     // 9 → 12
        Texture[] BloodTex_face2 = new Texture[6];
        Random random = new Random();
        /// <summary>
        /// A Cue can only be obtained from a SoundBank, and the sound bank is opened in Initialize,
        /// so these arrays can't be filled before that method has run.
        /// </summary>
        Cue[] BGM = new Cue[6];                 // 4 → 6
        Cue[] SE = new Cue[10];                 // 9 → 10
        int SE_cut = 999;
        int SE_cutN = 999;
        bool VC_title = true;

        Vector3 LightPosition = new Vector3(10f, 10f, 10f);
        Vector3 cameraPosition = new Vector3(0f, -10f, 0);
        float cameraDistance = 40;          // ゲーム時はこの距離です。


        float MainAlpha = 1f;
        /// <summary>
        /// The five part model arrays and SoxTex each have nine slots, the same length as the
        /// nine-entry icon texture array for each part.
        /// </summary>
        Model[] Md_Neck = new Model[9];         //新規  Items_Katana
        Model[] Md_Body = new Model[9];         //新規
        Model[] Md_Hand = new Model[9];         //新規
        Model[] Md_Skirt = new Model[9];        //新規        
        Model[] Md_Boots = new Model[9];        //新規
        Texture[] SoxTex = new Texture[9];      //新規


        int Season = 1;             // 0=春, 1=夏, 2=秋, 3=冬

        float[] RingScale = new float[3];
        float[] RingAlpha = new float[3];

        int[] bgcount = new int[2];
        bool[] bgMotion = new bool[2];



        // リーフサンプリング
        Vector3[] LeafPos = new Vector3[100];       // いずれを使うかを判別しているだけ。
        /// <summary>
        /// The four leaf position sets and the per-leaf values below all have 100 entries, so index
        /// i describes one leaf across every array.
        /// </summary>
        Vector3[] LeafPos1 = new Vector3[100];      // とりあえずは１が桜。
        Vector3[] LeafPos2 = new Vector3[100];      // ２が紅葉。
        Vector3[] LeafPos3 = new Vector3[100];      // ３普通の葉っぱ。
        Vector3[] LeafPos4 = new Vector3[100];      // ４が雪。
        float[] LeafVec = new float[100];
        float[] LeafVecPow = new float[100];
        float[] LeafScl = new float[100];
        float[] LeafRot = new float[100];
        float[] LeafArc = new float[100];

        Vector3 BoxPos = new Vector3(0f, 0f, 10f);


        Model[] fontnum = new Model[10];

        // ★

        //model関係
        List<Projectile> projectiles = new List<Projectile>();                       //球
        TimeSpan timeToNextProjectile = TimeSpan.Zero;                               //球

        int SPcount = 999;

        // ボタンエフェクト ***************************************
        float SPtryScl = 0.08f;                //イニシャルに使うとか。
        float PartsFadeIn = 0.1f;
        float PartsFadeOut = 0.05f;

        /// <summary>
        /// The GetXxxParts values are unlock counts, no more than the length (6) of the icon and
        /// alpha arrays that they count into.
        /// </summary>
        int GetNeckParts = 2;       // 7
        int GetBodyParts = 2;       // 7
        int GetHandParts = 2;       // 7
        
        int GetSkirtParts = 2;      // 0
        int GetSoxParts =  1;        // 7
        int GetBootsParts = 2;      // 7

        /// <summary>
        /// Each icon texture array has nine slots, more than the six-entry position, scale, alpha,
        /// selection and new-icon arrays kept for the same part.
        /// </summary>
        Texture2D[] iconTex_neck = new Texture2D[9];                // Items_Katana
        Texture2D[] iconTex_body = new Texture2D[9];                // Items_Katana
        Texture2D[] iconTex_hand = new Texture2D[9];                // Items_Katana

        Texture2D[] iconTex_skirt = new Texture2D[9];               // Items_Katana
        Texture2D[] iconTex_sox = new Texture2D[9];                 // Items_Katana
        Texture2D[] iconTex_boots = new Texture2D[9];               // Items_Katana

        Texture2D[] icon_milk = new Texture2D[2];
        Texture2D[] icon_camera = new Texture2D[5];
        Texture2D[] icon_sp = new Texture2D[5];


        bool TitleMode = true;          // ゲームのじょうたい

        Vector2 ChangeModeCursor = Vector2.Zero;

        /// <summary>
        /// Each current selection starts at 1, which lies inside the six-entry arrays of its part.
        /// </summary>
        int PartsSelectNeck = 1;
        int PartsSelectBody = 1;
        int PartsSelectHand = 1;

        int PartsSelectSkirt = 1;
        int PartsSelectBoots = 1;

        float[] PartsNeckAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。
        float[] PartsBodyAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。
        float[] PartsHandAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。


        float[] PartsSkirtAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。
        float[] PartsSoxAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。
        float[] PartsBootsAlpha = new float[6];       // 実質５ですが、ダミーの保険で６にしてます。

        /// <summary>
        /// The six-entry Select, IconPos, IconScl, IconAlpha and NewIcon arrays of one part are
        /// parallel: index i of each describes the same icon slot of that part.
        /// </summary>
        bool[] SelectNeck = new bool[6];
        bool[] SelectBody = new bool[6];
        bool[] SelectHand = new bool[6];


        bool[] SelectSkirt = new bool[6];
        bool[] SelectSox = new bool[6];
        bool[] SelectBoots = new bool[6];

        bool[] SelectMilk = new bool[2];
        bool[] SelectCamera = new bool[5];              // Click , MoveV , MoveH , Zoom
        bool[] SelectSP = new bool[5];              // 　, 五点刺し 



        Vector2[] IconPos_neck = new Vector2[6];              // ５まで。
        Vector2[] IconPos_body = new Vector2[6];              // ５まで。
        Vector2[] IconPos_hand = new Vector2[6];              // ５まで。

        Vector2[] IconPos_skirt = new Vector2[6];              // ５まで。
        Vector2[] IconPos_sox = new Vector2[6];              // ５まで。
        Vector2[] IconPos_boots = new Vector2[6];              // ５まで。


        /// <summary>
        /// The milk (2), camera (5) and SP (5) groups follow the same parallel layout with their
        /// own lengths, matching icon_milk, icon_camera and icon_sp.
        /// </summary>
        Vector2[] IconPos_milk = new Vector2[2];
        Vector2[] IconPos_camera = new Vector2[5];
        Vector2[] IconPos_sp = new Vector2[5];


        float[] IconScl_neck = new float[6];                   // ５まで。
        float[] IconScl_body = new float[6];                   // ５まで。
        float[] IconScl_hand = new float[6];                   // ５まで。

        float[] IconScl_skirt = new float[6];                   // ５まで。
        float[] IconScl_sox = new float[6];                   // ５まで。
        float[] IconScl_boots = new float[6];                   // ５まで。


        float[] IconScl_milk = new float[2];
        float[] IconScl_camera = new float[5];
        float[] IconScl_sp = new float[5];


        float[] IconAlpha_neck = new float[6];                   // ５まで。
        float[] IconAlpha_body = new float[6];                   // ５まで。
        float[] IconAlpha_hand = new float[6];                   // ５まで。

        float[] IconAlpha_skirt = new float[6];                   // ５まで。
        float[] IconAlpha_sox = new float[6];                   // ５まで。
        float[] IconAlpha_boots = new float[6];                   // ５まで。


        float[] IconAlpha_milk = new float[2];
        float[] IconAlpha_camera = new float[5];
        float[] IconAlpha_sp = new float[5];




        bool[] NewIcon_neck = new bool[6];
        bool[] NewIcon_body = new bool[6];
        bool[] NewIcon_hand = new bool[6];

        bool[] NewIcon_skirt = new bool[6];
        bool[] NewIcon_sox = new bool[6];
        bool[] NewIcon_boots = new bool[6];



        bool[] NewIcon_milk = new bool[2];
        bool[] NewIcon_camera = new bool[5];
        bool[] NewIcon_sp = new bool[5];
        // ********************************************************************

        // ★

        float GaugeSPEED = 0.05f;               // 0.05なんちゃらで増えます（段階の表示要請ミリも同じだか、後に変更すべし）
        float ExpBounus = 1f;                  // 100f → 1f

        float ExpFontScale = 0.026f;


        // *** アイテムの獲得会話用 ***
        bool[] ItemGet = new bool[40];              // これの入れ替え次第
        // ***                    ***

        // ★

        int chainX = 800;
        int chainY = 280;
        /// <summary>
        /// Eighteen fragments, each described by the same index across the five ChainBreak arrays.
        /// chainX and chainY are kept as separate integers rather than inside these vectors.
        /// </summary>
        Vector2[] ChainBreakPos = new Vector2[18];
        Vector2[] ChainBreakPow = new Vector2[18];
        float[] ChainBreakRot = new float[18];
        float[] ChainBreakScl = new float[18];
        float[] ChainBreakAlp = new float[18];



        /// ★

        Vector3[] mpPos = new Vector3[6];
        /// <summary>
        /// Five six-entry position sets of equal length, laid out the way LeafPos sits beside its
        /// four numbered sets.
        /// </summary>
        Vector3[] mpPos1 = new Vector3[6];
        Vector3[] mpPos2 = new Vector3[6];
        Vector3[] mpPos3 = new Vector3[6];
        Vector3[] mpPos4 = new Vector3[6];


        // ★★
        Vector3[] StarPos = new Vector3[3];
        Vector3[] StarVec = new Vector3[3];
        float[] StarAng = new float[3];


        // ★★

        Vector3[] MilkPos = new Vector3[5];
        /// <summary>
        /// Every Milk array has five entries, so index i ties together one slot's positions,
        /// angles, movement counters and its Put, Cut and Break flags.
        /// </summary>
        Vector3[] MilkPos2 = new Vector3[5];
        Vector3[] MilkPos3 = new Vector3[5];
        Vector3[] MilkVec = new Vector3[5];
        Vector3[] MilkVec2 = new Vector3[5];
        float[] MilkPow = new float[5];
        float[] MilkAng = new float[5];
        float[] MilkAng2 = new float[5];
        float[] MilkRot = new float[5];
        float[] MilkRot2 = new float[5];
        float[] MilkArc = new float[5];
        float[] MilkArc2 = new float[5];
        float[] MilkAlpha = new float[5];

        int[] MilkMoveMode = new int[5];
        int[] MilkMoveAng = new int[5];
        int[] MilkMoveCount = new int[5];

        bool[] MilkPut = new bool[5];
        bool[] MilkCut = new bool[5];
        bool[] MilkBreak = new bool[5];


        /// ★★

        Vector3[] SP5pos = new Vector3[15];
        /// <summary>
        /// Fifteen entries each, and every SP5 array has a companion of the same length whose name
        /// ends in P.
        /// </summary>
        Vector3[] SP5posP = new Vector3[15];
        float[] SP5ang = new float[15];
        float[] SP5angP = new float[15];
        float[] SP5rot = new float[15];
        float[] SP5rotP = new float[15];
        

        // 以下ダメージ（液体）
        Texture[] LiquidTex_body1 = new Texture[9];
        /// <summary>
        /// Same lengths as the matching BloodTex arrays above.
        /// </summary>
        Texture[] LiquidTex_body2 = new Texture[6];
        Texture[] LiquidTex_face1 = new Texture[12];     // 追加してます
        Texture[] LiquidTex_face2 = new Texture[6];



        /// <summary>
        /// Runs before the graphics device exists, so only settings and component registration
        /// happen here. Content and audio wait for Initialize.
        /// </summary>
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Asset names given to Content resolve under this folder. The audio files in
            // Initialize are opened by path instead, so they carry the Content prefix themselves.
            Content.RootDirectory = "Content";

            graphics.PreferredBackBufferWidth  = screenW;
            graphics.PreferredBackBufferHeight = screenH;

            // XNA needs the gamer services component registered before any Guide or profile calls.
            // Adding it here makes it part of the component set that base.Initialize initializes.
            Components.Add(new GamerServicesComponent(this));


            // Each particle system is built with the shared content manager and added to
            // Components, so the framework initializes it and runs it alongside the game.
            bloodParticles   = new BloodParticleSystem(this, Content);       Components.Add(bloodParticles);
            milkParticles    = new MilkParticleSystem(this, Content);        Components.Add(milkParticles);
            milkParticles2   = new MilkParticleSystem2(this, Content);       Components.Add(milkParticles2);
            milkParticles3   = new MilkParticleSystem3(this, Content);       Components.Add(milkParticles3);
            milkParticles4   = new MilkParticleSystem4(this, Content);       Components.Add(milkParticles4);
            smokePlumeParticles = new SmokePlumeParticleSystem(this, Content);
            Components.Add(smokePlumeParticles);
            comicsmokeParticles = new ComicSmokeParticleSystem(this, Content);
            Components.Add(comicsmokeParticles);
        }

        



        /// <summary>
        /// The audio engine, wave bank and sound bank are created before base.Initialize. That call
        /// initializes the components added in the constructor and then calls LoadContent, so both
        /// find the audio objects already in place.
        /// </summary>
        protected override void Initialize()
        {


            // サウンド
            audioEngine = new AudioEngine("Content/sound/audio.xgs");
            // The wave bank and sound bank both bind to the engine created just above, so the
            // engine must come first. The sound bank supplies the cues that play waves from this
            // bank.
            waveBank    = new WaveBank(audioEngine, "Content/sound/Wave Bank.xwb");
            soundBank   = new SoundBank(audioEngine, "Content/sound/Sound Bank.xsb");



            base.Initialize();
        }
    }
}
