/*
 * Keeps one delegate per event name in eventTable, along with the checks each Messenger arity
 * calls around adding, removing and broadcasting. Adding creates a null entry and rejects a
 * delegate type that differs from the stored one. Removing rejects an event with no listener or
 * one of another type. An entry that becomes null is deleted, so under REQUIRE_LISTENER a
 * broadcast after the last listener is gone throws.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The table and rules shared by every Messenger arity: one signature per event name, and a
/// REQUIRE_LISTENER broadcast needs a listener.
/// </summary>
public static class MessengerInternal
{
    public static readonly Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
    public static readonly MessengerMode DEFAULT_MODE = MessengerMode.REQUIRE_LISTENER;

    public class ListenerException : Exception
    {
        public ListenerException(string msg) : base(msg) { }
    }

    public class BroadcastException : Exception
    {
        public BroadcastException(string msg) : base(msg) { }
    }

    public static void OnListenerAdding(string eventType, Delegate listenerBeingAdded)
    {
        if (!eventTable.ContainsKey(eventType))
        {
            // The null entry lets the first listener, of any type, pass the type check below.
            eventTable.Add(eventType, null);
        }
        Delegate d = eventTable[eventType];
        if (d != null && d.GetType() != listenerBeingAdded.GetType())
        {
            throw new ListenerException(string.Format("Adding a {0} listener to event {1}, whose listeners are {2}", listenerBeingAdded.GetType().Name, eventType, d.GetType().Name));
        }
    }

    public static void OnListenerRemoving(string eventType, Delegate listenerBeingRemoved)
    {
        Delegate d;
        if (!eventTable.TryGetValue(eventType, out d) || d == null)
        {
            throw new ListenerException(string.Format("Removing a listener from event {0}, which has none", eventType));
        }
        if (d.GetType() != listenerBeingRemoved.GetType())
        {
            throw new ListenerException(string.Format("Removing a {0} listener from event {1}, whose listeners are {2}", listenerBeingRemoved.GetType().Name, eventType, d.GetType().Name));
        }
    }

    public static void OnListenerRemoved(string eventType)
    {
        // The key must still be in the table here, or the indexer throws KeyNotFoundException.
        if (eventTable[eventType] == null)
        {
            eventTable.Remove(eventType);
        }
    }

    public static void OnBroadcasting(string eventType, MessengerMode mode)
    {
        // Under any mode other than REQUIRE_LISTENER, a missing event is let through.
        if (mode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(eventType))
        {
            throw new BroadcastException(string.Format("Broadcasting event {0}, which has no listener", eventType));
        }
    }

    public static BroadcastException CreateBroadcastSignatureException(string eventType)
    {
        // The exception is returned, not thrown, so the caller decides when to throw it.
        return new BroadcastException(string.Format("Broadcasting event {0} with a signature its listeners do not have", eventType));
    }
}
