/*
 * Runs named countdowns from one static table shared by every TimeCountdown component.
 * addCountDownTime stores each entry under a prefixed key with an absolute deadline. Once
 * setEnable(true) has been called, Update fires the callback of an expired entry. On the next
 * frame a repeating entry is rearmed for its full duration, while a one-shot entry is removed.
 * clearAll drops every entry and restarts the counter used by useId.
 */
using System;
using UnityEngine;
using U3DFrameWork;
using System.Collections.Generic;

/// <summary>
/// Time 倒计时
/// </summary>

namespace U3DFrameWork
{
	public class TimeCountdown : MonoBehaviour
	{
		public TimeCountdown() { }

		private static bool m_isEnable = false;
		private static int m_indexId = 0;
		private static Dictionary<string,CountDownDataVO> m_timelist = new Dictionary<string, CountDownDataVO> ();

		public static void setEnable(bool args){
			m_isEnable = args;
		}

		public static void clearAll(){
			m_indexId = 0;

			foreach (KeyValuePair<string,CountDownDataVO> countdata in m_timelist)
			{
				CountDownDataVO cdatavo = countdata.Value;
				cdatavo.dispose();
				cdatavo = null;
			}
			m_timelist.Clear ();
		}

		public static string useId(){
			m_indexId++;
			return "Garvedex_"+ m_indexId;
		}

		/// <summary>
		/// The deadline is absolute: with time 3 at Time.time 10, currTime is 13, and the callback
		/// fires on the first Update after 13. Adding a name that is already present is only
		/// logged, so the first entry keeps its time and callback.
		/// </summary>
		public static void  addCountDownTime(string keyname , float time ,System.Action callback,bool isTimelyDisopose=false){

			if (null == callback){
				throw new Exception("非法添加回调");
			}

			keyname = "garvedex_"+keyname;

			if (!m_timelist.ContainsKey (keyname) ) 
			{
				CountDownDataVO countDownDataVO = new CountDownDataVO();
				countDownDataVO.totalTime = time;
				countDownDataVO.currTime = time + Time.time;
				countDownDataVO.callback = callback;

				countDownDataVO.isTimelyDisopose = isTimelyDisopose;
				countDownDataVO.keyname = keyname;
				m_timelist.Add(keyname , countDownDataVO);
			}else{
				UnityEngine.Debug.Log("已经存在相同名称函数回调-->" + keyname);		
			}
		}

		public static void  removeCountDownTime(string keyname ){
			foreach (CountDownDataVO cdatavo in m_timelist.Values)
			{
				if( cdatavo.keyname == "garvedex_"+keyname){
					m_timelist.Remove( cdatavo.keyname );
					break;
				}
			}
		}

		void Update () {
			if (!m_isEnable){
				return;
			}
			// Handles at most one finished entry per frame; the break after Remove also keeps the
			// enumeration from continuing over the changed dictionary.
			foreach (CountDownDataVO cdatavo in m_timelist.Values)
			{
				if( cdatavo.isOver ){
					if( !cdatavo.isTimelyDisopose ){
						cdatavo.reseat();
					}else{
						m_timelist.Remove(cdatavo.keyname);
						break;
					}
				}
			}

			// Fires at most one expired entry per frame, so two entries that expire together fire
			// on consecutive frames.
			foreach (CountDownDataVO cdatavo in m_timelist.Values)
			{
				if( !cdatavo.isOver && cdatavo.currTime - Time.time < 0)
				{
					cdatavo.isOver = true;
					cdatavo.callback();
					break;
				}
			}
		}
	}


	public class CountDownDataVO{
	
		public CountDownDataVO() { }

		public string keyname;

		public float totalTime;

		public float currTime;

		public System.Action callback;

		/// <summary>
		/// Determines whether this ITEM will always keep COUNTDOWN state after  call callback oor not.
		/// </summary>
		/// <value><c>true</c> if is timely dispose; otherwise, <c>false</c>.</value>
		public bool isTimelyDisopose;

		public bool isOver;

		public void reseat(){
			this.isOver = false;
			this.currTime = totalTime + Time.time;
		}

		public void dispose(){
			this.callback = null;
		}

	}






}
