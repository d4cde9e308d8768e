using Microsoft.Xna.Framework.Content;
using BF_GUI;

namespace VellaVo
{
	/// <summary>
	/// Message box showing the bonus of the first login with the mobile app.
	/// </summary>
	internal class FirstLoginBonusScreen : MessageBox
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public FirstLoginBonusScreen(ContentManager clContent, Panel clParent) :
			base(clContent, clParent, Translations.GetString("IDS_FIRST_LOGIN_BONUS_CAPTION"))
		{
			Setup(
				string.Format(Translations.GetString("IDS_FIRST_LOGIN_BONUS_TEXT"), CUser.Instance.FirstMobileLoginData.m_iPaymentAmount.ToString("n0", Translations.Culture)),
				EType.TYPE_INFO,
				EButtons.BUTTONS_OK,
				TextureManager.GetResourceIconTexture(Enums.ResourceTypes.PAYMENT));
		}

		/// <summary>
		/// The bonus is shown only once.
		/// </summary>
		protected override bool OnCloseRequest(ECloseCode eCloseCode)
		{
			CUser.Instance.ClearFirstMobileLoginData();
			return true;
		}
	}
}
