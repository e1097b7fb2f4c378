// Not a plug-in: the small helper the plug-in stand-ins use to call back on the engine loop, as
// the real plug-ins call back on Unity's main thread. A hidden "[Plug-in stand-ins]" runner
// (DontDestroyOnLoad) runs posted actions in its Update, from the frame after they were posted
// (or once their delay is up). When the engine has destroyed the runner (EngineLoop.Reset), the
// next post drops whatever the old world still had queued and makes a new runner.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;

internal static class StandInLoop
{
    struct Item
    {
        public Action action;
        public float delay;
        public float due;
        public int generation;
    }

    static readonly ConcurrentQueue<Item> incoming = new ConcurrentQueue<Item>();
    static readonly List<Item> waiting = new List<Item>();
    static StandInLoopRunner runner;
    static volatile int generation;

    /// <summary>Main thread: makes sure the runner lives; returns the token for PostFromThread.</summary>
    public static int EnsureRunner()
    {
        if (runner == null)
        {
            generation++;
            waiting.Clear();
            Item dropped;
            while (incoming.TryDequeue(out dropped)) { }
            var go = new GameObject("[Plug-in stand-ins]");
            go.hideFlags = HideFlags.HideAndDontSave;
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<StandInLoopRunner>();
        }
        return generation;
    }

    /// <summary>Main thread: run action on the engine loop, from the next frame, after delay seconds.</summary>
    public static void Post(Action action, float delay = 0f)
    {
        int gen = EnsureRunner();
        incoming.Enqueue(new Item { action = action, delay = delay, generation = gen });
    }

    /// <summary>Any thread: run action on the engine loop, unless the world of token has gone.</summary>
    public static void PostFromThread(Action action, int token)
    {
        incoming.Enqueue(new Item { action = action, generation = token });
    }

    internal static void Run()
    {
        Item it;
        while (incoming.TryDequeue(out it))
        {
            if (it.generation != generation) continue;
            it.due = Time.time + it.delay;
            waiting.Add(it);
        }
        if (waiting.Count == 0) return;
        float now = Time.time;
        var ready = waiting.FindAll(w => w.due <= now);
        waiting.RemoveAll(w => w.due <= now);
        foreach (var r in ready)
        {
            if (r.generation != generation) continue;
            try { r.action(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }
    }
}

internal class StandInLoopRunner : MonoBehaviour
{
    void Update() { StandInLoop.Run(); }
}
