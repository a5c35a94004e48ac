// Stand-in for Android.App.Dialog/AlertDialog and Android.Support.V7.App.AlertDialog of
// Mono.Android and the support library: a shown dialog is a
// window of kind "dialog" whose buttons the console taps as dialog:positive / dialog:negative.
using System;
using Android.Content;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Content
{
	/// <summary>
	/// A shown dialog becomes a console window of kind "dialog" built from plain views. Tapping one
	/// of its buttons runs that button's handler and then dismisses the dialog.
	/// </summary>
	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which) { Which = which; }
		public int Which { get; }
	}
}

namespace Android.App
{
	public class Dialog : Java.Lang.Object, IScreenWindow
	{
		public Dialog(Context context) { Context = context; }

		public Context Context { get; }
		public bool IsShowing { get; private set; }
		public bool Cancelable { get; private set; } = true;

		public event EventHandler DismissEvent;
		public event EventHandler CancelEvent;
		public event EventHandler ShowEvent;

		internal string AlertTitle;
		internal string AlertMessage;
		internal View AlertView;
		internal (string text, EventHandler<DialogClickEventArgs> handler)[] AlertButtons = new (string, EventHandler<DialogClickEventArgs>)[3];

		/// <summary>Puts the dialog on the screen and prints its title and message.</summary>
		public virtual void Show()
		{
			if (IsShowing) return;
			IsShowing = true;
			var root = BuildAlertView();
			DeviceConsole.Windows.Add(new StandIn.Window { Kind = "dialog", Title = AlertTitle, Root = root, Owner = this });
			Device.Print("dialog", AlertTitle != null && AlertMessage != null ? AlertTitle + ": " + AlertMessage : AlertTitle ?? AlertMessage ?? "");
			ShowEvent?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>The alert's message, custom view and buttons as views.</summary>
		private View BuildAlertView()
		{
			var root = new LinearLayout(Context) { Orientation = Orientation.Vertical };
			if (AlertMessage != null)
			{
				var message = new TextView(Context) { Text = AlertMessage };
				message.SetConsoleName("dialog:message");
				root.AddView(message);
			}
			if (AlertView != null)
			{
				if (AlertView.ConsoleName == null) AlertView.SetConsoleName("dialog:view");
				root.AddView(AlertView);
			}
			string[] names = { "dialog:positive", "dialog:negative", "dialog:neutral" };
			for (var i = 0; i < 3; i++)
			{
				var spec = AlertButtons[i];
				if (spec.text == null) continue;
				var which = -1 - i;
				var button = new Button(Context) { Text = spec.text };
				button.SetConsoleName(names[i]);
				button.Click += (s, e) =>
				{
					spec.handler?.Invoke(this, new DialogClickEventArgs(which));
					Dismiss();
				};
				root.AddView(button);
			}
			return root;
		}

		public void Dismiss()
		{
			if (!IsShowing) return;
			IsShowing = false;
			DeviceConsole.Windows.RemoveAll(w => w.Owner == this);
			DismissEvent?.Invoke(this, EventArgs.Empty);
		}

		public void Cancel()
		{
			if (!IsShowing) return;
			CancelEvent?.Invoke(this, EventArgs.Empty);
			Dismiss();
		}

		Activity IScreenWindow.Activity => Context as Activity;

		/// <summary>A cancelable dialog closes on the back key; another one swallows it.</summary>
		bool IScreenWindow.OnBack()
		{
			if (Cancelable) Cancel();
			return true;
		}
	}

	public class AlertDialog : Dialog
	{
		protected internal AlertDialog(Context context) : base(context) { }

		public class Builder : Java.Lang.Object
		{
			private readonly AlertDialog _dialog;

			public Builder(Context context) { _dialog = new AlertDialog(context); }

			public Builder SetTitle(string title) { _dialog.AlertTitle = title; return this; }
			public Builder SetMessage(string message) { _dialog.AlertMessage = message; return this; }
			public Builder SetView(View view) { _dialog.AlertView = view; return this; }
			public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.AlertButtons[0] = (text, handler); return this; }
			public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { _dialog.AlertButtons[1] = (text, handler); return this; }

			/// <summary>
			/// Every call shows and returns the same dialog, unlike Android, where each
			/// Builder.Show creates a new dialog.
			/// </summary>
			public AlertDialog Show()
			{
				_dialog.Show();
				return _dialog;
			}
		}
	}
}

namespace Android.Support.V7.App
{
	public class AlertDialog : Android.App.AlertDialog
	{
		protected internal AlertDialog(Context context) : base(context) { }

		public new class Builder : Android.App.AlertDialog.Builder
		{
			/// <summary>
			/// Show on this builder yields an Android.App.AlertDialog rather than this class,
			/// unlike the support library's builder.
			/// </summary>
			public Builder(Context context) : base(context) { }
		}
	}
}
