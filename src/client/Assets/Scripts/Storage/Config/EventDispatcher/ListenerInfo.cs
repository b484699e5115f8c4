/*
 * Pairs a stored listener delegate with the priority EventDispatcher sorts by.
 */
using System;

public class ListenerInfo
{
    public EventPriority Priority;
    public Delegate Delegate;
}
