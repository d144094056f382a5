/*
 * Marker attribute whose constructor takes a type and stores nothing.
 */
using System;
using System.Runtime.CompilerServices;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
	public MonoPInvokeCallbackAttribute( Type type ) {}
}
