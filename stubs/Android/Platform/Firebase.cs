// Stand-in for Firebase (Xamarin.Firebase.Messaging): the head imports Firebase's namespaces; its messaging service gets each push
// message that reaches the phone (the device's push command plays Google's push service and calls OnMessageReceived).
using System.Collections.Generic;

namespace Firebase
{
	/// <summary>
	/// No members, unlike Firebase's FirebaseApp, which offers InitializeApp.
	/// </summary>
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

	// The app's service for Firebase's MESSAGING_EVENT; Firebase calls OnMessageReceived on a thread of its own.
	public class FirebaseMessagingService : Android.App.Service
	{
		public virtual void OnMessageReceived(RemoteMessage message)
		{
		}
	}

	// A data message: its key-value pairs as the sender set them.
	public class RemoteMessage : Java.Lang.Object
	{
		public RemoteMessage(IDictionary<string, string> data) => Data = data;

		public IDictionary<string, string> Data { get; }
	}
}
