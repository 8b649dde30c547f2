// Stand-in for the engine's player loop. Host is this stand-in's own entry (not Unity API): the
// program that plays Unity's part builds a scene, then runs frames of a fixed length through it.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameLength = 1f / 60f;
        const double Epsilon = 1e-6;
        internal static long frame;
        internal static double scaledTime;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Runs frames for the given number of (unscaled) seconds.</summary>
        public static void RunFrames(float seconds)
        {
            for (int n = (int)System.Math.Round(seconds / FrameLength); n > 0; n--)
            {
                Frame();
            }
        }

        static void Frame()
        {
            frame++;
            Time.deltaTime = FrameLength * Time.timeScale;
            scaledTime += Time.deltaTime;
            // Start once before the first Update, also for objects activated during this pass.
            bool started;
            do
            {
                started = false;
                foreach (var behaviour in Behaviours().Where(b => !b.started && b.isActiveAndEnabled))
                {
                    behaviour.started = started = true;
                    behaviour.Call("Start");
                }
            } while (started);
            foreach (var behaviour in Behaviours().Where(b => b.started && b.isActiveAndEnabled))
            {
                behaviour.Call("Update");
            }
            foreach (var call in invokes.Where(i => i.due <= scaledTime + Epsilon).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(call);
                call.target.Call(call.method);
            }
            foreach (var coroutine in coroutines.Where(c => c.frame < frame && c.resumeAt <= scaledTime + Epsilon).ToList())
            {
                coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime, FrameLength);
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Ends the current scene: its objects are no longer found or updated.</summary>
        internal static void EndScene()
        {
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
        }
    }
}
