/*
 * Checks that GameSettings keeps what its setters store through a second Init with a new Activity,
 * and that Clear returns every value to its fresh-install default. Init must come before Clear or
 * any getter and setter.
 */
using Android.App;
using VellaVo;
using Xunit;

namespace VellaVo.Tests.Platform
{
	public class GameSettingsTests
	{
		[Fact]
		public void SettingsKeepTheirValuesAcrossActivitiesUntilCleared()
		{
			GameSettings.Init(new Activity());
			// Clearing first removes anything earlier runs stored, so the defaults below hold.
			GameSettings.Clear();

			// a fresh install: first start, no language chosen, nothing remembered
			Assert.True(GameSettings.IsFirstAppStart());
			// With no language chosen, GetLanguage returns the NUM_LANGUAGES count value.
			Assert.Equal(Translations.ELanguage.NUM_LANGUAGES, GameSettings.GetLanguage());
			Assert.Equal("", GameSettings.GetServerAddress());
			Assert.Equal("", GameSettings.GetRememberedPasswordHash());
			Assert.False(GameSettings.IsFacebookQuickstart());

			GameSettings.SetFirstAppStart(false);
			GameSettings.SetLanguage(Translations.ELanguage.FRENCH);
			GameSettings.SetServerAddress("http://s1.gameserver-fr.example");
			GameSettings.SetServerID("fr1");
			GameSettings.SetLoginEMailAddress("player@example.org");
			GameSettings.SetRememberPasswordEnabled(true);
			GameSettings.SetRememberedPasswordHash("5f933566e6a228758725650790720349");
			GameSettings.SetFacebookQuickstart(true);
			GameSettings.SetSoundEffectsEnabled(true);

			// the next start of the activity reads what the last one stored
			GameSettings.Init(new Activity());
			// The values survive a new Activity object, so they are stored outside it.
			Assert.False(GameSettings.IsFirstAppStart());
			Assert.Equal(Translations.ELanguage.FRENCH, GameSettings.GetLanguage());
			Assert.Equal("http://s1.gameserver-fr.example", GameSettings.GetServerAddress());
			Assert.Equal("fr1", GameSettings.GetServerID());
			Assert.Equal("player@example.org", GameSettings.GetLoginEMailAddress());
			Assert.True(GameSettings.GetRememberPasswordEnabled());
			Assert.Equal("5f933566e6a228758725650790720349", GameSettings.GetRememberedPasswordHash());
			Assert.True(GameSettings.IsFacebookQuickstart());
			Assert.True(GameSettings.GetSoundEffectsEnabled());

			// Clear also resets the first-start flag, making the next start count as a first one
			// again.
			GameSettings.Clear();
			Assert.True(GameSettings.IsFirstAppStart());
			Assert.Equal("", GameSettings.GetLoginEMailAddress());
			Assert.False(GameSettings.GetSoundEffectsEnabled());
		}
	}
}
