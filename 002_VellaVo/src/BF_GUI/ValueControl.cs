/*
 * An integer stepper made of a horizontal layout: a decrement button, a centred value text box,
 * and an increment button. The Value setter clamps into [Min, Max], rewrites the text with an
 * optional singular or plural unit, and enables each button only if a step that way is still
 * possible. Only button clicks raise OnValueChanged; assigning Value, Min or Max in code does not.
 * The constructor builds and sizes the layout first, then stores the range, then assigns the
 * initial value, so the first clamp uses the given bounds.
 */
namespace BF_GUI
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    internal class ValueControl : Control
    {
        private LinearLayout m_clLytMain                        = null;
        private TextBox      m_clTbValue                        = null;
        private Button       m_clBtDec                          = null;
        private Button       m_clBtInc                          = null;
        /// <summary>
        /// Nothing keeps Min at or below Max; the setter tests the lower bound first, so if Min
        /// exceeds Max, any value below Min becomes Min.
        /// </summary>
        private int          m_iMin                             = 0;
        private int          m_iMax                             = 0;
        private int          m_iValue                           = 0;
        /// <summary>
        /// The unit suffix is shown only when both strings are non-null.
        /// </summary>
        private string       m_strValueUnitSingular             = null;
        private string       m_strValueUnitPlural               = null;

        public delegate void OnValueChangedEvent(ValueControl clValueControl);
        public event OnValueChangedEvent OnValueChanged;

        public int Value
        {
            get { return m_iValue; }
            set
            {
                // With range 0..10, assigning 12 stores 10 and assigning -3 stores 0.
                if (value < m_iMin)
                {
                    m_iValue = m_iMin;
                }
                else if (value > m_iMax)
                {
                    m_iValue = m_iMax;
                }
                else
                {
                    m_iValue = value;
                }

                UpdateTextBox();
                UpdateButtons();
            }
        }

        public int Min
        {
            get { return m_iMin; }
            set 
            { 
                m_iMin = value;
                // Raising Min above the current value pulls the value up through the Value setter.
                if (Value < m_iMin)
                {
                    Value = m_iMin;
                }
            }
        }

        public int Max
        {
            get { return m_iMax; }
            set 
            { 
                m_iMax = value;
                if (Value > m_iMax)
                {
                    Value = m_iMax;
                }
            }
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
                m_clLytMain.Rect = value;
                // Unlike CheckBox, a new rect here also recomputes the layout at once.
                m_clLytMain.RecalcLayout();
            }
        }

        public ValueControl(BF_Graphic.FontID sFontID, Color sTextColor, int iMin, int iMax, int iValue)
        {
            m_clLytMain = new LinearLayout(LinearLayout.EType.TYPE_HORIZONTAL, 0, 0);

            m_clBtDec = new Button();
            m_clBtDec.OnClick += OnButtonClick;
            // Fixed 15x19 size; the textures set later do not change it.
            m_clBtDec.Rect = new Rectangle(0, 0, 15, 19);
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clBtDec));

            m_clTbValue = new TextBox();
            m_clTbValue.Init("", sFontID, sTextColor, Color.Transparent, 0, 5, 0, 5,
                BF_Graphic.ETextAlignmentV.ALIGN_CENTERED, BF_Graphic.ETextAlignmentH.ALIGN_CENTERED, false);
            // A 76-pixel-wide box whose height is the font's line spacing plus 10.
            m_clTbValue.Rect = new Rectangle(0, 0, 76, BF_Graphic.FontPool.GetLineSpacing(sFontID) + 10);
            LinearLayout.SCell sCell = LinearLayout.CreateDefaultCell(m_clTbValue);
            // 2-pixel gaps separate the value box from each button.
            sCell.m_iBorderLeft = 2;
            sCell.m_iBorderRight = 2;
            m_clLytMain.AddCell(sCell);

            m_clBtInc = new Button();
            m_clBtInc.OnClick += OnButtonClick;
            m_clBtInc.Rect = new Rectangle(0, 0, 15, 19);
            m_clLytMain.AddCell(LinearLayout.CreateDefaultCell(m_clBtInc));

            AddChild(m_clLytMain);

            // Sizing happens while the range is still 0..0; the text is still empty at this point.
            FitSizeToContents();

            // Stored straight into the fields, not through the Min and Max setters, so no clamping
            // happens until Value is assigned next.
            m_iMin = iMin;
            m_iMax = iMax;
            Value = iValue;
        }

        public void SetValueUnit(string strValueUnitSingular, string strValueUnitPlural)
        {
            m_strValueUnitSingular = strValueUnitSingular;
            m_strValueUnitPlural = strValueUnitPlural;
            // Refreshes the text at once but does not refit the control's size.
            UpdateTextBox();
        }

        public void SetButtonIncTexture(Button.EVisualStates eState, BF_Graphic.TileTexture clTileTexture)
        {
            m_clBtInc.SetTexture(eState, clTileTexture);
        }

        public void SetValueBackgroundTexture(BF_Graphic.TileTexture clTileTexture)
        {
            m_clTbValue.SetTexture(clTileTexture);
        }

        public void SetButtonDecTexture(Button.EVisualStates eState, BF_Graphic.TileTexture clTileTexture)
        {
            m_clBtDec.SetTexture(eState, clTileTexture);
        }

        public void FitSizeToContents()
        {
            m_clLytMain.FitSizeToContents();
            Rect = m_clLytMain.Rect;
        }

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sRect = base.Rect;
            sRect.X = (int)Math.Round(sRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Y = (int)Math.Round(sRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sRect.Width = (int)Math.Round(sRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sRect.Height = (int)Math.Round(sRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = sRect;
            // Scales its own rect, then passes the factors to the layout.
            m_clLytMain.ApplyScaleFactors(fScaleX, fScaleY);
        }

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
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

        private void UpdateTextBox()
        {
            if (m_strValueUnitSingular == null || m_strValueUnitPlural == null)
            {
                m_clTbValue.Text = m_iValue.ToString();
            }
            else
            {
                // With "day" and "days": 1 gives "1 day", 0 gives "0 days" and 3 gives "3 days".
                m_clTbValue.Text = string.Format("{0} {1}", m_iValue, m_iValue == 1 ? m_strValueUnitSingular : m_strValueUnitPlural);
            }
        }

        private void UpdateButtons()
        {
            // With range 0..5 and value 0, decrement is disabled and increment enabled; at 5 it is
            // the other way round.
            m_clBtDec.Enabled = (m_iValue > m_iMin);
            m_clBtInc.Enabled = (m_iValue < m_iMax);
        }

        private void OnButtonClick(Button clSender)
        {
            if (clSender == m_clBtDec)
            {
                Value -= 1;
                // The event fires after the clamped change, even if clamping left the value the
                // same.
                if (OnValueChanged != null) OnValueChanged(this);
            }
            else if (clSender == m_clBtInc)
            {
                Value += 1;
                if (OnValueChanged != null) OnValueChanged(this);
            }
        }
    }
}
