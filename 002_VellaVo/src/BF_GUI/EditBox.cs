/*
 * Text box edited at a caret index: characters are inserted or deleted at the caret, and caret
 * moves keep it between 0 and Text.Length. Setting the focus puts the caret at the end of the
 * text.
 */
namespace BF_GUI
{
    /// <summary>
    /// Text box whose text is typed in: a caret position and the focus of its panel.
    /// </summary>
    class EditBox : TextBox
    {
        private bool m_bHasFocus;
        private int m_iCaretPos;

        public EditBox()
            : base()
        {
            m_bHasFocus = false;
            m_iCaretPos = 0;
        }

        public bool HasFocus
        {
            get { return m_bHasFocus; }
            set
            {
                m_bHasFocus = value;
                // Gaining and losing the focus both move the caret to the end of the text.
                m_iCaretPos = Text.Length;
            }
        }

        public void AddChar(char cChar)
        {
            // Text may have been replaced since the last edit, so the caret is clamped first; e.g.
            // caret 8 with a 5-character text inserts at index 5.
            m_iCaretPos = System.Math.Min(m_iCaretPos, Text.Length);
            Text = Text.Insert(m_iCaretPos, cChar.ToString());
            m_iCaretPos++;
        }

        public void RemovePreCaretChar()
        {
            m_iCaretPos = System.Math.Min(m_iCaretPos, Text.Length);
            if (m_iCaretPos > 0)
            {
                m_iCaretPos--;
                // Removes the character left of the old caret, as a backspace does; at index 0
                // nothing changes.
                Text = Text.Remove(m_iCaretPos, 1);
            }
        }

        public void MoveCaretLeft()
        {
            if (m_iCaretPos > 0)
            {
                m_iCaretPos--;
            }
        }

        public void MoveCaretRight()
        {
            if (m_iCaretPos < Text.Length)
            {
                m_iCaretPos++;
            }
        }
    }
}
