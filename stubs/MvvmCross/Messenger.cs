// Stand-in for MvvmCross' Messenger plugin: publish/subscribe of messages, with weak or strong subscriptions.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Base;
using MvvmCross.Plugin;

namespace MvvmCross.Plugin.Messenger
{
	public abstract class MvxMessage
	{
		protected MvxMessage(object sender) => Sender = sender;

		public object Sender { get; }
	}

	public enum MvxReference
	{
		Weak,
		Strong
	}

	public sealed class MvxSubscriptionToken : IDisposable
	{
		private Action _unsubscribe;

		internal MvxSubscriptionToken(Action unsubscribe) => _unsubscribe = unsubscribe;

		// Disposing the token ends its subscription.
		public void Dispose()
		{
			_unsubscribe?.Invoke();
			_unsubscribe = null;
		}
	}

	public interface IMvxMessenger
	{
		MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
		MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage;
		void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage;
		void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
	}

	public class MvxMessengerHub : IMvxMessenger
	{
		private sealed class Subscription
		{
			public MvxSubscriptionToken Token;
			public bool OnMainThread;

			// The delivery to call, or null when a weak subscription's target is gone.
			public Func<Action<MvxMessage>> Delivery;
		}

		private readonly Dictionary<Type, List<Subscription>> _subscriptions = new Dictionary<Type, List<Subscription>>();

		public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage =>
			Add(typeof(TMessage), Delivery(deliveryAction, reference), false);

		public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null) where TMessage : MvxMessage =>
			Add(typeof(TMessage), Delivery(deliveryAction, reference), true);

		public void Unsubscribe<TMessage>(MvxSubscriptionToken subscriptionId) where TMessage : MvxMessage => Remove(typeof(TMessage), subscriptionId);

		// Delivers to the subscribers of the message's type: at once on this thread, or on the main thread for SubscribeOnMainThread.
		public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
		{
			var type = message.GetType();
			List<Subscription> subscriptions;
			lock (_subscriptions)
				subscriptions = _subscriptions.TryGetValue(type, out var list) ? list.ToList() : new List<Subscription>();
			foreach (var subscription in subscriptions)
			{
				var deliver = subscription.Delivery();
				if (deliver == null)
					Remove(type, subscription.Token);
				else if (subscription.OnMainThread)
					MvxMainThread.Run(() => deliver(message));
				else
					deliver(message);
			}
		}

		// A weak subscription holds its delegate's target weakly: it ends when the target is collected. A static method is always held.
		private static Func<Action<MvxMessage>> Delivery<TMessage>(Action<TMessage> action, MvxReference reference) where TMessage : MvxMessage
		{
			if (reference == MvxReference.Strong || action.Target == null)
				return () => m => action((TMessage)m);
			return WeakDelivery<TMessage>(new WeakReference(action.Target), action.Method);
		}

		// Apart from Delivery, so that its closure doesn't hold the delegate.
		private static Func<Action<MvxMessage>> WeakDelivery<TMessage>(WeakReference target, System.Reflection.MethodInfo method) where TMessage : MvxMessage =>
			() => target.Target is object alive ? m => ((Action<TMessage>)method.CreateDelegate(typeof(Action<TMessage>), alive))((TMessage)m) : null;

		private MvxSubscriptionToken Add(Type type, Func<Action<MvxMessage>> delivery, bool onMainThread)
		{
			var subscription = new Subscription { OnMainThread = onMainThread, Delivery = delivery };
			subscription.Token = new MvxSubscriptionToken(() => Remove(type, subscription.Token));
			lock (_subscriptions)
			{
				if (!_subscriptions.TryGetValue(type, out var list))
					_subscriptions[type] = list = new List<Subscription>();
				list.Add(subscription);
			}
			return subscription.Token;
		}

		private void Remove(Type type, MvxSubscriptionToken token)
		{
			lock (_subscriptions)
				if (_subscriptions.TryGetValue(type, out var list))
					list.RemoveAll(s => s.Token == token);
		}
	}

	// The Messenger plugin: registers the app's IMvxMessenger.
	public class Plugin : IMvxPlugin
	{
		public void Load() => Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
	}
}
