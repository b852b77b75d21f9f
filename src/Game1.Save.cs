/*
 * Saves and loads the player's progress as one SaveData object, serialized to XML in a single file
 * inside a storage container. The selector callback keeps the chosen device and loads from it at
 * once. StorageDeviceCheck later decides whether a save is due or the selector must show again.
 * Both save and load get the container from OpenSaveContainer, which waits for the open to finish,
 * and dispose it when done. The save copies the progress fields into SaveData and the load copies
 * the same fields back, so the two lists must stay in step.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace NinjaChop
{
    public partial class Game1
    {
        // The progress is one XML file in the game's container on the storage device.
        const string SaveContainerName = "NinjaChop";
        const string SaveFileName = "SaveData.xml";

        /// <summary>
        /// The storage selector's callback: keeps the chosen device and loads the saved progress
        /// when the device holds one.
        /// </summary>
        void GetStorageDevice(IAsyncResult result)
        {
            // A null device skips the load; storageDevice1 then stays null, and StorageDeviceCheck
            // reads that as no device.
            storageDevice1 = StorageDevice.EndShowSelector(result);
            if (storageDevice1 != null)
            {
                StorageDeviceLoad();
            }
        }

        /// <summary>
        /// Called while the save message shows. With the device there, the save is marked as due
        /// (Update saves once when AutoSave is false); without it, Update opens the selector again.
        /// </summary>
        void StorageDeviceCheck()
        {
            // A device that was chosen but has since been unplugged counts as absent, just like a
            // null one.
            storagecheck = storageDevice1 != null && storageDevice1.IsConnected == true;
            if (storagecheck == true)
            {
                AutoSave = false;
            }
            else
            {
                storageSelectorShown = false;
            }
        }

        StorageContainer OpenSaveContainer()
        {
            // No callback is passed; the WaitOne below blocks the calling thread until the open
            // completes, so the caller gets a ready container. The caller owns the container and
            // must dispose it, as both callers do with using.
            IAsyncResult result = storageDevice1.BeginOpenContainer(SaveContainerName, null, null);
            result.AsyncWaitHandle.WaitOne();
            StorageContainer container = storageDevice1.EndOpenContainer(result);
            result.AsyncWaitHandle.Close();
            return container;
        }

        void StorageDeviceSave()
        {
            // Only progress, unlocks, the outfit and the lasting settings are copied; the round
            // state that InitialData resets is not stored.
            SaveData data = new SaveData();
            data.Exp = Exp;
            data.ExpAf = ExpAf;
            data.Level = Level;
            data.LevelBF = LevelBF;
            data.GetNeckParts = GetNeckParts;
            data.GetBodyParts = GetBodyParts;
            data.GetHandParts = GetHandParts;
            data.GetSkirtParts = GetSkirtParts;
            data.GetSoxParts = GetSoxParts;
            data.GetBootsParts = GetBootsParts;
            data.GetMode = GetMode;
            data.GetMilk = GetMilk;
            data.GetCamera = GetCamera;
            data.GetSP = GetSP;
            data.NewIcon_neck = NewIcon_neck;
            data.NewIcon_body = NewIcon_body;
            data.NewIcon_hand = NewIcon_hand;
            data.NewIcon_skirt = NewIcon_skirt;
            data.NewIcon_sox = NewIcon_sox;
            data.NewIcon_boots = NewIcon_boots;
            data.NewIcon_mode = NewIcon_mode;
            data.NewIcon_milk = NewIcon_milk;
            data.NewIcon_camera = NewIcon_camera;
            data.NewIcon_sp = NewIcon_sp;
            data.PartsSelectNeck = PartsSelectNeck;
            data.PartsSelectBody = PartsSelectBody;
            data.PartsSelectHand = PartsSelectHand;
            data.PartsSelectSkirt = PartsSelectSkirt;
            data.PartsSelectSox = PartsSelectSox;
            data.PartsSelectBoots = PartsSelectBoots;
            data.MilkAnimePutNum = MilkAnimePutNum;
            data.ModeZ = ModeZ;
            data.GaugeSPEED = GaugeSPEED;
            data.MAXchain = MAXchain;
            data.ENDING = ENDING;
            data.SeasonCount = SeasonCount;

            using (StorageContainer container = OpenSaveContainer())
            {
                using (Stream stream = container.CreateFile(SaveFileName))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                    // Nothing here catches a failure from the device or the serializer; the using
                    // blocks still close the stream and the container.
                    serializer.Serialize(stream, data);
                }
            }
        }

        void StorageDeviceLoad()
        {
            SaveData data;
            using (StorageContainer container = OpenSaveContainer())
            {
                // With no save file yet, the method returns before any field is touched, so the
                // current progress stays as it is.
                if (container.FileExists(SaveFileName) == false)
                {
                    return;
                }
                using (Stream stream = container.OpenFile(SaveFileName, FileMode.Open))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
                    // XmlSerializer leaves any member whose element is missing from the file at
                    // its SaveData default, and the copy below then writes that default over the
                    // live field.
                    data = (SaveData)serializer.Deserialize(stream);
                }
            }

            // Each field that StorageDeviceSave writes is copied back here in the same order; a
            // new progress field needs a member in SaveData and a line in both methods.
            Exp = data.Exp;
            ExpAf = data.ExpAf;
            Level = data.Level;
            LevelBF = data.LevelBF;
            GetNeckParts = data.GetNeckParts;
            GetBodyParts = data.GetBodyParts;
            GetHandParts = data.GetHandParts;
            GetSkirtParts = data.GetSkirtParts;
            GetSoxParts = data.GetSoxParts;
            GetBootsParts = data.GetBootsParts;
            GetMode = data.GetMode;
            GetMilk = data.GetMilk;
            GetCamera = data.GetCamera;
            GetSP = data.GetSP;
            NewIcon_neck = data.NewIcon_neck;
            NewIcon_body = data.NewIcon_body;
            NewIcon_hand = data.NewIcon_hand;
            NewIcon_skirt = data.NewIcon_skirt;
            NewIcon_sox = data.NewIcon_sox;
            NewIcon_boots = data.NewIcon_boots;
            NewIcon_mode = data.NewIcon_mode;
            NewIcon_milk = data.NewIcon_milk;
            NewIcon_camera = data.NewIcon_camera;
            NewIcon_sp = data.NewIcon_sp;
            PartsSelectNeck = data.PartsSelectNeck;
            PartsSelectBody = data.PartsSelectBody;
            PartsSelectHand = data.PartsSelectHand;
            PartsSelectSkirt = data.PartsSelectSkirt;
            PartsSelectSox = data.PartsSelectSox;
            PartsSelectBoots = data.PartsSelectBoots;
            MilkAnimePutNum = data.MilkAnimePutNum;
            ModeZ = data.ModeZ;
            GaugeSPEED = data.GaugeSPEED;
            MAXchain = data.MAXchain;
            ENDING = data.ENDING;
            SeasonCount = data.SeasonCount;
        }
    }
}
