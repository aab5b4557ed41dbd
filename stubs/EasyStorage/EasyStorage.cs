// Small working replacement for the EasyStorage save library: the save device is a folder on
// disk, set by the REACTIONS_SAVE_FOLDER environment variable, else "Reactions" under the
// user's local application data; a file is <save folder>/<container>/<file>.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public interface ISaveDevice
    {
        bool FileExists(string containerName, string fileName);
        bool Save(string containerName, string fileName, FileAction saveAction);
        bool Load(string containerName, string fileName, FileAction loadAction);
    }

    public enum SaveDeviceEventResponse { Prompt, Handled }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    /// <summary>
    /// A game component that selects the save folder on the update after PromptForDevice and
    /// raises DeviceSelected. A folder is never cancelled nor disconnected, so the other two
    /// events are never raised.
    /// </summary>
    public class PlayerSaveDevice : IGameComponent, IUpdateable, ISaveDevice
    {
        bool mPrompted;
        string mFolder;

        public event EventHandler DeviceSelected;
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<EventArgs> EnabledChanged;
        public event EventHandler<EventArgs> UpdateOrderChanged;

        public bool Enabled { get { return true; } }
        public int UpdateOrder { get { return 0; } }

        /// <summary>
        /// One folder serves every player here.
        /// </summary>
        public PlayerSaveDevice(PlayerIndex player) { }

        public void Initialize() { }

        public void PromptForDevice()
        {
            mPrompted = true;
        }

        public void Update(GameTime gameTime)
        {
            if (!mPrompted)
                return;
            mPrompted = false;
            mFolder = Environment.GetEnvironmentVariable("REACTIONS_SAVE_FOLDER");
            if (string.IsNullOrEmpty(mFolder))
                mFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Reactions");
            if (DeviceSelected != null)
                DeviceSelected(this, EventArgs.Empty);
        }

        string PathOf(string containerName, string fileName)
        {
            return Path.Combine(mFolder, containerName, fileName);
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public bool Save(string containerName, string fileName, FileAction saveAction)
        {
            Directory.CreateDirectory(Path.Combine(mFolder, containerName));
            using (FileStream stream = File.Create(PathOf(containerName, fileName)))
                saveAction(stream);
            return true;
        }

        public bool Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
            return true;
        }
    }
}
