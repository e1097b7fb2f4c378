/*
 * Keeps a list of handlers, each tied to a GameObject, and calls them with a value of T plus an
 * optional exception. Calls either run at once through InvokeEventListener, or are queued by
 * InvokeEventListenerOnUnityThread and run later, in order, when Update drains the queue. Nothing
 * queued runs until Update is called. Entries whose GameObject reads as null under Unity's
 * equality, as destroyed objects do, are dropped on the next invoke or unregister.
 */
using UnityEngine;
using Pelnevel.Collections.Concurrent;
using System;

namespace RENNETRA.Network {
    public class UnityEvent<T> {

        /// <summary>
        /// Pairs the GameObject that owns a registration with its handler. Registration, removal
        /// and the destroyed-object check all go by the GameObject.
        /// </summary>
        public class EventListener<T1> {
            public GameObject listener;

            public Action<T1, Exception> eventHandler;

        }

        /// <summary>
        /// Holds one pending call, stored by InvokeEventListenerOnUnityThread until Update hands
        /// its two values to InvokeEventListener.
        /// </summary>
        private class QueueItem {
            public T eventParams { get; set; }

            public Exception exception { get; set; }
        }

        private System.Collections.Generic.List<EventListener<T>> registerdListeners = new System.Collections.Generic.List<EventListener<T>>();

        private ConcurrentQueue<QueueItem> executeQueues = new ConcurrentQueue<QueueItem>();

        public UnityEvent() {

        }

        /// <summary>
        /// Null arguments are ignored. A GameObject already in the list keeps its first handler, so
        /// a second call with a new handler for it changes nothing.
        /// </summary>
        public void RegisterEventListener(GameObject listener, Action<T, Exception> eventHandler) {
            if (listener == null || eventHandler == null) {
                return;
            }

            // Registered?
            foreach (EventListener<T> evlis in registerdListeners) {
                if ((evlis.listener == listener) && (evlis.listener == listener)) {
                    return;
                }
            }

            registerdListeners.Add(new EventListener<T>() { listener = listener, eventHandler = eventHandler });
        }

        public void UnregisterEventListener(GameObject listener) {
            if (listener == null) {
                return;
            }

            System.Collections.Generic.List<EventListener<T>> unRegisteredListeners = new System.Collections.Generic.List<EventListener<T>>();

            foreach (EventListener<T> evlis in registerdListeners) {
                // Besides the given GameObject, this also sweeps out entries whose GameObject is
                // destroyed.
                if (evlis.listener == null || evlis.listener == listener) {
                    unRegisteredListeners.Add(evlis);
                }
            }

            // Matches are removed only after the walk, since removing from a List during its
            // foreach throws.
            foreach (EventListener<T> evlis in unRegisteredListeners) {
                registerdListeners.Remove(evlis);
            }
        }

        public void InvokeEventListenerOnUnityThread(T eventParams, Exception exception) {
            executeQueues.Enqueue(new QueueItem() { eventParams = eventParams, exception = exception});
        }

        public void InvokeEventListener(T eventParams, Exception exception) {
            System.Collections.Generic.List<EventListener<T>> unRegisteredListeners = new System.Collections.Generic.List<EventListener<T>>();
            
            // A copy is walked, so a handler may register or unregister listeners.
            foreach (EventListener<T> evlis in registerdListeners.ToArray()) {
                if (evlis.listener == null) {
                    // GameObject is destroyed, no need to keep us in the list
                    unRegisteredListeners.Add(evlis);
                } else {
                    evlis.eventHandler(eventParams, exception);
                }
            }

            foreach (EventListener<T> evlis in unRegisteredListeners) {
                registerdListeners.Remove(evlis);
            }
        }

        /// <summary>
        /// Runs every queued call in enqueue order, including any enqueued while draining, and
        /// stops when TryDequeue finds nothing.
        /// </summary>
        public void Update() {
            QueueItem queueItem = null;
            while (executeQueues.TryDequeue(out queueItem)) {
                InvokeEventListener(queueItem.eventParams, queueItem.exception);
            }
        }
    }

    
}
