/*
 * Each notification shows one informational OK message box on the top-most panel when Execute
 * runs. It reports back to NotificationManager through Finish once the user closes that box.
 * INotification sets this contract: subclasses implement Execute, call Finish from their close
 * callback, and may override MultipleInstancesAllowed, which defaults to false. The three purchase
 * notifications return true from it, and the others keep the default. After Finish, some close
 * handlers do more: the success and cancelled purchase boxes refresh the current state, and the
 * not-logged-in box requests the title screen.
 */
using System;
using Microsoft.Xna.Framework;
//using Enums = BF_Library.Constants.Enums;

namespace VellaVo
{
    /// <summary>
    /// Abstract base class, so subclasses inherit Finish and the default of
    /// MultipleInstancesAllowed rather than implementing them.
    /// </summary>
    public abstract class INotification
    {
        /// <summary>
        /// Every subclass here shows a message box and calls Finish only from that box's close
        /// callback, never from Execute itself.
        /// </summary>
        public abstract void Execute();

        /// <summary>
        /// Tells NotificationManager this notification is done; the subclasses call it from their
        /// message box close callback.
        /// </summary>
        protected void Finish()
        {
            NotificationManager.OnNotificationFinished();
        }

        /// <summary>
        /// Returns false unless overridden; only the three purchase notifications override it to
        /// return true.
        /// </summary>
        public virtual bool MultipleInstancesAllowed()
        {
            return false;
        }
    }

    class PurchaseNotification : INotification
    {
        int m_iProductID;

        public PurchaseNotification(int iProductID)
        {
            m_iProductID = iProductID;
        }

        public override void Execute()
        {
            ProductManager.SProductInfo clInfo;
            // GetProductInfo wraps TryGetValue, so for an unknown ID clInfo is the default struct
            // and the message shows an amount of 0.
            ProductManager.GetProductInfo(m_iProductID, out clInfo);

            // The product ID is cast to the ruby packet enum, which selects the packet texture
            // shown in the box.
            Enums.ERubiesPacket eType = (Enums.ERubiesPacket)m_iProductID;

            BF_Graphic.TileTexture clRubiesTexture = TextureManager.GetRubiesPacketTexture(eType);

            // Half of the first tile's width and height, e.g. a 64x48 rect gives an offset of (32,
            // 24), passed with the texture to the message box.
            Vector2 vecSpriteOffset = new Vector2(clRubiesTexture.m_sRects[0].Width * 0.5f, clRubiesTexture.m_sRects[0].Height * 0.5f);

            // The "n0" format adds group separators and no decimals, e.g. 1200 becomes "1,200"
            // under an English culture.
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), String.Format(Translations.GetString("IDS_RUBY_PURCHASE_SUCCEEDED"), clInfo.m_iAmount.ToString("n0")), 
                Translations.GetString("IDS_PURCHASE_COMPLETED"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, clRubiesTexture, vecSpriteOffset, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            // Finish runs before the state refresh, so the manager is told first.
            Finish();
            // request state to refresh rubies texts on the overview 
            GameStates.StateManager.RefreshCurrentState();
        }
        
        public override bool MultipleInstancesAllowed()
        {
            return true;
        }
    }

    class PurchaseFailedNotification : INotification
    {
        public override void Execute()
        {
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_PURCHASE_VERIFICATION_FAILED"), 
                Translations.GetString("IDS_PURCHASE_FAILED"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
        }

        public override bool MultipleInstancesAllowed()
        {
            return true;
        }
    }

    class PurchaseCancelledNotification : INotification
    {
        public override void Execute()
        {
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_PURCHASE_CANCELLED"), 
                Translations.GetString("IDS_PURCHASE_FAILED"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
            // request state to refresh rubies texts on the overview 
            GameStates.StateManager.RefreshCurrentState();
        }

        public override bool MultipleInstancesAllowed()
        {
            return true;
        }
    }

    class TimeoutNotification : INotification
    {
        public override void Execute()
        {
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_TEXT"),
                Translations.GetString("IDS_NO_CONNECTION_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
        }
    }

    class ServerCallFailedNotification : INotification
    {
        public override void Execute()
        {
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_SERVER_CALL_ERROR_MSG_BOX_TEXT"),
                Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
        }
    }

    class NotLoggedInNotification : INotification
    {
        public override void Execute()
        {
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_NOT_LOGGED_IN_ERROR_MSG_BOX_TEXT"),
                Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
            // After this notification is finished, the user is sent back to the title screen.
            GameStates.StateManager.RequestState(GameStates.States.TITLE_SCREEN);
        }
    }

    class AdWatchBonusNotification : INotification
    {
        public override void Execute()
        {
            // The format string receives two values from the Garden instance: the ad playback
            // bonus and its reduced variant.
            MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), String.Format(Translations.GetString("IDS_SPEED_GROWING_MSG_BOX_TEXT"),
                Garden.Instance.AdPlaybackBonus, Garden.Instance.AdPlaybackBonusReduced), Translations.GetString("IDS_SPEED_GROWING_MSG_BOX_CAPTION"),
                MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, OnCloseMessageBox);
        }

        private void OnCloseMessageBox(BF_GUI.ControlPanel clSender, BF_GUI.ControlPanel.ECloseCode eCloseCode)
        {
            Finish();
        }
    }
}
