/*
 * Smooths an angle toward each input by LerpAngle, taking the shorter way around 360 degrees.
 */
using UnityEngine;

public class AngleFilter : FloatFilter
{
    public AngleFilter(float hardness)
        :base(hardness)
    {

    }

    public override void UpdateFunc(float input)
    {
        Holder = Mathf.LerpAngle(Holder,input, Time.deltaTime * Hardness);
    }


}
