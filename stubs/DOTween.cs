// Stand-in for DOTween (namespace DG.Tweening): the sequences and tweens the scripts start, moved on
// each frame by the scaled deltaTime through a component of its own kept across scene loads. Every
// tween is linear. Not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease
    {
        Linear,
    }

    public enum LoopType
    {
        Yoyo,
    }

    /// <summary>
    /// An empty component: DOTween Pro's DOTweenPath moves its object along its waypoints, but a
    /// path enemy here never moves.
    /// </summary>
    public class DOTweenPath : MonoBehaviour
    {
    }

    public abstract class Tween
    {
        internal Component target;
        internal bool paused;
        internal bool killed;
        internal int loops = 1;
        internal bool yoyo;
        internal Action onComplete;
        protected float elapsed;

        /// <summary>Moves the tween on; true once it has run to its end.</summary>
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (!Run())
            {
                return false;
            }
            onComplete?.Invoke();
            return true;
        }

        protected abstract bool Run();
    }

    public class Sequence : Tween
    {
        readonly List<KeyValuePair<float, Action>> callbacks = new List<KeyValuePair<float, Action>>();
        float length;
        int next;

        public Sequence AppendInterval(float interval)
        {
            length += interval;
            return this;
        }

        public Sequence AppendCallback(Action callback)
        {
            callbacks.Add(new KeyValuePair<float, Action>(length, callback));
            return this;
        }

        protected override bool Run()
        {
            while (next < callbacks.Count && callbacks[next].Key <= elapsed + 1e-4f)
            {
                callbacks[next++].Value();
            }
            return next == callbacks.Count && elapsed >= length - 1e-4f;
        }
    }

    public class Tweener : Tween
    {
        readonly float from, to, duration;
        readonly Action<float> set;

        internal Tweener(Component target, float from, float to, float duration, Action<float> set)
        {
            this.target = target;
            this.from = from;
            this.to = to;
            this.duration = duration;
            this.set = set;
        }

        protected override bool Run()
        {
            int cycle = (int)(elapsed / duration + 1e-4f);
            bool done = loops >= 0 && cycle >= loops;
            float part = done ? 1 : elapsed / duration - cycle;
            bool back = yoyo && (done ? loops - 1 : cycle) % 2 == 1;
            set(from + (to - from) * (back ? 1 - part : part));
            return done;
        }
    }

    public static class DOTween
    {
        static DOTweenComponent runner;

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                runner = go.AddComponent<DOTweenComponent>();
                UnityEngine.Object.DontDestroyOnLoad(go);
            }
            runner.tweens.Add(tween);
            return tween;
        }

        internal static IEnumerable<Tween> Of(Component target)
        {
            return runner == null ? Enumerable.Empty<Tween>() : runner.tweens.Where(t => ReferenceEquals(t.target, target));
        }
    }

    internal class DOTweenComponent : MonoBehaviour
    {
        internal readonly List<Tween> tweens = new List<Tween>();

        /// <summary>A tween whose target is destroyed, or whose callback throws, is dropped.</summary>
        void Update()
        {
            foreach (var t in tweens.ToArray())
            {
                if (t.killed || (t.target is object && !t.target) || (!t.paused && (bool)(Host.Guard(() => t.Advance(Time.deltaTime)) ?? true)))
                {
                    tweens.Remove(t);
                }
            }
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, target.position.y, endValue, duration, y =>
            {
                var p = target.position;
                p.y = y;
                target.position = p;
            }));
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new Tweener(target, target.localScale.y, endValue, duration, y =>
            {
                target.localScale = new Vector3(target.localScale.x, y, target.localScale.z);
            }));
        }

        public static void DOKill(this Component target)
        {
            foreach (var t in DOTween.Of(target))
            {
                t.killed = true;
            }
        }

        public static void DOPause(this Component target)
        {
            foreach (var t in DOTween.Of(target))
            {
                t.paused = true;
            }
        }

        /// <summary>
        /// The ease argument is ignored, whereas DOTween reshapes the tween's progress by the
        /// chosen curve.
        /// </summary>
        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            return tween;
        }

        /// <summary>-1 loops for ever; Yoyo goes there and back.</summary>
        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.yoyo = loopType == LoopType.Yoyo;
            return tween;
        }

        public static T SetTarget<T>(this T tween, Component target) where T : Tween
        {
            tween.target = target;
            return tween;
        }

        public static T OnComplete<T>(this T tween, Action action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }
    }
}
