/*
 * Draws a debug overlay and declares remote calls for the FortuneTellerInterface service.
 * DebugInfo keeps its device, font, counter and text position in static fields set by Init, so
 * Init must run before Draw. Each call class binds its interface and method names in its
 * parameterless constructor, while its callback constructor stores the delegate and starts the
 * call.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameStates;
using BF_Graphic;
using ServerCall;

using Com.Facebook.Android;

namespace VellaVo
{
	public static class DebugInfo
	{
		static GraphicsDevice		m_clGraphicsDevice;
		static ContentManager		m_clContent;

		static FpsCounter			m_clFpsCounter;
		static Vector2				m_clFrameRateStringPos;
		static SpriteFont			m_clDebugFont;
	
		public static void Init( GraphicsDevice clGraphicsDevice, ContentManager clContentManager)
		{
			m_clGraphicsDevice = clGraphicsDevice;
			m_clContent = clContentManager;

			m_clDebugFont = FontPool.Load(new FontID(Font.GAME_10, 1.0f));

			m_clFpsCounter = new FpsCounter();

			// Two line spacings plus 5 pixels above the bottom leave room for the two-line string;
			// e.g. height 800 and spacing 20 give y = 755. This is computed only in Init, so a
			// later viewport change does not move it.
			m_clFrameRateStringPos = new Vector2( 10, m_clGraphicsDevice.Viewport.Height - 2 * m_clDebugFont.LineSpacing - 5);
		}

	    private static void DrawFrameRate()
	    {
			// Integer division truncates to whole megabytes: 5,500,000 bytes gives 5.
			long lGCMemUsed = System.GC.GetTotalMemory(false) / ( 1024 * 1024 );
			string strFrameRate = String.Format("FPS {0} @ {1} x {2}\nGC Heap Size: {3} MB",
				m_clFpsCounter.FrameRate, 
				m_clGraphicsDevice.Viewport.Width,
				m_clGraphicsDevice.Viewport.Height,
				lGCMemUsed);

			// This batch has its own Begin/End pair, so it must not be called while the shared
			// batch is already begun.
			StateManager.m_clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
			
			// A black copy one pixel down-right is drawn first and the white text on top, giving a
			// shadow that stays readable on any background.
			StateManager.m_clSpriteBatch.DrawString(
				m_clDebugFont, 
				strFrameRate, 
				m_clFrameRateStringPos + Vector2.One, 
				Color.Black);

			StateManager.m_clSpriteBatch.DrawString(
				m_clDebugFont, 
				strFrameRate, 
				m_clFrameRateStringPos, 
				Color.White);

			StateManager.m_clSpriteBatch.End();
		}

		public static void Draw(GameTime clGameTime)
		{
			m_clFpsCounter.Update(clGameTime);

			DrawFrameRate();
		}
	}
}

namespace ServerCall.FortuneTellerInterface
{
	public class get_price : SingleReturnClassMethod
	{
		public int reward_id;
		public int amount;
		public int object_id;

		private AsyncCB m_asyncCB; 
		
		public get_price() : base("FortuneTellerInterface", "get_price") {}
	
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	
		public get_price(AsyncCB asyncCB)
		{
			m_asyncCB = asyncCB;
			StartCalling();
		}

		/// <summary>
		/// The callback receives a new instance built by the parameterless constructor rather than
		/// this instance.
		/// </summary>
		public override void DoCalling(object stateInfo)
		{
			m_asyncCB(new get_price());
		}
		
		public delegate void AsyncCB(get_price cl);
	}
	
	public class must_pay : SingleReturnClassMethod
	{
		public int price;
		public int number_of_attempts;
		
		public struct SWeeklyPrize
		{
			public int price_possible;
			public int end_time;
			public int icon_id;
			public float amount;
			public int product_group;
		}
		public SWeeklyPrize weekly_prize;
		
		private AsyncCB m_asyncCB; 
		
		public must_pay() : base("FortuneTellerInterface", "must_pay") {}
	
		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}
	
		public must_pay(AsyncCB asyncCB)
		{
			m_asyncCB = asyncCB;
			StartCalling();
		}

		public override void DoCalling(object stateInfo)
		{
			m_asyncCB(new must_pay());
		}
		
		public delegate void AsyncCB(must_pay cl);
	}
	
	public class add : NoReturnValueMethod
	{
		private AsyncCB m_asyncCB; 
		
		public add() : base("FortuneTellerInterface", "add") {}
	
		public add(AsyncCB asyncCB)
		{
			m_asyncCB = asyncCB;
			StartCalling();
		}

		public override void DoCalling(object stateInfo)
		{
			m_asyncCB(new add());
		}
		
		public delegate void AsyncCB(add cl);
	}
	
}
