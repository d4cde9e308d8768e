using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using BF_Graphic;
using BF_GUI;
using GameStates;

namespace VellaVo
{
	/// <summary>
	/// Message box telling the user that a holiday is active.
	/// </summary>
	internal class HolidayActiveMsgBox : MessageBox
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public HolidayActiveMsgBox(ContentManager clContent,
			Panel clParent, string strCaption) :
			base(clContent, clParent, strCaption)
		{
		}

		/// <summary>
		/// Creates a holiday is active message box in the middle of the
		/// parent.
		/// </summary>
		public static HolidayActiveMsgBox ShowHolidayActiveMsgBox(Panel clPanel, ControlPanel.OnCloseEvent OnClose = null)
		{
			// Check
			if (null == clPanel)
				return null;

			// Create instance
			HolidayActiveMsgBox clMsgBox = new HolidayActiveMsgBox(clPanel.Content,
				null, Translations.GetString("IDS_HOLIDAY_ACTIVE_MSG_BOX_CAPTION"));

			// Set adjusted button caption
			clMsgBox.SetCustomButtonsText(new string[] {
				Translations.GetString("IDS_FINISH_HOLIDAY"),
				Translations.GetString("IDS_LOGOUT") });

			// Setup content
			clMsgBox.Setup(
				Translations.GetString("IDS_HOLIDAY_ACTIVE_MSG_BOX_TEXT"),
				EType.TYPE_INFO,
				EButtons.BUTTONS_YES_NO, null);

			// Create it using a standard size
			clMsgBox.Create(new Rectangle(0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y));

			// Attach event for when message box is closed
			if (null != OnClose)
				clMsgBox.OnClose += OnClose;

			// Add to parent so that key and touch handling
			// go to this dialog first
			clPanel.AddPanel(clMsgBox);

			// Return it
			return clMsgBox;
		}

		/// <summary>
		/// Potentially overloaded closure call.
		/// </summary>
		protected override bool OnCloseRequest(ECloseCode eCloseCode)
		{
			// Any close code other than YES, not only NO, takes the logout path below.
			if (ECloseCode.CLOSE_CODE_YES == eCloseCode)
			{
				// User selected to finish his holiday,
				// send corresponding call
				ServerCall.UserInterface.stop_holiday clCall = new
					ServerCall.UserInterface.stop_holiday();

				// Any errors with downloading?
				if (clCall.ConnectionTimeOut)
				{
					// The timeout is checked before CallFailed, so each failed call shows at most
					// one error box.
					StateManager.DisplayConnectionTimeoutMsgBox(false);
					// Each failure path returns false, unlike the success paths, which return
					// true.
					return false;
				}
				else if (clCall.CallFailed)
				{
					StateManager.DisplayServerCallErrorMsgBox(false);
					return false;
				}
			}
			else
			{
				// User selected to keep the holiday, so log out.
				ServerCall.UserInterface.logout clCall = new
					ServerCall.UserInterface.logout();

				// Any errors with downloading?
				if (clCall.ConnectionTimeOut)
				{
					StateManager.DisplayConnectionTimeoutMsgBox(false);
					return false;
				}
				else if (clCall.CallFailed)
				{
					StateManager.DisplayServerCallErrorMsgBox(false);
					return false;
				}
				else
				{
					// No error, log out and go back to title.
					StateManager.RequestState(States.TITLE_SCREEN);
					// Only a successful logout requests the title screen.
					return true;
				}
			}
			// Reached only after stop_holiday raised neither a timeout nor a failure; the state is
			// left unchanged here.
			return true;
		}
	}
}
