// Replacement for the EasyStorage save-device library (not served by any registry): a save device
// on the local disk, one folder per container under the user's local application data.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    public delegate void FileAction(Stream stream);

    public enum Language { English, Russian }

    public enum SaveDeviceEventResponse { Nothing }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public static class EasyStorageSettings
    {
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
    }

    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        private string root;

        protected SaveDevice(Game game) : base(game)
        {
        }

        /// <summary>
        /// This stub never raises DeviceSelectorCanceled or DeviceDisconnected, since no selector
        /// is shown and the disk is never removed.
        /// </summary>
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler DeviceSelected;

        public bool IsReady { get { return root != null; } }

        /// <summary>
        /// There is one device, the local disk: it is selected on the next Update.
        /// </summary>
        public void PromptForDevice()
        {
            Enabled = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (Enabled && root == null)
            {
                root = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
                if (DeviceSelected != null)
                    DeviceSelected(this, EventArgs.Empty);
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(PathOf(containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (Stream stream = File.OpenRead(PathOf(containerName, fileName)))
                loadAction(stream);
        }

        /// <summary>
        /// In this stub the save runs at once on the calling thread, while EasyStorage's SaveAsync
        /// does it in the background.
        /// </summary>
        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            Directory.CreateDirectory(Path.Combine(root, containerName));
            using (Stream stream = File.Create(PathOf(containerName, fileName)))
                saveAction(stream);
        }

        private string PathOf(string containerName, string fileName)
        {
            return Path.Combine(root, containerName, fileName);
        }
    }

    public class SharedSaveDevice : SaveDevice
    {
        public SharedSaveDevice() : base(null)
        {
            Enabled = false;
        }
    }
}
