/*
 * Attribute that takes a type argument and ignores it.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute: Attribute
{
	public MonoPInvokeCallbackAttribute(Type type)
	{
	}
}
