/*
 * Declares the fields of an XNA Game subclass and contains no methods. The fields are graphics,
 * audio and storage handles, skinned-model animation players, models, textures and particle
 * systems, plus many bool, int and float flags, counters, alphas, scales and positions. Each has
 * no access modifier, so each is private. Fields without an initializer take the C# default: null
 * for the reference types such as Model and Texture2D, 0 for numbers, false for bools and a zeroed
 * struct. Field initializers run as each Game1 is constructed, before XNA calls Initialize or
 * LoadContent, so the explicit starting values are in place from the first Update.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SkinnedModel;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
#endregion

namespace NinjaChop
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Holds the manager that creates the graphics device. XNA expects it to be constructed in
        /// the Game constructor, because the device is created once Run starts. The field stays
        /// null until it is assigned.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// A SpriteBatch can only be built from a live GraphicsDevice, so it cannot be created
        /// before the device exists and stays null until then.
        /// </summary>
        SpriteBatch spriteBatch;
        StorageDevice storageDevice1;
        StorageDevice storageDevice2;
        /// <summary>
        /// WaveBank and SoundBank are both constructed from an AudioEngine, so the engine must be
        /// created before either bank.
        /// </summary>
        AudioEngine audioEngine;
        WaveBank waveBank;
        SoundBank soundBank;
        /// <summary>
        /// Set to false explicitly here, while storagecheck and SaveText below get the same false
        /// value from the C# default.
        /// </summary>
        bool storageSelectorShown = false;
        bool storagecheck;
        bool SaveText;

        /// <summary>
        /// With no initializer this holds PlayerIndex.One, the enum's zero value, until it is
        /// assigned.
        /// </summary>
        PlayerIndex controllingPlayer;
        /// <summary>
        /// Set explicitly, so the starting state does not depend on the numeric order of the
        /// GameState enum.
        /// </summary>
        GameState gameState = GameState.MainState;
        bool disconnectDetected = false;

        //モードZ
        Model modeZ_bg;
        Model modeZ_box;
        Model modeZ_head01;
        Model modeZ_head02;
        bool ModeZ=false;
        //マスク
        Texture BloodTex_p1;
        Texture BloodTex_p2;
        Texture BloodTex_p3;

        //BGMサウンド
        bool titleBGM=false;
        bool mainBGM=false;
        bool subBGM=false;
        bool spBGM=false;
        bool modeZBGM = false;
        //SE
        bool SE_tarai = false;
        bool SE_taraifall = false;
        bool SE_levelup=false;
        bool SE_sandfall = false;
        bool SE_fallmilk = false;
        bool SE_aircut = false;
        bool SE_star = false;
        bool SE_ok = false;
        bool SE_over = false;
        bool VC_cut = false;
        bool VC_cut2 = false;
        bool VC_cutZ = false;
        /// <summary>
        /// Unlike the bool sound flags around them, SE_milk and SE_exp are ints. They can hold more
        /// than two values and start at 0, and SE_spop2, SE_spop3 and SE_spop5 below work the same
        /// way.
        /// </summary>
        int SE_milk = 0;
        int SE_exp = 0;
        bool SE_sisi = false;
        bool VC_go = false;
        bool SE_clear = false;
        bool SE_sptitle = false;
        bool SE_sp2_2 = false;
        bool SE_sp2_3 = false;
        bool SE_sp2_4 = false;
        bool SE_sp2_5 = false;
        int SE_spop2 = 0;
        int SE_spop3 = 0;
        int SE_spop5 = 0;

        /// <summary>
        /// Matrix is a struct, so these three start as all-zero matrices rather than
        /// Matrix.Identity. A transform built from them before assignment maps every point to the
        /// origin.
        /// </summary>
        Matrix World;
        Matrix View;
        Matrix Projection;
        //カメラ位置
        float cameraArc = 0;
        float cameraRotation = 0;
        bool cameraReset=false;
        float camXZ = 40;

        int RST= 0;

        //Model type
        Model Main;
        AnimationPlayer AP_Main;
        float MainRot = 0;
        float MainPosY = 0;

        Model Head;
        Model Hair;
        Model Md_NeckPlus;
        Model Md_BodyPlus;
        Model Md_HandPlus;
        Model Md_SkirtPlus;

        //背景モデル
        Texture ToonTex00;
        Texture ToonTex01;
        Texture BasicTex;

        Model Model_bg000;
        Model Model_bg001;
        Model Model_bg002;
        Model Model_bg003;
        Model Model_bg004;
        Model Model_bg005;
        Model Model_bg006;
        Model Model_bg007;
        Model Model_bg007p;
        Model Model_bg008;

        Model Model_bg090;
        Model Model_bg096;
        Model Model_bg097;
        Model Model_bg098;
        Model Model_bg099;
        Model Model_bg999;
        Model Model_bg2;
        Model Model_bg3;
        //背景alpha値
        float bgAlpha1 = 1.0f;
        float bgAlpha2 = 1.0f;
        float bgAlpha3 = 1.0f;
        float bgAlpha4 = 1.0f;
        //オーロラ等
        int SeasonCount=0;

        Model bgplus1;
        AnimationPlayer AP_bp1;
        Model bgplus2;
        AnimationPlayer AP_bp2;
        /// <summary>
        /// Has no initializer, so it starts at 0, unlike the background alphas above, which start
        /// at 1.0.
        /// </summary>
        float bg_op_alpha;

        // マトリックスアニメ変更用
        Model Ring;
        Model Leaf;
        /// <summary>
        /// The _a, _b, _c and _d groups repeat the same base names, so each base such as
        /// changeTex01 has one texture per group. changeTexLeaf appears for _a, _b and _d but not
        /// _c, which has snow in that place.
        /// </summary>
        Texture2D changeTex01_a;
        Texture2D changeTex02a_a;
        Texture2D changeTex02b_a;
        Texture2D changeTex02c_a;
        Texture2D changeTex02d_a;
        Texture2D changeTex02e_a;
        Texture2D changeTex03_a;
        Texture2D changeTex04_a;
        Texture2D changeTex042_a;
        Texture2D changeTex05_a;
        Texture2D changeTexLeaf_a;

        Texture2D changeTex01_b;
        Texture2D changeTex02a_b;
        Texture2D changeTex02b_b;
        Texture2D changeTex02c_b;
        Texture2D changeTex02d_b;
        Texture2D changeTex02e_b;
        Texture2D changeTex03_b;
        Texture2D changeTex04_b;
        Texture2D changeTex042_b;
        Texture2D changeTex05_b;
        Texture2D changeTexLeaf_b;

        Texture2D changeTex01_c;
        Texture2D changeTex02a_c;
        Texture2D changeTex02b_c;
        Texture2D changeTex02c_c;
        Texture2D changeTex02d_c;
        Texture2D changeTex02e_c;
        Texture2D changeTex03_c;
        Texture2D changeTex04_c;
        Texture2D changeTex042_c;
        Texture2D changeTex05_c;
        Texture2D snow; //モードＺ雪

        Texture2D changeTex01_d;       //モードＺ
        Texture2D changeTex02a_d;
        Texture2D changeTex02b_d;
        Texture2D changeTex02c_d;
        Texture2D changeTex02d_d;
        Texture2D changeTex02e_d;
        Texture2D changeTex03_d;
        Texture2D changeTex04_d;
        Texture2D changeTex042_d;
        Texture2D changeTex05_d;
        Texture2D changeTexLeaf_d;

        Model mdBox;
        Model mdBox2;
        Model mdBox3;
        Model box_s;
        Model box3_s;
        Model MILK_01;
        Model MILK_02;
        Model MILK_01m;
        Model MILK_02m;

        Model Tarai;
        Model Star;
        Model CutEffect01;
        Model CutEffect02;

        //special model関係
        Model SP_model_02;
        Model SP_model_03a;
        Model SP_model_03b;
        Model SP_model_04a;
        Model SP_model_04b;
        Model SP_model_05;
        Model SP_model_05m;

        // マトリックスアニメ変更用
        Texture2D sp_tex_03a;
        Texture2D sp_tex_03b;
        Texture2D sp_tex_03c;
        Texture2D sp_tex_03d;

        //フォント
        Model font_a;
        Model font_b;
        Model font_c;
        Model font_d;
        Model font_e;
        Model font_f;
        Model font_g;
        Model font_h;
        Model font_i;
        //j
        Model font_k;
        Model font_l;
        Model font_m;
        Model font_n;
        Model font_o;
        Model font_p;
        //q
        Model font_r;
        Model font_s;
        Model font_t;
        Model font_u;
        Model font_v;
        Model font_w;
        Model font_x;
        Model font_y;

        Model FontPlus1;
        /// <summary>
        /// Scale, angle and alpha all start at 0, so anything drawn with this scale or alpha starts
        /// invisible.
        /// </summary>
        float FontScale=0;
        float FontAngle=0;
        float FontAlpha=0;

        ParticleSystem bloodParticles;
        ParticleSystem milkParticles;
        ParticleSystem milkParticles2;
        ParticleSystem milkParticles3;
        ParticleSystem milkParticles4;
        ParticleSystem smokePlumeParticles;
        ParticleSystem comicsmokeParticles;
        /// <summary>
        /// smoke and comicsmoke each pair with an int count, starting at false and 0.
        /// </summary>
        bool smoke=false;
        int smokecount = 0;
        bool comicsmoke = false;
        int comicsmokecount = 0;

        Texture2D TrialPng;

        Texture2D Title1;
        Texture2D Title2;
        Texture2D Title3;
        Texture2D Title4;
        Texture2D GameClear;
        Texture2D Clash;
        Texture2D Black;
        Texture2D White;

        Texture2D FontColor0;
        Texture2D FontColor1;
        Texture2D FontColor2;
        Texture2D FontColor3;

        Texture2D MilkPoint;
        Texture2D LevelUP;
        Texture2D Exp_frame;
        Texture2D Exp_gauge;
        Texture2D Exp_effect;
        Texture2D Exp_black;

        Texture2D Hit;

        Texture2D SPmode1;
        Texture2D SPmode2;
        /// <summary>
        /// The two X positions start mirrored about zero, 750 to each side, and 750 is an exact
        /// multiple of SPmodePow (50 × 15).
        /// </summary>
        int SPmodeX1 = -750;
        int SPmodeX2 = 750;
        int SPmodePow = 15;
        int SPflag = 0;
        int SPstage = 0;

        Texture2D GVmode1;
        Texture2D GVmode2;
        Texture2D icon_New;
        Texture2D icon_Not;

        //ゲーム中切りかえ周りフラグ
        bool CharaPut = false;
        int Opening = 0;
        int Opp = 1;
        
        float TitleAlpha1;
        float TitleAlpha2;
        float TitleAlpha3;
        float TitleAlpha4;

        float TitleSize1;
        float TitleSize2;
        float TitleSize4;
        float TitlePow;

        int TitleCount = 0;
        int TitleButtonWait = 60;

        //ゲームのモード切替え
        int GameMode = 1;
        int GameCount = 0;
        int RoundStage = 0;

        int endcount = 0;
        float endalpha = 0;
        int ENDING = 0;

        bool MenuOn = false;
        bool ChangeMode = false;

        bool Pause = false;
        bool StartPause = false;

        bool TrialOnlyMode = false;
        /// <summary>
        /// Starts at 480, the same value as GaugeEnd and GaugeED below.
        /// </summary>
        int TrialCount = 480;
        float TrialAlpha = 0;

        //Special Mode
        int SPmode = 0;

        //背景横スクロール用
        float SPbackPosX = 0;

        //エクストラ特殊能力
        bool SPextra = false;

        int SPcut = 0;

        int SPop = 0;
        int SPopCount = 0;

        int SPtry = 0;
        bool SPtryDown = false;
        float SPtryAlpha = 0;

        //グラビアモード
        bool gravure = false;
        bool GVmode = false;
        int GVcount = 60;
        bool icondel = false;

        float MenuAlpha = 0;
        float PauseAlpha = 0;

        Texture2D Bt_XA;
        Texture2D Bt_XA2;
        Texture2D Bt_YB;
        Texture2D Bt_YB2;

        Texture2D Bt_camera;
        Texture2D Bt_camera2;
        Texture2D Bt_start;
        Texture2D Bt_start2;

        Texture2D Bt_back;
        Texture2D Bt_back2;

        float IconCount = 100;
        bool rev = false;
        int GetMilk = 0;
        int GetCamera = 0;
        int GetSP = 0;
        // -1 while no socks are worn.
        int PartsSelectSox = -1;

        bool FadeOn = false;
        bool FadeOff = false;
        float FadeCount = 0;
        bool FadeColor = false;

        //サークルゲージ

        Model CircleGauge;
        Model CircleFrame;
        Texture2D CircleGaugeSP;
        Texture2D CircleFrameSP;
        Texture2D CircleBackSP;
        Texture2D CircleEffectSP;
        Texture2D CircleGaugeRSP;
        Texture2D CircleGaugeBSP;
        Texture2D CircleGaugeB2SP;

        /// <summary>
        /// GaugeStart to GaugeEnd and GaugeST to GaugeED start as two identical ranges from 0 to
        /// 480.
        /// </summary>
        int GameTimeCount = 60;
        int GaugeStart = 0;
        int GaugeEnd = 480;
        int GaugeST = 0;
        int GaugeED = 480;
        float GaugeTOP = 0;

        Texture2D SPEED;
        Texture2D Bt_RB;
        Texture2D Bt_RB2;
        Texture2D Bt_LB;
        Texture2D Bt_LB2;


        int GSP = 0;
        float GaugeCount = 0f;
        float GaugeAlpha = 0;
        bool GaugeArrow = false;
        bool GaugeStop = false;
        bool GaugeEffect = false;
        /// <summary>
        /// Starts at 1 rather than 0, unlike the other gauge floats around it.
        /// </summary>
        float GaugeEffectCount = 1f;
        bool GaugeEffectW = false;


        //経験値
        int Exp = 0; //経験値総量
        /// <summary>
        /// Exp and ExpAf both start at 0, so the total and the shown amount match before any
        /// experience is gained.
        /// </summary>
        int ExpAf=0; //表示させる経験値
        bool ExpEffect = false;
        float ExpEffectCount=0;
        float ExpFontAngle = 0;
        float ExpFontAlpha = 0;
        //レベルアップ
        bool LevelUPflag = false;
        /// <summary>
        /// Level starts at 1 while LevelBF starts at 0, so the two values differ from the start.
        /// </summary>
        int Level = 1; //レベル数
        int LevelBF = 0;
        int LevelUPcount = 0;
        float LevelUPalpha = 0;
        float LevelScale = 0; //レベル数の大きさ
        /// <summary>
        /// LevelUPscale starts with X = 0 and Y = 1, so anything scaled by it starts with no width
        /// at full height.
        /// </summary>
        Vector2 LevelUPposition = new Vector2(180f, 80f);//位置
        Vector2 LevelUPscale = new Vector2(0f, 1f); //縦横の大きさ
        //獲得アイテム
        int ItemCount = 0;
        /// <summary>
        /// Starts at -1 rather than at the int default of 0.
        /// </summary>
        int ItemCheck = -1;//何のアイテムか判定
        float GetAlpha = 0;
        float GetPosY = 0;
        //ミルク増減
        int MilkPointGet = 0; //ミルクポイント取得量
        float mpScl = 0;
        float mpAlpha = 0;
        float mpAngle = 0;
        /// <summary>
        /// mpVec has no initializer and starts at 0, while mpVecPow starts at 0.04f.
        /// </summary>
        float mpVec;
        float mpVecPow = 0.04f;
        bool Box = false;
        float BoxCount = 0;

        //成功⇔失敗フラグ
        int SuccessCount = 0;
        bool FailMode = false;
        int FailCount = 0;
        bool FailVoice = false;
        //たらい落とし
        bool TaraiHit = false;
        /// <summary>
        /// The starting position is (0, 90, 140). As a field initializer it is applied once per
        /// Game1, so returning to it later needs an explicit assignment.
        /// </summary>
        Vector3 TaraiPos = new Vector3(0f, 90f, 140f);//たらいの位置
        float TaraiAng = 0;//たらいのX軸
        float TaraiPow = 0;
        bool ClashEffect = false;
        float ClashCount = 0;
        float FailAlpha = 0;
        //ヒット時のエフェクト
        bool HitEffect = false;
        float HitCount = 0;
        //カットエフェクト
        float CutEffectSize = 0;
        bool CutEffectDraw = false;
        float CutEffectCount = 0;
        float CutEffectPow = 0;
        float CutEffectAlpha = 0;
        //カットしたときのミルクアニメ
        bool MilkEffectDraw = false;
        int cutnumber = 0;

        int chain = 0;
        int MAXchain = 0;
        int SetMilk = 0; //COOL数を計算に反映
        bool ChainDraw = false;
        float ChainFontScale = 0;
        float ChainFontAngle = 0;
        float ChainFontAlpha = 0;
        bool ChainBreak = false;
        int ChainBreakCount = 0;
        float MilkScl = 0;
        float SP5pow = 0; //程度の強さに応じてミルクケース変動
        //ミルク着色用
        bool MilkAnimation = false;
        int MilkAnimePutNum = 0;
        /// <summary>
        /// Only the first of the three alphas starts non-zero.
        /// </summary>
        float maAlpha1 = 1;
        float maAlpha2 = 0;
        float maAlpha3 = 0;
        Model LiquidModel_body1;
        Model LiquidModel_body2;
        Model LiquidModel_face1;
        int LiquidCount1_body = 0;
        int LiquidCount1_face = 0;
        int LiquidCount2 = 0;
        Texture LiquidTex_p1;
        Texture LiquidTex_p2;
        Texture LiquidTex_p3;
        /// <summary>
        /// Both liquid alphas start at 0.99f, just under fully opaque.
        /// </summary>
        float LiqAlphaBody = 0.99f;
        float LiqAlphaFace = 0.99f;
        //取得数
        int GetFlug = 0;
        //バトン
        bool buttonXA = false;
        bool buttonYB = false;
        bool DPadR = false;
        bool DPadL = false;
        bool DPadU = false;
        bool DPadD = false;
        bool buttonLeft = false;
        bool buttonRight = false;
        bool buttonStart = false;
        bool PadCamera = false;
        bool TitleButton = false;
    }
}
