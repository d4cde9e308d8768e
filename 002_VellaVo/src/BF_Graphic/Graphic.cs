using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BF_Graphic
{
  /// <summary>
  /// Klasse die per render loop die grafischen Objekte behandelt.
  /// </summary>
  internal class Graphic
  {
    #region public member types

    /// <summary>
    /// Aufzählung der verschiedenen horizontalen Ausrichtungsmöglichkeiten.
    /// </summary>
    public enum EAlignmentH
    {
      ALIGN_LEFT = 0,
      ALIGN_CENTERED,
      ALIGN_RIGHT
    };

    /// <summary>
    /// Aufzählung der verschiedenen vertikalen Ausrichtungsmöglichkeiten.
    /// </summary>
    public enum EAlignmentV
    {
      ALIGN_TOP = 0,
      ALIGN_CENTERED,
      ALIGN_BOTTOM
    };

    /// <summary>
    /// Die Text-Ausrichtungen BF_Graphic.ETextAlignmentV unter dem Namen Graphic.ETextAlignmentV.
    /// </summary>
    public static class ETextAlignmentV
    {
      /// <summary>
      /// Only the listed alignments are available under this name.
      /// </summary>
      public const BF_Graphic.ETextAlignmentV ALIGN_CENTERED = BF_Graphic.ETextAlignmentV.ALIGN_CENTERED;
    };

    /// <summary>
    /// Die Text-Ausrichtungen BF_Graphic.ETextAlignmentH unter dem Namen Graphic.ETextAlignmentH.
    /// </summary>
    public static class ETextAlignmentH
    {
      public const BF_Graphic.ETextAlignmentH ALIGN_LEFT = BF_Graphic.ETextAlignmentH.ALIGN_LEFT;
      public const BF_Graphic.ETextAlignmentH ALIGN_CENTERED = BF_Graphic.ETextAlignmentH.ALIGN_CENTERED;
    };

    #endregion

    #region private attributes

    private static GraphicsDevice s_clGraphicsDevice = null;
    private static Rectangle s_sScissorRect = Rectangle.Empty;
    private static Texture2D s_clColorTexture = null;

    #endregion

    #region public properties

    /// <summary>
    /// Ist der Scissortest für das Rechteck aktiviert?
    /// </summary>
    public static bool ScissorRectEnabled 
    { 
      get 
      {
        return s_clGraphicsDevice.RasterizerState.ScissorTestEnable;
      }
      set 
      {
        EnableScissorRect( value );
      }
    }

    /// <summary>
    /// Das für den Scissortest benutzte Rechteck. Nur aktiv wenn der Scissortest mit ingame.graphic.ScissorRectEnabled aktiviert wird.
    /// </summary>
    public static Rectangle ScissorRect
    {
      get
      {
        return s_sScissorRect;
      }
      set
      {
        // The value is also kept in s_sScissorRect, which is what the getter returns.
        s_clGraphicsDevice.ScissorRectangle = value;
        s_sScissorRect = value;
      }
    }

    #endregion

    #region public methods

    /// <summary>
    /// initialisiert den Graphic-Manager.
    /// </summary>
    /// <param name="clGraphicsDevice">GraphicsDevice-Objekt das benutzt werden soll.</param>
    public static void Init( GraphicsDevice clGraphicsDevice )
    {
      // Must be called before any other member, because they all use the device or the color
      // texture without checking.
      s_clGraphicsDevice = clGraphicsDevice;

      // Dieses 1x1-Pixel Texture wird zum Zeichnen von Linien benutzt
      s_clColorTexture = new Texture2D( clGraphicsDevice, 1, 1, false, SurfaceFormat.Color );
      // The pixel is white, so SpriteBatch tinting produces exactly the requested color.
      s_clColorTexture.SetData<Color>( new Color[] { Color.White } );
    }
    
    /// <summary>
    /// gibt den belegten Speicher frei.
    /// </summary>
    public static void Release()
    {
      // After this, DrawLine cannot be used until Init runs again.
      s_clColorTexture.Dispose();
    }

    /// <summary>
    /// löscht den Bildschirm
    /// </summary>
    /// <param name="sColor">Farbe mit der der Bildschirm gelöscht werden soll.</param>
    public static void Clear(Color sColor)
    {
      s_clGraphicsDevice.Clear(sColor);
    }

    /// <summary>
    /// zeichnet eine Linie von sStart nach sEnd
    /// </summary>
    /// <param name="clSpriteBatch">SpriteBatch-Objekt um die Linie zu rendern.</param>
    /// <param name="sStart">Start-Vektor der Linie.</param>
    /// <param name="sEnd">End-Vektor der Linie.</param>
    /// <param name="fLineWidth">Breite der Linie.</param>
    /// <param name="sColor">Farbe der Linie.</param>
    public static void DrawLine( SpriteBatch clSpriteBatch, Vector2 sStart, Vector2 sEnd, float fLineWidth, Color sColor )
    {   
	    // Stretches the 1x1 texture to length by width and rotates it about its top-left corner.
	    // The line therefore starts exactly at sStart, and its width extends to one side of it.
	    // Example: (0,0) to (3,4) gives length 5 and angle atan2(4,3), about 0.93 radians.
	    float fAngle = (float)Math.Atan2( (sEnd.Y - sStart.Y), (sEnd.X - sStart.X) );
	    float fLength = Vector2.Distance(sStart,sEnd);

	    clSpriteBatch.Draw( s_clColorTexture, sStart, null, sColor, fAngle, Vector2.Zero, new Vector2(fLength, fLineWidth), SpriteEffects.None, 0.0f );
    }

    /// <summary>
    /// wird von der Grafik-API aufgerufen wenn das Device zerstört wird und wieder erstellt werden muss. Bei direct3d(android) ist dies z.B. der Fall wenn das GraphicsDevice wiederhergestellt wird.
    /// </summary>
    public static void OnDeviceReset()
    {
      // Texture contents can be lost with the device, so the white pixel is written again.
      RestoreColorTexture();
    }

    /// <summary>
    /// Aktiviert oder deaktiviert das Scissor Rect.
    /// </summary>
    /// <param name="bEnable">Ist true falls das Scissor Rect aktiviert werden soll.</param>
    public static void EnableScissorRect( bool bEnable )
    {
      // Replaces the whole rasterizer state, so every other rasterizer setting returns to its
      // default.
      s_clGraphicsDevice.RasterizerState = new RasterizerState() { ScissorTestEnable = bEnable };
    }

    /// <summary>
    /// Aligned ein Rechteck innerhalb eines anderen.
    /// </summary>
    /// <param name="clRect">Das Rechteck, welches gekleint werden soll.</param>
    /// <param name="clTargetRect">Das Zielrecheteck in welchem das andere Rechteck gekleint werden soll.</param>
    /// <param name="eVAlignment">Vertikale Ausrichtung an clTargetRect.</param>
    /// <param name="eHAlignment">Horizontale Ausrichtung an clTargetRect.</param>
    /// <param name="iVOffsetAfterAlign">Pixel die an die vertikale Ausrichtung angehängt werden.</param>
    /// <param name="iHOffsetAfterAlign">Pixel die an die horizontale Ausrichtung angehängt werden.</param>
    public static void AlignInRect( ref Rectangle clRect, Rectangle clTargetRect, EAlignmentV eVAlignment, EAlignmentH eHAlignment, int iVOffsetAfterAlign = 0, int iHOffsetAfterAlign = 0 )
    {
      switch ( eVAlignment )
      {
      case EAlignmentV.ALIGN_TOP:
        clRect.Y = clTargetRect.Top;
        break;
      case EAlignmentV.ALIGN_CENTERED:
        // Integer division: Top 10, Height 100 and a rect height of 31 give 10 + 69 / 2 = 44. A
        // rect larger than the target gets a negative difference and overhangs both sides. Only X
        // and Y change; the size is kept.
        clRect.Y = clTargetRect.Top + ( clTargetRect.Height - clRect.Height ) / 2;
        break;
      case EAlignmentV.ALIGN_BOTTOM:
        clRect.Y = clTargetRect.Bottom - clRect.Height;
        break;
      }

      switch ( eHAlignment )
      {
      case EAlignmentH.ALIGN_LEFT:
        clRect.X = clTargetRect.Left;
        break;
      case EAlignmentH.ALIGN_CENTERED:
        clRect.X = clTargetRect.Left + ( clTargetRect.Width - clRect.Width ) / 2;
        break;
      case EAlignmentH.ALIGN_RIGHT:
        clRect.X = clTargetRect.Right - clRect.Width;
        break;
      }

      // Offsets are added after alignment, so they shift the aligned position in every mode.
      clRect.X += iHOffsetAfterAlign;
      clRect.Y += iVOffsetAfterAlign;
    }

    /// <summary>
    /// Zerlegt eine Matrix in Position, Rotation und Skalierung.
    /// </summary>
    /// <param name="matrix">Die zu zerlegende Matrix.</param>
    /// <param name="position">Ergebnisvektor welcher die Position in der Matrix enthält.</param>
    /// <param name="rotation">Die Rotation welche aus der Matrix extrahiert wurde.</param>
    /// <param name="scale">Ergebnisvektor welcher die Skalierung in der Matrix enthält.</param>
    public static void DecomposeMatrix( ref Matrix matrix, out Vector2 position, out float rotation, out Vector2 scale )
    {
      Vector3 scale3;
      Vector3 translation3;
      Quaternion rotation4;

      matrix.Decompose( out scale3, out rotation4, out translation3 );

      position = new Vector2( translation3.X, translation3.Y );

      // The angle is read from where the rotation sends the X axis, so only rotation in the XY
      // plane survives. The Z parts of position and scale are dropped.
      Vector2 v = Vector2.Transform( Vector2.UnitX, rotation4 );
      rotation = (float)Math.Atan2( v.Y, v.X );

      scale = new Vector2( scale3.X, scale3.Y );
    }

    /// <param name="iRadius">Radius der zu erstellenden Texture.</param>
    /// <param name="bInvertedAlpha">Soll ein Ausschnitt erstellt/gezeigt werden</param>
    /// <returns>null falls es beim Erstellen einen Fehler gab.</returns>
    public static Texture2D CreateCircleTexture( int iRadius, bool bInvertedAlpha = false )
    {
      int iSize = iRadius * 2;

      Texture2D clTexture = new Texture2D( s_clGraphicsDevice, iSize, iSize, false, SurfaceFormat.Color );
      
      if ( clTexture == null )
      {
        return null;
      }

      ApplyCircleTextureData( clTexture, iRadius, bInvertedAlpha );
      
      return clTexture;
    }

    /// <summary>
    /// Erstellt die grafischen Daten für den Kreis.
    /// </summary>
    /// <param name="clTexture">Das Texture-Objekt in welches die Daten kopiert werden sollen.</param>
    /// <param name="iRadius">Der Radius des Kreises.</param>
    /// <param name="bInvertedAlpha">Ob der Kreis innerhalb oder außerhalb weiß sein soll.</param>
    public static void ApplyCircleTextureData( Texture2D clTexture, int iRadius, bool bInvertedAlpha = false )
    {
      int iSize = iRadius * 2;
      int iHalfWidth = iRadius;
      int iHalfHeight = iRadius;

      Color[] sData = new Color[iSize * iSize];
      float fAlpha = 0.0f;

      for ( int iWidth = 0; iWidth < iSize; iWidth++ )
      {
        for ( int iHeight = 0; iHeight < iSize; iHeight++ )
        {
          // Row-major: pixel (x, y) is at y * size + x, the order SetData expects.
          int iIndex = iHeight * iSize + iWidth;

          int iDistanceX = iWidth - iHalfWidth;
          int iDistanceY = iHeight - iHalfHeight;

          float fDistance = (float)Math.Sqrt( (double)( ( iDistanceX * iDistanceX ) + ( iDistanceY * iDistanceY ) ) );

          fAlpha = 0.0f;

          // Alpha is fully opaque up to 80% of the radius, then falls linearly to 0 at the edge.
          // Example: radius 10 and distance 9 give normalized 0.9 and alpha (1 - 0.9) / 0.2 = 0.5.
          // Pixels beyond the radius stay at 0.
          if ( fDistance <= iRadius )
          {
            float fNormalizedDistance = fDistance / (float)iRadius;
            
            if ( fNormalizedDistance < 0.8f )
            {
              fAlpha = 1.0f;
            }
            else
            {
              fAlpha = ( 1.0f - fNormalizedDistance ) / 0.2f;
            }
          }

          if ( bInvertedAlpha )
          {
            // Multiplying White scales all four channels, so the color is premultiplied. Inverted
            // mode makes the centre transparent and the surroundings opaque.
            sData[iIndex] = Color.White * ( 1.0f - fAlpha );
          }
          else
          {
            sData[iIndex] = Color.White * fAlpha;
          }
        }
      }

      // clTexture must be exactly 2 * iRadius pixels square, because SetData needs the array to
      // match the texture size.
      clTexture.SetData<Color>( sData );
    }

    /// <summary>
    /// Erstellt ein Render-Target bzw. gibt null wenn das Erstellen nicht möglich ist.
    /// </summary>
    /// <param name="iWidth">Die Breite des zu erstellenden Render-Targets.</param>
    /// <param name="iHeight">Die Höhe des zu erstellenden Render-Targets.</param>
    /// <returns>Ein RenderTarget2D-Objekt oder null wenn das Render-Target nicht erstellt werden konnte.</returns>
    public static RenderTarget2D CreateRenderTarget( int iWidth, int iHeight )
    {
      // PreserveContents keeps what was drawn when another target is set. The target has no depth
      // buffer and no multisampling.
      return new RenderTarget2D( s_clGraphicsDevice, iWidth, iHeight, false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.PreserveContents );
    }

    /// <summary>
    /// Aktiviert das übergeben Target als aktives Render-Target.
    /// </summary>
    /// <param name="clRenderTarget">Das Render-Target welches aktiviert werden soll.</param>
    public static void SetRenderTarget( RenderTarget2D clRenderTarget )
    {
      // Passing null switches back to the back buffer.
      s_clGraphicsDevice.SetRenderTarget( clRenderTarget );
    }

    /// <summary>
    /// Setzt die Color-Mask für den aktiven Graphic-Device.
    /// </summary>
    public static void ColorMask( bool r, bool g, bool b, bool a )
    {
      s_clGraphicsDevice.ColorMask( r, g, b, a );
    }
    #endregion

    #region private methods
    
    /// <summary>
    /// Setzt die Farbe der internen graphic-Texture auf weiß (Farbeinstellungen gehen sonst verloren).
    /// </summary>
    private static void RestoreColorTexture()
    {
      s_clColorTexture.SetData<Color>( new Color[] { Color.White } );
    }

    #endregion
  };
}
