/*
 * Shows a horizontal strip of entries centred on a selected one, and lets the user drag the strip
 * and snap it to an entry. Each entry shrinks and fades linearly with its distance from the
 * strip's centre. Each added control is wrapped in its own Transform under one shared slide
 * Transform, which sits inside a ClipRect that is this control's only direct child. Dragging moves
 * the slide Transform's X, and MoveEntries re-lays out every entry from that offset. On release,
 * DoSnap animates the offset so the biggest entry lands at the centre; when that animation
 * finishes, the target becomes the selected entry, the offset returns to 0 and OnSelect fires.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using BF_Graphic;

namespace BF_GUI
{
	internal class SlideSelection : Control
	{
		/// <summary>
		/// Raised after a snap animation completes, with the new selection already stored in Entry.
		/// </summary>
		public delegate void OnSelectEvent( SlideSelection clSender );

		public event OnSelectEvent OnSelect;

		/// <summary>
		/// Defaults: scale and alpha each fall to 0.5 at a distance of 64 from the centre, with no
		/// border between entries. The snap track is attached to the slide Transform here, so
		/// StartTrack(0) in DoSnap finds it.
		/// </summary>
		public SlideSelection()
		{
			m_clClipRect    = new ClipRect();
			m_clSlideTransform  = new Transform();
			m_clTrackStepTo         = new TrackedAnimation();

			m_fScaleRange       = 64.0f;
			m_fMinScaleValue    = 0.5f;
			m_fAlphaRange       = 64.0f;
			m_fMinAlphaValue    = 0.5f;
			m_bGesture          = false;
			m_bFocus            = false;
			m_iEntry            = 0;
			m_iEntryNext        = 0;
			m_iBorder           = 0;

			m_clTrackStepTo.OnFinished += new TrackedAnimation.OnFinishedEvent( this.OnFinishedEvent );
			
			m_clSlideTransform.AddTrack( m_clTrackStepTo );
			m_clClipRect.AddChild( m_clSlideTransform );
			base.AddChild( m_clClipRect );
		}

		/// <summary>
		/// Builds the same tree as the parameterless constructor, with the layout values supplied;
		/// Rect is assigned last, which also sizes the clip rect.
		/// </summary>
		public SlideSelection( Rectangle clipRect, float fScaleRange, float fMinScaleValue, float fAlphaRange, float fMinAlphaValue, int iBorder )
		{
			m_clClipRect    = new ClipRect();
			m_clSlideTransform  = new Transform();
			m_clTrackStepTo         = new TrackedAnimation();

			m_fScaleRange       = fScaleRange;
			m_fMinScaleValue    = fMinScaleValue;
			m_fAlphaRange       = fAlphaRange;
			m_fMinAlphaValue    = fMinAlphaValue;
			m_bGesture          = false;
			m_bFocus            = false;
			m_iEntry            = 0;
			m_iEntryNext        = 0;
			m_iBorder           = iBorder;

			m_clTrackStepTo.OnFinished += new TrackedAnimation.OnFinishedEvent( this.OnFinishedEvent );
			
			m_clSlideTransform.AddTrack( m_clTrackStepTo );
			m_clClipRect.AddChild( m_clSlideTransform );
			base.AddChild( m_clClipRect );

			Rect = clipRect;
		}

		/// <summary>
		/// Reconfigures after construction; the layout is recomputed at once, so existing entries
		/// take the new scale, alpha and border values.
		/// </summary>
		public void Init( Rectangle clipRect, float fScaleRange, float fMinScaleValue, float fAlphaRange, float fMinAlphaValue, int iBorder )
		{
			Rect                = clipRect;
			
			m_fScaleRange       = fScaleRange;
			m_fMinScaleValue    = fMinScaleValue;
			m_fAlphaRange       = fAlphaRange;
			m_fMinAlphaValue    = fMinAlphaValue;
			m_iBorder           = iBorder;
			MoveEntries();
		}
		
		public virtual int Entry
		{
			get { return m_iEntry; }
			// Indices outside the current entries are ignored, so setting Entry before any
			// AddChild has no effect. Both indices are set, so a snap finishing afterwards commits
			// this value.
			set 
			{
				// Check Bounds
				if( value < 0 || value >= m_clSlideTransform.ChildCount )
					return;
				
				m_iEntry        = value;
				m_iEntryNext    = value;
				
				MoveEntries();
			}
		}

		public override Rectangle Rect
		{
			get { return base.Rect; }
			// The clip rect is kept equal to the control's own rect.
			set
			{
				base.Rect           = value;
				m_clClipRect.Rect   = value;
			}
		}
		
		/// <summary>
		/// Wraps the control in a Transform with the control's rect and an origin at that rect's
		/// centre, so the scaling from MoveEntries shrinks the entry about its middle; e.g. a rect
		/// (10, 20, 100, 50) gives origin (60, 45).
		/// </summary>
		public override void AddChild( Control clChild )
		{
			Transform transform     = new Transform();

			transform.Rect = clChild.Rect;
			transform.Origin = new Vector2( transform.Rect.X + transform.Rect.Width / 2, transform.Rect.Y + transform.Rect.Height / 2 );
			transform.AddChild( clChild );
			
			m_clSlideTransform.AddChild( transform );
			MoveEntries();
		}

		/// <summary>
		/// Scales the control's own rect through base.Rect, because the clip rect is scaled by its
		/// own ApplyScaleFactors below. The border and the scale range follow the X factor only,
		/// and the alpha range is left unchanged. Each wrapper copies ForceUniformScale from its
		/// entry before the clip rect is scaled, and wrapper origins are recomputed afterwards from
		/// the scaled rects.
		/// </summary>
		public override void ApplyScaleFactors( float fScaleX, float fScaleY )
		{
			Rectangle tmp;

			tmp = Rect;
			tmp.X       = (int)Math.Round(tmp.X * fScaleX, MidpointRounding.AwayFromZero);
			tmp.Y       = (int)Math.Round(tmp.Y * fScaleY, MidpointRounding.AwayFromZero);
			tmp.Width   = (int)Math.Round(tmp.Width * fScaleX, MidpointRounding.AwayFromZero);
			tmp.Height  = (int)Math.Round(tmp.Height * fScaleY, MidpointRounding.AwayFromZero);
			base.Rect   = tmp;

			m_iBorder      = (int)Math.Round(m_iBorder * fScaleX, MidpointRounding.AwayFromZero);

			for( int i = 0 ; i < m_clSlideTransform.ChildCount ; i++ )
			{
				Transform child = (Transform)m_clSlideTransform.GetChild( i );
				child.ForceUniformScale = child.GetChild(0).ForceUniformScale;
			}

			m_clClipRect.ApplyScaleFactors( fScaleX, fScaleY );

			// The slide Transform loses any horizontal offset and is placed at the clip rect's
			// top.
			m_clSlideTransform.Position   = new Vector2( 0.0f, m_clClipRect.Rect.Y );

			for( int i = 0 ; i < m_clSlideTransform.ChildCount ; i++ )
			{
				Transform child = (Transform)m_clSlideTransform.GetChild( i );
				child.Origin = new Vector2( child.Rect.X + child.Rect.Width / 2, child.Rect.Y + child.Rect.Height / 2 );
			}
			
			m_fScaleRange       *= fScaleX;

			MoveEntries();
		}
		
		/// <summary>
		/// While the snap track moves the slide Transform, the layout is recomputed every frame, so
		/// scale and alpha follow the moving offset.
		/// </summary>
		public override void Update( float fElapsedTime )
		{
			base.Update( fElapsedTime );
			
			if( m_clTrackStepTo.IsRunning() )
				MoveEntries();
		}

		/// <summary>
		/// Only the first touch is considered, and a press on this control gives it the focus
		/// needed to read gestures. Outside a drag, input goes to the selected entry only, and only
		/// when the touch hit something. During a drag, the selected entry gets input with a local
		/// hit control preset to this, so the caller's hit control is left untouched. A release
		/// during a drag snaps to the entry that is currently biggest.
		/// </summary>
		public override void UpdateInput( TouchCollection clCurTouchState, ref Control clHitCtrl ) 
		{
			Control hit = null;

			if( 0 < clCurTouchState.Count )
			{
				HitTest( ref hit, clCurTouchState[0].Position );

				if( hit == this )
				{
					if( TouchLocationState.Pressed == clCurTouchState[0].State )
						m_bFocus = true;
				}

				if( !m_bGesture )
				{
					if( hit != null )
					{
						Transform child = (Transform)m_clSlideTransform.GetChild( m_iEntry );

						child.UpdateInput( clCurTouchState, ref clHitCtrl );
					}
				}
				else
				{
					hit = this;
					Transform child = (Transform)m_clSlideTransform.GetChild( m_iEntry );

					child.UpdateInput( clCurTouchState, ref hit );
				
					if( TouchLocationState.Released == clCurTouchState[0].State )
					{
						DoSnap( CalcBiggestEntry() );
						m_bGesture  = false;
					}
				}	
			}

			if ( m_bFocus )
			{
				// Every queued gesture is read and so removed from the queue. Only horizontal
				// drags act: each shifts the strip by its X delta and marks a drag in progress.
				while (TouchPanel.IsGestureAvailable)
				{
					GestureSample gesture = TouchPanel.ReadGesture();

					switch( gesture.GestureType )
					{
						case GestureType.HorizontalDrag:

						m_clSlideTransform.Position   = new Vector2( m_clSlideTransform.Position.X + gesture.Delta.X, m_clSlideTransform.Position.Y );
						MoveEntries();
						m_bGesture = true;
						break;
					}
				}
			}

			// Focus is cleared only after this frame's gestures have been applied.
			if( 0 < clCurTouchState.Count )
			{
				if( TouchLocationState.Released == clCurTouchState[0].State )
				{
					m_bFocus = false;
				}
			}

		}
		
		/// <summary>
		/// Delegates the batch begin and end to the parent when there is one.
		/// </summary>
		public override void BeginRender( SpriteBatch clSpriteBatch )
		{
			if( m_parent != null )
				m_parent.BeginRender( clSpriteBatch );
		}
		
		public override void EndRender( SpriteBatch clSpriteBatch )
		{
			if( m_parent != null )
				m_parent.EndRender( clSpriteBatch );
		}

		public override void Render( SpriteBatch clSpriteBatch, Color sBlendColor )
		{
			// The clip rect holds the whole strip, so drawing it draws every entry.
			m_clClipRect.Render( clSpriteBatch, sBlendColor );
		}

		public int GetEntryCount()
		{
			if( m_clSlideTransform != null )
				return m_clSlideTransform.ChildCount;

			return 0;
		}

		/// <summary>
		/// Returns the control that was passed to AddChild, unwrapped from its Transform, or null
		/// when the index is out of range.
		/// </summary>
		public Control GetEntryCtrl( int iEntry )
		{
			if( iEntry >= 0 && iEntry < m_clSlideTransform.ChildCount )
			{
				Transform child = (Transform)m_clSlideTransform.GetChild( iEntry );

				return child.GetChild( 0 );
			}

			return null;
		}

		/// <summary>
		/// The selected entry sits at the centre X of Rect (integer division), at half the rect's
		/// height. Each neighbour moves on from the previous one by half of (previous width +
		/// border) times the previous scale, then by half its own scaled width, so scaled entries
		/// sit side by side with a scaled gap. Scale and alpha come from each entry's distance to
		/// the centre once the slide offset is added.
		/// </summary>
		private void MoveEntries()
		{
			// Check Bounds
			if( m_iEntry < 0 || m_iEntry >= m_clSlideTransform.ChildCount )
				return;

			float fCentre     = Rect.X + Rect.Width / 2;

			// Top Child
			float fTop          = fCentre;
			float fOriginalTop  = fTop;
			float fScaleTop     = 1.0f;
			Transform child      = (Transform)m_clSlideTransform.GetChild( m_iEntry );

			child.Position    = new Vector2( fTop, Rect.Height / 2 );

			// With the entry at fCentre, this distance is just the absolute slide offset; an
			// offset of 16 with range 64 and minimum 0.5 gives scale 0.875.
			fScaleTop   = CalcScaleFactor( m_fScaleRange, Math.Abs( fCentre - (m_clSlideTransform.Position.X + child.Position.X) ) );
			child.Scale = new Vector2( fScaleTop, fScaleTop );
			// The alpha factor is the lerp weight from transparent to white, giving the entry's
			// opacity tint.
			child.BlendColor  = Color.Lerp( Color.Transparent, Color.White, CalcAlphaFactor( m_fAlphaRange, Math.Abs( fCentre - (m_clSlideTransform.Position.X + fTop ) ) ) );

			// Child before
			float fLast = fScaleTop;
			for( int i = m_iEntry - 1 ; i >= 0 ; i-- )
			{
				fTop     -= (child.Rect.Width + m_iBorder) * fScaleTop / 2;

				child       = (Transform)m_clSlideTransform.GetChild( i );
				// The left side passes a negative width, so the solved centre lies to the left of
				// the running edge fTop.
				fScaleTop   = CalcScaleFactor( m_clSlideTransform.Position.X, fCentre, fTop, -child.Rect.Width );
				fTop     -= child.Rect.Width * fScaleTop / 2;

				child.Scale       = new Vector2( fScaleTop, fScaleTop );
				child.Position    = new Vector2( fTop, Rect.Height / 2 );
				child.BlendColor  = Color.Lerp( Color.Transparent, Color.White, CalcAlphaFactor( m_fAlphaRange, Math.Abs( fCentre - (m_clSlideTransform.Position.X + fTop ) ) ) );
			}

			//Child after
			fTop     = fOriginalTop;
			fScaleTop   = fLast;
			child       = (Transform)m_clSlideTransform.GetChild( m_iEntry );
			for( int i = m_iEntry + 1 ; i < m_clSlideTransform.ChildCount ; i++ )
			{
				fTop     += (child.Rect.Width + m_iBorder) * fScaleTop / 2;

				child       = (Transform)m_clSlideTransform.GetChild( i );
				fScaleTop   = CalcScaleFactor( m_clSlideTransform.Position.X, fCentre, fTop, child.Rect.Width );
				fTop     += child.Rect.Width * fScaleTop / 2;

				child.Scale       = new Vector2( fScaleTop, fScaleTop );
				child.Position    = new Vector2( fTop, Rect.Height / 2 );
				child.BlendColor  = Color.Lerp( Color.Transparent, Color.White, CalcAlphaFactor( m_fAlphaRange, Math.Abs( fCentre - (m_clSlideTransform.Position.X + fTop ) ) ) );
			}
			
			// If the strip is dragged past either end, the end entry becomes selected, the offset
			// resets to 0 and the layout runs once more. That second pass stops, because with
			// offset 0 the selected end entry sits exactly at the centre.
			int iSize = m_clSlideTransform.ChildCount;

			if( iSize > 0 )
			{
				child = (Transform)m_clSlideTransform.GetChild( 0 );

				if( fCentre - (m_clSlideTransform.Position.X + child.Position.X) < 0 )
				{
					m_iEntry            = 0;
					m_clSlideTransform.Position   = new Vector2( 0.0f, m_clSlideTransform.Position.Y );
					MoveEntries();
					return;
				}

				child = (Transform)m_clSlideTransform.GetChild( iSize - 1 );

				if( fCentre - (m_clSlideTransform.Position.X + child.Position.X) > 0 )
				{
					m_iEntry            = iSize - 1;
					m_clSlideTransform.Position   = new Vector2( 0.0f, m_clSlideTransform.Position.Y );
					MoveEntries();
				}
			}				
		}

		/// <summary>
		/// Solves the scale of a neighbour whose inner edge is at fPosX. Its centre is fPosX +
		/// fRange*scale/2, but the scale depends on that centre's distance from fCentre. Starting
		/// from scale 1, both are recomputed up to 10 times, stopping once the scaled width changes
		/// by less than 0.001.
		/// </summary>
		private float CalcScaleFactor( float fScrollPosition, float fCentre, float fPosX, float fRange )
		{
			float fPosVal   = fPosX + fRange / 2.0f;
			float fScale    = 1.0f;
			float fValue;

			for( int i = 0 ; i < 10 ; i++ )
			{
				fValue  = fScale;
				fScale  = CalcScaleFactor( m_fScaleRange, Math.Abs( fCentre - (fScrollPosition + fPosVal) ) );
				fPosVal = fPosX + fRange * fScale / 2.0f;

				if( Math.Abs(fRange * fScale - fRange * fValue) < 0.001f )
					break;
			}

			return fScale;
		}
		
		/// <summary>
		/// Linear falloff from full size at distance 0 to m_fMinScaleValue at fScaleRange and
		/// beyond. E.g. range 64, minimum 0.5 and distance 48 give (64-48)/64 = 0.25 and scale
		/// 0.625. A range of 0 always gives the minimum.
		/// </summary>
		private float CalcScaleFactor( float fScaleRange, float fValue )
		{
			float fRet = m_fMinScaleValue;

			if( fValue < fScaleRange )
			{
				float f = (fScaleRange - fValue) / fScaleRange;
				
				fRet = m_fMinScaleValue + (1.0f - m_fMinScaleValue) * f;
			}

			return fRet;
		}

		/// <summary>
		/// The same falloff applied to opacity, with m_fMinAlphaValue as the floor.
		/// </summary>
		private float CalcAlphaFactor( float fAlphaRange, float fValue )
		{
			float fRet = m_fMinAlphaValue;

			if( fValue < fAlphaRange )
			{
				float f = (fAlphaRange - fValue) / fAlphaRange;
				
				fRet = m_fMinAlphaValue + (1.0f - m_fMinAlphaValue) * f;
			}

			return fRet;
		}

		/// <summary>
		/// Repeats the layout walk of MoveEntries for a given slide offset without changing any
		/// entry. It returns the X that the given item would have inside the slide Transform, and
		/// the centre for the selected entry itself.
		/// </summary>
		private float CalcPosition( float fScrollPosition, int iItemIdx )
		{
			float fPosCentre    = Rect.X + Rect.Width / 2.0f;
			float fNewPos       = fPosCentre;
			Transform child     = (Transform)m_clSlideTransform.GetChild( m_iEntry );
			float fScaleFactor  = CalcScaleFactor( m_fScaleRange, Math.Abs( fPosCentre - (fScrollPosition + fNewPos) ) );

			if( iItemIdx < m_iEntry )
			{
				for( int i = m_iEntry - 1 ; i >= 0 ; i-- )
				{
					fNewPos      -= (child.Rect.Width + m_iBorder) * fScaleFactor / 2;

					child           = (Transform)m_clSlideTransform.GetChild( i );
					fScaleFactor    = CalcScaleFactor( fScrollPosition, fPosCentre, fNewPos , -child.Rect.Width );
					fNewPos      -= child.Rect.Width * fScaleFactor / 2;

					if( i == iItemIdx )
						break;
				}
			}
			else if( iItemIdx > m_iEntry )
			{
				for( int i = m_iEntry + 1 ; i < m_clSlideTransform.ChildCount ; i++ )
				{
					fNewPos     += (child.Rect.Width + m_iBorder) * fScaleFactor / 2;

					child           = (Transform)m_clSlideTransform.GetChild( i );
					fScaleFactor    = CalcScaleFactor( fScrollPosition, fPosCentre, fNewPos, child.Rect.Width );
					fNewPos     += child.Rect.Width * fScaleFactor / 2;

					if( i == iItemIdx )
						break;
				}
			}
			
			return fNewPos;
		}

		/// <summary>
		/// Returns the index with the largest X scale (the first one on ties), or -1 when there are
		/// no entries.
		/// </summary>
		private int CalcBiggestEntry()
		{
			float fScaleFactor  = 0.0f;
			Transform child;
			int iIdx            = -1;

			for( int i = 0 ; i < m_clSlideTransform.ChildCount ; i++ )
			{
				child = (Transform)m_clSlideTransform.GetChild( i );

				if( child.Scale.X > fScaleFactor )
				{
					fScaleFactor  = child.Scale.X;
					iIdx        = i;
				}
			}

			return iIdx;
		}

		/// <summary>
		/// Ignored for an index out of range (including -1 from an empty strip) or while a snap is
		/// already running. Moving the offset changes every scale and so the target's position. The
		/// offset is therefore moved halfway toward centring the target and the position
		/// recomputed, up to 10 times or until the target is within 0.5 of the centre.
		/// </summary>
		private void DoSnap( int iEntryIdx )
		{
			// Check Bounds
			if( iEntryIdx < 0 || iEntryIdx >= m_clSlideTransform.ChildCount )
				return;

			if( m_clTrackStepTo.IsRunning() )
				return;

			m_iEntryNext    = iEntryIdx;
			Transform clTransform   = (Transform)m_clSlideTransform.GetChild( m_iEntryNext );

			float fPosCentre    = Rect.X + Rect.Width / 2.0f;
			float fScrollPos    = m_clSlideTransform.Position.X;
			float fNewPos       = clTransform.Position.X;

			for( int i = 0 ; i < 10 ; i++ )
			{
				fScrollPos      += (fPosCentre - (fScrollPos + fNewPos)) / 2.0f;
				fNewPos         = CalcPosition( fScrollPos, m_iEntryNext );

				if( Math.Abs(fScrollPos + fNewPos - fPosCentre) < 0.5f)
					break;
			}	

			// Linear translation of the slide Transform from its current position to the solved
			// offset; this is the only track added, hence index 0.
			m_clTrackStepTo.SetTiming( 0.2f, 0.0f );
			m_clTrackStepTo.SetTranslationChannel( m_clSlideTransform.Position, new Vector2( fScrollPos, m_clSlideTransform.Position.Y), TrackedAnimation.EInterpolation.LINEAR );
			m_clSlideTransform.StartTrack( 0 );
		}

		/// <summary>
		/// Commits the snap target. The offset resets to 0, so the new selection is laid out at the
		/// centre, where the animation left it.
		/// </summary>
		private void OnFinishedEvent( TrackedAnimation clSender )
		{
			if( clSender == m_clTrackStepTo  )
			{
				m_iEntry = m_iEntryNext;
				m_clSlideTransform.Position   = new Vector2( 0.0f, m_clSlideTransform.Position.Y );
				MoveEntries();
				
				if( OnSelect != null )
					OnSelect( this );
			}
		}
		
		/// <summary>
		/// The control's only direct child; holds the slide Transform.
		/// </summary>
		private ClipRect m_clClipRect;
		/// <summary>
		/// Its X position is the drag offset, and its children are the per-entry wrapper Transforms
		/// in AddChild order.
		/// </summary>
		private Transform m_clSlideTransform;
		
		// Animations
		private TrackedAnimation m_clTrackStepTo;

		/// <summary>
		/// Distance from the centre at which an entry reaches m_fMinScaleValue.
		/// </summary>
		private float m_fScaleRange;
		private float m_fMinScaleValue;
		/// <summary>
		/// Distance from the centre at which an entry reaches m_fMinAlphaValue.
		/// </summary>
		private float m_fAlphaRange;
		private float m_fMinAlphaValue;
		/// <summary>
		/// True from the first horizontal drag until the release that triggers a snap.
		/// </summary>
		private bool m_bGesture;
		/// <summary>
		/// Set by a press on this control and cleared on release; gestures are read only while it
		/// is set.
		/// </summary>
		private bool m_bFocus;
		/// <summary>
		/// The selected entry, which MoveEntries lays out at the centre.
		/// </summary>
		private int m_iEntry;
		/// <summary>
		/// Target of the running snap, copied to m_iEntry when the snap finishes.
		/// </summary>
		private int m_iEntryNext;
		private int m_iBorder;
	}
}
