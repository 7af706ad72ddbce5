using UnityEngine;

namespace U3DFrameWork
{
	/// <summary>
	/// Empty component; attaching it has no effect.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{
	
		}
	
		// Update is called once per frame
		void Update ()
		{

		}
		
	}

}
