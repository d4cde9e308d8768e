/*
 * A message box for an action that is refused while the assistant is working. It offers OK and
 * Abort Work as the yes and no buttons. The static helper builds it over the full native
 * resolution, optionally subscribes a close handler and adds it to the given panel. Choosing Abort
 * Work calls abort_assistant_work on the server. On success the remaining work time is cleared; on
 * timeout or failure an error box is shown instead.
 */
using Microsoft.Xna.Framework;

namespace VellaVo
{
	class NotPossibleWhileWorkingMsgBox : MessageBox
	{
		public NotPossibleWhileWorkingMsgBox(Microsoft.Xna.Framework.Content.ContentManager clContent, BF_GUI.Panel clParent, string strCaption)
			: base(clContent, clParent, strCaption)
		{

		}

		public static NotPossibleWhileWorkingMsgBox ShowNotPossibleWhileWorkingMsgBox(BF_GUI.Panel clPanel, BF_GUI.ControlPanel.OnCloseEvent OnClose = null)
		{
			// With no panel there is nowhere to attach the box, so nothing is created and null is
			// returned.
			if (clPanel == null)
			{
				return null;
			}

			NotPossibleWhileWorkingMsgBox clMsgBox = new NotPossibleWhileWorkingMsgBox(clPanel.Content, null, Translations.GetString("IDS_ACTION_NOT_POSSIBLE"));
			clMsgBox.SetCustomButtonsText(new string[] { Translations.GetString("IDS_OK"), Translations.GetString("IDS_ABORT_WORK") });
			clMsgBox.Setup(Translations.GetString("IDS_NOT_POSSIBLE_WHILE_WORKING_MSG_BOX_TEXT"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, null);
			clMsgBox.Create(new Rectangle(0, 0, BF_GUI.GUI.NATIVE_RESOLUTION_X, BF_GUI.GUI.NATIVE_RESOLUTION_Y));

			if (OnClose != null)
			{
				clMsgBox.OnClose += OnClose;
			}

			clPanel.AddPanel(clMsgBox);

			return clMsgBox;
		}

		protected override bool OnCloseRequest(BF_GUI.ControlPanel.ECloseCode eCloseCode)
		{
			// CLOSE_CODE_NO corresponds to the second custom button, Abort Work; every other close
			// code returns true without a server call.
			if (eCloseCode == BF_GUI.ControlPanel.ECloseCode.CLOSE_CODE_NO)
			{
				ServerCall.ProfileInterface.abort_assistant_work clMethod = new ServerCall.ProfileInterface.abort_assistant_work();
				
				// The call's outcome flags are read right after construction, so the abort request
				// has completed by this point.
				if (clMethod.ConnectionTimeOut == true)
				{
					GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
					return false;
				}

				if (clMethod.CallFailed == true)
				{
					GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
					return false;
				}

				// Only a successful abort sets the locally held remaining work duration to zero.
				OverviewData.AssistantWorkDurationLeft = 0.0f;
				return true;
			}

			return true;
		}
	}
}
