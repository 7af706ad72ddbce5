/*
 * Base smoother: Update runs the subclass step on Holder, which starts at default(T), then returns
 * it.
 */
using UnityEngine;

public abstract class Filter<T> {
	public T Holder;
	public float Hardness { get; set; }

	public abstract void UpdateFunc(T input);

	public Filter(float hardness)
	{
		Holder = default(T);
		Hardness=hardness;
	}

	public T Update(T input)
	{
		UpdateFunc(input);
		return Holder;
	}
	
	public T Value
	{
		get
		{
			return Holder;
		}
	}
}
