/*
 * Loads scene and door records from JSON text assets under Resources into two lists kept on a
 * lazily created shared instance. Each loader parses the asset with LitJson and walks the array at
 * index 0. For each element it fills a new model by reflection, matching every public field to a
 * key of the same name. Loaded records accumulate across calls until the matching clear method
 * runs. rootPath is held in a static field, so it survives PurgeDataManager, and JsonToClass reads
 * it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;

using LitJson;

namespace U3DFrameWork
{
	public class DataManager
	{
		public DataManager(){}
		~DataManager(){}

		public static DataManager gSharedManagerDataManager = null;
		/// <summary>
		/// Static behind an instance property: every DataManager shares it, and reading it before a
		/// value is set throws.
		/// </summary>
		private static string _rootPath = string.Empty;
		public string rootPath {
			get{ 
				if (_rootPath == string.Empty) {
					throw new Exception ("rootPath is error..");
				}

				return _rootPath; 
			}
			set{
				_rootPath = value;
			}

		} 
		public List<DataDefine.SenceDataModle> list_sencedata = new List<DataDefine.SenceDataModle>();



		/// <summary>
		/// Returns null when path + json_data names no text asset; otherwise appends one model per
		/// element of the first top-level JSON array to list_sencedata.
		/// </summary>
		public List<DataDefine.SenceDataModle> loadSenceData(string path , string  json_data)
		{
			List<DataDefine.SenceDataModle> returnList = new List<DataDefine.SenceDataModle>();
			TextAsset  _json_text_data =  (TextAsset)Resources.Load( path+ json_data  );
			
			if( null == _json_text_data)
			{
				Debug.LogError("DataManager:: loadSenceData error!!!");
				return null;
			}
			
			JsonData json_sence_data =   JsonMapper.ToObject( _json_text_data.text );
			JsonData data_item_itemid = json_sence_data[0];

			for( int k = 0 ;k < data_item_itemid.Count ;++ k)
			{

				DataDefine.SenceDataModle _sence_data = new DataDefine.SenceDataModle();

				Type _class_type = _sence_data.GetType();
				
				FieldInfo[] FieldInfoArray = _class_type.GetFields();
				
				// Example: a record {"id":3,"pos":{"x":1,"y":0,"z":2},...} sets id by converting
				// the text "3" to int, and sets pos to (1, 0, 2) from its nested x, y and z
				// values. Every public field of the model is looked up, so each record needs all
				// of those keys.
				foreach(FieldInfo fieldinfo in FieldInfoArray)
				{
					
					if(  fieldinfo.FieldType == typeof(Vector3) )  //if need SPECIAL   
					{
						JsonData  vector3_data =    data_item_itemid[k] [fieldinfo.Name ];

						Vector3 v3 = new Vector3(float.Parse(vector3_data["x"].ToString()),float.Parse(vector3_data["y"].ToString()),float.Parse(vector3_data["z"].ToString()));
						fieldinfo.SetValue(_sence_data , Convert.ChangeType(v3,fieldinfo.FieldType) );
					}else{
						// Non-vector fields go through their text form, so strings are copied as
						// given and numbers must parse as the field's type.
						fieldinfo.SetValue(_sence_data , Convert.ChangeType(data_item_itemid[k] [fieldinfo.Name ].ToString() , fieldinfo.FieldType) );
					}
				}	
				
				addSenceDataToList(_sence_data);		// add sence data to list_sencedata
			}


			return returnList;
		}

		/// <summary>
		/// Adds the sence data to list.
		/// </summary>
		/// <param name="_sence_data">_sence_data.</param>
		private void addSenceDataToList( DataDefine.SenceDataModle _sence_data  )
		{
			if( null != list_sencedata)
			{
				list_sencedata.Add ( _sence_data);
			}
		}

		public void clearSenceDataList()
		{
			if (null != list_sencedata) {

				int length = list_sencedata.Count;
				// Nulls each slot from the end before Clear, and TrimExcess then releases the
				// list's capacity.
				while(  (--length)  >= 0 ){
					list_sencedata[length] = null;
				}

				list_sencedata.Clear();
				list_sencedata.TrimExcess();

			}
		}

		public List<ToolsDoorDataModle> list_toolsdoordata  = new List<ToolsDoorDataModle>();
		public List<ToolsDoorDataModle> loadToolsDoorData(string path , string  json_data)
		{
			List<ToolsDoorDataModle> returnList = new List<ToolsDoorDataModle>();
			TextAsset  _json_text_data =  (TextAsset)Resources.Load( path  + json_data );
			
			if( null == _json_text_data)
			{
				Debug.LogError("DataManager:: loadSenceData error <" + path + json_data + ">!!!");
				return null;
			}
			
			JsonData json_tools_door_data =   JsonMapper.ToObject( _json_text_data.text );
			JsonData data_item_itemid = json_tools_door_data[0];
			for( int k = 0 ;k < data_item_itemid.Count ;++ k)
			{
				
				ToolsDoorDataModle _toolsdoor_data = new ToolsDoorDataModle();
				
				Type _class_type = _toolsdoor_data.GetType();
				
				FieldInfo[] FieldInfoArray = _class_type.GetFields();
				
				foreach(FieldInfo fieldinfo in FieldInfoArray)
				{
					// ToolsDoorDataModle has no Vector3 fields, so each of its fields takes the
					// text-conversion branch below.
					if(  fieldinfo.FieldType == typeof(Vector3) )  //if need SPECIAL   
					{
						JsonData  vector3_data =    data_item_itemid[k] [fieldinfo.Name ];
						
						Vector3 v3 = new Vector3(float.Parse(vector3_data["x"].ToString()),float.Parse(vector3_data["y"].ToString()),float.Parse(vector3_data["z"].ToString()));
							fieldinfo.SetValue(_toolsdoor_data , Convert.ChangeType(v3,fieldinfo.FieldType) );
					}else{
							fieldinfo.SetValue(_toolsdoor_data , Convert.ChangeType(data_item_itemid[k] [fieldinfo.Name ].ToString() , fieldinfo.FieldType) );
					}	
				}		
				
				AddToolsDoorDataToList(_toolsdoor_data);		// add tools door data to list_toolsdoordata
			}
			
			
			return returnList;
		}
		/// <summary>
		/// Adds the tools door data to list.
		/// </summary>
		/// <param name="_toolsdoor_data">_toolsdoor_data.</param>
		private void AddToolsDoorDataToList( ToolsDoorDataModle _toolsdoor_data  )
		{
			if( null != list_toolsdoordata)
			{
				list_toolsdoordata.Add ( _toolsdoor_data);
			}
		}
		
		public void clearToolsDoorDataList()
		{
			if (null != list_toolsdoordata) {
				
				int length = list_toolsdoordata.Count;
				while(  (--length)  >= 0 ){
					list_toolsdoordata[length] = null;
				}
				
				list_toolsdoordata.Clear();
				list_toolsdoordata.TrimExcess();
				
			}
		}


		
		/// <summary>
		/// Creates the shared instance on first call; after PurgeDataManager the next call creates
		/// a fresh one with empty lists.
		/// </summary>
		public static DataManager getInstance()
		{
			if (gSharedManagerDataManager == null) {
				
				gSharedManagerDataManager = new DataManager();
				
				if( null != gSharedManagerDataManager )
				{
					return gSharedManagerDataManager;
				}else{
					Debug.LogError(" DataManager:: getInstance error !!!");
					return null;
				}
			}
			
			return gSharedManagerDataManager;
		}
		public static void PurgeDataManager()
		{
			if (gSharedManagerDataManager != null) {
				gSharedManagerDataManager = null;
			}
		}

	}


}
