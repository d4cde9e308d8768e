// Stands in for small outside libraries: OpenTK's GLES context versions and Mono's I18N.West code pages.
using System.Text;

namespace OpenTK.Graphics
{
	public enum GLContextVersion
	{
		None = 0,
		Gles1_1 = 1,
		Gles2_0 = 2,
		Gles3_0 = 3,
	}
}

namespace I18N.West
{
	// Mono's I18N.West assembly brought the Western code pages (CP437, Windows-1252...). On .NET they come from
	// the code-page provider, which creating this encoding registers.
	public class CP437
	{
		public CP437()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}
	}
}
