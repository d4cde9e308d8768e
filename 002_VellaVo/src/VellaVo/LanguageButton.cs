using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using BF_Graphic;
using BF_GUI;

namespace VellaVo
{
  /// <summary>
  /// Realisiert einen Button für die Sprachauswahl im OptionsMenu.
  /// </summary>
  internal class LanguageButton : Button
  {
    #region private attributes

    LinearLayout m_clLytMain;
    Image m_clImgIcon;
    TextBox m_clTbText;

    #endregion

    #region constructor

    /// <summary>
    /// Setzt Hintergrund und Farben für alle Zustände des Buttons.
    /// </summary>
    public LanguageButton()
    {
      // All three states share one background, so only the tint set below tells the pressed state
      // apart from the others.
      SetTexture( EVisualStates.VsInactive, TextureManager.GetBackground() );
      SetTexture( EVisualStates.VsActive, TextureManager.GetBackground() );
      SetTexture( EVisualStates.VsDisabled, TextureManager.GetBackground() );
      SetColor( EVisualStates.VsInactive, Color.White );
      SetColor( EVisualStates.VsActive, Color.LightGray );
      SetColor( EVisualStates.VsDisabled, Color.White );
    }

    #endregion

    #region public attributes

    /// <summary>
    /// Das Rechteck des Panels, wird skaliert falls ApplyScaleFactors aufgerufen wird. Bestimmt meistens auch die Position/Das Layout für die im Panel enthaltenen Controls.
    /// </summary>
    public override Rectangle Rect
    {
      get
      {
        return base.Rect;
      }
      set
      {
        base.Rect = value;

        // The layout exists only after Init, so a Rect set before that is kept on the base alone.
        if ( m_clLytMain != null )
        {
          m_clLytMain.Rect = value;
        }
      }
    }
    #endregion

    #region public methods

    /// <summary>
    /// Skaliert das Control und alle dem Control zugehörigen internen Controls / Daten anhand der angegebenen Koeffizienten.
    /// </summary>
    /// <param name="fScaleX">Skalierung entlang der X-Achse.</param>
    /// <param name="fScaleY">Skalierung entlang der Y-Achse.</param>
    public override void ApplyScaleFactors( float fScaleX, float fScaleY )
    {
      // Scales the own rectangle through base.Rect so the override does not push it into the
      // layout, which then scales itself. Init must have run first, because the layout is used
      // here without a null check. Example: X 15 at scale 1.5 gives 22.5, which rounds away from
      // zero to 23.
      Rectangle sLocalRect = base.Rect;
      sLocalRect.X = (int)Math.Round( sLocalRect.X * fScaleX, MidpointRounding.AwayFromZero );
      sLocalRect.Y = (int)Math.Round( sLocalRect.Y * fScaleY, MidpointRounding.AwayFromZero );
      sLocalRect.Width = (int)Math.Round( sLocalRect.Width * fScaleX, MidpointRounding.AwayFromZero );
      sLocalRect.Height = (int)Math.Round( sLocalRect.Height * fScaleY, MidpointRounding.AwayFromZero );
      base.Rect = sLocalRect;

      m_clLytMain.ApplyScaleFactors( fScaleX, fScaleY );
    }

    /// <summary>
    /// Initialisiert den Button mit einer Sprache.
    /// </summary>
    public void Init( Translations.ELanguage eLanguage )
    {
      FontID enuFntButtonText = new FontID( Font.GAME_12_BOLD, 1.0f );

      m_clLytMain = new LinearLayout( LinearLayout.EType.TYPE_VERTICAL, 0, 0 );
      // The layout, icon and text are not hitable, so touches land on the button itself.
      m_clLytMain.Hitable = false;

      m_clImgIcon = new Image();
      m_clImgIcon.Color = Color.White;
      TileTexture clTextureLanguage = TextureManager.GetTexture( eLanguage );
      m_clImgIcon.SetTexture( clTextureLanguage );
      // The icon takes the size of the first tile of the language texture.
      m_clImgIcon.Rect = new Rectangle( 0, 0, clTextureLanguage.m_sRects[0].Width, clTextureLanguage.m_sRects[0].Height );
      m_clImgIcon.Hitable = false;
      LinearLayout.SCell sCellIcon = LinearLayout.CreateDefaultCell( m_clImgIcon );
      sCellIcon.m_iBorderTop = 10;
      sCellIcon.m_iBorderBottom = 10;
      sCellIcon.m_iBorderLeft = 10;
      sCellIcon.m_iBorderRight = 10;
      m_clLytMain.AddCell( sCellIcon );

      m_clTbText = new TextBox();
      m_clTbText.Init( Translations.GetTranslatedLanguageName( eLanguage ), enuFntButtonText, Color.Black, Color.Transparent, 10, 0, 10, 0, ETextAlignmentV.ALIGN_CENTERED, 
                       ETextAlignmentH.ALIGN_CENTERED, true );
      m_clTbText.FitSizeToContents();
      m_clTbText.Hitable = false;

      LinearLayout.SCell sCellText = LinearLayout.CreateDefaultCell( m_clTbText );
      sCellText.m_iBorderBottom = 10;
      m_clLytMain.AddCell( sCellText );

      AddChild( m_clLytMain );

      // Sizes the button to its layout, so every cell must be added before this call.
      FitSizeToContents();
    }

    /// <summary>
    /// Ist für das Rendering von Panel-Objekten zuständig.
    /// </summary>
    /// <param name="clSpriteBatch">SpriteBatch-Objekt über welchen dieses Panel und alle Unterpanel/Control-Objekte gerendet werden sollen.</param>
    /// <param name="sBlendColor">Eine Farbe welche auf die Texturen an zu passender Stelle aufmultipliziert wird. Wird z.B. benutzt um den Alphawert für alle Texturen in diesem Panel sowie dessen Unterpaneln und Controls zu setzen.</param>
    public override void Render( SpriteBatch clSpriteBatch, Color sBlendColor )
    {
      // Children are drawn after the base call, so they sit above whatever the base draws. Nothing
      // is drawn for them while the button is invisible.
      base.Render( clSpriteBatch, sBlendColor );

      if ( m_bVisible )
      {
        for ( int i = 0; i < m_children.Count; ++i )
        {
          m_children[i].Render( clSpriteBatch, sBlendColor );
        }
      }
    }

    /// <summary>
    /// Passt die Größe des Panels bzw. dessen Kindkomponenten an deren Größe an.
    /// </summary>
    public override void FitSizeToContents()
    {
      // Order matters: measure the layout, place its cells, then copy its rectangle. The Rect
      // setter hands that same rectangle back to the layout.
      m_clLytMain.FitSizeToContents();
      m_clLytMain.RecalcLayout();
      Rect = m_clLytMain.Rect;
    }

    #endregion
  }
}
