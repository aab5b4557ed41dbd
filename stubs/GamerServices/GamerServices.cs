// Stand-in for XNA's gamer services (Xbox LIVE sign-in, trial mode, marketplace and the Guide's
// message boxes), which are not rebuilt here. The game is a trial that nothing here can buy;
// a sign-in gives one offline local profile named after the user; a message box is written to
// the console, stays open until the next frame, then closes with its focus button.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon { Error, Warning, Alert }

    public class GamerPrivileges
    {
        /// <summary>
        /// An offline profile may buy nothing.
        /// </summary>
        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }

    public class SignedInEventArgs : EventArgs { }

    public class SignedOutEventArgs : EventArgs { }

    public class SignedInGamerCollection
    {
        internal readonly Dictionary<PlayerIndex, SignedInGamer> Gamers = new Dictionary<PlayerIndex, SignedInGamer>();

        /// <summary>
        /// The gamer signed in on that pad, or null.
        /// </summary>
        public SignedInGamer this[PlayerIndex playerIndex]
        {
            get
            {
                SignedInGamer gamer;
                Gamers.TryGetValue(playerIndex, out gamer);
                return gamer;
            }
        }
    }

    public class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();

        public string Gamertag { get; internal set; }
    }

    public class SignedInGamer : Gamer
    {
        public static event EventHandler<SignedInEventArgs> SignedIn;
        public static event EventHandler<SignedOutEventArgs> SignedOut;

        public bool IsSignedInToLive
        {
            get { return false; }
        }

        public GamerPrivileges Privileges { get; } = new GamerPrivileges();

        internal static void RaiseSignedIn(SignedInGamer gamer)
        {
            if (SignedIn != null)
                SignedIn(gamer, new SignedInEventArgs());
        }
    }

    class MessageBoxResult : IAsyncResult
    {
        internal int FocusButton;
        internal AsyncCallback Callback;
        internal bool SeenByAFrame;

        public object AsyncState { get; internal set; }
        public WaitHandle AsyncWaitHandle { get; } = new ManualResetEvent(false);
        public bool CompletedSynchronously { get { return false; } }
        public bool IsCompleted { get; internal set; }
    }

    public static class Guide
    {
        static MessageBoxResult sOpenBox;
        static bool sSignInShown;
        static bool sSignInSeenByAFrame;

        /// <summary>
        /// True: the game is a trial. Only a test's own call sets it to false.
        /// </summary>
        public static bool SimulateTrialMode { get; set; } = true;

        public static bool IsTrialMode
        {
            get { return SimulateTrialMode; }
        }

        public static bool IsVisible
        {
            get { return sOpenBox != null || sSignInShown; }
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            return BeginShowMessageBox(title, text, buttons, focusButton, icon, callback, state);
        }

        public static IAsyncResult BeginShowMessageBox(string title, string text, IEnumerable<string> buttons,
            int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            if (IsVisible)
                throw new InvalidOperationException("The Guide is already visible.");
            Console.WriteLine("[Guide] " + title + ": " + text + " [" + string.Join(" | ", buttons) + "]");
            sOpenBox = new MessageBoxResult { FocusButton = focusButton, Callback = callback, AsyncState = state };
            return sOpenBox;
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((MessageBoxResult)result).FocusButton;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
            if (IsVisible)
                throw new InvalidOperationException("The Guide is already visible.");
            Console.WriteLine("[Guide] Sign in");
            sSignInShown = true;
            sSignInSeenByAFrame = false;
        }

        /// <summary>
        /// There is no marketplace here: nothing is bought.
        /// </summary>
        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Guide] Marketplace: nothing can be bought here");
        }

        /// <summary>
        /// Once a frame: what the Guide opened in an earlier frame now closes.
        /// </summary>
        internal static void Update()
        {
            if (sOpenBox != null)
            {
                if (sOpenBox.SeenByAFrame)
                {
                    MessageBoxResult box = sOpenBox;
                    sOpenBox = null;
                    box.IsCompleted = true;
                    Console.WriteLine("[Guide] closed with button " + box.FocusButton);
                    if (box.Callback != null)
                        box.Callback(box);
                }
                else
                {
                    sOpenBox.SeenByAFrame = true;
                }
            }
            else if (sSignInShown)
            {
                if (sSignInSeenByAFrame)
                {
                    sSignInShown = false;
                    SignedInGamer gamer = new SignedInGamer { Gamertag = Environment.UserName };
                    SignedInGamer.SignedInGamers.Gamers[PlayerIndex.One] = gamer;
                    Console.WriteLine("[Guide] Signed in: " + gamer.Gamertag);
                    SignedInGamer.RaiseSignedIn(gamer);
                }
                else
                {
                    sSignInSeenByAFrame = true;
                }
            }
        }
    }

    /// <summary>
    /// Runs the Guide once a frame, as the game's component.
    /// </summary>
    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game) { }

        public override void Update(GameTime gameTime)
        {
            Guide.Update();
            base.Update(gameTime);
        }
    }
}
