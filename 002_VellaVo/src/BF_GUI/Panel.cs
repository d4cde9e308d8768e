/*
 * A panel that also holds child panels in z-order, with the last one added drawn on top and
 * offered touch input first. Input walks the children top-down until a modal one stops it, then
 * reaches this panel's own controls and its single-touch drag-and-drop tracking. Rendering draws
 * this panel's own controls, then the children, then the dragged control at its offset above
 * everything. Subclasses react to drags through the OnDrag and OnDrop hooks, and to hardware keys
 * for the focused edit box when the soft input preview is off.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Android.Views;

using VellaVo;

namespace BF_GUI {
    internal class Panel : ControlPanel {
        /// <summary>
        /// Ordered bottom to top; AddPanel appends, so the newest sub-panel is topmost.
        /// </summary>
        List<ControlPanel> m_lSubPanels;

        Control m_clDraggedControl;
        Color m_sDraggedControlBlendColor;
        /// <summary>
        /// Position of the first touch at the last drag event; the offset grows by the distance
        /// from here to each new position.
        /// </summary>
        Vector2 m_sLastDragPos;

        /// <summary>
        /// Total movement since the drag began, in screen units; each new press resets it.
        /// </summary>
        Vector2 m_sDragOffset;

        protected bool m_bInputPreviewEnabled = true;

        public Vector2 LastDragPos {
            get {
                return (m_sLastDragPos);
            }
        }

        public Color DraggedControlBlendColor {
            get {
                return (m_sDraggedControlBlendColor);
            }
            set {
                m_sDraggedControlBlendColor = value;
            }
        }

        public Panel() {

        }

        public Panel(ContentManager clContent, Panel clParent, bool bModal = true) : base(clContent, clParent, bModal) {
            m_lSubPanels = new List<ControlPanel>();
            m_bModal = bModal;
        }

        public override void UpdateInput(TouchCollection clCurTouchState, ref Control clHitCtrl) {
            // Iterates a reversed copy so the topmost sub-panel sees input first and children can
            // leave the list while input is handled.
            List<ControlPanel> lReverseSubPanels = new List<ControlPanel>(m_lSubPanels);
            lReverseSubPanels.Reverse();

            foreach (ControlPanel clPanel in lReverseSubPanels) {
                clPanel.UpdateInput(clCurTouchState, ref clHitCtrl);

                // The first modal sub-panel ends processing: panels beneath it, this panel's
                // controls and the drag tracking below are all skipped. If nothing was hit, the
                // modal panel's transform is reported as the hit so the touch counts as consumed.
                if (clPanel.Modal) {
                    if (clHitCtrl == null) {
                        clHitCtrl = clPanel.MasterTransform;
                    }
                    return;
                }
            }

            m_clMasterTransform.UpdateInput(clCurTouchState, ref clHitCtrl);

#region Dragging
            // Only the first touch drives dragging. Example: press at (100,50) on a draggable
            // control, then move to (110,55) and (120,60); OnDrag sees offsets (10,5) then
            // (20,10), and the release calls OnDrop with (20,10).
            if (clCurTouchState.Count > 0) {
                if (clCurTouchState[0].State == TouchLocationState.Pressed) {
                    if (clHitCtrl != null && clHitCtrl.AllowDragAndDrop) {
                        m_clDraggedControl = clHitCtrl;
                        m_sLastDragPos = clCurTouchState[0].Position;
                        m_sDragOffset = Vector2.Zero;
                    }
                }
                else if (clCurTouchState[0].State == TouchLocationState.Released) {
                    // The dragged control is cleared on every release, whether or not a drag was
                    // running.
                    if (m_clDraggedControl != null) {
                        OnDrop(m_clDraggedControl, m_sDragOffset);
                    }
                    m_clDraggedControl = null;
                }
                else if (clCurTouchState[0].State == TouchLocationState.Moved) {
                    if (m_clDraggedControl != null) {
                        m_sDragOffset += (clCurTouchState[0].Position - m_sLastDragPos);

                        OnDrag(m_clDraggedControl, m_sDragOffset);
                        m_sLastDragPos = clCurTouchState[0].Position;
                    }
                }
            }
#endregion

        }

        public override void Update(float fElapsedTime) {
            base.Update(fElapsedTime);

            // Copying lets a sub-panel close itself during Update without changing the list being
            // enumerated.
            List<ControlPanel> lCopy = new List<ControlPanel>(m_lSubPanels);
            foreach (ControlPanel clPanel in lCopy) {
                clPanel.Update(fElapsedTime);
            }
        }

        public virtual void OnStartDrag(Control clSender) {

        }
        public virtual void OnDrag(Control clSender, Vector2 sDragOffset) {

        }
        public virtual void OnDrop(Control clSender, Vector2 sDragOffset) {

        }

        public virtual void OnPreRenderSubPanels() {

        }

        public override void Render(SpriteBatch clSpriteBatch) {
            base.Render(clSpriteBatch);

            OnPreRenderSubPanels();

            List<ControlPanel> lCopy = new List<ControlPanel>(m_lSubPanels);

            foreach (ControlPanel clPanel in lCopy) {
                clPanel.Render(clSpriteBatch);
            }

            // The control is moved by the offset only for this draw and put back afterwards, so
            // the drag stays visual until an OnDrop override moves it; the offset is truncated to
            // whole pixels.
            if (m_clDraggedControl != null) {
                Point sOriginalPos = m_clDraggedControl.Location;

                Point sPos = sOriginalPos;
                sPos.X += (int)m_sDragOffset.X;
                sPos.Y += (int)m_sDragOffset.Y;

                m_clDraggedControl.Location = sPos;

                // Starts a separate batch with this panel's transform matrix, so the caller's
                // sprite batch must not be inside a Begin at this point, or SpriteBatch throws.
                clSpriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, m_clMasterTransform.Transform.m_sTransform);

                m_clDraggedControl.Render(clSpriteBatch, DraggedControlBlendColor);

                clSpriteBatch.End();

                // Restore position
                m_clDraggedControl.Location = sOriginalPos;
            }
        }

        public void AddPanel(ControlPanel clPanel) {
            // Setting Parent first links the transforms; the panel then goes to the end of the
            // list, so it is drawn last and offered input first.
            clPanel.Parent = this;
            m_lSubPanels.Add(clPanel);
        }

        /// <summary>
        /// Leaves the panel's Parent and transform link unchanged; removing a panel that is not in
        /// the list does nothing.
        /// </summary>
        public void RemovePanel(ControlPanel clPanel) {
            m_lSubPanels.Remove(clPanel);
        }

        public override void OnDecorViewSizeChanged(int iNewWidth, int iNewHeight) {
            base.OnDecorViewSizeChanged(iNewWidth, iNewHeight);

            for (int i = 0; i < m_lSubPanels.Count; i++) {
                m_lSubPanels[i].OnDecorViewSizeChanged(iNewWidth, iNewHeight);
            }
        }

        /// <summary>
        /// Searches from the top down, skipping entries that are not a Panel or are closing, and
        /// descends into the first match to return its deepest topmost sub-panel. With sub-panels
        /// [A, B], where B is closing and A holds C, the result is C; null means no such sub-panel.
        /// </summary>
        public Panel GetTopMostSubPanel() {
            if (m_lSubPanels.Count == 0) {
                return (null);
            }

            List<ControlPanel> lReverseSubPanels = new List<ControlPanel>(m_lSubPanels);
            lReverseSubPanels.Reverse();

            foreach (ControlPanel clControlPanel in lReverseSubPanels) {
                Panel clSubPanel = clControlPanel as Panel;

                if (clSubPanel != null && !clSubPanel.IsClosing) {
                    Panel clSubPanelDown = clSubPanel.GetTopMostSubPanel();

                    if (clSubPanelDown != null) {
                        return (clSubPanelDown);
                    }
                    else {
                        return (clSubPanel);
                    }
                }
            }

            return (null);
        }

        /// <summary>
        /// Focus moves even when the preview is disabled; only the preview callback depends on the
        /// flag.
        /// </summary>
        protected void ShowSoftInputPreview(EditBox clEditBox) {
            Focus = clEditBox;

            if (m_bInputPreviewEnabled) {
                GUI.CallSoftInputPreview(this, clEditBox);
            }
        }

        public override void OnKeyPress(object clSender, View.KeyEventArgs clArgs) {
            base.OnKeyPress(clSender, clArgs);

            // Hardware keys edit the focused box only when the preview is off. Delete and the left
            // and right pad keys act on every key-down, so holding them repeats, while printable
            // characters are added only on the first press of a key.
            if (Focus != null && !m_bInputPreviewEnabled) {
                if (clArgs.Event.Action == KeyEventActions.Down) {
                    char cUnicodeChar = (char)clArgs.Event.UnicodeChar;

                    if (clArgs.Event.KeyCode == Keycode.Del) {
                        Focus.RemovePreCaretChar();
                    }
                    else if (clArgs.Event.KeyCode == Keycode.DpadLeft) {
                        Focus.MoveCaretLeft();
                    }
                    else if (clArgs.Event.KeyCode == Keycode.DpadRight) {
                        Focus.MoveCaretRight();
                    }
                    else if (!char.IsControl(cUnicodeChar) && clArgs.Event.RepeatCount == 0) {
                        Focus.AddChar(cUnicodeChar);
                    }
                }
            }
        }

        public override void TranslateControls() {
            base.TranslateControls();

            // Runs after this panel's own translation, so the whole subtree is translated from the
            // top down.
            foreach (ControlPanel clPanel in m_lSubPanels) {
                clPanel.TranslateControls();
            }
        }

    }
}
