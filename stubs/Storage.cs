// Stand-in for XNA's Microsoft.Xna.Framework.Storage (the console's storage device), which MonoGame
// does not have. The device is a folder under the user's local data folder; the selector picks it
// at once and calls back before BeginShowSelector returns.
using System;
using System.IO;
using System.Threading;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageDevice
    {
        class Result : IAsyncResult
        {
            public object AsyncState { get; set; }
            public object Value;
            public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(true);
            public bool CompletedSynchronously { get { return true; } }
            public bool IsCompleted { get { return true; } }
        }

        readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "SavedGames");

        public bool IsConnected
        {
            // Fixed at true in this stub; XNA's IsConnected turns false once the device is
            // removed.
            get { return true; }
        }

        static IAsyncResult Complete(object value, AsyncCallback callback, object state)
        {
            Result result = new Result { AsyncState = state, Value = value };
            if (callback != null)
            {
                callback(result);
            }
            return result;
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            // No selector is shown, so the device is never null here, whereas XNA's
            // EndShowSelector gives null when the player cancels.
            return Complete(new StorageDevice(), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((Result)result).Value;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Complete(new StorageContainer(Path.Combine(root, displayName)), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((Result)result).Value;
        }
    }

    public class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
            Directory.CreateDirectory(folder);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            return File.Open(Path.Combine(folder, file), mode);
        }

        public Stream CreateFile(string file)
        {
            return File.Create(Path.Combine(folder, file));
        }

        public void Dispose()
        {
        }
    }
}
