/*
 * Eases the held rotation toward each input by Quaternion.Lerp at deltaTime times Hardness.
 */
using UnityEngine;

public class QuaternionFilter : Filter<Quaternion>
{
	public QuaternionFilter(float hardness)
		:base(hardness)
	{
		
	}
	public override void UpdateFunc(Quaternion input)
	{
		Holder = Quaternion.Lerp(Holder, input, Time.deltaTime * Hardness);
	}
}
