// Stand-in for Xamarin.Forms (own code, written from the callers): MessagingCenter.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	public static class MessagingCenter
	{
		sealed class Subscription
		{
			public object Subscriber;
			public string Message;
			public Type Sender;
			public Type Args;
			public Action<object, object> Callback;
		}

		/// <summary>
		/// Subscribers are held by strong references here, so one that never unsubscribes stays
		/// reachable; Xamarin.Forms keeps them through weak references. Null subscribers and
		/// callbacks are also accepted, where Xamarin.Forms throws ArgumentNullException.
		/// </summary>
		static readonly List<Subscription> subscriptions = new List<Subscription>();

		public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback) where TSender : class
		{
			Add(subscriber, message, typeof(TSender), typeof(TArgs), (s, a) => callback((TSender)s, (TArgs)a));
		}

		public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
		{
			Add(subscriber, message, typeof(TSender), null, (s, a) => callback((TSender)s));
		}

		public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
		{
			Invoke(sender, message, typeof(TSender), typeof(TArgs), args);
		}

		public static void Send<TSender>(TSender sender, string message) where TSender : class
		{
			Invoke(sender, message, typeof(TSender), null, null);
		}

		public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
		{
			lock (subscriptions)
				subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.Sender == typeof(TSender) && s.Args == typeof(TArgs));
		}

		static void Add(object subscriber, string message, Type sender, Type args, Action<object, object> callback)
		{
			lock (subscriptions)
				subscriptions.Add(new Subscription { Subscriber = subscriber, Message = message, Sender = sender, Args = args, Callback = callback });
		}

		static void Invoke(object sender, string message, Type senderType, Type argsType, object args)
		{
			List<Subscription> matching;
			lock (subscriptions)
				matching = subscriptions.Where(s => s.Message == message && s.Sender == senderType && s.Args == argsType).ToList();
			foreach (var s in matching)
				s.Callback(sender, args);
		}
	}
}
