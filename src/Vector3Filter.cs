/*
 * Eases the held vector toward each input by Vector3.Lerp at deltaTime times Hardness.
 */
using UnityEngine;

public class Vector3Filter : Filter<Vector3>
{
	public Vector3Filter(float hardness)
		:base(hardness)
	{
		
	}
	public override void UpdateFunc(Vector3 input)
	{
		Holder = Vector3.Lerp(Holder, input, Time.deltaTime * Hardness);
	}

}
