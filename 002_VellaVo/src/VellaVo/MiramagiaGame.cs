using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Content.PM;
using Android.Provider;
using Android.Util;
using Android.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

using BF_GUI;
using BF_Graphic;
using Microsoft.Xna.Framework.Input.Touch;
using System.Diagnostics;

using ServerCall;
using GameBilling3;
using Newtonsoft.Json.Linq;

namespace VellaVo
{
#if WINDOWS || XBOX || ANDROID
		
    internal class MiramagiaGame : Microsoft.Xna.Framework.Game
    {
        private static int BUILD_NUMBER = 19890;

        private Microsoft.Xna.Framework.GraphicsDeviceManager m_clGraphics;

        bool m_bDisplayDebugInfo = false;

        LoadingScreen m_clLoadingScreen;

        private bool m_bFacebookLoginAfterDeviceReset = false;
        public bool FacebookLoginAfterDeviceReset
        {
            get
            {
                return (m_bFacebookLoginAfterDeviceReset);
            }
            set
            {
                m_bFacebookLoginAfterDeviceReset = value;
            }
        }

        private Enums.FacebookLoginResult m_eFacebookLoginResult;
        public Enums.FacebookLoginResult FacebookLoginResult
        {
            get
            {
                return (m_eFacebookLoginResult);
            }
            set
            {
                m_eFacebookLoginResult = value;
            }
        }

        private bool m_bDisplayBuildNumber = false;
        public bool DisplayBuildNumber
        {
            get
            {
                return (m_bDisplayBuildNumber);
            }
            set
            {
                m_bDisplayBuildNumber = value;
            }
        }

        private static MiramagiaGame instance;
        public static MiramagiaGame Instance
        {
            get
            {
                if (instance == null)
                    instance = new MiramagiaGame();
                return (instance);
            }
        }

        private MiramagiaGame()
        {
            m_clGraphics = new Microsoft.Xna.Framework.GraphicsDeviceManager(this);
			m_clGraphics.SupportedOrientations = DisplayOrientation.LandscapeRight;
            m_clGraphics.IsFullScreen = true;
            Content.RootDirectory = "";
        }
		
        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            TouchPanel.EnabledGestures = (GestureType.Tap | GestureType.DragComplete | GestureType.Flick | GestureType.FreeDrag | GestureType.Hold | GestureType.Pinch | GestureType.DoubleTap);
            GameActivity activity = (GameActivity)Game.Activity;

            InitFontPool();
            BillingManager.Initialize(activity);

            Utilities.Init(activity.Assets);
            InitLanguage();

            ProductManager.Init();

            // rendering & gui
            Graphic.Init(GraphicsDevice);
            GUI.Init(GraphicsDevice, activity.GetInputMethodManager(), Window.WindowToken, new BF_GUI.GUI.ShowSoftInputPreview(SoftInputPreview.ShowSoftInputPreview));

            DebugInfo.Init(GraphicsDevice, Content);

			TextureManager.Init(Content);
            SoundManager.Init(Content);
            RegisterSounds();

            // setup state manager
            GameStates.StateManager.Init(GraphicsDevice, Content);

            FacebookManager.Instance.Init(activity);

            GANManager.Init(activity);

            SetupRPC();

            SetupBuildNumberDisplay();
			
			// handle resetting of graphics device
			Window.DeviceReset += OnDeviceReset;
            Window.ReloadingAssetsFinished += OnReloadingAssetsFinished;

            // In-App Payment
            BillingManager.ServiceConnected += OnBillingServiceConnected;
            BillingManager.Initialize(activity);
        }

        public static bool ShadersSupported()
        {
            if (GraphicsDevice.OpenGLESVersion == OpenTK.Graphics.GLContextVersion.Gles2_0)
                return (true);

            return (false);
        }

        private void OnBillingServiceConnected()
        {
            if (BillingManager.IsBillingSupported())
            {
                ProductManager.SProductInfo[] clInfos = ProductManager.GetProducts();
                string[] aSkus = new string[clInfos.Length];
                for (int i = 0; i < clInfos.Length; i++)
                {
                    aSkus[i] = clInfos[i].m_iID.ToString();
                }

                IList<String> skuDetails = BillingManager.GetSkuDetails(aSkus);

                if (skuDetails != null)
                {
                    foreach (String productString in skuDetails)
                    {
                        JObject item = JObject.Parse(productString);
                        Log.Info("VellaVo", item.ToString());
                        String productId = (String)item.SelectToken("productId");
                        String price = (String)item.SelectToken("price");

                        int iProductID = Int32.Parse(productId);
                        ProductManager.SProductInfo clInfo = new ProductManager.SProductInfo();
                        if (ProductManager.GetProduct(iProductID, ref clInfo))
                        {
                            clInfo.m_strPrice = price.Replace('\u00A0',' ');// set our own non-seperating whitespace to a normal whitespace.
                            ProductManager.SetProduct(iProductID, clInfo);
                        }
                    }
                }
            }

            BillingManager.Shutdown();
        }

        protected void InitFontPool()
        {
            FontPool.Init(Content);
    		
			FontPool.AddFont(new FontID(FontIndex.GAME_VALUE_SEEDS, 1.0f), "fonts/FontSeeds");
			FontPool.AddFont(new FontID(FontIndex.GAME_VALUE_EARTH_STONE, 1.0f), "fonts/FontExperience");
			FontPool.AddFont(new FontID(FontIndex.GAME_VALUE_MANA, 1.0f), "fonts/FontMana");
			FontPool.AddFont(new FontID(FontIndex.GAME_VALUE_RUBIES, 1.0f), "fonts/FontRubies");
            FontPool.AddFont(new FontID(FontIndex.MIRAMITAS, 1.0f), "fonts/FontMiramitsu");
			
			// our normal font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 0.75f), "fonts/FreeSans007");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.0f), "fonts/FreeSans010");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.125f), "fonts/FreeSans010");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.5f), "fonts/FreeSans014");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.6875f), "fonts/FreeSans016");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.8f), "fonts/FreeSans016");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 1.875f), "fonts/FreeSans018");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.0f), "fonts/FreeSans018");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.25f), "fonts/FreeSans022");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.4f), "fonts/FreeSans022");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.5f), "fonts/FreeSans024");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.7f), "fonts/FreeSans024");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 2.8125f), "fonts/FreeSans026");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.0f), "fonts/FreeSans028");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.2f), "fonts/FreeSans030");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.28125f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.375f), "fonts/FreeSans032");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.6f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 3.75f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 4.5f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 4.8f), "fonts/FreeSans044");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 5.0f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS, 5.625f), "fonts/FreeSans052");
			
			// our small font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 0.75f), "fonts/FreeSans009");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.0f), "fonts/FreeSans012");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.125f), "fonts/FreeSans012");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.5f), "fonts/FreeSans018");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.6875f), "fonts/FreeSans020");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.8f), "fonts/FreeSans020");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 1.875f), "fonts/FreeSans022");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.0f), "fonts/FreeSans024");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.25f), "fonts/FreeSans026");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.4f), "fonts/FreeSans028");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.5f), "fonts/FreeSans028");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.7f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 2.8125f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.0f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.2f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.28125f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.375f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.6f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 3.75f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 4.5f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 4.8f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 5.0f), "fonts/FreeSans056");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL, 5.625f), "fonts/FreeSans064");
			
			// our big font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 0.75f), "fonts/FreeSans010");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.0f), "fonts/FreeSans014");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.125f), "fonts/FreeSans014");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.5f), "fonts/FreeSans020");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.6875f), "fonts/FreeSans022");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.8f), "fonts/FreeSans024");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 1.875f), "fonts/FreeSans024");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.0f), "fonts/FreeSans026");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.25f), "fonts/FreeSans030");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.4f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.5f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.7f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 2.8125f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.0f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.2f), "fonts/FreeSans042");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.28125f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.375f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.6f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 3.75f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 4.5f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 4.8f), "fonts/FreeSans064");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 5.0f), "fonts/FreeSans064");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG, 5.625f), "fonts/FreeSans072");
			
			// our tiny font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 0.75f), "fonts/FreeSans011");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.0f), "fonts/FreeSans016");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.125f), "fonts/FreeSans016");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.5f), "fonts/FreeSans022");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.6875f), "fonts/FreeSans026");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.8f), "fonts/FreeSans028");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 1.875f), "fonts/FreeSans028");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.0f), "fonts/FreeSans030");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.25f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.4f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.5f), "fonts/FreeSans038");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.7f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 2.8125f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.0f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.2f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.28125f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.375f), "fonts/FreeSans052");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.6f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 3.75f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 4.5f), "fonts/FreeSans072");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 4.8f), "fonts/FreeSans072");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 5.0f), "fonts/FreeSans072");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY, 5.625f), "fonts/FreeSans088");
			
			// our small tiny font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 0.75f), "fonts/FreeSans013");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.0f), "fonts/FreeSans018");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.125f), "fonts/FreeSans020");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.5f), "fonts/FreeSans026");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.6875f), "fonts/FreeSans030");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.8f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 1.875f), "fonts/FreeSans032");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.0f), "fonts/FreeSans036");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.25f), "fonts/FreeSans040");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.4f), "fonts/FreeSans042");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.5f), "fonts/FreeSans044");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.7f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 2.8125f), "fonts/FreeSans048");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.0f), "fonts/FreeSans052");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.2f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.28125f), "fonts/FreeSans056");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.375f), "fonts/FreeSans060");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.6f), "fonts/FreeSans064");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 3.75f), "fonts/FreeSans064");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 4.5f), "fonts/FreeSans080");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 4.8f), "fonts/FreeSans080");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 5.0f), "fonts/FreeSans088");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY, 5.625f), "fonts/FreeSans096");
			
			// our normal bold font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 0.75f), "fonts/FreeSans007Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.0f), "fonts/FreeSans010Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.125f), "fonts/FreeSans010Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.5f), "fonts/FreeSans014Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.6875f), "fonts/FreeSans016Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.8f), "fonts/FreeSans016Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 1.875f), "fonts/FreeSans018Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.0f), "fonts/FreeSans018Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.25f), "fonts/FreeSans022Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.4f), "fonts/FreeSans022Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.5f), "fonts/FreeSans024Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.7f), "fonts/FreeSans024Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 2.8125f), "fonts/FreeSans026Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.0f), "fonts/FreeSans028Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.2f), "fonts/FreeSans030Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.28125f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.375f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.6f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 3.75f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 4.5f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 4.8f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 5.0f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BOLD, 5.625f), "fonts/FreeSans052Bold");
			
			// our small bold font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 0.75f), "fonts/FreeSans009Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.0f), "fonts/FreeSans012Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.125f), "fonts/FreeSans012Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.5f), "fonts/FreeSans018Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.6875f), "fonts/FreeSans020Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.8f), "fonts/FreeSans020Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 1.875f), "fonts/FreeSans022Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.0f), "fonts/FreeSans024Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.25f), "fonts/FreeSans026Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.4f), "fonts/FreeSans028Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.5f), "fonts/FreeSans028Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.7f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 2.8125f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.0f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.2f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.28125f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.375f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.6f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 3.75f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 4.5f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 4.8f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 5.0f), "fonts/FreeSans056Bold");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_BOLD, 5.625f), "fonts/FreeSans064Bold");
			
			// our big bold font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 0.75f), "fonts/FreeSans010Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.0f), "fonts/FreeSans014Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.125f), "fonts/FreeSans014Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.5f), "fonts/FreeSans020Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.6875f), "fonts/FreeSans022Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.8f), "fonts/FreeSans024Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 1.875f), "fonts/FreeSans024Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.0f), "fonts/FreeSans026Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.25f), "fonts/FreeSans030Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.4f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.5f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.7f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 2.8125f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.0f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.2f), "fonts/FreeSans042Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.28125f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.375f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.6f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 3.75f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 4.5f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 4.8f), "fonts/FreeSans064Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 5.0f), "fonts/FreeSans064Bold");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_BIG_BOLD, 5.625f), "fonts/FreeSans072Bold");
			
			// our tiny bold font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 0.75f), "fonts/FreeSans011Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.0f), "fonts/FreeSans016Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.125f), "fonts/FreeSans016Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.5f), "fonts/FreeSans022Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.6875f), "fonts/FreeSans026Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.8f), "fonts/FreeSans028Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 1.875f), "fonts/FreeSans028Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.0f), "fonts/FreeSans030Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.25f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.4f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.5f), "fonts/FreeSans038Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.7f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 2.8125f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.0f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.2f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.28125f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.375f), "fonts/FreeSans052Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.6f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 3.75f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 4.5f), "fonts/FreeSans072Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 4.8f), "fonts/FreeSans072Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 5.0f), "fonts/FreeSans072Bold");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_TINY_BOLD, 5.625f), "fonts/FreeSans088Bold");
			
			// our small tiny bold font
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 0.75f), "fonts/FreeSans013Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.0f), "fonts/FreeSans018Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.125f), "fonts/FreeSans020Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.5f), "fonts/FreeSans026Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.6875f), "fonts/FreeSans030Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.8f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 1.875f), "fonts/FreeSans032Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.0f), "fonts/FreeSans036Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.25f), "fonts/FreeSans040Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.4f), "fonts/FreeSans042Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.5f), "fonts/FreeSans044Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.7f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 2.8125f), "fonts/FreeSans048Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.0f), "fonts/FreeSans052Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.2f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.28125f), "fonts/FreeSans056Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.375f), "fonts/FreeSans060Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.6f), "fonts/FreeSans064Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 3.75f), "fonts/FreeSans064Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 4.5f), "fonts/FreeSans080Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 4.8f), "fonts/FreeSans080Bold");
			FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 5.0f), "fonts/FreeSans088Bold");
            FontPool.AddFont(new FontID(FontIndex.FREE_SANS_SMALL_TINY_BOLD, 5.625f), "fonts/FreeSans096Bold");
		}
		
		private int CalcScaledFontSize( int iFontSize )
		{
			int iSize = (int) (iFontSize *GUI.ScaleY);
			if( GUI.ScaleY >= 4.0f )
				iSize -= iSize %8; // we know that fonts are modulu 8
			else if( GUI.ScaleY >= 2.5f )
				iSize -= iSize %4; // we know that fonts are modulu 4
			else
				iSize -= iSize %2; // we know that fonts are modulu 2

			return (iSize);
		}
		
		private void RegisterSounds()
		{
			// garden
            SoundManager.RegisterSound( "field_harvest_single", "sounds/garden/field_harvest_single", false );
            SoundManager.RegisterSound("field_harvest_all", "sounds/garden/field_harvest_all", false);
            SoundManager.RegisterSound("field_sow_single", "sounds/garden/field_sow_single", false);
            SoundManager.RegisterSound("field_sow_all", "sounds/garden/field_sow_all", false);
            SoundManager.RegisterSound("field_water_single", "sounds/garden/field_water_single", false);
            SoundManager.RegisterSound("field_water_all", "sounds/garden/field_water_all", false);
			SoundManager.RegisterSound( "notify_plant_grown", "sounds/garden/notify_plant_grown", false );
            SoundManager.RegisterSound("wheel_of_fortune", "sounds/screens/wheel_of_fortune", false);
            SoundManager.RegisterSound("fortune_teller_crystal_ball", "sounds/screens/fortune_teller_crystal_ball", false);
		
		
			SoundManager.RegisterSound( "screen_close", "sounds/gui/screen_close", false );
            SoundManager.RegisterSound( "screen_open", "sounds/gui/screen_open", false );

			SoundManager.RegisterSound( "cast_spell_general", "sounds/cast_spell_general", false );
			
			// preload sounds for gui
			SoundManager.LoadSound( "screen_open" );
			SoundManager.LoadSound( "screen_close" );
		}
		
		protected void InitLanguage()
		{
			Translations.ELanguage eLanguage = GameSettings.GetLanguage();			
			if( eLanguage == Translations.ELanguage.NUM_LANGUAGES )
				Translations.SetLanguageFromCultureInfo();
			else
				Translations.ActiveLanguage = eLanguage;
		}
		
        protected void SetupRPC()
        {
            GameActivity activity = (GameActivity)Game.Activity;
            PackageInfo info = activity.PackageManager.GetPackageInfo(activity.PackageName, 0);

            RPC.MobileVersion = info.VersionName;
        }

        protected override void OnExiting(Object sender, ExitingEventArgs args)
        {
            GUI.Release();
            Graphic.Release();
        }
		
		public virtual void OnDeviceReset()
		{
            NotificationManager.DisableNotificationProcessing();

			// release resources that use the GraphicsDevice
			GUI.OnDeviceReset();
			Graphic.OnDeviceReset();
			
			// re-create loading screen with new graphicsdevice
            LoadingScreen.ResetInstance();
			
            GameStates.StateManager.m_clContent.DisableAssetCacheLookup = true;
			m_clLoadingScreen = LoadingScreen.Instance;
            GameStates.StateManager.m_clContent.DisableAssetCacheLookup = false;
		}
		
		public void OnReloadingAssetsFinished()
        {
            if( m_bFacebookLoginAfterDeviceReset )
            {
                m_bFacebookLoginAfterDeviceReset = false;

                if( m_eFacebookLoginResult == Enums.FacebookLoginResult.SUCCESS )
                {
                    GameStates.StateManager.RequestState( GameStates.States.LOADING_WORLD );
                }
                else if( m_eFacebookLoginResult == Enums.FacebookLoginResult.TIMEOUT )
                {
                    GameStates.StateManager.DisplayConnectionTimeoutMsgBox( false );
                }
                else if( m_eFacebookLoginResult == Enums.FacebookLoginResult.SERVER_CALL_FAILED )
                {
                    GameStates.StateManager.DisplayServerCallErrorMsgBox( false );
                }
            }

            if( GameStates.StateManager.CurrentState == GameStates.States.OVERVIEW_MODE ||
                GameStates.StateManager.CurrentState == GameStates.States.WORK_MODE )
            {
                NotificationManager.EnableNotificationProcessing( 2.0f );
            }
		}

        public void ExitApp()
        {
            GANManager.Shutdown();
            RenvarioManager.StopSession();
            BillingManager.Shutdown();
            
            Exit();
        }

        public void OpenGooglePlayStoreAppEntry()
        {
            GameActivity activity = (GameActivity)Game.Activity;
            try
            {
                activity.OpenGooglePlayStoreAppEntry();
            }
            catch (Exception e)
            {
                Log.Info("VellaVo", e.ToString());
            }            
        }
		
		public void ShowToast( string strMessage )
		{
			Toast.MakeText( Game.Activity, strMessage, ToastLength.Long ).Show();
		}

		
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(Microsoft.Xna.Framework.GameTime clGameTime)
        {
			CUser.Instance.Update( clGameTime );
			GameStates.StateManager.Update( clGameTime );
			
			// clear gestures that the game does not process
			while( TouchPanel.IsGestureAvailable == true )
			{
				TouchPanel.ReadGesture();
			}

            if( Window.ResumeAfterDeviceReset )
            {
                m_clLoadingScreen.Update(clGameTime.ElapsedGameTime.Milliseconds / 1000.0f);
            }
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime clGameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            if( Window.ResumeAfterDeviceReset )
            {
                m_clLoadingScreen.Render( GameStates.StateManager.m_clSpriteBatch );
            }
            else
            {
                GameStates.StateManager.Draw(clGameTime);

                if (m_bDisplayDebugInfo == true)
                {
                    DebugInfo.Draw(clGameTime);
                }

                if (m_bDisplayBuildNumber == true)
                {
                    DrawBuildNumber();
                }
            }
        }

        Microsoft.Xna.Framework.Graphics.SpriteFont m_clBuildNumberFont;
        string m_strBuildNumber;
        Vector2 m_sBuildNumberPos;
        Rectangle m_sBuildNumberRect;
        private void SetupBuildNumberDisplay()
        {
            m_clBuildNumberFont = FontPool.Load( new FontID( FontIndex.FREE_SANS_BOLD, 1.0f ) );
            m_strBuildNumber = String.Format( "Build {0}", BUILD_NUMBER );
            Vector2 sSize = m_clBuildNumberFont.MeasureString( m_strBuildNumber );
            sSize.X += 4.0f;

            m_sBuildNumberPos.X = 10.0f;
            m_sBuildNumberPos.Y = GraphicsDevice.Viewport.Height - sSize.Y - 10.0f;

            m_sBuildNumberRect = new Rectangle( (int)( m_sBuildNumberPos.X - 10.0f ), (int)( m_sBuildNumberPos.Y - 10.0f ), (int)( sSize.X + 20.0f ), (int)( sSize.Y + 20.0f ) );
        }
        private void DrawBuildNumber()
        {
            GameStates.StateManager.m_clSpriteBatch.Begin( SpriteSortMode.Deferred, BlendState.AlphaBlend );
            GameStates.StateManager.m_clSpriteBatch.Draw( Image.ColorTexture.m_clTextures[0], m_sBuildNumberRect, Color.Black * 0.75f );
            GameStates.StateManager.m_clSpriteBatch.DrawString( m_clBuildNumberFont, m_strBuildNumber, m_sBuildNumberPos, Color.White );
            GameStates.StateManager.m_clSpriteBatch.End();
        }

        public bool IsHardwareKeyboardAvailable()
        {
            bool bKeyboard = false;

            Android.Content.Context context = Game.Activity;
            if( context.Resources.Configuration.Keyboard != Android.Content.Res.KeyboardType.Nokeys )
            {
                if( context.Resources.Configuration.HardKeyboardHidden != Android.Content.Res.HardKeyboardHidden.Yes )
                {
                    bKeyboard = true;
                }
            }

            return( bKeyboard );
        }
    }
#endif
}
