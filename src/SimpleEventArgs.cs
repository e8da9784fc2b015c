/*
 * Event arguments that carry one untyped value, which handlers cast back.
 */
using System;

public class SimpleEventArgs : EventArgs
{
	public object data;

	public SimpleEventArgs(object data)
	{
		this.data = data;
	}
}
