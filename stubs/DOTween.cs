// Stand-in for DOTween (DG.Tweening): a small working replacement, not the library. Tweens of a transform's
// rotation and scale advance each frame by Time.deltaTime and stop when their target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum Ease { Linear, OutQuad }

	public class Tween {
		static List<Tween> running = new List<Tween>();
		internal Transform target;
		internal Action<Vector3> set;
		internal Vector3 from, to;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;

		internal Tween Run(Transform target, Vector3 from, Vector3 to, float duration, Action<Vector3> set) {
			this.target = target;
			this.from = from;
			this.to = to;
			this.duration = duration;
			this.set = set;
			running.Add(this);
			return this;
		}

		internal static void UpdateAll(float dt) {
			running.RemoveAll(t => !t.Update(dt));
		}

		bool Update(float dt) {
			if (target.destroyed) return false;
			elapsed += dt;
			int loop = (int)(elapsed / duration);
			bool done = loops >= 0 && loop >= loops;
			if (done) loop = loops - 1;
			float p = done ? 1 : elapsed / duration - loop;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1 - p;
			float e = ease == Ease.Linear ? p : p * (2 - p);
			Vector3 change = to - from;
			set((loopType == LoopType.Incremental ? from + change * loop : from) + change * e);
			return !done;
		}
	}

	public class Tweener : Tween { }

	public static class TweenSettingsExtensions {
		/// -1 loops forever.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween {
			t.ease = ease;
			return t;
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return (Tweener)new Tweener().Run(target, target.rotation.eulerAngles, endValue, duration, v => target.rotation.eulerAngles = v);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
			return (Tweener)new Tweener().Run(target, target.localScale, endValue, duration, v => target.localScale = v);
		}
	}
}
