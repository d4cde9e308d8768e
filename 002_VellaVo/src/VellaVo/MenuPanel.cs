/*
 * Two panels that play an open animation when shown and a close animation before actually closing.
 * MainMenuPanel builds a caption row with a close button and puts all content inside its own
 * animated transform. It opens with a grow-and-fade-in and blocks touch input until that ends. Its
 * Close plays a shrink-and-fade-out, and the real base Close runs only on the next Update after
 * that animation finishes. MessageBox builds on this with a dimmed background that fades in and
 * out, text with an optional image, and one of four button sets. Each button, or the Back key,
 * maps to a close code.
 */
namespace VellaVo
{
	using Android.Views;
	using Android.Views.InputMethods;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Content;
	using Microsoft.Xna.Framework.Input.Touch;
	using Microsoft.Xna.Framework.Audio;
	using Microsoft.Xna.Framework.Media;

    using BF_GUI;
    using BF_Graphic;

	using GameStates;

class MainMenuPanel :
	Panel
{
	/// <summary>
	/// Track indices for StartTrack on the animated transform; they match the order in which
	/// SetupAnimTracks adds the tracks: open first, close second.
	/// </summary>
	private const int ANIM_TRACK_OPEN = 0;

	private const int ANIM_TRACK_CLOSE = 1;

	private const float ANIM_DURATION = 0.5f;

	protected const int SPACE_TINY = 5;

	protected const int SPACE_SMALL = 10;

	protected const int SIZE_SMALL = 24;

	protected static FontID g_FontSmall = new FontID( Font.GAME_10, 1 );

	protected static FontID g_FontDefaultLarge = new FontID( Font.GAME_14, 1 );

    /// <summary>
    /// Set only when the open animation reports finished; until then UpdateInput drops all touch
    /// input.
    /// </summary>
    protected bool m_bAnimOpenScreenFinished;

    /// <summary>
    /// Forwards to the caption text box, so setting it changes the shown caption directly.
    /// </summary>
    public string Caption
    {
        set
        {
            m_clTbCaption.Text = value;
        }
        get
        {
            return m_clTbCaption.Text;
        }
    }

    protected FontID         m_sCaptionFont;

    protected FontID         m_sTextFont;

    private TileTexture       m_clBackgroundTexture = TextureManager.GetScreenBackground();

	protected TileTexture       m_clButtonTextureInactive = TextureManager.GetTextButtonBackground( Button.EVisualStates.VsInactive );

	protected TileTexture       m_clButtonTextureActive = TextureManager.GetTextButtonBackground( Button.EVisualStates.VsActive );

	protected TileTexture       m_clButtonTextureDisabled = TextureManager.GetTextButtonBackground( Button.EVisualStates.VsDisabled );

	protected Color             m_clButtonColor = Color.White;

	/// <summary>
	/// Parent of every visible control of the panel, including those routed here by AddControl, so
	/// the open and close tracks scale and fade the whole panel at once.
	/// </summary>
	protected Transform m_clAnimTransform;

    protected LinearLayout      m_clLytMain;

	protected LinearLayout      m_clLytCaption;

	protected TextBox           m_clTbCaption;

	private Button m_clBtClose;

	private TrackedAnimation m_clAnimOpenScreen;

	private TrackedAnimation m_clAnimCloseScreen;

	/// <summary>
	/// Code passed to Close, kept until the close animation ends and Update hands it to base.Close.
	/// </summary>
	private ControlPanel.ECloseCode m_eCloseCode;

	/// <summary>
	/// Raised by OnAnimFinished when the close animation ends; Update polls it to run the deferred
	/// base Close.
	/// </summary>
	private bool m_bClosePanel = false;

	/// <summary>
	/// Both flags are cleared in the constructor; a subclass that sets one before
	/// OnCreationFinished makes the panel close at once and show the matching error box instead of
	/// opening.
	/// </summary>
	protected bool m_bServerCallFailed;

	protected bool m_bConnectionTimeout;

	/// <summary>
	/// Konstruktor
	/// </summary>
	public MainMenuPanel( ContentManager clContent, Panel clParent, string strCaption ) :
	base( clContent, clParent, true )
	{
        m_bAnimOpenScreenFinished = false;
		m_bClosePanel = false;
        
		m_clAnimTransform = new Transform();
		// Starts with the master transform's rect, so the animated layer covers the same area as
		// the panel.
		m_clAnimTransform.Rect = m_clMasterTransform.Rect;

        m_sCaptionFont = new FontID( Font.GAME_16_BOLD, 1 );
        m_sTextFont    = new FontID( Font.GAME_12, 1 );

        // Caption
        m_clTbCaption = new TextBox();
		m_clTbCaption.Init( strCaption,
							m_sCaptionFont,
							Color.Black,
							Color.Transparent,
							13, 0, 10, 0, 
                            ETextAlignmentV.ALIGN_CENTERED, 
                            ETextAlignmentH.ALIGN_LEFT,
                            false );

        // Sizes the caption box to its text; InitPanel then lets its cell stretch over the width
        // the close button leaves.
        m_clTbCaption.FitSizeToContents();

        // Close button
		m_clBtClose = new Button();
		m_clBtClose.SetTexture( Button.EVisualStates.VsInactive, TextureManager.GetCloseButton( Button.EVisualStates.VsInactive ) );
		m_clBtClose.SetTexture( Button.EVisualStates.VsActive, TextureManager.GetCloseButton( Button.EVisualStates.VsActive ) );
		m_clBtClose.SetTexture( Button.EVisualStates.VsDisabled, TextureManager.GetCloseButton( Button.EVisualStates.VsDisabled ) );
        // The button is 40 by 40 before layout; InitPanel adds a 10-pixel border on each side of
        // its cell, so it takes 60 by 60 in the caption row.
        m_clBtClose.Rect = new Rectangle( 0, 0, 40, 40 );
        // Wires the private close handler of this class; MessageBox buttons use MessageBox's own
        // OnButtonClick instead.
        m_clBtClose.OnClick += this.OnButtonClick;

		m_bServerCallFailed = false;
		m_bConnectionTimeout = false;
	}

	public override void OnCreationFinished()
	{
		// The timeout check comes first, so if both error flags are set only the timeout box is
		// shown.
		if( m_bConnectionTimeout == true ) {
			// Calls base.Close directly, skipping this class's animated Close. The return also
			// skips base.OnCreationFinished and the open animation.
			base.Close( ControlPanel.ECloseCode.CLOSE_CODE_OK );
			StateManager.DisplayConnectionTimeoutMsgBox( false );
			return;
		}

		if( m_bServerCallFailed == true ) {
			base.Close( ControlPanel.ECloseCode.CLOSE_CODE_OK );
			StateManager.DisplayServerCallErrorMsgBox( false );
			return;
		}

        base.OnCreationFinished();

		// Starts the grow-and-fade-in track; OnAnimFinished later enables input.
		m_clAnimTransform.StartTrack( ANIM_TRACK_OPEN );
		
		SoundManager.PlaySound( "screen_open" );
	}
	
	
	public override void Close( ControlPanel.ECloseCode eCloseCode = ControlPanel.ECloseCode.CLOSE_CODE_OK )
	{
		// A second request while the close animation runs is ignored, so the stored close code
		// cannot be overwritten mid-close. This reads the track created in SetupAnimTracks, so
		// InitPanel must have run first.
		if( m_clAnimCloseScreen.IsRunning() == true ) {
			return;
		}

		// A subclass can veto closing here before any state changes.
		if( OnCloseRequest( eCloseCode ) == false ) {
			return;
		}

		m_eCloseCode = eCloseCode;
	
		// start anim 
		m_clAnimTransform.StartTrack( ANIM_TRACK_CLOSE );
		// Only marks the panel as closing; the actual base Close waits for the animation to finish
		// and for the next Update.
		m_bIsClosing = true;
		SoundManager.PlaySound("screen_close");

	}

	public override void Update( float fElapsedTime )
	{
		// Once the close animation has finished, this hands the stored code to the base Close and
		// returns without updating children for this frame.
		if( m_bClosePanel == true ) {
			base.Close( m_eCloseCode );

			return;
		}

        base.Update( fElapsedTime );
	}

	public override void UpdateInput( TouchCollection clCurTouchState, ref Control clHitCtrl )
	{
		// Touch input is dropped entirely until the open animation ends, so taps during the
		// zoom-in do nothing.
		if( m_bAnimOpenScreenFinished == true ) {
            base.UpdateInput( clCurTouchState, ref clHitCtrl );
        }
	}


	public override void OnKeyPress( object clSender, View.KeyEventArgs clArgs )
	{
		// Reacts only to the first key-down of Back, since RepeatCount 0 filters held-key repeats.
		// It does nothing while either animation runs, so Back cannot interrupt the opening or
		// restart the closing.
		if( ( clArgs.Event.Action == KeyEventActions.Down ) &&
			( clArgs.Event.RepeatCount == 0 ) &&
			( clArgs.KeyCode == Keycode.Back ) &&
			( m_clAnimOpenScreen.IsRunning() == false ) &&
			( m_clAnimCloseScreen.IsRunning() == false ) )
		{
			// close panel
			Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
		}
	}

	/// <summary>
	/// Builds the layout that subclasses extend by adding cells to m_clLytMain after calling this:
	/// a vertical main layout the size of the master transform, topped by a caption row. It ends by
	/// creating the animation tracks, which Close and OnKeyPress rely on.
	/// </summary>
	protected override void InitPanel()
	{
		base.InitPanel();

		// main layout
		m_clLytMain = new LinearLayout( LinearLayout.EType.TYPE_VERTICAL, m_clMasterTransform.Width, m_clMasterTransform.Height );

		// caption
		m_clLytCaption = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, m_clMasterTransform.Width, 0 );
		LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clTbCaption );
		// The caption cell fills and, with weight 1, takes the width the close button does not
		// use, which pushes the button to the right edge.
		clCell.m_bControlFillCell = true;
		clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
		clCell.m_fWeight = 1.0f;
		m_clLytCaption.AddCell( clCell );
		
		clCell = LinearLayout.CreateDefaultCell( m_clBtClose );
        clCell.m_iBorderTop = 10;
        clCell.m_iBorderLeft = 10;
		clCell.m_iBorderBottom = 10;
        clCell.m_iBorderRight = 10;
        m_clLytCaption.AddCell( clCell );
		// The caption row's height comes from its tallest cell, here the bordered close button.
		m_clLytCaption.FitHeightToContents();

		// add
		clCell = LinearLayout.CreateDefaultCell( m_clLytCaption );
		m_clLytMain.AddCell( clCell );
		
		// background
		m_clLytMain.SetTexture( m_clBackgroundTexture );
		m_clLytMain.Color = Color.White;
		m_clLytMain.Rect = m_clMasterTransform.Rect;
		// The main layout hangs under the animated transform, and that transform under the master,
		// so the tracks move everything below it.
		m_clAnimTransform.AddChild( m_clLytMain );

		// add
		m_clMasterTransform.AddChild( m_clAnimTransform );

		SetupAnimTracks();
	}
	
	/// <summary>
	/// Hook for subclasses: returning false cancels a close request before the close animation
	/// starts or the code is stored.
	/// </summary>
	protected virtual bool OnCloseRequest( ControlPanel.ECloseCode eCloseCode )
	{
		return true;
	}

	/// <summary>
	/// Creates the open and close tracks on the animated transform, each lasting ANIM_DURATION (0.5
	/// s). Both report to OnAnimFinished.
	/// </summary>
	private void SetupAnimTracks()
	{
		// OPEN anim
		m_clAnimOpenScreen = new TrackedAnimation();
		m_clAnimOpenScreen.SetTiming( ANIM_DURATION, 0.0f );
		// The cast applies to the sum before the division, so the halving is done in float. For
		// example, X 0 and Width 480 give 240 times GUI.ScaleX. Start and end use the same
		// formula, so the origin and translation channels stay constant, and only scale and colour
		// change over time.
		Vector2 sVecStart = new Vector2( (float)( m_clMasterTransform.Rect.X + m_clMasterTransform.Width ) / 2 * GUI.ScaleX, (float)( m_clMasterTransform.Rect.Y + m_clMasterTransform.Height ) / 2 * GUI.ScaleY );
		Vector2 sVecEnd = new Vector2( (float)( m_clMasterTransform.Rect.X + m_clMasterTransform.Width ) / 2 * GUI.ScaleX, (float)( m_clMasterTransform.Rect.Y + m_clMasterTransform.Height ) / 2 * GUI.ScaleY );
		m_clAnimOpenScreen.OnFinished += new TrackedAnimation.OnFinishedEvent(OnAnimFinished);
		m_clAnimOpenScreen.SetOriginChannel( sVecStart, sVecStart, TrackedAnimation.EInterpolation.SQUARE );
		m_clAnimOpenScreen.SetTranslationChannel( sVecEnd, sVecEnd, TrackedAnimation.EInterpolation.SQUARE );
		// Opening grows from 10% to full size while alpha goes from 0 to 1.
		m_clAnimOpenScreen.SetScaleChannel( new Vector2( 0.1f, 0.1f ), new Vector2( 1.0f, 1.0f ), TrackedAnimation.EInterpolation.SQUARE );
		m_clAnimOpenScreen.SetColorChannel( Color.White * 0.0f, Color.White * 1.0f, TrackedAnimation.EInterpolation.SQUARE );
		m_clAnimTransform.AddTrack( m_clAnimOpenScreen );

		// CLOSE anim
		m_clAnimCloseScreen = new TrackedAnimation();
		m_clAnimCloseScreen.SetTiming( ANIM_DURATION, 0.0f );
		m_clAnimCloseScreen.OnFinished += new TrackedAnimation.OnFinishedEvent(OnAnimFinished);
		m_clAnimCloseScreen.SetOriginChannel( sVecStart, sVecStart, TrackedAnimation.EInterpolation.SQUARE );
		m_clAnimCloseScreen.SetTranslationChannel( sVecEnd, sVecEnd, TrackedAnimation.EInterpolation.SQUARE );
		// Closing shrinks from full size to 0 while fading to transparent.
		m_clAnimCloseScreen.SetScaleChannel( new Vector2( 1f, 1f ), new Vector2( 0.0f, 0.0f ), TrackedAnimation.EInterpolation.SQUARE );
        m_clAnimCloseScreen.SetColorChannel( Color.White * 1.0f, Color.White * 0.0f, TrackedAnimation.EInterpolation.SQUARE );
		m_clAnimTransform.AddTrack( m_clAnimCloseScreen );
	}


    private void OnButtonClick( Button clSender )
    {
        // Only the caption close button is handled here; it closes with the cancel code through
        // the animated Close.
        if( m_clBtClose == clSender ) {
			Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
        }
    }

	/// <summary>
	/// Tells the two tracks apart by reference, since both share this handler.
	/// </summary>
	private void OnAnimFinished( TrackedAnimation clSender )
	{
		if( clSender == m_clAnimOpenScreen ) {
			// fertig
            m_bAnimOpenScreenFinished = true;
            // Called after the input flag is set, so subclasses may rely on touch being live from
            // here on.
            OnAnimOpenFinished();
		}
		else if( clSender == m_clAnimCloseScreen ) {
			// fertig
			m_bClosePanel = true;
		}
	}

    /// <summary>
    /// Hook for subclasses, run once the opening animation completes.
    /// </summary>
    protected virtual void OnAnimOpenFinished()
    {
    }
	
    protected override void AddControl( Control clControl, bool bNoResizeOnGrow = false )
    {
        // Places controls under the animated transform instead of the master, so they scale and
        // fade with the panel.
        m_clAnimTransform.AddChild( clControl );
    }
} // class MainMenuPanel

class MessageBox :
	MainMenuPanel
{
    public enum EType
    {
        TYPE_INFO,
    }

    public enum EButtons
    {
        BUTTONS_OK,

        BUTTONS_OK_CANCEL,
        
		BUTTONS_YES_NO,

        BUTTONS_YES_NO_CANCEL,
    }

	/// <summary>
	/// Half of the gap between neighbouring buttons: each side of a gap gets this as a cell border,
	/// so two buttons sit 10 pixels apart.
	/// </summary>
	private const int BUTTON_SPACING = 5;

    /// <summary>
    /// Also used as vertical text padding and as button padding, besides the gap below the button
    /// row.
    /// </summary>
    private const int BUTTONS_BOTTOM_OFFSET = 10;

    /// <summary>
    /// Track indices on the background transform; they match InitPanel, which adds fade-in first
    /// and fade-out second.
    /// </summary>
    private const int ANIM_BG_FADE_IN = 0;

    private const int ANIM_BG_FADE_OUT = 1;

    private string  m_strText;

    private EType   m_eType;

    private EButtons m_eButtons;

	private FontID m_sButtonFont;

	private TileTexture m_clImageTexture;

	/// <summary>
	/// When null, the image takes the size of the texture's first rect.
	/// </summary>
	private Vector2? m_sImageSize;

	/// <summary>
	/// Optional button labels by position: index 0 for the first button, 1 for the second, 2 for
	/// the third. Any index that is absent keeps the translated default.
	/// </summary>
	private string[] m_arCustomButtonTexts;

	private TrackedAnimation    m_clAnimBackgroundFadeIn;

    private TrackedAnimation    m_clAnimBackgroundFadeOut;

    private Transform m_clTrfmBackground;

    private Image               m_clImgBackground;

    private LinearLayout        m_clLytContents;
	
	private Image               m_clImage;

	private TextBox             m_clTbText;

	private LinearLayout        m_clLytButtons;

	private TextButton          m_clBtOk;

	private TextButton          m_clBtCancel;

	private TextButton          m_clBtYes;

	private TextButton          m_clBtNo;

	/// <summary>
	/// Konstruktor
	/// </summary>
    public MessageBox( ContentManager clContent, Panel clParent, string strCaption ) :
    base( clContent, clParent, strCaption )
    {
        m_strText = "";
        m_eType = EType.TYPE_INFO;
        m_eButtons = EButtons.BUTTONS_OK;
    }

    /// <summary>
    /// Stores everything InitPanel reads to build the contents; ShowMsgBox calls it before Create.
    /// </summary>
    public void Setup( string strText, EType eType, EButtons eButtons, TileTexture clImageTexture = null, Vector2? sImageSize = null )
    {
        m_strText = strText;
        m_eType = eType;
        m_eButtons = eButtons;
        m_clImageTexture = clImageTexture;
        m_sImageSize = sImageSize;
    }

	/// <summary>
	/// Must be set before CreateButtonsLayout runs in InitPanel to take effect. For example,
	/// "Retry" with BUTTONS_OK_CANCEL renames OK and leaves Cancel translated.
	/// </summary>
	protected void SetCustomButtonsText( params string[] arCustomButtonTexts )
	{
		m_arCustomButtonTexts = arCustomButtonTexts;
	}

    public static MessageBox ShowMsgBox( Panel clPanel, string strText, string strCaption, EType eType, EButtons eButtons, TileTexture clImageTexture, Vector2? sImageSize, ControlPanel.OnCloseEvent OnClose = null )
    {
		// Without a host panel nothing is created and the caller gets null.
		if( clPanel == null ) {
			return null;
		}

		// create panel
        MessageBox clMessageBox = new MessageBox( clPanel.Content, null, strCaption );
        clMessageBox.Setup( strText, eType, eButtons, clImageTexture, sImageSize );

        clMessageBox.Create( new Rectangle( 0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y ) );

		if( OnClose != null ) {
			// The caller's callback is added on top of any already subscribed; a null callback is
			// skipped.
			clMessageBox.OnClose += OnClose;
		}

		// add panel
		clPanel.AddPanel( clMessageBox );

		return clMessageBox;
	}

	/// <summary>
	/// Same as the overload above, but without an image, so the text is laid out left-aligned.
	/// </summary>
	public static MessageBox ShowMsgBox( Panel clPanel, string strText, string strCaption, EType eType, EButtons eButtons, ControlPanel.OnCloseEvent OnClose = null )
    {
		if( clPanel == null ) {
			return null;
		}

		// create panel
        MessageBox clMessageBox = new MessageBox( clPanel.Content, null, strCaption );
        clMessageBox.Setup( strText, eType, eButtons, null, null );

        clMessageBox.Create( new Rectangle( 0, 0, GUI.NATIVE_RESOLUTION_X, GUI.NATIVE_RESOLUTION_Y ) );

		if( OnClose != null ) {
			clMessageBox.OnClose += OnClose;
		}

		// add panel
		clPanel.AddPanel( clMessageBox );

		return clMessageBox;
	}

	public override void OnCreationFinished()
	{
        // Runs the base opening first, which starts the panel zoom, then fades in the dimmed
        // backdrop at the same time.
        base.OnCreationFinished();

		m_clTrfmBackground.StartTrack( ANIM_BG_FADE_IN );
	}

	public override void OnKeyPress( object clSender, View.KeyEventArgs clArgs )
	{
		if( ( clArgs.Event.Action == KeyEventActions.Down ) &&
			( clArgs.Event.RepeatCount == 0 ) &&
			( clArgs.KeyCode == Keycode.Back ) )
		{
			// Back maps to the most negative answer: NO for yes/no boxes and CANCEL otherwise,
			// including OK-only boxes. Unlike the base version, this does not check whether an
			// animation is running.
			switch( m_eButtons ) {
			case EButtons.BUTTONS_OK:
				// close panel
				Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
				break;

			case EButtons.BUTTONS_OK_CANCEL:
				// close panel
				Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
				break;

			case EButtons.BUTTONS_YES_NO:
				// close panel
				Close( ControlPanel.ECloseCode.CLOSE_CODE_NO );
				break;

			case EButtons.BUTTONS_YES_NO_CANCEL:
				// close panel
				Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
				break;
			}
		}
	}

	protected override void InitPanel()
	{
        // The backdrop transform is added to the master before base.InitPanel adds the animated
        // panel transform. Its two tracks fade the colour between transparent and 75% black over
        // 0.5 s.
        m_clTrfmBackground = new Transform();
		
        m_clAnimBackgroundFadeIn = new TrackedAnimation();
        m_clAnimBackgroundFadeIn.SetColorChannel( Color.Transparent, Color.Black * 0.75f, TrackedAnimation.EInterpolation.LINEAR );
        m_clAnimBackgroundFadeIn.SetTiming( 0.5f, 0.0f );
        m_clTrfmBackground.AddTrack( m_clAnimBackgroundFadeIn );

        m_clAnimBackgroundFadeOut = new TrackedAnimation();
        m_clAnimBackgroundFadeOut.SetColorChannel( Color.Black * 0.75f, Color.Transparent, TrackedAnimation.EInterpolation.LINEAR );
        m_clAnimBackgroundFadeOut.SetTiming( 0.5f, 0.0f );
        m_clTrfmBackground.AddTrack( m_clAnimBackgroundFadeOut );

		// background
        m_clImgBackground = new Image();
        m_clImgBackground.Color = Color.Black * 0.75f;
		m_clImgBackground.Rect = new Rectangle( -10, -10, 490, 330 );
		m_clTrfmBackground.AddChild( m_clImgBackground );
        m_clMasterTransform.AddChild( m_clTrfmBackground );

        // Fonts are set before base.InitPanel builds the caption; this assigns the same caption
        // and text fonts as the base constructor and adds the button font.
        m_sCaptionFont          = new FontID( Font.GAME_16_BOLD, 1 );
        m_sTextFont             = new FontID( Font.GAME_12, 1 );
		m_sButtonFont			= new FontID( Font.GAME_12_BOLD, 1 );

		base.InitPanel();
		Rectangle sWidthRect = m_clLytMain.Rect;
		// The main layout and caption row are narrowed to 90% of the panel width, truncated to
		// int; a width of 500 gives 450.
		sWidthRect.Width = (int)( m_clMasterTransform.Width * 0.90f );
		m_clLytMain.Rect = sWidthRect;

		sWidthRect = m_clLytCaption.Rect;
		sWidthRect.Width = (int)( m_clMasterTransform.Width * 0.90f );
		m_clLytCaption.Rect = sWidthRect;

		// content
		if( m_clImageTexture != null ) {
			m_clLytContents = new LinearLayout( LinearLayout.EType.TYPE_VERTICAL, 0, 0 );
			{
				// image
				m_clImage = new Image();
				m_clImage.SetTexture( m_clImageTexture );
				if( m_sImageSize == null ) {
					m_clImage.Rect = new Rectangle( 0, 0, m_clImageTexture.m_sRects[0].Width, m_clImageTexture.m_sRects[0].Height );
				}
				else {
					m_clImage.Rect = new Rectangle( 0, 0, (int)( (Vector2) m_sImageSize ).X, (int)( (Vector2) m_sImageSize ).Y );
				}

				LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clImage );
				clCell.m_iBorderTop = 5;
				m_clLytContents.AddCell( clCell );

				// text
	            m_clTbText = new TextBox();
				m_clTbText.Init( m_strText,
									m_sTextFont,
									Color.Black,
									Color.Transparent,
									13, BUTTONS_BOTTOM_OFFSET, BUTTONS_BOTTOM_OFFSET, 20,
                                    ETextAlignmentV.ALIGN_CENTERED,
                                    ETextAlignmentH.ALIGN_CENTERED,
                                    true );
                // The text wraps to the narrowed main layout width, and the box grows only in
                // height.
                m_clTbText.FitHeightToContents( m_clLytMain.Width );

				clCell = LinearLayout.CreateDefaultCell( m_clTbText );
				m_clLytContents.AddCell( clCell );

				m_clLytContents.FitSizeToContents();
			}

			// add
			LinearLayout.SCell clCell2 = LinearLayout.CreateDefaultCell( m_clLytContents );
			m_clLytMain.AddCell( clCell2 );
		}
		else {
	        m_clTbText = new TextBox();
			m_clTbText.Init( m_strText,
								m_sTextFont,
								Color.Black,
								Color.Transparent,
								13, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET,
                                ETextAlignmentV.ALIGN_CENTERED,
                                ETextAlignmentH.ALIGN_LEFT,
                                true );
            m_clTbText.FitHeightToContents( m_clLytMain.Width );

			LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clTbText );
			clCell.m_iBorderBottom = 13;
	        m_clLytMain.AddCell( clCell );
		}

		// create buttons
		m_clLytButtons = CreateButtonsLayout( m_eButtons , 0, 0 );
		m_clLytButtons.FitSizeToContents();
		LinearLayout.SCell clCell3 = LinearLayout.CreateDefaultCell( m_clLytButtons );
		clCell3.m_iBorderBottom = BUTTONS_BOTTOM_OFFSET;
		m_clLytMain.AddCell( clCell3 );

		m_clLytMain.FitHeightToContents();

		// restrict height (320 pixel allowed)
		if( m_clLytMain.Height > GUI.NATIVE_RESOLUTION_Y ) {
			Rectangle sRect = m_clTbText.Rect;
			sRect.Height = GUI.NATIVE_RESOLUTION_Y - m_clLytCaption.Height - m_clLytButtons.Height - BUTTONS_BOTTOM_OFFSET;
			m_clTbText.Rect = sRect;
			m_clLytMain.FitHeightToContents();
		}

		Rectangle clRect = m_clLytMain.Rect;
		// Centres the finished box within the panel both ways, then relays out its cells at the
		// new position.
		Graphic.AlignInRect( ref clRect, m_clMasterTransform.Rect, Graphic.EAlignmentV.ALIGN_CENTERED, Graphic.EAlignmentH.ALIGN_CENTERED, 0, 0 );
		m_clLytMain.Rect = clRect;
		m_clLytMain.RecalcLayout();
	}

	protected TextButton CreateTextButton( string strText )
	{
	    TextButton clButton = new TextButton();
		// White text with 20-pixel side and 10-pixel vertical padding on the shared text-button
		// textures; FitSizeToContents then sizes the button around its label.
		clButton.Init( strText, m_sButtonFont, Color.White, Color.White, 20, BUTTONS_BOTTOM_OFFSET, 20, BUTTONS_BOTTOM_OFFSET, ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED, false );
		clButton.SetTexture( Button.EVisualStates.VsInactive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsInactive ) );
		clButton.SetTexture( Button.EVisualStates.VsActive, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsActive ) );
		clButton.SetTexture( Button.EVisualStates.VsDisabled, TextureManager.GetTextButtonBackground( Button.EVisualStates.VsDisabled ) );
        clButton.FitSizeToContents();
        clButton.OnClick += this.OnButtonClick;
        
		return clButton;
	}

	/// <summary>
	/// Returns a horizontal row for the given button set, or null for a value the switch does not
	/// list. Two-button rows put the first button right-aligned and the second left-aligned, so
	/// they meet in the middle with a 10-pixel gap; in the three-button row the middle one is
	/// centred with a border on both sides.
	/// </summary>
	protected LinearLayout CreateButtonsLayout( EButtons eButtons, int iWidth, int iHeight )
	{
		LinearLayout clLytButtons = null;

        switch( eButtons ) {
            case EButtons.BUTTONS_OK:
                {
                    // create layout
                    clLytButtons = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight );

                    // create buttons
                    string strText = Translations.GetString( "IDS_OK" );
                    if( ( m_arCustomButtonTexts != null ) &&
                        ( m_arCustomButtonTexts.Length > 0 ) )
                    {
                        strText = m_arCustomButtonTexts[0];
                    }
                    m_clBtOk = CreateTextButton( strText );

                    // add buttons to layout
                    LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clBtOk );
                    clLytButtons.AddCell( clCell );
                }
                break;
            case EButtons.BUTTONS_OK_CANCEL:
                {
                    // create layout
                    clLytButtons = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight );

                    // create buttons
                    string strText2 = Translations.GetString( "IDS_OK" );
                    if( ( m_arCustomButtonTexts != null ) &&
                        ( m_arCustomButtonTexts.Length > 0 ) )
                    {
                        strText2 = m_arCustomButtonTexts[0];
                    }
                    m_clBtOk = CreateTextButton( strText2 );

                    // add buttons to layout
                    LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clBtOk );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
					clCell.m_iBorderRight = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );

                    // create buttons
                    string strText1 = Translations.GetString( "IDS_CANCEL" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 1 ) )
					{
						strText1 = m_arCustomButtonTexts[1];
					}
                    m_clBtCancel = CreateTextButton( strText1 );

                    // add buttons to layout
                    clCell = LinearLayout.CreateDefaultCell( m_clBtCancel );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
					clCell.m_iBorderLeft = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );
                }
                break;
            case EButtons.BUTTONS_YES_NO:
                {
                    // create layout
                    clLytButtons = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight );

                    // create buttons
                    string strText1 = Translations.GetString( "IDS_YES" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 0 ) )
					{
						strText1 = m_arCustomButtonTexts[0];
					}
                    m_clBtYes = CreateTextButton( strText1 );

                    // add buttons to layout
                    LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clBtYes );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
					clCell.m_iBorderRight = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );

                    // create buttons
                    string strText = Translations.GetString( "IDS_NO" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 1 ) )
					{
						strText = m_arCustomButtonTexts[1];
					}
                    m_clBtNo = CreateTextButton( strText );

                    // add buttons to layout
                    clCell = LinearLayout.CreateDefaultCell( m_clBtNo );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
					clCell.m_iBorderLeft = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );
                }
                break;
            case EButtons.BUTTONS_YES_NO_CANCEL:
                {
                    // create layout
                    clLytButtons = new LinearLayout( LinearLayout.EType.TYPE_HORIZONTAL, iWidth, iHeight );

                    // create buttons
                    string strText2 = Translations.GetString( "IDS_YES" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 0 ) )
					{
						strText2 = m_arCustomButtonTexts[0];
					}
                    m_clBtYes = CreateTextButton( strText2 );

                    // add buttons to layout
                    LinearLayout.SCell clCell = LinearLayout.CreateDefaultCell( m_clBtYes );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_RIGHT;
					clCell.m_iBorderRight = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );

                    // create buttons
                     string strText = Translations.GetString( "IDS_NO" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 1 ) )
					{
						strText = m_arCustomButtonTexts[1];
					}
                    m_clBtNo = CreateTextButton( strText );

                    // add buttons to layout
                    clCell = LinearLayout.CreateDefaultCell( m_clBtNo );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_CENTERED;
					clCell.m_iBorderLeft = BUTTON_SPACING;
					clCell.m_iBorderRight = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );

                    // create buttons
                    string strText1 = Translations.GetString( "IDS_CANCEL" );
					if( ( m_arCustomButtonTexts != null ) &&
						( m_arCustomButtonTexts.Length > 2 ) )
					{
						strText1 = m_arCustomButtonTexts[2];
					}
                    m_clBtCancel = CreateTextButton( strText1 );

                    // add buttons to layout
                    clCell = LinearLayout.CreateDefaultCell( m_clBtCancel );
                    clCell.m_eVAlignment = Graphic.EAlignmentV.ALIGN_CENTERED;
                    clCell.m_eHAlignment = Graphic.EAlignmentH.ALIGN_LEFT;
					clCell.m_iBorderLeft = BUTTON_SPACING;
                    clLytButtons.AddCell( clCell );
                }
                break;
        }

		return clLytButtons;
	}

	public override void Close( ControlPanel.ECloseCode eCloseCode = ControlPanel.ECloseCode.CLOSE_CODE_OK )
	{
		// base
		base.Close( eCloseCode );

		// start anim 
		m_clTrfmBackground.StartTrack( ANIM_BG_FADE_OUT );

		// Cleared so labels set for this box do not carry over if buttons are rebuilt.
		m_arCustomButtonTexts = null;
	}

	protected void OnButtonClick( Button clSender )
	{
		// Compared by reference; fields for buttons of sets that were not built stay null and do
		// not match the sender.
		if( m_clBtOk == clSender ) {
			Close( ControlPanel.ECloseCode.CLOSE_CODE_OK );
		}
		else if( m_clBtCancel == clSender ) {
			Close( ControlPanel.ECloseCode.CLOSE_CODE_CANCEL );
        }
		else if( m_clBtYes == clSender ) {
			Close( ControlPanel.ECloseCode.CLOSE_CODE_YES );
        }
		else if( m_clBtNo == clSender ) {
			Close( ControlPanel.ECloseCode.CLOSE_CODE_NO );
        }
	}
} // class MessageBox
} // VellaVo
