namespace NinjaChop
{
    /// <summary>
    /// The progress kept between runs (full game only), written and read with XmlSerializer by
    /// StorageDeviceSave and GetStorageDevice. Each field has the name and meaning of Game1's field.
    /// </summary>
    public class SaveData
    {
        public int Exp;
        public int ExpAf;
        public int Level;
        public int LevelBF;

        public int GetNeckParts;
        public int GetBodyParts;
        public int GetHandParts;
        public int GetSkirtParts;
        public int GetSoxParts;
        public int GetBootsParts;
        public int GetMode;
        public int GetMilk;
        public int GetCamera;
        public int GetSP;

        public bool[] NewIcon_neck;
        public bool[] NewIcon_body;
        public bool[] NewIcon_hand;
        public bool[] NewIcon_skirt;
        public bool[] NewIcon_sox;
        public bool[] NewIcon_boots;
        public bool[] NewIcon_mode;
        public bool[] NewIcon_milk;
        public bool[] NewIcon_camera;
        public bool[] NewIcon_sp;

        public int PartsSelectNeck;
        public int PartsSelectBody;
        public int PartsSelectHand;
        public int PartsSelectSkirt;
        public int PartsSelectSox;
        public int PartsSelectBoots;
        public int MilkAnimePutNum;
        public bool ModeZ;

        public float GaugeSPEED;
        public int MAXchain;
        public int ENDING;
        public int SeasonCount;
    }
}
