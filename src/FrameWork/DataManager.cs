/*
 * Holds the in-memory config lists for scenes, doors, role properties, actions and skills, and
 * fills them from JSON text assets under Resources. Each load method reads the asset at path plus
 * file name and takes the root's first element as the array of records. It creates one object per
 * record and calls reflectionSetValue to copy each public field from the JSON key of the same
 * name, then appends the object to the matching list. Loaders append and never clear, so callers
 * clear first. JsonToClass instead maps a whole asset onto one object through LitJson.
 */
using System;
using UnityEngine;
using System.Reflection;
using LitJson;
using System.Collections.Generic;
using DataDefine;

	//ToolsDoorDataModle
public class ToolsDoorDataModle {
	public int id;
	public string res_name;
	public string action; //open, close
	public string fresh;
    public string vallidator;
	public int level_id;
	public int sroom_id;//begin room
	public int enter_room_id;//enter room
	public int enter_door_id;//enter door
	public Vector3 role_position;
	public Vector3 role_rotation;
	
	public ToolsDoorDataModle() {
		
	}
}

namespace FrameWork
{

	public class DataManager
	{
		/// <summary>
		/// Set by getInstance and nulled by PurgeDataManager.
		/// </summary>
		public static DataManager gSharedManagerDataManager;
		
		//sences
		public List<SenceDataModle> list_sencedata = new List<SenceDataModle>();
		
		//door
		public List<ToolsDoorDataModle> list_toolsdoordata = new List<ToolsDoorDataModle>();
		
		//role property
		public List<RolePropertyConfigData> list_rolepropertyconfigdata = new List<RolePropertyConfigData>();
		//action data
		public List<ActionConfigData> list_actionconfigdata = new List<ActionConfigData>();
		//skill data
		public List<SkillConfigData> list_skillconfigdata = new List<SkillConfigData>();
		
		
		public DataManager() {
		}
		/// <summary>
		/// Static, so it is shared by all instances and survives PurgeDataManager. toClass(file)
		/// uses it as the path prefix.
		/// </summary>
		public static string m_url = string.Empty;
		/// <summary>
		/// 初始化路径
		/// </summary>
		/// <param name="_url">_url.</param>
		public void initUrl(string _url)
		{
			m_url = _url;
		}
		~DataManager() {
		}
		
		
		/// <summary>
		/// Sets every public field of obj from record number index of jsonArray. Vector3 fields
		/// read x, y and z members. List&lt;int&gt; and List&lt;string&gt; fields read arrays
		/// element by element. Any other field converts the value's string form with
		/// Convert.ChangeType. Each field has its own try, so a missing key or bad value is logged
		/// and leaves only that field at its default.
		/// </summary>
		public void reflectionSetValue(object obj, JsonData jsonArray, int  index)
        {
            Type t = obj.GetType();
            FieldInfo[] fs = t.GetFields();
            foreach (FieldInfo f in fs)
            {
                try
                {
                    if (f.FieldType == typeof(Vector3))
                    {
                        JsonData tempVector3Array = jsonArray[index][f.Name];
                        Vector3 tempVector3 = new Vector3(float.Parse(tempVector3Array["x"].ToString()), float.Parse(tempVector3Array["y"].ToString()), float.Parse(tempVector3Array["z"].ToString()));
                        f.SetValue(obj, Convert.ChangeType(tempVector3, f.FieldType));
                    }
                    else if (typeof(List<int>) == f.FieldType) {
                        List<int> tempArray = new List<int>();
                        JsonData tempArrayJson = jsonArray[index][f.Name];
                        for (int i = 0; i < tempArrayJson.Count; ++i)
                        {
                            int jsonValue = int.Parse(tempArrayJson[i].ToString());
                            tempArray.Add(jsonValue);
                        }
                        f.SetValue(obj, Convert.ChangeType(tempArray, f.FieldType));
                    }
                    else if (typeof(List<string>) == f.FieldType) {
                        List<string> tempArray = new List<string>();
                        JsonData tempArrayJson = jsonArray[index][f.Name];
                        for (int i = 0; i < tempArrayJson.Count; ++i)
                        {
                            string jsonValue = tempArrayJson[i].ToString();
                            tempArray.Add(jsonValue);
                        }
                        f.SetValue(obj, Convert.ChangeType(tempArray, f.FieldType));
                    } else
                    {
                        // For example, the JSON number 12 becomes the string "12" and then the int
                        // 12 for an int field.
                        f.SetValue(obj, Convert.ChangeType(jsonArray[index][f.Name].ToString(), f.FieldType));
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError("e.Message::" + e.Message + "index: " + index + ",Name: " + f.Name + ",f.FieldType: " + f.FieldType);
                }
                
            }
        }
		
		//LOAD sences
		public List<SenceDataModle> loadSenceData(string path, string json_data) {
			// Resources.Load takes a path relative to a Resources folder with no extension, and
			// the two parts are joined without a separator. For example, "Data/" + "room1" loads
			// Data/room1.
			TextAsset textJson = Resources.Load(path+json_data) as TextAsset;
			if(null == textJson) {
				Debug.LogError("DataManager:: loadSenceData ("+path+json_data+") error!!!");
				return null;
			}
			JsonData mJsonData = JsonMapper.ToObject(textJson.text);
			// Records are taken from the root's first element. The asset's top level must
			// therefore be an array of arrays, or an object whose first value is the record array.
			JsonData configList = mJsonData[0];
			for (int i = 0; i < configList.Count;i++) { // each item
				SenceDataModle item = new SenceDataModle();	
				this.reflectionSetValue(item,configList, i);
				
				//add data to list
				addSenceDataToList(item);
			}
			// Returns the shared list itself, with any earlier contents, not just the records
			// added by this call.
			return list_sencedata;
		}
		
		private void addSenceDataToList(SenceDataModle _sence_data) {
			if(list_sencedata != null) {
				list_sencedata.Add(_sence_data);
			}
		}
		
		/// <summary>
		/// Nulls each slot, then clears the list and trims its capacity. Objects already handed out
		/// stay usable, but the list no longer references them.
		/// </summary>
		public void clearSenceDataList() {
			if(list_sencedata != null) {
				int nCount = list_sencedata.Count;
				while(--nCount >= 0) {
					list_sencedata[nCount] = null;
				}
				list_sencedata.Clear();
				list_sencedata.TrimExcess();
			}
		}
		
		//LOAD doors
		public List<ToolsDoorDataModle> loadToolsDoorData(string path, string json_data) {
			// Same flow as loadSenceData. Returns null only when the asset is missing; a bad
			// record is still added with default fields.
			TextAsset textJson = Resources.Load(path+json_data) as TextAsset;
			if(null == textJson) {
				Debug.LogError("DataManager:: loadToolsDoorData error <"+path+json_data+">!!!");
				return null;
			}
			JsonData mJsonData = JsonMapper.ToObject(textJson.text);
			JsonData configList = mJsonData[0];
			for (int i = 0; i < configList.Count;i++) { // each item
				ToolsDoorDataModle item = new ToolsDoorDataModle();	
				this.reflectionSetValue(item,configList, i);
				//add data to list
				AddToolsDoorDataToList(item);
			}
			return list_toolsdoordata;
		}
		private void AddToolsDoorDataToList(ToolsDoorDataModle _toolsdoor_data) {
			if(list_toolsdoordata != null) {
				list_toolsdoordata.Add(_toolsdoor_data);
			}
		}
		
		public void clearToolsDoorDataList() {
			if(list_toolsdoordata != null) {
				int nCount = list_toolsdoordata.Count;
				while(--nCount >= 0) {
					list_toolsdoordata[nCount] = null;
				}
				list_toolsdoordata.Clear();
				list_toolsdoordata.TrimExcess();
			}
		}
		
		
		//LOAD rolePropertyConfigData
		public List<RolePropertyConfigData> loadRolePropertyConfigData(string path, string json_data) {
			// Same flow as loadSenceData, for role-property records.
			TextAsset textJson = Resources.Load(path+json_data) as TextAsset;
			if(null == textJson) {
				Debug.LogError("DataManager:: loadRolePropertyConfigData error <"+path+json_data+">!!!");
				return null;
			}
			JsonData mJsonData = JsonMapper.ToObject(textJson.text);
			JsonData configList = mJsonData[0];
			for (int i = 0; i < configList.Count;i++) { // each item
				RolePropertyConfigData item = new RolePropertyConfigData();	
				this.reflectionSetValue(item,configList, i);
				//add data to list
				AddRolePropertyConfigDataToList(item);
			}
			return list_rolepropertyconfigdata;
		}
		private void AddRolePropertyConfigDataToList(RolePropertyConfigData _rolePropertyConfigData) {
			if(list_rolepropertyconfigdata != null) {
				list_rolepropertyconfigdata.Add(_rolePropertyConfigData);
			}
		}
		
		public void clearRolePropertyConfigDataList() {
			if(list_rolepropertyconfigdata != null) {
				int nCount = list_rolepropertyconfigdata.Count;
				while(--nCount >= 0) {
					list_rolepropertyconfigdata[nCount] = null;
				}
				list_rolepropertyconfigdata.Clear();
				list_rolepropertyconfigdata.TrimExcess();
			}
		}
		
		//LOAD actionConfigData
		public List<ActionConfigData> loadActionConfigData(string path, string json_data) {
			// Same flow as loadSenceData, for action records.
			TextAsset textJson = Resources.Load(path+json_data) as TextAsset;
			if(null == textJson) {
				Debug.LogError("DataManager:: loadActionConfigData error <"+path+json_data+">!!!");
				return null;
			}
			JsonData mJsonData = JsonMapper.ToObject(textJson.text);
			JsonData configList = mJsonData[0];
			for (int i = 0; i < configList.Count;i++) { // each item
				ActionConfigData item = new ActionConfigData();	
				this.reflectionSetValue(item,configList, i);
				//add data to list
				addActionConfigDataToList(item);
			}
			return list_actionconfigdata;
		}
		private void addActionConfigDataToList(ActionConfigData _actionConfigData) {
			if(list_actionconfigdata != null) {
				list_actionconfigdata.Add(_actionConfigData);
			}
		}
		
		public void clearActionConfigDataList() {
			if(list_actionconfigdata != null) {
				int nCount = list_actionconfigdata.Count;
				while(--nCount >= 0) {
					list_actionconfigdata[nCount] = null;
				}
				list_actionconfigdata.Clear();
				list_actionconfigdata.TrimExcess();
			}
		}
		
		//LOAD skillConfigData
		public List<SkillConfigData> loadSkillConfigData(string path, string json_data) {
			// Same flow as loadSenceData, for skill records.
			TextAsset textJson = Resources.Load(path+json_data) as TextAsset;
			if(null == textJson) {
				Debug.LogError("DataManager:: loadSkillConfigData error <"+path+json_data+">!!!");
				return null;
			}
			JsonData mJsonData = JsonMapper.ToObject(textJson.text);
			JsonData configList = mJsonData[0];
			for (int i = 0; i < configList.Count;i++) { // each item
				SkillConfigData item = new SkillConfigData();	
				this.reflectionSetValue(item,configList, i);
				//add data to list
				addSkillConfigDataToList(item);
			}
			return list_skillconfigdata;
		}
		
		
		private void addSkillConfigDataToList(SkillConfigData _skillConfigData) {
			if(list_skillconfigdata != null) {
				list_skillconfigdata.Add(_skillConfigData);
			}
		}
		
		public void clearSkillConfigDataList() {
			if(list_skillconfigdata != null) {
				int nCount = list_skillconfigdata.Count;
				while(--nCount >= 0) {
					list_skillconfigdata[nCount] = null;
				}
				list_skillconfigdata.Clear();
				list_skillconfigdata.TrimExcess();
			}
		}
		
		//实例
		public static DataManager getInstance() {
			// Created on first use. After PurgeDataManager, the next call starts with empty lists
			// but keeps the static m_url.
			if(gSharedManagerDataManager == null) {
				gSharedManagerDataManager = new DataManager();
				if(gSharedManagerDataManager != null) {
					return gSharedManagerDataManager;
				}
				Debug.LogError(" DataManager:: getInstance error !!!");
				return null;
			}
			return gSharedManagerDataManager;
		}	
		
		public static void PurgeDataManager() {
			if(gSharedManagerDataManager != null) {
				gSharedManagerDataManager = null;
			}
		}
	}
	
	//由Json到类
	public static class JsonToClass<T> where T : class
    {
        /// <summary>
        /// Static per closed generic type, so each T has its own slot, which is replaced on every
        /// toClass call.
        /// </summary>
        private static T target;
		static JsonToClass() {
			
		}
        
		/// <summary>
		/// 创建初始化
		/// </summary>
        private static void CreateInitate(string path, string file)
        {
            // The asset must exist; otherwise textJson is null and the next line throws.
            TextAsset textJson = Resources.Load(path + file) as TextAsset;
            target = JsonMapper.ToObject<T>(textJson.text);
        }
		
		/// <summary>
		/// 把一个json的txt变为一个类
		/// </summary>
		/// <param name="path">路径.</param>
		/// <param name="file">文件名.</param>
        public static T toClass(string path, string file)
        {
            if (target != null)
            {
                target = null;
            }
            CreateInitate(path, file);
            
			return target;
        }
		
		/// <summary>
		/// Uses the prefix stored by DataManager.initUrl.
		/// </summary>
		public static T toClass(string file) {
			return toClass(DataManager.m_url, file);
		}
    }
	
}
