/*
 * Runs the garden work mode as a game state. Start resets the garden view and queues LoadData on a
 * thread-pool thread. LoadData pulls field, fairy, ad-timer and plus-feature data from the server,
 * then builds the overlay and preloads textures and sounds. While m_bLoadingData is true, Update
 * drives only the loading screen and, after a failed load, an info message box whose closing
 * requests the overview state. Once the flag clears, Update routes touch input to the overlay,
 * then advances notifications, the garden and the garden view. End closes the overlay and clears
 * queued spells.
 */
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using BF_GUI;

namespace GameStates
{
    class CWorkModeState : CBaseState
    {
        private VellaVo.LoadingScreen      m_clLoadingScreen;
        private VellaVo.OverlayWorkMode    m_clOverlay;

        /// <summary>
        /// Set by LoadData on the worker thread when a server update fails; m_bLoadingData then
        /// stays true, so Update keeps showing the loading screen.
        /// </summary>
        private bool                                m_bLoadingWorkModeFailed;
        /// <summary>
        /// Non-null only while the failure message is open; Update uses it both to avoid opening a
        /// second box and to decide whether touches go to it.
        /// </summary>
        private VellaVo.MessageBox         m_clLoadingWorkModeFailedMsgBox;

        public CWorkModeState()
        {
        }

        public override void Start()
        {
            // Reset here so a restarted state does not inherit a previous failure or message box.
            m_bLoadingWorkModeFailed = false;
            m_clLoadingWorkModeFailedMsgBox = null;

            m_clLoadingScreen   = VellaVo.LoadingScreen.Instance;

            VellaVo.GardenView.Instance.Reset();
            // Set before the work item is queued, so every Update until the worker finishes takes
            // the loading branch.
            m_bLoadingData      = true;
            ThreadPool.QueueUserWorkItem( s => LoadData() );
        }

        public override void End()
        {
            if (null != m_clOverlay)
            {
                m_clOverlay.Close();
            }
            VellaVo.GardenView.Instance.ClearQueuedSpells();
        }

        public override void Update(GameTime clGameTime)
        {
            if (!m_bLoadingData)
            {
                if (null != m_clOverlay)
                {
                    m_clOverlay.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);

                    TouchCollection sTouchColl = TouchPanel.GetState();
                    if (sTouchColl.Count > 0)
                    {
                        Control clObj = null;
                        // UpdateInput reports in clObj the control that took the touch; when one
                        // did, gesture checks and the garden, view and notification updates are
                        // skipped for this frame.
                        m_clOverlay.UpdateInput(sTouchColl, ref clObj);

                        if (null != clObj)
                        {
                            return;
                        }
                    }

                    m_clOverlay.CheckGestures();
                }

                // Milliseconds / 1000 converts the millisecond part of the frame time to seconds,
                // e.g. 16 ms gives 0.016; the overlay above uses ElapsedRealTime instead.
                VellaVo.NotificationManager.ProcessNotifications(clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);
                VellaVo.Garden.Instance.Update(clGameTime);
                VellaVo.GardenView.Instance.Update(clGameTime);
            }
            else
            {
                if (m_bLoadingWorkModeFailed && null == m_clLoadingWorkModeFailedMsgBox)
                {
                    m_clLoadingWorkModeFailedMsgBox = VellaVo.MessageBox.ShowMsgBox(m_clLoadingScreen,
                        VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"),
                        VellaVo.Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"),
                        VellaVo.MessageBox.EType.TYPE_INFO,
                        VellaVo.MessageBox.EButtons.BUTTONS_OK,
                        OnClosePanel);
                }

                m_clLoadingScreen.Update(clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);

                TouchCollection sTouchColl = TouchPanel.GetState();
                // During loading, touches reach only the failure message box, if one is open.
                if (sTouchColl.Count > 0 && null != m_clLoadingWorkModeFailedMsgBox)
                {
                    Control clObj = null;
                    m_clLoadingWorkModeFailedMsgBox.UpdateInput(sTouchColl, ref clObj);
                }
            }
        }

        public override void DrawLoadingScreen(GameTime clGameTime)
        {
            m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
        }

        public override void DrawState(GameTime clGameTime)
        {
            // Drawing switches to the garden as soon as LoadData assigns the overlay, which
            // happens before textures and sounds are loaded.
            if (null != m_clOverlay)
            {
                VellaVo.GardenView.Instance.Draw();

                m_clOverlay.Render(StateManager.m_clSpriteBatch);
            }
            else
            {
                if (null != m_clLoadingScreen)
                {
                    m_clLoadingScreen.Render(StateManager.m_clSpriteBatch);
                }
            }
        }

        public override void LoadData()
        {
            m_bLoadingData = true;
            // Called here because this runs on a thread-pool thread, whose culture is set per
            // thread.
            VellaVo.Translations.UpdateThreadCultureInfo();

            bool bSuccess = true;
            // The && chain stops at the first failing call; e.g. if the fairy update fails, the
            // ad-timer and plus-feature updates never run.
            bSuccess = bSuccess && VellaVo.Garden.Instance.UpdateFieldFromServer(false);
            bSuccess = bSuccess && VellaVo.Garden.Instance.UpdateFairiesFromServer(false);
            bSuccess = bSuccess && VellaVo.Garden.Instance.UpdateTimeToNextAdPlaybackFromServer(false);
            bSuccess = bSuccess && VellaVo.CUser.Instance.UpdatePlusFeaturesFromServer();

            if (bSuccess)
            {
                m_clOverlay = new VellaVo.OverlayWorkMode(StateManager.m_clContent, null);
                m_clOverlay.Create(new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y));

                LoadTextures();
                LoadSounds();

                VellaVo.GardenView.Instance.ClearHighlightedTiles();

                // Cleared only after the overlay, textures and sounds are ready, so the next
                // Update enters the garden branch.
                m_bLoadingData = false;

                VellaVo.SoundManager.PlaySound("screen_open");
            }
            else
            {
                // m_bLoadingData is left true, so Update stays in the loading branch and shows the
                // failure message.
                m_bLoadingWorkModeFailed = true;
            }
        }

        private void LoadTextures()
        {
            VellaVo.CUser clUser = VellaVo.CUser.Instance;

            // A seed icon is preloaded only when the plant has constants, its character_level is
            // at most the user's level, and it is either non-premium or the user holds more than
            // zero of it.
            VellaVo.Enums.ResourceTypes[] arSeeds = clUser.SeedIDs;
            for (int i = 0; i < arSeeds.Length; ++i)
            {
                bool bPremium = VellaVo.Enums.IsPremiumPlant(arSeeds[i]);

                if (clUser.PlantConstants.ContainsKey((int)arSeeds[i]))
                {
                    if (clUser.PlantConstants[(int)arSeeds[i]].character_level <= clUser.Level)
                    {
                        if (!bPremium || clUser[arSeeds[i]] > 0)
                        {
                            VellaVo.TextureManager.GetSeedButtonIconTexture(arSeeds[i]);
                        }
                    }
                }
            }

            StateManager.m_clContent.Load<Texture2D>("screens/revive_plants");
        }

        private void LoadSounds()
        {
            VellaVo.SoundManager.LoadSound("field_harvest_single");
            VellaVo.SoundManager.LoadSound("field_harvest_all");
            VellaVo.SoundManager.LoadSound("field_water_single");
            VellaVo.SoundManager.LoadSound("field_water_all");
            VellaVo.SoundManager.LoadSound("field_sow_single");
            VellaVo.SoundManager.LoadSound("field_sow_all");
            VellaVo.SoundManager.LoadSound("notify_plant_grown");
        }

        public override Panel GetDesktopPanel()
        {
            return m_clOverlay;
        }

        private void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            // Reacts only to the failure message box; closing it forgets the box and returns to
            // overview mode.
            if (clSender == m_clLoadingWorkModeFailedMsgBox)
            {
                m_clLoadingWorkModeFailedMsgBox = null;

                StateManager.RequestState(States.OVERVIEW_MODE);
            }
        }
    }
}
