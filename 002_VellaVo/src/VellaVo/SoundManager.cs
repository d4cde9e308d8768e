/*
 * Maps string IDs to content asset paths so that sounds can be registered once and then played by
 * ID through one shared ContentManager. Init must run first, because it creates the dictionary and
 * stores the content manager that RegisterSound, LoadSound and PlaySound all depend on. Preloading
 * and LoadSound call ContentManager.Load ahead of time, so a later PlaySound gets the asset from
 * the manager's cache.
 */
using System;
using System.Runtime;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
	internal static class SoundManager
	{
		private struct SSoundInfo
		{
			public string m_strFilePath;
			public SoundEffectInstance m_clInstance;
		}

		private static ContentManager m_clContent;
		private static Dictionary<string, SSoundInfo> m_dicSoundIDToFilePath;
		private static bool m_bSoundEffectsEnabled;

		public static bool SoundEffectsEnabled
		{
			get { return m_bSoundEffectsEnabled; }
			set { m_bSoundEffectsEnabled = value; }
		}

		public static void Init(ContentManager clContentManager)
		{
			m_clContent = clContentManager;
			m_dicSoundIDToFilePath = new Dictionary<string, SSoundInfo>();

			// The starting value comes from GameSettings, and the setter above changes only this
			// field.
			m_bSoundEffectsEnabled = GameSettings.GetSoundEffectsEnabled();
		}

		public static void RegisterSound(string strID, string strFilePath, bool bPreLoad = false)
		{
			// A duplicate ID throws before anything is added, so the first registration is kept.
			if (m_dicSoundIDToFilePath.ContainsKey(strID))
			{
				throw new Exception(string.Format("A sound with the id {0} was already registered!", strID));
			}

			SSoundInfo sSoundInfo;
			sSoundInfo.m_strFilePath = strFilePath;
			sSoundInfo.m_clInstance = null;
			m_dicSoundIDToFilePath.Add(strID, sSoundInfo);
			if (bPreLoad)
			{
				m_clContent.Load<SoundEffect>(sSoundInfo.m_strFilePath);
			}
		}

		public static void LoadSound(string strID)
		{
			SSoundInfo sSoundInfo;
			if (!m_dicSoundIDToFilePath.TryGetValue(strID, out sSoundInfo))
			{
				throw new Exception(string.Format("A sound with the id {0} doesn't exist!", strID));
			}

			m_clContent.Load<SoundEffect>(sSoundInfo.m_strFilePath);
		}

		public static void PlaySound(string strID)
		{
			// This returns before the lookup, so an unknown ID does not throw while effects are
			// off.
			if (!m_bSoundEffectsEnabled)
				return;

			SSoundInfo sSoundInfo;
			if (!m_dicSoundIDToFilePath.TryGetValue(strID, out sSoundInfo))
			{
				throw new Exception(string.Format("A sound with the id {0} doesn't exist!", strID));
			}

			SoundEffect clSoundEffect = m_clContent.Load<SoundEffect>(sSoundInfo.m_strFilePath);
			// Each call creates a new instance at a fixed quarter volume, so repeated calls can
			// overlap.
			SoundEffectInstance clInstance = clSoundEffect.CreateInstance();
			clInstance.Volume = 0.25f;
			clInstance.Play();
		}
	}
}
