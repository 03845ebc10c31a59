/*
 * String-keyed event bus with four static classes for handlers of zero to three arguments. Every
 * class points its eventTable at the same MessengerInternal.eventTable, so one event name holds
 * one delegate whatever its arity. AddListener and RemoveListener call the matching
 * MessengerInternal hook and then combine or subtract the handler. Broadcast calls OnBroadcasting
 * and invokes the stored delegate only if it has the caller's callback type, throwing the
 * signature exception otherwise. Broadcast itself does nothing further when the name has no entry.
 */
using System;
using System.Collections.Generic;

/// 
/// Messenger 类为消息触发类。
/// 
public static class Messenger<T, U, V>
{
    public static void AddListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // The dictionary indexer throws if eventType has no entry after OnListenerAdding, and the
        // cast throws if a handler of another callback type is stored. A null entry casts fine and
        // combines to just the handler.
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
    }
    public static void RemoveListener(string eventType, Callback<T, U, V> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        // Subtraction removes the last matching occurrence; removing the only handler leaves null,
        // and OnListenerRemoved runs after that.
        eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        // Overloads without a mode pass DEFAULT_MODE.
        Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
    }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T, U, V> callback = d as Callback<T, U, V>;
            // The as cast yields null both for a delegate of another signature and for a null
            // entry left by removals, and both cases reach the throw.
            if (callback != null)
            {
                callback(arg1, arg2, arg3);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
    /// <summary>
    /// This is the same dictionary object the other Messenger classes use, so a registration
    /// through one class is visible to all.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger
{
    public static void AddListener(string eventType, Callback handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // Same rules as the three-argument AddListener: the entry must exist and hold a Callback
        // or null.
        eventTable[eventType] = (Callback)eventTable[eventType] + handler;
    }
    public static void RemoveListener(string eventType, Callback handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }
    public static void Broadcast(string eventType)
    {
        Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
    }
    public static void Broadcast(string eventType, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            // A delegate stored through a generic Messenger under this name is not a Callback, so
            // broadcasting it here throws.
            Callback callback = d as Callback;
            if (callback != null)
            {
                callback();
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger<T>
{
    public static void AddListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // The entry must exist and hold a Callback<T> or null, or this line throws.
        eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
    }
    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }
    public static void Broadcast(string eventType, T arg1)
    {
        Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
    }
    public static void Broadcast(string eventType, T arg1, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            Callback<T> callback = d as Callback<T>;
            if (callback != null)
            {
                // Each handler receives the same arg1 in subscription order.
                callback(arg1);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}

public static class Messenger<T, U>
{
    public static void AddListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerAdding(eventType, handler);
        // The entry must exist and hold a Callback<T, U> or null, or this line throws.
        eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
    }
    public static void RemoveListener(string eventType, Callback<T, U> handler)
    {
        MessengerInternal.OnListenerRemoving(eventType, handler);
        eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
        MessengerInternal.OnListenerRemoved(eventType);
    }
    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }
    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
    {
        MessengerInternal.OnBroadcasting(eventType, mode);
        Delegate d;
        if (eventTable.TryGetValue(eventType, out d))
        {
            // A handler registered under this name with another arity fails the cast and leads to
            // the signature exception.
            Callback<T, U> callback = d as Callback<T, U>;
            if (callback != null)
            {
                callback(arg1, arg2);
            }
            else
            {
                throw MessengerInternal.CreateBroadcastSignatureException(eventType);
            }
        }
    }
    /// <summary>
    /// Shares the table as above, so an event registered here with Callback&lt;T, U&gt; throws when
    /// broadcast by that name through Messenger&lt;T&gt;.
    /// </summary>
    private static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;
}
