/*
 * Attribute that takes a delegate Type; its constructor ignores the argument and only marks the
 * method.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) {}
}
