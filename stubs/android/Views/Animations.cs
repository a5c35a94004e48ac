// Stand-in for Android.Views.Animations and Android.Animation of Mono.Android: animations and value
// animators run to their end through the main looper (a frame at the start, the end after the
// duration), so the looper's clock decides when they finish.
using System;
using System.Collections.Generic;
using Android.Views;
using StandIn;

namespace Android.Views.Animations
{
	public class Animation : Java.Lang.Object
	{
		public interface IAnimationListener
		{
			void OnAnimationEnd(Animation animation);
			void OnAnimationRepeat(Animation animation);
			void OnAnimationStart(Animation animation);
		}

		private IAnimationListener _listener;
		private bool _started;
		private bool _ended;

		public long Duration { get; set; }
		public long StartOffset { get; set; }
		public bool FillAfter { get; set; }

		public event EventHandler<AnimationStartEventArgs> AnimationStart;
		public event EventHandler<AnimationEndEventArgs> AnimationEnd;

		public void SetAnimationListener(IAnimationListener listener) => _listener = listener;

		/// <summary>Started on the view: the start on the next frame, the end after the duration.</summary>
		internal void Run(View view)
		{
			_started = false;
			_ended = false;
			MainLoop.Remove(this, null);
			MainLoop.Post(() =>
			{
				_started = true;
				_listener?.OnAnimationStart(this);
				AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
			}, StartOffset, this);
			MainLoop.Post(() =>
			{
				if (view.Animation == this) ApplyEnd(view);
				End();
			}, StartOffset + Duration, this);
		}

		/// <summary>What the animation leaves on the view at its end when it fills after.</summary>
		internal virtual void ApplyEnd(View view) { }

		private void End()
		{
			if (_ended) return;
			_ended = true;
			_listener?.OnAnimationEnd(this);
			AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
		}

		/// <summary>Cleared from its view: pending frames are dropped; a started animation ends now.</summary>
		internal void Cancel()
		{
			MainLoop.Remove(this, null);
			if (_started && !_ended) End();
		}

		public class AnimationStartEventArgs : EventArgs
		{
			public AnimationStartEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}

		public class AnimationEndEventArgs : EventArgs
		{
			public AnimationEndEventArgs(Animation animation) { Animation = animation; }
			public Animation Animation { get; }
		}
	}

	public class TranslateAnimation : Animation
	{
		public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
		{
			FromXDelta = fromXDelta;
			ToXDelta = toXDelta;
			FromYDelta = fromYDelta;
			ToYDelta = toYDelta;
		}

		public float FromXDelta { get; }
		public float ToXDelta { get; }
		public float FromYDelta { get; }
		public float ToYDelta { get; }
	}

}

namespace Android.Animation
{
	public interface ITypeEvaluator
	{
		object Evaluate(float fraction, object startValue, object endValue);
	}

	/// <summary>Blends two ARGB colours channel by channel, alpha included.</summary>
	public class ArgbEvaluator : Java.Lang.Object, ITypeEvaluator
	{
		public object Evaluate(float fraction, object startValue, object endValue)
		{
			var start = Convert.ToInt32(startValue);
			var end = Convert.ToInt32(endValue);
			if (fraction <= 0f) return start;
			if (fraction >= 1f) return end;
			int Mix(int shift)
			{
				var a = (start >> shift) & 0xFF;
				var b = (end >> shift) & 0xFF;
				return ((int)Math.Round(a + (b - a) * fraction) & 0xFF) << shift;
			}
			return Mix(24) | Mix(16) | Mix(8) | Mix(0);
		}
	}

	public abstract class Animator : Java.Lang.Object
	{
		public abstract void Start();
		public abstract void Cancel();
	}

	public class ValueAnimator : Animator
	{
		public interface IAnimatorUpdateListener
		{
			void OnAnimationUpdate(ValueAnimator animation);
		}

		private readonly List<IAnimatorUpdateListener> _updateListeners = new List<IAnimatorUpdateListener>();
		private ITypeEvaluator _evaluator;
		private object[] _values;

		public long Duration { get; private set; } = 300;
		public float AnimatedFraction { get; private set; }
		public object AnimatedValue { get; private set; }
		public bool IsRunning { get; private set; }

		public event EventHandler<AnimatorUpdateEventArgs> Update;

		public static ValueAnimator OfObject(ITypeEvaluator evaluator, params object[] values) =>
			new ValueAnimator { _evaluator = evaluator, _values = values };

		public ValueAnimator SetDuration(long duration)
		{
			Duration = duration;
			return this;
		}

		public void AddUpdateListener(IAnimatorUpdateListener listener) => _updateListeners.Add(listener);

		/// <summary>A frame at the start (next looper turn) and the final value after the duration.</summary>
		public override void Start()
		{
			MainLoop.Remove(this, null);
			IsRunning = true;
			MainLoop.Post(() =>
			{
				Frame(0f);
			}, 0, this);
			MainLoop.Post(() =>
			{
				Frame(1f);
				IsRunning = false;
			}, Duration, this);
		}

		public override void Cancel()
		{
			if (!IsRunning) return;
			MainLoop.Remove(this, null);
			IsRunning = false;
		}

		private void Frame(float fraction)
		{
			AnimatedFraction = fraction;
			AnimatedValue = _values.Length == 1 ? _values[0]
				: fraction >= 1f ? _values[_values.Length - 1]
				: _evaluator.Evaluate(fraction, _values[0], _values[1]);
			foreach (var l in _updateListeners.ToArray()) l.OnAnimationUpdate(this);
			Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
		}

		public class AnimatorUpdateEventArgs : EventArgs
		{
			public AnimatorUpdateEventArgs(ValueAnimator animation) { Animation = animation; }
			public ValueAnimator Animation { get; }
		}
	}
}
