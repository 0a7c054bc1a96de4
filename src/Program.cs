/*
 * Entry point that runs the game and, if it throws, shows the exception message in a Guide message
 * box with a single "Exit game" button.
 */
#region Using directives
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Bomber
{
    static class Program
    {
        public static BomberMain spil;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            try
            {
                // The using block disposes the game whether Run returns or throws, before the
                // catch block runs.
                using (spil = new BomberMain())
                {
                    spil.Run();
                }
            }
            catch (Exception e)
            {
                bool showMessage = true;
                //Show message box
                List<string> buttons = new List<string>();
                buttons.Add("Exit game");

                string beskedFejl = e.Message + "Stack:\n\n" + e.StackTrace + "\n\n We are sorry for the inconvenience.";

                Thread.Sleep(500);

                // The box opens asynchronously with no callback, so the chosen button is never
                // read; the empty loop after it keeps spinning because nothing here sets
                // showMessage to false.
                Guide.BeginShowMessageBox("Unrecoverable error occured", e.Message, buttons, 0, MessageBoxIcon.Error, null, null);


                do
                {
                } while (showMessage);
            }
        }
    }
}
