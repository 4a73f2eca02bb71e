// Stand-in of the Unity engine's frame loop and 2D physics, written from the game's calls; not the engine.
// The host's side: Engine.Step runs frames of 0.02 s, Engine.Reset empties the one static scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static int loadedScene = -1;
    public static bool quit;
    internal static readonly List<GameObject> scene = new List<GameObject>(), destroyed = new List<GameObject>();
    internal static int sceneToLoad = -1;
    static readonly List<Pending> pending = new List<Pending>();
    static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
    static int frame;
    static double time => frame * (double)Time.deltaTime;

    record Pending(MonoBehaviour owner, int frame, double due, IEnumerator routine, string method);

    public static void Reset()
    {
        scene.Clear();
        destroyed.Clear();
        pending.Clear();
        touching.Clear();
        frame = 0;
        sceneToLoad = loadedScene = -1;
        quit = false;
        Input.Clear();
    }

    public static void Step(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            frame++;
            var behaviours = Behaviours();
            foreach (var b in behaviours.Where(b => !b.awoken))
            {
                b.awoken = true;
                // Awake is sent on the first Step after the object exists, not at AddComponent as
                // in Unity.
                Send(b, "Awake");
            }
            foreach (var b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // FixedUpdate runs exactly once a frame here; Unity may run it zero or several times a
            // frame.
            Behaviours().Where(b => b.started).ToList().ForEach(b => Send(b, "FixedUpdate"));
            PhysicsStep();
            Behaviours().Where(b => b.started).ToList().ForEach(b => Send(b, "Update"));
            foreach (var p in pending.Where(p => p.frame < frame && p.due <= time + 1e-6).ToList())
            {
                pending.Remove(p);
                if (p.routine != null)
                {
                    Run(p.owner, p.routine);
                }
                else
                {
                    Send(p.owner, p.method);
                }
            }
            EndFrame();
        }
    }

    // A coroutine runs to its next yield; WaitForSeconds resumes it that much later, anything else the next frame.
    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            pending.Add(new Pending(owner, frame, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine, null));
        }
    }

    internal static void Invoke(MonoBehaviour owner, string method, float delay)
    {
        pending.Add(new Pending(owner, frame, time + delay, null, method));
    }

    static List<MonoBehaviour> Behaviours()
    {
        return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
    }

    // Message methods are found by name whatever their access, as the engine does.
    static void Send(Component target, string message, params object[] args)
    {
        var method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static void PhysicsStep()
    {
        var active = scene.Where(g => g.activeInHierarchy).ToList();
        foreach (var body in active.SelectMany(g => g.components.OfType<Rigidbody2D>()))
        {
            // Plain Euler steps with no contact response, where Unity also resolves contacts
            // between solid colliders.
            body.velocity += (body.force + new Vector2(0, -9.81f) * body.gravityScale) * Time.deltaTime;
            body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            body.force = new Vector2(0, 0);
        }
        var colliders = active.SelectMany(g => g.components.OfType<Collider2D>()).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                var d = a.transform.position - b.transform.position;
                float reach = a.radius + b.radius;
                if (a.enabled && b.enabled && a.gameObject != b.gameObject && d.x * d.x + d.y * d.y < reach * reach)
                {
                    // Any overlapping enabled pair gets these messages, with no Rigidbody2D or
                    // isTrigger needed and never an OnTriggerExit2D; Unity needs both and does
                    // send exit.
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    now.Add((a, b));
                    a.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, message, b));
                    b.gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(m => Send(m, message, a));
                }
            }
        }
        touching = now;
    }

    static IEnumerable<GameObject> Tree(GameObject g)
    {
        return g.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(g);
    }

    static void EndFrame()
    {
        foreach (var gone in destroyed.ToList().Select(g => Tree(g).ToList()))
        {
            scene.RemoveAll(gone.Contains);
            pending.RemoveAll(p => gone.Contains(p.owner.gameObject));
            gone[0].transform.SetParent(null);
        }
        destroyed.Clear();
        if (sceneToLoad >= 0)
        {
            scene.Clear();
            pending.Clear();
            touching.Clear();
            loadedScene = sceneToLoad;
            sceneToLoad = -1;
        }
        Input.EndFrame();
    }
}
