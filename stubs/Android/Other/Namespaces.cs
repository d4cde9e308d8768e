// Placeholders for namespaces the game only imports (`using`) and never takes a type from: Xamarin.Android's
// Android.Graphics, Android.Provider, Android.Text.Method, an old Facebook binding's Android.Facebook,
// MonoDroid.MonoGame, Microsoft.Devices.Sensors, and XNA's GamerServices / Net / Storage.
namespace Android.Graphics { internal static class NamespacePlaceholder { } }
namespace Android.Provider { internal static class NamespacePlaceholder { } }
namespace Android.Text.Method { internal static class NamespacePlaceholder { } }
namespace Android.Facebook { internal static class NamespacePlaceholder { } }
namespace MonoDroid.MonoGame { internal static class NamespacePlaceholder { } }
namespace Microsoft.Devices.Sensors { internal static class NamespacePlaceholder { } }
namespace Microsoft.Xna.Framework.GamerServices { internal static class NamespacePlaceholder { } }
namespace Microsoft.Xna.Framework.Net { internal static class NamespacePlaceholder { } }
namespace Microsoft.Xna.Framework.Storage { internal static class NamespacePlaceholder { } }
