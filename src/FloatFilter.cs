/*
 * Eases Holder toward each input by a Lerp factor of deltaTime times Hardness.
 */
using UnityEngine;

public class FloatFilter: Filter<float>
{
	public FloatFilter(float hardness)
		:base(hardness)
	{
		
	}
	public override void UpdateFunc(float input)
	{
		Holder=Mathf.Lerp(Holder,input, Time.deltaTime * Hardness);
	}
}
