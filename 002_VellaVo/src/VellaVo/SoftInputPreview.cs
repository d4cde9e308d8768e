using Microsoft.Xna.Framework;

using BF_GUI;

namespace VellaVo
{
  // Text entry for an edit box of the GUI: Android's input dialog (GameActivity.ShowSoftInputHelperAlert) shows the
  // box's text, and the text the player confirms goes back into the box.
  static class SoftInputPreview
  {
    public static void ShowSoftInputPreview( Panel clPanel, EditBox clEbFocus )
    {
      GameActivity clActivity = (GameActivity)Game.Activity;

      // The dialog always uses the EMAIL input type, whatever the box holds. When the player does
      // not apply changes, the box keeps its old text.
      clActivity.ShowSoftInputHelperAlert( clEbFocus.Text, GameActivity.ESoftInputType.EMAIL, delegate ( bool bApplyChanges, string strText )
      {
        if ( bApplyChanges )
        {
          clEbFocus.Text = strText;
        }
      } );
    }
  }
}
