/*
 * Loads the game world in the background while the loading screen keeps drawing, then moves on to
 * the overview state or shows an error box. Start queues LoadData on the thread pool. LoadData
 * runs on that worker thread and either switches state itself or sets m_bLoadingWorldFailed.
 * Update, on the game loop, polls that flag to open the message box. Closing the box requests the
 * title screen.
 */
using System.Threading;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using BF_GUI;

using VellaVo;

namespace GameStates
{
  internal class CLoadingWorldState : CBaseState
  {
    #region private attributes

    /// <summary>
    /// Taken from the shared LoadingScreen singleton in Start, so Update and both draw methods must
    /// not run before Start.
    /// </summary>
    private LoadingScreen m_clLoadingScreen;

    private bool m_bLoadingWorldFailed;
    private VellaVo.MessageBox m_clLoadingWorldFailedMsgBox;

    #endregion

    #region public methods

    /// <summary>
    /// Resets the failure state so that a state entered again starts clean, then starts loading
    /// without blocking the render loop.
    /// </summary>
    public override void Start()
    {
      m_bLoadingWorldFailed = false;
      m_clLoadingWorldFailedMsgBox = null;
      
      m_clLoadingScreen = LoadingScreen.Instance;

      ThreadPool.QueueUserWorkItem( ( o ) => { LoadData(); } );
    }

    public override void End()
    {
    }

    public override void Update( GameTime clGameTime )
    {
      // The flag is written by the worker thread. The null check opens the box only once, not on
      // every frame after a failure.
      if( m_bLoadingWorldFailed && m_clLoadingWorldFailedMsgBox == null )
      {
        m_clLoadingWorldFailedMsgBox = VellaVo.MessageBox.ShowMsgBox( m_clLoadingScreen, Translations.GetString( "IDS_LOADING_WORLD_FAILED_MSG_BOX_TEXT" ), Translations.GetString( "IDS_ACTION_NOT_POSSIBLE" ),
                                                              VellaVo.MessageBox.EType.TYPE_INFO, VellaVo.MessageBox.EButtons.BUTTONS_OK, OnClosePanel );
      }

      // Converts the Milliseconds part of the elapsed time to seconds, e.g. 16 ms gives 0.016.
      m_clLoadingScreen.Update( (float)clGameTime.ElapsedGameTime.Milliseconds / 1000.0f );

      // Handle touch input
      TouchCollection sTouchPoints = TouchPanel.GetState();
      // Touches go to the message box only while it is open. The control handed back through
      // clDummy is not used.
      if( sTouchPoints.Count > 0 && m_clLoadingWorldFailedMsgBox != null )
      {
        Control clDummy = null;
        m_clLoadingWorldFailedMsgBox.UpdateInput( sTouchPoints, ref clDummy );
      }
    }

    public override void DrawLoadingScreen( GameTime clGameTime )
    {
      m_clLoadingScreen.Render( StateManager.m_clSpriteBatch );
    }

    public override void DrawState( GameTime clGameTime )
    {
      m_clLoadingScreen.Render( StateManager.m_clSpriteBatch );
    }

    /// <summary>
    /// Runs on a thread-pool thread, queued from Start.
    /// </summary>
    public override void LoadData()
    {
      m_bLoadingData = true;

      // Culture settings belong to each thread, so this worker thread needs its own before any
      // translation is looked up.
      Translations.UpdateThreadCultureInfo();

      Garden.Instance.Initialize();
      // The view is built from Garden.Instance, so the garden is initialized first.
      GardenView.Instance.Initialize( MiramagiaGame.Instance, Garden.Instance );

      var user = CUser.Instance;

      bool loadingResult = true;
      bool forceUpdate = false;

      // Because of &&, the first server update that fails skips all the later ones. For example,
      // if UpdateSpellsFromServer fails, client properties and the DEPOT building are never
      // requested.
      loadingResult = loadingResult && user.UpdateResourcesFromServer( forceUpdate );
      loadingResult = loadingResult && user.UpdateConstValuesFromServer( forceUpdate );
      loadingResult = loadingResult && user.UpdateSpellsFromServer( forceUpdate );
      loadingResult = loadingResult && user.UpdateClientPropertiesFromServer( forceUpdate );
      loadingResult = loadingResult && user.UpdateBuildingFromServer( VellaVo.Enums.BuildingTypes.DEPOT, forceUpdate );

      // Runs whether the loading succeeded or not.
      ProductManager.UpdateSAI();

      m_bLoadingData = false;

      if( loadingResult )
      {
        // The state is switched from the worker thread. A failure only sets the flag, and Update
        // on the game loop reacts to it.
        StateManager.GoToState( States.OVERVIEW_MODE );
      }
      else
      {
        m_bLoadingWorldFailed = true;
      }
    }

    #endregion

    #region private methods
    private void OnClosePanel( ControlPanel clSender, ControlPanel.ECloseCode eCloseCode )
    {
      // Only the failure box this state opened leads back to the title screen.
      if( clSender == m_clLoadingWorldFailedMsgBox )
      {
        m_clLoadingWorldFailedMsgBox = null;
        StateManager.RequestState( States.TITLE_SCREEN );
      }
    }

    #endregion
  }
}
