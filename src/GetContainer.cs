/*
 * Turns a storage-device notification into an open save container. On the inherited gotDevice
 * event it starts an asynchronous open of the "BomberSaves" container, keeps the result in
 * container and raises GotContainer for subclasses, which write their file and dispose the
 * container. An exception while ending the open switches the game to a local profile.
 */
using System;
using Microsoft.Xna.Framework.Storage;

namespace Bomber
{
    public class GetContainer : Randas_XBoxIO
    {
        public StorageContainer container;


        public GetContainer(BomberMain game, string containerName)
            : base(game)
        {
           gotDevice += new EventHandler(GetContainer_gotDevice);
        }
        

        private void GetContainer_gotDevice(object sender, EventArgs e)
        {
            // An open container is reused without reopening; once a subclass disposes it, the next
            // device notification opens a fresh one.
            if (container == null || container.IsDisposed)
            {
                Randas_XBoxIO.device.BeginOpenContainer("BomberSaves", OpenContainerCallBack,null);
            }
        }

        public void OpenContainerCallBack(IAsyncResult result)
        {
            try
            {
                container = Randas_XBoxIO.device.EndOpenContainer(result);

                if (container != null && GotContainer != null)
                {
                    GotContainer(this, new EventArgs());
                }
            }
            catch
            {
                game.StartGameWithLocalProfile();
            }
        }

        protected event EventHandler GotContainer;
     
    }
}
