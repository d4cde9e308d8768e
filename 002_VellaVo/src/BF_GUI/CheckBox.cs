/*
 * A labelled toggle built from a horizontal layout: cell 0 holds whichever of two buttons
 * (unchecked or checked) is current, and cell 1 holds a text label. Setting IsChecked swaps the
 * button in cell 0, recomputes the layout and raises OnCheckedStatusChanged. Clicking the shown
 * button, or releasing a touch on the label, flips the state. The constructor adds the unchecked
 * button before the label, so the button sits in cell 0 before the first swap. Rendering hands
 * batch begin and end to the parent, and draws children only while the control is visible.
 */
namespace BF_GUI
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input.Touch;

    internal class CheckBox : Control
    {
        private LinearLayout m_clLytMain                        = null;
        private Button       m_clBtUnchecked                    = null;
        private Button       m_clBtChecked                      = null;
        private TextBox      m_clTbText                         = null;
        private bool         m_bIsChecked                       = false;
        /// <summary>
        /// Multiplier applied to a texture's first frame when a button texture is set; 0.75 turns a
        /// 40x40 frame into a 30x30 button.
        /// </summary>
        private float        m_fButtonScale                     = 0;
        
        public delegate void OnCheckedStatusChangedEvent(CheckBox clSender);
        public event OnCheckedStatusChangedEvent OnCheckedStatusChanged;

        public bool IsChecked
        {
            get { return m_bIsChecked; }
            // Runs even when the value is unchanged, so the cell is rebuilt and the event fires on
            // every assignment.
            set
            {
                m_bIsChecked = value;

                m_clBtUnchecked.Visible = (m_bIsChecked == false);
                m_clBtChecked.Visible   = (m_bIsChecked == true);
                
                // Only one button occupies the layout at a time, so the hidden one takes no space;
                // index 0 must stay the button cell, which keeps the label at index 1.
                m_clLytMain.RemoveCell(0);
                if (m_bIsChecked == false)
                {
                    m_clLytMain.InsertCell(0, LinearLayout.CreateDefaultCell(m_clBtUnchecked));                    
                }
                else
                {
                    m_clLytMain.InsertCell(0, LinearLayout.CreateDefaultCell(m_clBtChecked));
                }
                m_clLytMain.RecalcLayout();

                // The constructor's own assignment raises this too, but no handler can be attached
                // before construction ends.
                if (OnCheckedStatusChanged != null) OnCheckedStatusChanged(this);
            }
        }

        public string Text
        {
            set { m_clTbText.Text = value; }
        }

        public override Rectangle Rect
        {
            get
            {
                return base.Rect;
            }
            set
            {
                base.Rect = value;
                // Keeps the layout on the same rectangle as the control; unlike ValueControl, this
                // setter does not recompute the layout.
                m_clLytMain.Rect = value;
            }
        }

        public CheckBox(BF_Graphic.FontID sFontID, string strText, float fButtonScale = 0.75f)
        {
            m_fButtonScale = fButtonScale;

            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            m_clBtChecked = new Button();
            // Both buttons start hidden; the IsChecked assignment at the end of the constructor
            // reveals one.
            m_clBtChecked.Visible = false;
            m_clBtChecked.OnClick += OnButtonClick;

            m_clBtUnchecked = new Button();
            m_clBtUnchecked.Visible = false;
            m_clBtUnchecked.OnClick += OnButtonClick;

            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clBtUnchecked));

            m_clTbText = new TextBox();
            m_clTbText.Init(strText, sFontID, Color.Black, Color.Transparent, 5, 5, 10, 5,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_LEFT, false);
            m_clTbText.FitSizeToContents();

            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clTbText));

            AddChild(m_clLytMain);

            // Sizing runs before IsChecked is assigned, with the unchecked button in cell 0 at its
            // default size until a texture sets its rect.
            FitSizeToContents();
            IsChecked = false;
        }

        public void FitSizeToContents()
        {
            Rectangle sTextBoxRect = m_clTbText.Rect;
            // Widens the label to the full native screen first, so the fit that follows is not
            // capped by an earlier, smaller rect.
            sTextBoxRect.Width = GUI.NATIVE_RESOLUTION_X;
            sTextBoxRect.Height = GUI.NATIVE_RESOLUTION_Y;
            m_clTbText.Rect = sTextBoxRect;
            m_clTbText.FitSizeToContents();

            m_clLytMain.FitSizeToContents();
            m_clLytMain.RecalcLayout();
            // The control adopts the fitted layout rect, and the Rect setter pushes it back into
            // the layout.
            Rect = m_clLytMain.Rect;
        }

        public void SetTextAndFitSizeToContents(string strText)
        {
            // Unlike FitSizeToContents, this does not widen the label first, so its fit starts
            // from the current rect.
            m_clTbText.SetTextAndFitSizeToContents(strText);
            m_clLytMain.FitSizeToContents();
            m_clLytMain.RecalcLayout();
            Rect = m_clLytMain.Rect;
        }

        public void SetCheckedTexture(BF_GUI.Button.EVisualStates eState, BF_Graphic.TileTexture clTexture)
        {
            m_clBtChecked.SetTexture(eState, clTexture);
            // Size comes from frame 0 of the texture times the scale: a 48x48 frame at 0.75 gives
            // 36x36. The layout is not refitted here.
            m_clBtChecked.Rect = new Rectangle(0, 0,
                (int)(clTexture.m_sRects[0].Width * m_fButtonScale),
                (int)(clTexture.m_sRects[0].Height * m_fButtonScale));
        }

        public void SetUncheckedTexture(BF_GUI.Button.EVisualStates eState, BF_Graphic.TileTexture clTexture)
        {
            m_clBtUnchecked.SetTexture(eState, clTexture);
            m_clBtUnchecked.Rect = new Rectangle(0, 0,
                (int)(clTexture.m_sRects[0].Width * m_fButtonScale),
                (int)(clTexture.m_sRects[0].Height * m_fButtonScale));
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sRect = base.Rect;
            // Rounds halves away from zero: X = 15 at scale 1.5 gives 22.5, which becomes 23.
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = sRect;
            // Scales the buttons and the label one by one, rather than through the layout as
            // ValueControl does.
            m_clBtChecked.ApplyScaleFactors(fScaleX, fScaleY);
            m_clBtUnchecked.ApplyScaleFactors(fScaleX, fScaleY);
            m_clTbText.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
        {
            base.UpdateInput(clCurTouchState, ref clHitCtrl);

            // After the base call has found the touched control, a release of the first touch on
            // the label counts as a click on the box.
            if (clCurTouchState[0].State == TouchLocationState.Released && clHitCtrl == m_clTbText)
            {
                IsChecked = !IsChecked;
            }
        }

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            // Batch begin and end are delegated to the parent; with no parent nothing happens.
            if (m_parent != null)
            {
                m_parent.BeginRender(clSpriteBatch);
            }
        }

        public override void EndRender(SpriteBatch clSpriteBatch)
        {
            if (m_parent != null)
            {
                m_parent.EndRender(clSpriteBatch);
            }
        }

        public override void Render(SpriteBatch clSpriteBatch, Color sBlendColor)
        {
            base.Render(clSpriteBatch, sBlendColor);

            if (m_bVisible == true)
            {
                for (int i = 0; i < m_children.Count; ++i)
                {
                    m_children[i].Render(clSpriteBatch, sBlendColor);
                }
            }
        }

        /// <summary>
        /// A click on the checked button clears the state and a click on the unchecked one sets it;
        /// the setter does the layout swap.
        /// </summary>
        private void OnButtonClick(Button clSender)
        {
            if (clSender == m_clBtChecked)
            {
                IsChecked = false;
            }
            else if (clSender == m_clBtUnchecked)
            {
                IsChecked = true;
            }
        }
    }
}
