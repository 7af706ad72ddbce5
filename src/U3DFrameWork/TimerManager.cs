/*
 * Per-frame timer component that raises OnFrameEvent every frame with Time.deltaTime, and
 * OnSecondEvent about once a second from accumulated deltaTime; ChangeTimeScale sets the global
 * time scale.
 */
using UnityEngine;

using U3DFrameWork;
namespace U3DFrameWork
{
	public class TimerManager : MonoBehaviour
	{
		float _time;

		public delegate void secondEvent(int id) ;
		public event secondEvent OnSecondEvent;
		
		public delegate void frameEvent(float timer) ;
		public event frameEvent OnFrameEvent;
		
		void Start()
		{
			
		}
		void Update()
		{		
			
			_time += Time.deltaTime;
			
			if (_time >= 1f)
			{
				// The overshoot is dropped rather than carried: an accumulated 1.02 resets to 0.
				// Time.deltaTime follows Time.timeScale, so at scale 0 no seconds elapse.
				_time = 0f;

				if (OnSecondEvent != null)
				{

					OnSecondEvent(1);
				}
				

			}
			
			if ( OnFrameEvent != null)
			{
				OnFrameEvent( Time.deltaTime );
			}
	
		
		}
		
		public static  int ChangeTimeScale( float _scale )
		{
			int _CurrtimeScale = -1;
			
			
			if ( _scale <= 0 )
			{
				_CurrtimeScale = 0;
				
			}else if ( _scale < 1)
			{
				_CurrtimeScale = 1;
				
			}else if ( _scale == 1)
			{
				_CurrtimeScale = 2;
			}else
			{
				_CurrtimeScale = 3;
			}
			// Fixed steps are scaled too: a scale of 0.5 returns 1 and makes fixedDeltaTime 0.01.
			Time.timeScale = _scale;
			Time.fixedDeltaTime = 0.02f * Time.timeScale;
			
			return _CurrtimeScale;
			
		}
	}
}
