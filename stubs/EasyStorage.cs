// Stand-in for EasyStorage, a third-party XNA save library that no package serves: a small working
// replacement with only the members the game calls. The save device is this machine's disk.
using System;
using System.IO;
using Microsoft.Xna.Framework;

namespace EasyStorage
{
    /// <summary>
    /// Reads or writes one save file through the stream it is given.
    /// </summary>
    public delegate void FileAction(Stream stream);

    /// <summary>
    /// Languages the device's prompts may be shown in.
    /// </summary>
    public enum Language
    {
        English, French, German, Italian, Japanese, Spanish
    }

    /// <summary>
    /// What a device does after its selector is cancelled or it is disconnected.
    /// </summary>
    public enum SaveDeviceEventResponse
    {
        Force
    }

    /// <summary>
    /// Lets a handler set the device's response.
    /// </summary>
    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    /// <summary>
    /// Library-wide settings.
    /// </summary>
    public static class EasyStorageSettings
    {
        /// <summary>
        /// The disk device shows no prompts, so the languages are not kept.
        /// </summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    /// <summary>
    /// A save device whose saves may end after the call returns.
    /// </summary>
    public interface IAsyncSaveDevice
    {
        bool IsReady { get; }
        bool FileExists(string containerName, string fileName);
        void Load(string containerName, string fileName, FileAction loadAction);
        void SaveAsync(string containerName, string fileName, FileAction saveAction);
    }

    /// <summary>
    /// A save device on the disk: one folder per container under RootPath, one file per save.
    /// Saves are written at once.
    /// </summary>
    public abstract class SaveDevice : GameComponent, IAsyncSaveDevice
    {
        /// <summary>
        /// The folder that holds the containers; a test may point it at a temporary folder.
        /// </summary>
        internal static string RootPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OCD");

        protected SaveDevice()
            : base(null)
        {
        }

        /// <summary>
        /// True once a device has been selected.
        /// </summary>
        public bool IsReady { get; protected set; }

        public bool FileExists(string containerName, string fileName)
        {
            return File.Exists(Path.Combine(RootPath, containerName, fileName));
        }

        public void Load(string containerName, string fileName, FileAction loadAction)
        {
            using (FileStream stream = File.OpenRead(Path.Combine(RootPath, containerName, fileName)))
                loadAction(stream);
        }

        public void SaveAsync(string containerName, string fileName, FileAction saveAction)
        {
            Directory.CreateDirectory(Path.Combine(RootPath, containerName));
            using (FileStream stream = File.Create(Path.Combine(RootPath, containerName, fileName)))
                saveAction(stream);
        }
    }

    /// <summary>
    /// One device shared by all players, selected at the Update after PromptForDevice.
    /// </summary>
    public class SharedSaveDevice : SaveDevice
    {
        bool promptPending;

        /// <summary>
        /// Raised with this device as sender once it is selected.
        /// </summary>
        public event EventHandler DeviceSelected;

        /// <summary>
        /// The disk has no selector to cancel and is never disconnected: these keep no handlers.
        /// </summary>
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled { add { } remove { } }
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected { add { } remove { } }

        /// <summary>
        /// Asks for a device; the disk is selected at the next Update.
        /// </summary>
        public void PromptForDevice()
        {
            promptPending = true;
        }

        public override void Update(GameTime gameTime)
        {
            if (!promptPending)
                return;
            promptPending = false;
            IsReady = true;
            if (DeviceSelected != null)
                DeviceSelected(this, EventArgs.Empty);
        }
    }
}
