/*
 * Lazy singleton that, once init has run, holds the Unity player Java class and its current
 * activity object for Android calls; both properties return null until init is called.
 */
using UnityEngine;

namespace Garvedex
{
	public class AndroidJavaInterNet
	{
		public AndroidJavaInterNet ( ) {}
		private static AndroidJavaInterNet m_instance;
		private AndroidJavaObject jo;
		private AndroidJavaClass jc;
		
		
		
		public static AndroidJavaInterNet instance(){
			if (m_instance == null) {
				m_instance = new AndroidJavaInterNet();
			}
			return m_instance;
		}
		
		public void init(){
			jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			
			if(jc == null) {
				return;
			}
			
			jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		}
		
		public AndroidJavaClass androidJavaClass{
			get{
				return jc;
			}
		}
		
		public AndroidJavaObject  androidJavaObject{
			get{
				return jo;
			}
		}
	}

}
