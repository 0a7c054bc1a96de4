/*
 * Makes sure a storage device is chosen before anything is saved. The constructor opens the
 * asynchronous device selector when no connected device is known; the callback stores the choice
 * in the static device shared by every instance and raises gotDevice, which subclasses handle by
 * opening a container. Choosing nothing leads to message boxes offering a retry or play without
 * saving.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System;
using System.Xml.Serialization;

namespace Bomber
{
    public class Randas_XBoxIO : GameComponent
    {
        /// <summary>
        /// Checked by the time high-score saver, which writes nothing while it is false.
        /// </summary>
        public static bool saveEnable = true;
        protected enum State
        {
            Start,
            NoLiveProfile,
            Waiting,
            UserChooseDevice,
            ThrownEvent,
            NoDeviceChosen,                
            DeviceReady
        }

        protected State _state;
        protected IAsyncResult _result;

        /// <summary>
        /// Shared by all instances, so after one selector succeeds later components skip the
        /// selector and get gotDevice from Initialize.
        /// </summary>
        public static StorageDevice device;

        public BomberMain game;
        public static bool deviceSelected;

        public Randas_XBoxIO(BomberMain game)
            : base(game)
        {
            // Local-profile and trial games return before game is assigned, so those instances
            // keep game null and never open the selector.
            if (game.IsLocalProfile || Guide.IsTrialMode)
                return;

            this.game = game;

            if (device == null || device.IsConnected==false)
            {
                // If the Guide is already on screen the selector is not opened and nothing here
                // tries again.
                if (Guide.IsVisible==false)
                {
                    System.Threading.Thread.Sleep(500);

                    _result = StorageDevice.BeginShowSelector(GetDeviceCallBack, null);
                }
            }
        }

        public override void Initialize()
        {            
            // Covers a device chosen earlier by another instance; handlers a subclass attached in
            // its constructor are in place by now.
            if(device != null && device.IsConnected && gotDevice != null)
            {
                gotDevice(this, new EventArgs());
            }
           
            base.Initialize();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        protected event EventHandler gotDevice;

        public event EventHandler eventNoSavingChosen;

        public void GetDeviceCallBack(IAsyncResult result)
        {
            try
            {
                device = StorageDevice.EndShowSelector(result);

                // A null device means the selector was closed without a choice.
                if (device == null)
                {
                    System.Threading.Thread.Sleep(500);

                    List<string> buttons = new List<string>();
                    string text = "No storage Device has been selected. What do you want to do?";
                    buttons.Add("Select new Storage Device");
                    buttons.Add("Continue without saving");

                    Guide.BeginShowMessageBox("No storage device choosen", text, buttons, 0, MessageBoxIcon.None, new AsyncCallback(NoDeviceChoosenCallBack), null);
                }
                else
                {
                    if (gotDevice != null)
                    {
                        gotDevice(this, new EventArgs());
                    }
                }
            }
            catch
            {
                // Exceptions from ending the selector or from any gotDevice handler fall back to a
                // local profile.
                game.StartGameWithLocalProfile();
            }
        }

        public void NoDeviceChoosenCallBack(IAsyncResult result)
        {
            int? choice = Guide.EndShowMessageBox(result);
            System.Threading.Thread.Sleep(500);

            // Button 0 reopens the selector and button 1 switches to a local profile and raises
            // eventNoSavingChosen; a null choice, the box dismissed without a button, shows one
            // more box whose only button leads back to the selector.
            if (choice == 0)
            {
                StorageDevice.BeginShowSelector(GetDeviceCallBack, null);
            }
            else if (choice == 1)
            {
                game.IsLocalProfile = true;
                if (eventNoSavingChosen != null)
                {
                    eventNoSavingChosen(this, new EventArgs());
                }
            }
            else
            {
                if (Guide.IsVisible == false)
                {
                    List<string> buttons = new List<string>();
                    string text = "Come on you monkey?";
                    buttons.Add("Yes I am a monkey");
                    Guide.BeginShowMessageBox("No storage device choosen", text, buttons, 0, MessageBoxIcon.None, new AsyncCallback(MonkeyCallBack), null);
                }
            }
        }

        public void MonkeyCallBack(IAsyncResult result)
        {
            System.Threading.Thread.Sleep(500);
            StorageDevice.BeginShowSelector(GetDeviceCallBack, null);
        }
    }
}
