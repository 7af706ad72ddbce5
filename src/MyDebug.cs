using UnityEngine;

public class MyDebug
{
	/// <summary>
	/// Logs the message in the given colour, with Unity's rich-text tag.
	/// </summary>
	public static void msg(string message, string color)
	{
		Debug.Log("<color=" + color + ">" + message + "</color>");
	}
}
