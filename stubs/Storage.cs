/*
 * Stand-in for the console's storage device (Microsoft.Xna.Framework.Storage), which MonoGame does
 * not have. The device is a folder on disk, Bomber under the user's local application data, and a
 * container is a sub-folder of it. Choosing the device and opening a container complete like a
 * guide message box, on the next GamerServicesComponent.Update.
 */
using System;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        readonly string root;

        StorageDevice(string root)
        {
            this.root = root;
        }

        public bool IsConnected
        {
            get { return true; }
        }

        public static IAsyncResult BeginShowSelector(AsyncCallback callback, object state)
        {
            return Guide.Enqueue(() => new StorageDevice(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Bomber")), callback, state);
        }

        public static StorageDevice EndShowSelector(IAsyncResult result)
        {
            return (StorageDevice)((GuideRequest)result).Result;
        }

        public IAsyncResult BeginOpenContainer(string displayName, AsyncCallback callback, object state)
        {
            return Guide.Enqueue(() => new StorageContainer(Directory.CreateDirectory(Path.Combine(root, displayName)).FullName), callback, state);
        }

        public StorageContainer EndOpenContainer(IAsyncResult result)
        {
            return (StorageContainer)((GuideRequest)result).Result;
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        readonly string folder;

        internal StorageContainer(string folder)
        {
            this.folder = folder;
        }

        public bool IsDisposed { get; private set; }

        public Stream OpenFile(string file, FileMode fileMode)
        {
            return new FileStream(Path.Combine(folder, file), fileMode);
        }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public string[] GetDirectoryNames()
        {
            return Directory.GetDirectories(folder);
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
