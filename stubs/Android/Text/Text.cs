// Stands in for Android's android.text: input types and Html.fromHtml (markup stripped to plain text, entities decoded).
using System;
using System.Net;
using System.Text.RegularExpressions;

namespace Android.Text
{
	[Flags]
	public enum InputTypes
	{
		ClassText = 0x1,
		TextVariationPassword = 0x80,
	}

	public interface ISpanned : Android.Runtime.IJavaObject
	{
	}

	public static class Html
	{
		sealed class Spanned : Java.Lang.Object, ISpanned
		{
			readonly string m_text;

			public Spanned(string text)
			{
				m_text = text;
			}

			public override string ToString() => m_text;
		}

		public static ISpanned FromHtml(string source)
		{
			string text = Regex.Replace(source, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
			// Unlike Android, tags give no styling spans.
			text = Regex.Replace(text, "<[^>]*>", "");
			return new Spanned(WebUtility.HtmlDecode(text));
		}
	}
}
