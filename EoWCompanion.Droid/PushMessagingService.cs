// The service Firebase calls with each push message that reaches the phone: it stores the message for the push message history.
using Android.App;

using EoWCompanion.Core.Model.Data;
using EoWCompanion.Core.Repositories;

using Firebase.Messaging;

using MvvmCross;

namespace EoWCompanion.Droid
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class PushMessagingService : FirebaseMessagingService
    {
        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);

            // Every message is stored whatever its data; the repository comes from the MvvmCross
            // container.
            Mvx.IoCProvider.Resolve<IPushDataFileRepository>().AddData(PushData.FromPushNotification(message.Data));
        }
    }
}
