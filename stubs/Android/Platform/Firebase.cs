// Stand-in for Firebase (Xamarin.Firebase.Messaging): the head imports its namespaces and calls nothing of them; no push messages reach the device.
namespace Firebase
{
	public sealed class FirebaseApp
	{
		private FirebaseApp()
		{
		}
	}
}

namespace Firebase.Messaging
{
	public sealed class FirebaseMessaging
	{
		private FirebaseMessaging()
		{
		}
	}
}
