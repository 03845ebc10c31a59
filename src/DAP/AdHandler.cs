/*
 * Lets any thread queue actions that Update runs on Unity's main thread, and the static queue is
 * shared by every AdHandler instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DAP
{
	public class AdHandler : MonoBehaviour
    {
        private static readonly Queue<Action> executeOnMainThreadQueue = new Queue<Action>();

		public void executeOnMainThread(System.Action action) {
            lock (executeOnMainThreadQueue)
            {
                executeOnMainThreadQueue.Enqueue(action);
            }
        }
        void Update()
        {
            while (true)
            {
                Action action;
                lock (executeOnMainThreadQueue)
                {
                    if (executeOnMainThreadQueue.Count <= 0)
                    {
                        break;
                    }
                    action = executeOnMainThreadQueue.Dequeue();
                }
                // The action runs outside the lock, so other threads can keep enqueueing while it
                // executes.
                action.Invoke();
            }
        }        
    }
}
