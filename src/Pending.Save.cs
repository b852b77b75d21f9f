// TEMPORARY compile placeholder: replaced by Game1.Save.cs (delete this file then).
using System;
namespace NinjaChop
{
    public partial class Game1
    {
        void GetStorageDevice(IAsyncResult result) { }
        void StorageDeviceCheck() { }
        void StorageDeviceSave() { }
    }
}
