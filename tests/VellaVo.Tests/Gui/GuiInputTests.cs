/*
 * Drives GUI controls by feeding single-finger touch collections to a panel through GuiSetup.Tap
 * and Touch, then checks click counts, close codes and selection state. A press and release counts
 * as a click only when the top control under the finger takes touches and is enabled and the
 * finger is released on it, and a modal sub panel keeps touches from the panel below. A dialog
 * closes itself with its button's code, and check boxes and radio button groups keep their own
 * selection rules.
 */
using BF_Graphic;
using BF_GUI;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Gui
{
    public class GuiInputTests
    {
        [Fact]
        public void TouchOnAnEnabledButtonClicks_DisabledReleasedElsewhereOrCoveredDoesNot()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                int iClicks = 0;
                Button clButton = new Button();
                TextBox clLabel = new TextBox();
                TestPanel clPanel = new TestPanel(null, p =>
                {
                    // The button covers x 10-110, y 10-50; the label at x 20-60, y 15-35 lies over
                    // it, so (30, 25) hits both.
                    clButton.Rect = new Rectangle(10, 10, 100, 40);
                    clButton.OnClick += b => iClicks++;
                    p.Add(clButton);

                    clLabel.Init("OK", GuiSetup.Font, Color.Black, Color.Transparent, 0, 0, 0, 0,
                        ETextAlignmentV.ALIGN_CENTERED, ETextAlignmentH.ALIGN_CENTERED);
                    clLabel.Rect = new Rectangle(20, 15, 40, 20);
                    // With Hitable false, touches go through the label to the button below.
                    clLabel.Hitable = false;
                    p.Add(clLabel);
                });
                clPanel.Create(new Rectangle(0, 0, 480, 320));

                GuiSetup.Tap(clPanel, 30, 25);      // through the label, which does not take touches
                Assert.Equal(1, iClicks);

                // Pressed on the button, then dragged off and released at (300, 200), outside it:
                // no click follows.
                GuiSetup.Touch(clPanel, TouchLocationState.Pressed, 30, 25);
                GuiSetup.Touch(clPanel, TouchLocationState.Moved, 300, 200);
                GuiSetup.Touch(clPanel, TouchLocationState.Released, 300, 200);
                Assert.Equal(1, iClicks);

                // Once the label is hit-testable it is the top control at (30, 25) and takes the
                // tap, so the button gets no click.
                clLabel.Hitable = true;
                GuiSetup.Tap(clPanel, 30, 25);
                Assert.Equal(1, iClicks);
                clLabel.Hitable = false;

                // A disabled button ignores the tap.
                clButton.Enabled = false;
                GuiSetup.Tap(clPanel, 30, 25);
                Assert.Equal(1, iClicks);

                clButton.Enabled = true;
                // (100, 45) is inside the button but outside the label: x below 110, y below 50.
                GuiSetup.Tap(clPanel, 100, 45);
                Assert.Equal(2, iClicks);

                // a modal sub panel takes every touch
                TestPanel clModal = new TestPanel(clPanel, p => { });
                // The modal panel's rect at (300, 200) does not cover (30, 25), yet the button
                // below still gets nothing.
                clModal.Create(new Rectangle(300, 200, 100, 100));
                GuiSetup.Tap(clPanel, 30, 25);
                Assert.Equal(2, iClicks);
            });
        }

        [Fact]
        public void PanelClosesWithTheCodeOfTheButtonPressed()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                TestPanel clDesktop = new TestPanel(null, p => { });
                clDesktop.Create(new Rectangle(0, 0, 480, 320));

                // Nullable, so the assert can tell a dialog that never closed from one that closed
                // with any code.
                ControlPanel.ECloseCode? eClosed = null;
                // Declared before it is assigned so the button's click handler can capture the
                // variable.
                TestPanel clDialog = null;
                clDialog = new TestPanel(clDesktop, p =>
                {
                    Button clYes = new Button();
                    clYes.Rect = new Rectangle(100, 100, 80, 30);
                    clYes.OnClick += b => clDialog.Close(ControlPanel.ECloseCode.CLOSE_CODE_YES);
                    p.Add(clYes);
                });
                clDialog.OnClose += (clSender, eCode) => eClosed = eCode;
                clDialog.Create(new Rectangle(0, 0, 480, 320));
                // Created with clDesktop as its parent, the dialog becomes the desktop's top sub
                // panel.
                Assert.Same(clDialog, clDesktop.GetTopMostSubPanel());

                // (120, 110) lies in the Yes button (100, 100, 80x30); the tap is fed to the
                // desktop and reaches the dialog on top.
                GuiSetup.Tap(clDesktop, 120, 110);

                Assert.Equal(ControlPanel.ECloseCode.CLOSE_CODE_YES, eClosed);
                // Closing removes the dialog from the desktop's sub panels.
                Assert.Null(clDesktop.GetTopMostSubPanel());
            });
        }

        [Fact]
        public void CheckBoxTogglesByItsButtonOrText_RadioButtonGroupKeepsOneSelected()
        {
            Gfx.Run(() =>
            {
                GuiSetup.Init();
                CheckBox clCheck = new CheckBox(GuiSetup.Font, "Remember me");
                RadioButton clA = new RadioButton(), clB = new RadioButton(), clOff = new RadioButton();
                RadioButtonGroup clGroup = new RadioButtonGroup();
                int iChanges = 0;

                TestPanel clPanel = new TestPanel(null, p =>
                {
                    // Both states use the plain white tile; FitSizeToContents then sizes the check
                    // box to its box and text.
                    clCheck.SetUncheckedTexture(Button.EVisualStates.VsInactive, GuiSetup.White);
                    clCheck.SetCheckedTexture(Button.EVisualStates.VsInactive, GuiSetup.White);
                    clCheck.FitSizeToContents();
                    clCheck.OnCheckedStatusChanged += c => iChanges++;
                    p.Add(clCheck);

                    int iX = 0;
                    foreach (RadioButton clRadio in new[] { clA, clB, clOff })
                    {
                        // Each radio starts unselected and joins both the group and the panel; iX
                        // steps by 50, so they sit at x 0, 50 and 100.
                        clRadio.IsSelected = false;
                        clRadio.Rect = new Rectangle(iX, 200, 40, 40);
                        clGroup.AddButton(clRadio);
                        p.Add(clRadio);
                        iX += 50;
                    }
                    clOff.State = RadioButton.EState.DISABLED;
                });
                clPanel.Create(new Rectangle(0, 0, 480, 320));

                // the text toggles, then the box (the checked button shown in the first cell)
                Rectangle sRect = clCheck.Rect;
                // Near the right edge the tap lands on the text.
                GuiSetup.Tap(clPanel, sRect.Right - 5, sRect.Center.Y);
                Assert.True(clCheck.IsChecked);
                // A few pixels from the left edge the tap lands on the box.
                GuiSetup.Tap(clPanel, sRect.X + 3, sRect.Center.Y);
                Assert.False(clCheck.IsChecked);
                // Each of the two taps changed the state and raised one event.
                Assert.Equal(2, iChanges);

                // (10, 210) selects clA, then (60, 210) selects clB, and the group unselects clA.
                GuiSetup.Tap(clPanel, 10, 210);
                GuiSetup.Tap(clPanel, 60, 210);
                Assert.Same(clB, clGroup.SelectedButton);
                Assert.Equal((false, true), (clA.IsSelected, clB.IsSelected));

                // (110, 210) is on the disabled clOff: it stays disabled and clB keeps the
                // selection.
                GuiSetup.Tap(clPanel, 110, 210);
                Assert.Equal(RadioButton.EState.DISABLED, clOff.State);
                Assert.True(clB.IsSelected);
            });
        }
    }
}
