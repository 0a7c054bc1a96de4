/*
 * Stand-in for the Xbox Live guide and sign-in service (Microsoft.Xna.Framework.GamerServices),
 * which MonoGame does not have. Only the members the game calls. The game is always unpaid:
 * Guide.IsTrialMode starts true and nothing in the program turns it off. A message box shows
 * nothing: the request waits until the next GamerServicesComponent.Update, answers its focus button
 * and then calls the callback. Player one is signed in to Live; the other players have no gamer.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert
    }

    /// <summary>
    /// A pending guide request; its answer is worked out when it completes.
    /// </summary>
    internal class GuideRequest : IAsyncResult
    {
        internal Func<object> Answer;
        internal AsyncCallback Callback;
        internal object Result;
        bool completed;

        public object AsyncState { get; internal set; }
        public WaitHandle AsyncWaitHandle { get { return null; } }
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get { return completed; } }

        internal void Complete()
        {
            Result = Answer();
            completed = true;
            if (Callback != null)
                Callback(this);
        }
    }

    public static class Guide
    {
        static readonly List<GuideRequest> pending = new List<GuideRequest>();

        public static bool IsTrialMode { get; set; } = true;

        public static bool IsVisible
        {
            get { lock (pending) return pending.Count > 0; }
        }

        internal static IAsyncResult Enqueue(Func<object> answer, AsyncCallback callback, object state)
        {
            GuideRequest request = new GuideRequest { Answer = answer, Callback = callback, AsyncState = state };
            lock (pending)
                pending.Add(request);
            return request;
        }

        /// <summary>
        /// Completes the requests made before this call; requests their callbacks make wait for
        /// the next call.
        /// </summary>
        internal static void CompletePending()
        {
            GuideRequest[] now;
            lock (pending)
            {
                now = pending.ToArray();
                pending.Clear();
            }
            foreach (GuideRequest request in now)
                request.Complete();
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return Enqueue(() => (int?)focusButton, callback, state);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int?)((GuideRequest)result).Result;
        }

        /// <summary>
        /// The marketplace is not reachable here: the game stays unpaid.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
        }
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Guide.CompletePending();
            base.Update(gameTime);
        }
    }

    public class SignedInGamer
    {
        public bool IsSignedInToLive { get; internal set; }
    }

    public class SignedInGamerCollection
    {
        readonly SignedInGamer playerOne = new SignedInGamer { IsSignedInToLive = true };

        public SignedInGamer this[PlayerIndex index]
        {
            get { return index == PlayerIndex.One ? playerOne : null; }
        }
    }

    public abstract class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }
}
