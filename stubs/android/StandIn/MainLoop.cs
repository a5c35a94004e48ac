// Stand-in for Android's main looper: one queue of posted work with its own clock, which moves
// only when the device console (or a test) says so, so timers can be run through quickly.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn
{
	public static class MainLoop
	{
		private sealed class Item
		{
			public long Due;
			public long Seq;
			public Action Action;
			public object Owner;
			public object Token;
		}

		private static readonly object Lock = new object();
		private static readonly List<Item> Items = new List<Item>();
		private static long _seq;

		/// <summary>The looper's clock in milliseconds.</summary>
		public static long Now { get; private set; }

		public static void Post(Action action, long delayMs = 0, object owner = null, object token = null)
		{
			lock (Lock)
			{
				Items.Add(new Item { Due = Now + System.Math.Max(0, delayMs), Seq = _seq++, Action = action, Owner = owner, Token = token });
			}
		}

		/// <summary>Removes the pending work of an owner, all of it when token is null.</summary>
		public static void Remove(object owner, object token)
		{
			lock (Lock)
			{
				Items.RemoveAll(i => i.Owner == owner && (token == null || Equals(i.Token, token)));
			}
		}

		private static Item NextDue(long until)
		{
			lock (Lock)
			{
				var next = Items.Where(i => i.Due <= until).OrderBy(i => i.Due).ThenBy(i => i.Seq).FirstOrDefault();
				if (next != null)
				{
					Items.Remove(next);
				}
				return next;
			}
		}

		/// <summary>Runs everything that is due now, including what that work posts for now.</summary>
		public static void Pump()
		{
			Item item;
			while ((item = NextDue(Now)) != null)
			{
				Run(item);
			}
		}

		/// <summary>Advances the clock, running each piece of work at its own time.</summary>
		public static void Advance(double seconds)
		{
			var until = Now + (long)(seconds * 1000);
			Pump();
			Item item;
			while ((item = NextDue(until)) != null)
			{
				Now = System.Math.Max(Now, item.Due);
				Run(item);
			}
			Now = until;
			Pump();
		}

		/// <summary>Lets real time pass while the looper runs, for network work on other threads.</summary>
		public static void RunReal(double seconds)
		{
			var end = DateTime.UtcNow.AddSeconds(seconds);
			do
			{
				Pump();
				System.Threading.Thread.Sleep(20);
			} while (DateTime.UtcNow < end);
			Pump();
		}

		public static void Clear()
		{
			lock (Lock)
			{
				Items.Clear();
			}
		}

		private static void Run(Item item)
		{
			try
			{
				item.Action();
			}
			catch (Exception e)
			{
				Device.Print("crash", e.GetType().Name + ": " + e.Message);
				Device.LastCrash = e;
			}
		}
	}
}
