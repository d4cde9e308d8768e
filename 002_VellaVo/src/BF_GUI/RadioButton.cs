/*
 * A selectable control that shows one of three images, chosen by its state, and raises an event on
 * each state assignment. A touch released over it selects it, and no touch clears a selection, so
 * a listener to the event has to deselect the other buttons. Rectangle changes and scaling are
 * passed on to all three images, and begin and end render calls are passed to the parent.
 */
using System;
using System.Linq;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace BF_GUI
{
    class RadioButton : Control
    {
        public delegate void OnSelectedStatusChangedEvent(RadioButton clSender);

        /// <summary>
        /// The values index m_arStateImages: SELECTED 0, NOT_SELECTED 1, DISABLED 2. Pressed is
        /// another name for 0, so it shares the selected image.
        /// </summary>
        public enum EState
        {
            SELECTED,
            NOT_SELECTED,
            DISABLED,
            Pressed = SELECTED
        }

        private const int NUM_STATES = 3;
        public event OnSelectedStatusChangedEvent OnSelectedStatusChanged;

        private Image[] m_arStateImages;

        private EState m_eState;

        private object m_clUserData;


        public EState State
        {
            get { return m_eState; }
            // Raises the event on every assignment, also when the value does not change.
            set
            {
                m_eState = value;

                if (OnSelectedStatusChanged != null)
                {
                    OnSelectedStatusChanged(this);
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return State == EState.SELECTED;
            }
            // Ignored while DISABLED, so a disabled button keeps its state and fires no event;
            // only a direct State assignment leaves that state.
            set
            {
                if (State != EState.DISABLED)
                {
                    State = (value == true) ? EState.SELECTED : EState.NOT_SELECTED;
                }
            }
        }

        public object UserData
        {
            get { return m_clUserData; }
            set { m_clUserData = value; }
        }

        public override Rectangle Rect
        {
            get { return base.Rect; }
            // Keeps the three state images on the same rectangle as the button.
            set
            {
                base.Rect = value;

                for (int i = 0; i < m_arStateImages.Length; ++i)
                {
                    m_arStateImages[i].Rect = value;
                }
            }
        }

        public RadioButton()
            : base()
        {
            m_arStateImages = new Image[NUM_STATES];

            m_arStateImages[0] = new Image();
            m_arStateImages[1] = new Image();
            m_arStateImages[2] = new Image();


        }

        public void SetTexture(EState eState, BF_Graphic.TileTexture clTexture)
        {
            m_arStateImages[(int)eState].SetTexture(clTexture);
        }

        public void SetColor(EState eState, Color sColor)
        {
            m_arStateImages[(int)eState].Color = sColor;
        }


        // functions for instantiate objects from xml

        public override void ApplyScaleFactors(float fScaleX, float fScaleY)
        {
            Rectangle sSourceRect = base.Rect;
            // Rounds half away from zero, so X 15 at factor 0.5 becomes 8, not 7. The result goes
            // to base.Rect, so the images are not given this rectangle; each scales its own
            // rectangle in the loop below.
            sSourceRect.X = (int)Math.Round(sSourceRect.X * fScaleX, MidpointRounding.AwayFromZero);
            sSourceRect.Y = (int)Math.Round(sSourceRect.Y * fScaleY, MidpointRounding.AwayFromZero);
            sSourceRect.Width = (int)Math.Round(sSourceRect.Width * fScaleX, MidpointRounding.AwayFromZero);
            sSourceRect.Height = (int)Math.Round(sSourceRect.Height * fScaleY, MidpointRounding.AwayFromZero);
            base.Rect = sSourceRect;

            foreach (var clImage in m_arStateImages)
            {
                clImage.ApplyScaleFactors(fScaleX, fScaleY);
            }
        }

        // override functions

        public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl)
        {

            base.UpdateInput(clCurTouchState, ref clHitCtrl);

            // Reads only the first touch and acts on its release when this control was the hit
            // one.
            if (clCurTouchState[0].State == TouchLocationState.Released)
            {
                // An already selected button is skipped, so tapping it again fires no event.
                if (clHitCtrl == this && m_eState != EState.DISABLED && IsSelected == false)
                {
                    IsSelected = true;  // radio button cannot be unchecked
                }
            }
        }


        // override functions

        public override void BeginRender(SpriteBatch clSpriteBatch)
        {
            // Forwards to the parent, so inside a ClipRect this begins the clipped batch again.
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

            if (m_bVisible == false)
            {
                return;
            }

            // The enum value is the array index of the image for the current state.
            m_arStateImages[(int)m_eState].Render(clSpriteBatch, sBlendColor);
        }
    }

}
