// Stand-in for DOTween (DG.Tweening): tweens that advance with the engine's frames, on scaled
// time, through an object of their own, and end exactly on their end value.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Linear, OutSine }

	public class Tween
	{
		internal float duration, delay, elapsed;
		/// <summary>
		/// A tween never given SetEase runs linear in this stub, unlike DOTween, whose default ease
		/// is OutQuad.
		/// </summary>
		internal Ease ease;
		internal object target;
		internal Action<float> apply;

		public Tween SetDelay(float delay) { this.delay = delay; return this; }
		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
	}

	class DOTweenComponent : MonoBehaviour
	{
		internal readonly List<Tween> tweens = new List<Tween>();

		void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				t.elapsed += Time.deltaTime;
				if (t.elapsed < t.delay) continue;
				float k = t.duration > 0 ? Math.Min(1, (t.elapsed - t.delay) / t.duration) : 1;
				t.apply(t.ease == Ease.OutSine ? (float)Math.Sin(k * Math.PI / 2) : k);
				if (k >= 1) tweens.Remove(t);
			}
		}
	}

	public static class ShortcutExtensions
	{
		static DOTweenComponent runner;

		static Tween Play(object target, float duration, Action<float> apply)
		{
			if (!runner)
			{
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			var tween = new Tween { target = target, duration = duration, apply = apply };
			runner.tweens.Add(tween);
			return tween;
		}

		public static Tween DOLocalMoveY(this Transform t, float endValue, float duration)
		{
			float from = t.localPosition.y;
			return Play(t, duration, k => t.localPosition = new Vector3(t.localPosition.x, from + (endValue - from) * k, t.localPosition.z));
		}

		public static Tween DOScale(this Transform t, Vector3 endValue, float duration)
		{
			var from = t.localScale;
			return Play(t, duration, k => t.localScale = from + (endValue - from) * k);
		}

		public static Tween DOFade(this CanvasGroup g, float endValue, float duration)
		{
			float from = g.alpha;
			return Play(g, duration, k => g.alpha = from + (endValue - from) * k);
		}

		/// <summary>Ends the target's tweens at once, on their end values.</summary>
		public static void DOComplete(this Component target)
		{
			if (!runner) return;
			foreach (var t in runner.tweens.FindAll(t => t.target == (object)target))
			{
				t.apply(1);
				runner.tweens.Remove(t);
			}
		}

		/// <summary>Shakes the camera round where it stands, less and less, and puts it back there.</summary>
		public static Tween DOShakePosition(this Camera camera, float duration, float strength, int vibrato, float randomness)
		{
			var t = camera.transform;
			var from = t.localPosition;
			// This stub ignores vibrato and randomness and picks a new random offset every frame,
			// while DOTween uses both arguments to shape the shake.
			return Play(t, duration, k => t.localPosition = k >= 1 ? from : from + new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), 0) * (strength * (1 - k)));
		}
	}
}
