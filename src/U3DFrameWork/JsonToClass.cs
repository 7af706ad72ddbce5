/*
 * Deserializes a Resources JSON text asset into T with LitJson, reloading it on every call; the
 * one-argument overload prefixes DataManager's rootPath, which throws while unset.
 */
using UnityEngine;
using LitJson;

namespace U3DFrameWork
{
	public static class JsonToClass<T>  where T:class
	{
		
		private static T target;
		
		static JsonToClass()
		{
		}

		private static void CreateInitate( string path , string file) {
			
			TextAsset  targetText =  (TextAsset)Resources.Load( path + file  );
			
			target = JsonMapper.ToObject<T> ( targetText.text );

		}

		public static T toClass(string path , string file)
		{
			if( target != null){
				target = null;
			}

			CreateInitate( path , file);

			return target;
		}

		public static T toClass(string file)
		{
			return toClass (DataManager.getInstance().rootPath, file); 
		}


	

	}

}
