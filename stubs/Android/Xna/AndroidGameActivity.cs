// Stands in for the MonoGame-for-Android fork's AndroidGameActivity: the Android activity a game runs in.
namespace Microsoft.Xna.Framework
{
	public class AndroidGameActivity : Android.App.Activity
	{
	}
}
