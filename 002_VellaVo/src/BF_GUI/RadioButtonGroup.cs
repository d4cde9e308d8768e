/*
 * Keeps at most one of its buttons selected: it listens to each added button's state event and,
 * when one becomes selected, records it and sets every other button to not selected.
 */
using System.Collections.Generic;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;


namespace BF_GUI
{
    class RadioButtonGroup
    {
        private List<RadioButton> m_listButtons;
        private RadioButton m_clSelectedButton;

        public RadioButton SelectedButton
        {
            get { return m_clSelectedButton; }
            set
            {
                m_clSelectedButton = value;
            }
        }

        public RadioButtonGroup()
        {
            m_listButtons = new List<RadioButton>();
            m_clSelectedButton = null;
        }

        /// <summary>
        /// Adding the same button twice subscribes the handler twice.
        /// </summary>
        public void AddButton(RadioButton clButton)
        {
            clButton.OnSelectedStatusChanged += OnSelectedStatusChanged;
            m_listButtons.Add(clButton);
        }

        // event callback if a button was selected
        private void OnSelectedStatusChanged(RadioButton clSender)
        {
            // Only a selection is handled; the nested IsSelected = false calls raise this event
            // again and fall through here, and disabled buttons keep their state. SelectedButton
            // is not cleared when a button is deselected.
            if (clSender.IsSelected == true)
            {
                m_clSelectedButton = clSender;

                for (int i = 0; i < m_listButtons.Count; ++i)
                {
                    RadioButton clButton = m_listButtons[i];

                    if (clButton != clSender)
                    {
                        clButton.IsSelected = false;
                        m_listButtons[i] = clButton;
                    }
                }
            }
        }

    }

}
