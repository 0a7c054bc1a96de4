/*
 * Runs one delayed action at a time. A static Instance call creates a timer component, which
 * counts its waiting time down on each Update. Once the time drops below zero, it calls a stored
 * no-argument delegate or string delegate, or else game.NextLevel or game.MissionFailed according
 * to its state. Only one timer exists at once, held in uniqueTimer, and while it is pending
 * further Instance calls return it unchanged and drop their own time and action. After firing, the
 * timer removes itself from the game's components and clears uniqueTimer, so the next Instance
 * call builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Bomber
{
    /// <summary>
    /// This is a game component that implements IUpdateable.
    /// </summary>
    public class TimeWaiterClass : Microsoft.Xna.Framework.GameComponent
    {
        /// <summary>
        /// Description of the functions below
        /// </summary>
        public delegate void noParameters();
        public delegate void stringParameter(String parameter);
        noParameters action;
        stringParameter actionWithParameter;
        String actionParameter;

        public enum States { NextLevel, MissionFailed };
        States State;

        static TimeWaiterClass uniqueTimer;
        TimeSpan waitingTime;
        BomberMain game;
        /// <summary>
        /// Every constructor adds the new timer to game.Components, so it starts counting down on
        /// the next update with no further call.
        /// </summary>
        private TimeWaiterClass(BomberMain game, TimeSpan waitingTime, States tilstand)
            : base(game)
        {
            this.State = tilstand;
            this.waitingTime = waitingTime;
            game.Components.Add(this);
            this.game = game;
        }
        private TimeWaiterClass(BomberMain game, TimeSpan waitingTime, noParameters function)
            : base(game)
        {
            this.waitingTime = waitingTime;
            game.Components.Add(this);
            this.game = game;
            this.action = function;
        }
        private TimeWaiterClass(BomberMain game, TimeSpan waitingTime, stringParameter function, String parameter)
            : base(game)
        {
            this.waitingTime = waitingTime;
            game.Components.Add(this);
            this.game = game;
            this.actionWithParameter = function;
            this.actionParameter = parameter;
        }

        /// <summary>
        /// Only forgets the static reference. A pending timer stays in game.Components and still
        /// runs its action when its time is up.
        /// </summary>
        public static void ResetTimeWaiterClass()
        {
            TimeWaiterClass.uniqueTimer = null;
        }
        public override void Initialize()
        {
            base.Initialize();
        }
        /// <summary> 
        /// An overloaded creation function of the object
        /// </summary>
        public static TimeWaiterClass Instance(BomberMain game, TimeSpan waitingTime, States tilstand)
        {
            // While a timer is pending, the arguments are ignored. Calling Instance every frame,
            // as the levels do, keeps the first action and its first waiting time.
            if (uniqueTimer == null)
            {
                uniqueTimer = new TimeWaiterClass(game, waitingTime, tilstand);
            }

            return uniqueTimer;
        }
        /// <summary> 
        /// An overloaded creation function of the object
        /// </summary>
        public static TimeWaiterClass Instance(BomberMain game, TimeSpan waitingTime, noParameters function)
        {
            if (uniqueTimer == null)
            {
                uniqueTimer = new TimeWaiterClass(game, waitingTime, function);
            }

            return uniqueTimer;
        }
        /// <summary> 
        /// An overloaded creation function of the object
        /// </summary>
        public static TimeWaiterClass Instance(BomberMain game, TimeSpan waitingTime, stringParameter function, String parameter)
        {
            if (uniqueTimer == null)
            {
                uniqueTimer = new TimeWaiterClass(game, waitingTime, function, parameter);
            }

            return uniqueTimer;
        }

        /// <summary>
        /// Allows the game component to update itself. For every millisecond the gametime passes, the function subtracta that
        /// amount of time from the waitingTime-timespan. When the timespan is at 0, the game preforms an action.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        public override void Update(GameTime gameTime)
        {
            // The test is strictly below zero: with 2 seconds and steps of 0.5 seconds, the time
            // reaches zero after four updates and fires on the fifth.
            waitingTime -= gameTime.ElapsedGameTime;
            if (waitingTime < TimeSpan.Zero)
            {

                // The no-argument delegate takes priority, and it is skipped without retry when
                // BomberMain.State is MissionFailed. The string delegate runs regardless. The
                // State switch is used only when neither delegate was given.
                if (action != null)
                {
                    if (BomberMain.State != Bomber.States.MissionFailed)
                    { action.Invoke(); }
                }
                else if (actionWithParameter != null)
                {
                    actionWithParameter.Invoke(actionParameter);
                }

                else
                {
                    switch (State)
                    {
                        case States.NextLevel:
                            game.NextLevel();

                            break;
                        case States.MissionFailed:
                            game.MissionFailed();

                            break;
                        default:
                            game.NextLevel();
                            break;

                    }
                }



                // Removing the component and clearing uniqueTimer in the same step means the
                // action fires once, and a later Instance call starts a new countdown.
                game.Components.Remove(this);
                TimeWaiterClass.uniqueTimer = null;
                if(action != null)
                {action = null;}
                if (actionWithParameter != null)
                { actionWithParameter = null;}
                this.Dispose();

            }


            base.Update(gameTime);
        }
        public void StartCountDown(TimeSpan countDownTime)
        {
        }

        public void tick(GameTime gameTime)
        {

        }
        /// <summary>
        /// resets the timer
        /// </summary>
        /// <param name="newWaitingTime"></param>
        public void ResetTimer(TimeSpan newWaitingTime)
        {
            // Replaces the remaining time rather than adding to it, so a pending action can be
            // pushed back or brought forward.
            this.waitingTime = newWaitingTime;
        }

    }
}
