/*
 * Base for a screen-space panel of GUI controls: it owns a master transform that holds its
 * controls, and forwards touch input, per-frame updates and rendering to that transform. It also
 * reports closing through an event. A panel stays inert until Create sets its rectangle, lets a
 * subclass add controls in InitPanel and scales the result; Update and Render do nothing before
 * that. Passing a parent to the constructor registers the panel with that parent, which links the
 * two master transforms and places the panel in the parent's list of sub-panels.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Android.Views;

namespace BF_GUI {
    internal class ControlPanel {
        public enum ECloseCode : int {
            CLOSE_CODE_OK,
            CLOSE_CODE_CANCEL,
            CLOSE_CODE_YES,
            CLOSE_CODE_NO
        }

        /// <summary>
        /// Modal panels stop touch input from reaching anything beneath them in the parent's
        /// sub-panel list; see Panel.UpdateInput.
        /// </summary>
        protected bool m_bModal = true;
        protected bool m_bVisible = true;

        protected Panel m_clParent;

        protected EditBox m_clEbFocus; // The editbox that currently has focus.

        protected ContentManager m_clContent;
        protected Transform m_clMasterTransform;
        /// <summary>
        /// Set only by Create; it gates Update and Render so a panel whose controls and scaling are
        /// not yet set up is never updated or drawn.
        /// </summary>
        protected bool m_bReadyToRender;

        /// <summary>
        /// True only while Close runs its handlers and detaches from the parent, so
        /// GetTopMostSubPanel skips a panel that is on its way out.
        /// </summary>
        protected bool m_bIsClosing;

        public delegate void OnCloseEvent(ControlPanel clSender, ECloseCode eCloseCode);
        public virtual event OnCloseEvent OnClose;

        public ContentManager Content {
            get {
                return (m_clContent);
            }
        }

        public Transform MasterTransform {
            get {
                return (m_clMasterTransform);
            }
        }

        public bool Modal {
            get {
                return (m_bModal);
            }
        }

        public ControlPanel() {
            m_clContent = null;
            m_clMasterTransform = null;
            m_clParent = null;
            m_bModal = true;
        }

        public ControlPanel(ContentManager clContent, Panel clParent, bool bModal = true) {
            m_clContent = clContent;
            // The transform must exist before AddPanel runs below, because AddPanel sets Parent,
            // whose setter links this transform to the parent's.
            m_clMasterTransform = new Transform();
            m_bModal = bModal;

            if (clParent != null) {
                clParent.AddPanel(this);
            }
        }

        public virtual bool Visible {
            get {
                return (m_bVisible);
            }

            set {
                m_bVisible = value;
            }
        }

        public Panel Parent {
            get {
                return (m_clParent);
            }

            // Links the parent's master transform into this one before storing the parent; a null
            // value only clears the stored parent.
            set {
                if (value != null) {
                    m_clMasterTransform.AddParentTransform(value.MasterTransform);
                }

                m_clParent = value;
            }
        }

        public EditBox Focus {
            get {
                return (m_clEbFocus);
            }

            // Clears HasFocus on the old box before setting it on the new one, so only one box set
            // through this panel has focus at a time; assigning the same box again leaves it
            // focused, and null just clears focus.
            set {
                if (m_clEbFocus != null) {
                    m_clEbFocus.HasFocus = false;
                }

                m_clEbFocus = value;

                if (m_clEbFocus != null) {
                    m_clEbFocus.HasFocus = true;
                }
            }
        }

        public bool IsClosing {
            get {
                return (m_bIsClosing);
            }
        }

        /// <summary>
        /// Order matters: the rectangle is set first, InitPanel then adds controls, and scaling
        /// comes after so it reaches what InitPanel added; only then may the panel update and
        /// render.
        /// </summary>
        public void Create(Rectangle sInitialRect) {
            m_clMasterTransform.Rect = sInitialRect;
            InitPanel();
            GUI.ApplyScaleFactors(m_clMasterTransform);
            m_bReadyToRender = true;
            OnCreationFinished();
        }

        /// <summary>
        /// OnClose handlers run before the panel leaves its parent, while IsClosing is still true;
        /// the flag is reset at the end, so the same panel can be closed again later.
        /// </summary>
        public virtual void Close(ECloseCode eCloseCode = ECloseCode.CLOSE_CODE_OK) {
            m_bIsClosing = true;

            if (OnClose != null) {
                OnClose(this, eCloseCode);
            }

            if (m_clParent != null) {
                m_clParent.RemovePanel(this);
            }

            m_bIsClosing = false;
        }

        /// <summary>
        /// Walks from the given panel up through each parent and calls the instance
        /// TranslateControls on each; because Panel's override also descends into sub-panels, every
        /// ancestor re-translates its whole subtree.
        /// </summary>
        public static void TranslateControls(ControlPanel clControlPanel) {
            for (ControlPanel clPanel = clControlPanel; clPanel != null; clPanel = clPanel.Parent) {
                clPanel.TranslateControls();              
            }
        }
        public virtual void TranslateControls() {

        }

        /// <summary>
        /// The hit control is passed by reference so the transform can report back which control
        /// the touch landed on.
        /// </summary>
        public virtual void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl) {
            m_clMasterTransform.UpdateInput(clCurTouchState, ref clHitCtrl);
        }

        public virtual void Update(float fElapsedTime) {
            if (m_bReadyToRender) {
                m_clMasterTransform.Update(fElapsedTime);
            }
        }

        public virtual void Render(SpriteBatch clSpriteBatch) {
            if (m_bReadyToRender && m_bVisible) {
                m_clMasterTransform.Render(clSpriteBatch, Color.White);
            }
        }

        protected virtual void InitPanel() {

        }

        protected virtual void AddControl(Control clControl, bool bNoResizeOnGrow = false) {
            m_clMasterTransform.AddChild(clControl);
        }

        protected virtual void RemoveControl(Control clControl) {
            m_clMasterTransform.RemoveChild(clControl);
        }

        public virtual void OnCreationFinished() {

        }

        public virtual void OnDecorViewSizeChanged(int iNewWidth, int iNewHeight) {

        }

        public virtual void OnKeyPress(object clSender, View.KeyEventArgs clArgs) {
            
        }

        public virtual void CheckGestures() {

        }



    }
}
