// Stands in for Android's android.net connectivity classes and Uri. Network state comes from this machine's
// network interfaces: Wi-Fi is a wireless interface, mobile data a point-to-point (PPP/WWAN) one.
using System.Linq;
using System.Net.NetworkInformation;

namespace Android.Net
{
	public enum ConnectivityType
	{
		Mobile = 0,
		Wifi = 1,
	}

	public class NetworkInfo : Java.Lang.Object
	{
		internal NetworkInfo(bool connected)
		{
			IsConnected = connected;
		}

		public bool IsConnected { get; }
	}

	public class ConnectivityManager : Java.Lang.Object
	{
		// null when the device has no network of that type, as on Android.
		public virtual NetworkInfo GetNetworkInfo(ConnectivityType networkType)
		{
			NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces()
				.Where(n => networkType == ConnectivityType.Wifi
					? n.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
					: n.NetworkInterfaceType == NetworkInterfaceType.Ppp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp || n.NetworkInterfaceType == NetworkInterfaceType.Wwanpp2)
				.ToArray();
			if (interfaces.Length == 0)
				return null;
			return new NetworkInfo(interfaces.Any(n => n.OperationalStatus == OperationalStatus.Up));
		}
	}

	public class Uri : Java.Lang.Object
	{
		readonly string m_uriString;

		Uri(string uriString)
		{
			m_uriString = uriString;
		}

		public static Uri Parse(string uriString) => new Uri(uriString);

		public override string ToString() => m_uriString;
	}
}
