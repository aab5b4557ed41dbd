/*
 * Keeps one shared player record in sync with storage tied to the profile signed in on the pad in
 * StaticVariables.pIndex. InitializePlayer either starts device selection through an EasyStorage
 * save device or prompts the player to sign in. Once a device is selected, the record is read from
 * an XML file named after the gamertag, or created and written if that file is missing. Sign-in
 * and sign-out events feed back into this flow: a sign-in re-runs device setup or reloads for a
 * new profile, and a sign-out only raises a flag that Activity turns into a dialog on a later
 * frame. SetNewLevelCleared is the write path for progress.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using EasyStorage;
using FlatRedBall;
using Microsoft.Xna.Framework;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;

namespace Reactions
{
    public class PlayerClass
    {
        private const string GAME_CONTAINER = "Gravi Dot";
        private string GamerTag;
        private ISaveDevice _SaveDevice;
        public ISaveDevice SaveDevice { get { return _SaveDevice; } }
        //Saved Data
        private PlayerSaveData playerData;
        public PlayerSaveData PlayerData { get { return playerData; } }
        public XmlSerializer serializer;


        //Initialization
        private static PlayerClass instance = new PlayerClass();
        public static PlayerClass GetInstance()
        { return instance; }
        private bool initialized;
        public bool Initialized { get { return initialized; } }
        private bool showMessageBox;
        public bool ShowMessageBox { get { return showMessageBox; } }
        private PlayerClass()
        {
            serializer = new XmlSerializer(typeof(PlayerSaveData));
        }

        /// <summary>
        /// If a profile is already signed in, storage setup starts at once; otherwise the sign-in
        /// prompt is shown. In both cases the sign-in and sign-out handlers are subscribed
        /// afterwards, so a later sign-in runs setup again.
        /// </summary>
        public void InitializePlayer()
        {
            try
            {
                if (CheckSignedInGamer())
                {
                    SetUpSaveDevice();
                    SignedInGamer.SignedOut += ((object s, SignedOutEventArgs e) => { SignedInGamer_SignedOut(s, e); });
                }
                else
                {
                    PopUpMessageBox();
                }
            }
            catch (Exception e) { throw new Exception(e.Message); }
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
        }

        /// <summary>
        /// Call this every frame. The sign-out handler only sets showMessageBox, and the dialog is
        /// opened from here. If the Guide is visible, the dialog method returns without clearing
        /// the flag, so it tries again next frame.
        /// </summary>
        public void Activity()
        {
            if (showMessageBox)
                SignedOutPlayerMessageBox();
        }

        public void SetUpSaveDevice()
        {
            // With no profile on the player's pad there is no gamertag to name the save file, so
            // setup is skipped and initialized keeps its value.
            if (SignedInGamer.SignedInGamers[StaticVariables.pIndex] == null)
                return;
            
            GamerTag = SignedInGamer.SignedInGamers[StaticVariables.pIndex].Gamertag;

            // Create the PlayerSaveDevice object used to access the storage API
                PlayerSaveDevice saveDevice = new PlayerSaveDevice(StaticVariables.pIndex);
                // Add it to the game's components so it will execute automatically
                FlatRedBallServices.Game.Components.Add(saveDevice);

                // Event handler is used when the device has been selected
                saveDevice.DeviceSelected += delegate(object s, EventArgs e)
                {
                    // We just want to write the Save Device out
                    _SaveDevice = (PlayerSaveDevice)s;
                    // Data loads only once a device is chosen. Until then playerData is null, and
                    // SetNewLevelCleared does nothing.
                    LoadPlayerData();
                };
                
                // Both cancel and disconnect drop the held device and remove the save device from
                // the game components. SavePlayerData then stops writing until a later sign-in
                // finds SaveDevice null and runs this setup again.
                saveDevice.DeviceSelectorCanceled += delegate(object s, SaveDeviceEventArgs e)
                {
                    // The Default implementation will prompt the user selection again
                    e.Response = SaveDeviceEventResponse.Handled;
                    SetNullDevice();
                    FlatRedBallServices.Game.Components.Remove(saveDevice);
                };

                saveDevice.DeviceDisconnected += delegate(object s, SaveDeviceEventArgs e)
                {
                    SetNullDevice();
                    FlatRedBallServices.Game.Components.Remove(saveDevice);
                    // The default EasyStorage implementation prompts the user to select a new device.
                    e.Response = SaveDeviceEventResponse.Handled;
                    
                };
                
                // Prompt the user for a device on this thread.
                saveDevice.PromptForDevice();
                

                // This is set as soon as the prompt starts, before any device is picked, so
                // Initialized does not mean the data has loaded.
                initialized = true;
        }
        public void SetNullDevice()
        {
            _SaveDevice = null;
        }
        public void LoadPlayerData()
        {
            // Each profile gets its own file. For example, a gamertag of "Player1" reads
            // "Player1.xml" in the game container.
            string fileName = SignedInGamer.SignedInGamers[StaticVariables.pIndex].Gamertag + ".xml";

            try
            {
                // Check to see whether the save exists.
                if (!_SaveDevice.FileExists(GAME_CONTAINER, fileName))
                {
                    // If not, create the initial data.
                    SetInitialData();
                }
                // Load the data from storage.
                else if (!_SaveDevice.Load(GAME_CONTAINER, fileName, LoadData))
                {
                    System.Diagnostics.Trace.WriteLine("Failed to load file.");
                }
            }
            catch
            {
                // An unreadable save falls back to fresh data, as in LoadData.
                SetInitialData();
            }

        }
        public void SavePlayerData()
        {
            // Nothing is written unless there is both a profile to name the file and a selected
            // device. Exceptions from the write are swallowed, so a failed save never interrupts
            // play.
            if (SignedInGamer.SignedInGamers[StaticVariables.pIndex] == null || SaveDevice == null)
                return;

            string fileName = SignedInGamer.SignedInGamers[StaticVariables.pIndex].Gamertag + ".xml";

            try
            {
                // Save the data.
                if (!_SaveDevice.Save(GAME_CONTAINER, fileName, SaveData))
                {
                    // If it fails, tell the user.
                    System.Diagnostics.Trace.WriteLine("Failed to save file.");
                }
            }
            catch
            {
            }
            
        }

        public void SetNewLevelCleared(int levelCleared)
        {
            if (playerData != null)
            {
                // Progress only moves forward. With LastLevelCleared at 5, clearing level 3
                // changes nothing, while clearing level 6 stores 6 and saves at once.
                if (levelCleared > playerData.LastLevelCleared)
                {
                    playerData.LastLevelCleared = levelCleared;
                    SavePlayerData();
                }
            }
        }

        // Gets called when it is time to save data.
        void SaveData(Stream stream)
        {
            // Convert the object to XML data and put it in the stream.
            serializer.Serialize(stream, playerData);
        }

        // Gets called when it is time to load data.
        void LoadData(Stream stream)
        {
            // The as cast yields null when the stream holds some other type, and that null falls
            // through to fresh data below.
            playerData = serializer.Deserialize(stream) as PlayerSaveData;
            System.Diagnostics.Trace.WriteLine("Data Loaded: " + playerData);
            if (playerData == null )
                SetInitialData();
        }

        void SetInitialData()
        {
            // A new record starts at level 0 with a score of 0 and is saved straight away, so the
            // next load finds the file.
            playerData = new PlayerSaveData();
            playerData.GamerTag = SignedInGamer.SignedInGamers[StaticVariables.pIndex].Gamertag;
            playerData.LastLevelCleared = 0;
            playerData.HighScore = 0;
            SavePlayerData();
        }


        private bool CheckSignedInGamer()
        {
            if (SignedInGamer.SignedInGamers[StaticVariables.pIndex] == null)
                return false;
            return true;
        }
        private void ShowChooseSaveDevicePopUp()
        {
            if (Guide.IsVisible)
                return;
            try
            {
                // The dialog only starts when the Guide is closed. Choosing the single button
                // (index 0) starts device setup.
                Guide.BeginShowMessageBox(StaticVariables.pIndex, "Save Device", "Gravi Dot performs auto saves and saves your progress. Once chosen please do not remove your storage device.",
                    new string[] { "Ok" }, 0, MessageBoxIcon.Warning,
                        delegate(IAsyncResult result)
                        {
                            if (Guide.EndShowMessageBox(result) == 0)
                            {
                                SetUpSaveDevice();
                            }
                        }
                    , null);
            }
            catch { }

        }
        private void PopUpMessageBox()
        {
            
            if (Guide.IsVisible)
                return;
            try
            {
                // Button index 0 is Yes, which opens the sign-in pane. No just closes the dialog,
                // so saving stays off until a profile signs in.
                Guide.BeginShowMessageBox(StaticVariables.pIndex, "Sign In", "Gravi Dot performs auto saves and saves your progress. In order to do this, you must sign in. Would you like to sign in now?",
                    new string[] { "Yes", "No" }, 0, MessageBoxIcon.Warning,
                        delegate(IAsyncResult result)
                        {
                            if (Guide.EndShowMessageBox(result) == 0)
                            {
                                ShowSignIn();
                            }
                        }
                    , null);
            }
            catch { }
        }
        /// <summary>
        /// Completes a message box and then opens sign-in, whichever button was chosen.
        /// </summary>
        private void EndMessageBox(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
            ShowSignIn();
        }
        private void ShowSignIn()
        {
            // Waits in half-second sleeps, recursing, until the Guide closes, because the sign-in
            // pane cannot open while another Guide screen is showing. The calling thread is
            // blocked during the wait.
            if (Guide.IsVisible)
            {
                System.Threading.Thread.Sleep(500);
                //Recursive :)
                ShowSignIn();
                return;
            }
            try
            {
                // Opens a one-pane sign-in that accepts offline profiles. Errors are ignored.
                Guide.ShowSignIn(1, false);
            }
            catch
            {

            }
            initialized = true;
            // Removing before adding keeps this SignedIn handler subscribed exactly once, however
            // often sign-in is shown.
            SignedInGamer.SignedIn -= new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            return;

        }
        private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            // A new sign-in sets up storage when no device is held yet; with a device held, another
            // profile signing in on the player's pad loads its own progress.
            SignedInGamer gamer = SignedInGamer.SignedInGamers[StaticVariables.pIndex];
            if (SaveDevice == null)
            {
                SetUpSaveDevice();
            }
            else if (gamer != null && gamer.Gamertag != GamerTag)
            {
                GamerTag = gamer.Gamertag;
                LoadPlayerData();
            }
            // The same remove-then-add keeps this method subscribed to SignedOut only once. The
            // lambda added in InitializePlayer is a separate delegate and stays in place.
            SignedInGamer.SignedOut -= new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);
        }
        private void SignedInGamer_SignedOut(Object sender, SignedOutEventArgs e)
        {
            // Only a flag is raised here. Activity opens the dialog on the next frame it runs.
            showMessageBox = true;
        }

        private void SignedOutPlayerMessageBox()
        {
            if (Guide.IsVisible)
                return;
            try
            {
                Guide.BeginShowMessageBox(StaticVariables.pIndex, "Signed Out", "Oops, Something happened and you were signed out. If you wish to save your progress please sign back in.",
                    new string[] { "Sign In", "Don't Sign In" }, 0, MessageBoxIcon.Alert, 
                    delegate(IAsyncResult result)
                    {
                        if (Guide.EndShowMessageBox(result) == 0)
                        {
                            ShowSignIn();
                        }
                    }
                    , null);
            }
            catch { }
            // The flag is cleared even when the dialog call throws, so a failed dialog is not
            // retried.
            showMessageBox = false;
        }
    }
}
