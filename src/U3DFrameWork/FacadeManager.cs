/*
 * Keyed message bus on a lazily created shared instance. subMessage registers handlers in a
 * per-key list. sendMessage calls every handler for a key in registration order with one object
 * argument, and removeMessage drops a handler or the whole key.
 */
using System;
using System.Collections.Generic;

namespace U3DFrameWork
{
	public class FacadeManager
	{
		private static FacadeManager _instance;
		private Dictionary<string,List< Action< object> >> _messageDic = new Dictionary<string, List<Action< object>>>();
	

		public FacadeManager()
		{

		}

		public static FacadeManager instance
		{
			get {
				if (_instance == null) {
					_instance = new FacadeManager ();
				}
				return _instance;
			}
		}
		bool locking = false;
		public bool hasMessage( )
		{
			return false;
		}

		
		public void subMessage (string key ,Action< object> args )
		{
			List< Action< object> >  _eventlist;
			if (!_messageDic.ContainsKey(key) ){
				//this key is none
				_eventlist = new List< Action< object> >();
				_messageDic.Add( key  ,_eventlist );

			}else{
				//this key is alread exited
				_eventlist = _messageDic[key];
				

			}

			// A delegate equal to one already listed for the key throws, so each handler appears
			// at most once per key.
			if (!_eventlist.Contains( args )) {
				_eventlist.Add (args);

			} else {
				throw new Exception("订阅消息重复   消息名称: key= "+ key +"      Action<obj>" +args);
			}
		}



		public void removeMessage ( string key ,Action< object> args ,bool isRemoveKey=false)
		{
			
			if (_messageDic.ContainsKey(key) ){
				//this key is alread exited
				List< Action< object > >_eventlist = _messageDic[key];

			
				
				if (_eventlist.Contains( args ))
				{
					_eventlist.Remove( args ); 
			
				}

				// Removing the key discards all its remaining handlers, not just args.
				if (isRemoveKey) {
					_messageDic.Remove( key );
				}
				
				
			}else{
				//not exit key ...
			}
			
		}


		public void sendMessage ( string key ,object args2=null)
		{
			bool isFound = false;
			// Handlers must not add or remove keys while this runs, because the dictionary is
			// being enumerated; a key with no subscribers does nothing.
			foreach (KeyValuePair<string,List< Action< object>> >   keyValue in _messageDic)
			{
				if (keyValue.Key == key) {
					isFound = true;
					List< Action<object> > _eventlist = _messageDic[key];
					for (int i=0; i< _eventlist.Count; i++)
					{
						Action<object> obj = _eventlist[i];     
						obj.Invoke (  args2  );
						
					}
					
				}
			}
		}
	}
}
