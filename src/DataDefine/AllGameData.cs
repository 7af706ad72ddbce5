/*
 * Acts as the front end over two shared singletons: U3DConfigInfo, which parses a level's XML
 * config, and FrameWork.DataManager, which holds the lists loaded from JSON resources. Call
 * LoadU3DConfigXML first to store the resource path prefix and parse the level. Then call
 * LoadGameDataFromDataTable to fill the scene list for one room and the door, role-property,
 * action and skill lists named by the level's other tables. The lookup methods search those shared
 * lists. ClearAllGameData empties every list but keeps the parsed XML and the stored path.
 */
using UnityEngine;
using System.Collections.Generic;
using DataDefine;

namespace DataDefine
{
    public class AllGameData
    {	
		/// <summary>
		/// Set from the ids passed to the load methods; nothing in this class reads either field
		/// back.
		/// </summary>
		public int debug_level_id;
		public int debug_room_id;
		
		/// <summary>
		/// Backing field of getInstance. The script and skill-list lookups call through it rather
		/// than through this, so they read the shared instance even when invoked on another one.
		/// </summary>
		public static AllGameData gSharedLoadAllGameData = null;	
		/// <summary>
		/// Prefix put in front of every table file name when loading from Resources; empty until
		/// LoadU3DConfigXML runs.
		/// </summary>
		private string m_jsonUrl = string.Empty;
		
		public AllGameData() {
			
		}
		~AllGameData() {
			
		}	
		/// <summary>
		/// Must run before LoadGameDataFromDataTable. Stores the URL here and as DataManager.m_url,
		/// which JsonToClass.toClass(file) uses. Returns the parser's result, which is false for a
		/// negative level id or one not found in the file.
		/// </summary>
		public bool LoadU3DConfigXML(string jsonDataUrl, string filePath, int _level_id) {
			m_jsonUrl = jsonDataUrl;
			debug_level_id = _level_id;
			
			FrameWork.DataManager.getInstance().initUrl(m_jsonUrl);
			return U3DConfigInfo.getInstance().loadAndParseConfigXML(filePath, _level_id);
		}
		
		//获取层级信息
		public RoomXmlInfo getRoomXmlWithID(int _xml_room_id) {
			return U3DConfigInfo.getInstance().getXMLRoomInfoWithID(_xml_room_id);
		}
		
		/// <summary>
		/// Returns early with an error log unless a level has been parsed, because levelInfo and
		/// the room list are only set by a successful parse. Scenes load first. The other tables
		/// are then walked from the last entry to the first, and a type matching none of the four
		/// JsonDataType constants is skipped. Each loader clears its list before loading, so if two
		/// entries share a type, the one earlier in the XML loads last and is the one kept.
		/// </summary>
		public void LoadGameDataFromDataTable(int _room_id) {
			debug_room_id = _room_id;
			
			if(U3DConfigInfo.getInstance().levelInfo == null || U3DConfigInfo.getInstance().list_roominfo == null) {
				Debug.LogError("AllGameData:: LoadGameDataFromDataTable is error:(data null)!!!");
				return;
			}
			
			//1: load sences
			LoadGameDataWithSences(_room_id);
			
			int nCount = U3DConfigInfo.getInstance().list_otherstableinfo.Count;//除场景外的其他配置
			while(--nCount >= 0) {
				OtherstableInfo tableInfo =  U3DConfigInfo.getInstance().list_otherstableinfo[nCount];
				if(tableInfo.tabletype.Equals(JsonDataType.TABLE_TOOLS_DOOR)) {
					LoadGameDataWithToolsDoor(tableInfo.tablefile);
				}else if(tableInfo.tabletype.Equals(JsonDataType.TABLE_ROLEPROPERTY)) {
					LoadGameDataWithRoleProperty(tableInfo.tablefile);
				}else if(tableInfo.tabletype.Equals(JsonDataType.TABLE_ACTION)) {
					LoadGameDataWithAction(tableInfo.tablefile);
				}else if(tableInfo.tabletype.Equals(JsonDataType.TABLE_SKILL)) {
					LoadGameDataWithSkill(tableInfo.tablefile);
				}
			}
		}
		
		/// <summary>
		/// Empties only the DataManager lists. The U3DConfigInfo data and m_jsonUrl stay, so
		/// LoadGameDataFromDataTable can run again without reparsing the XML.
		/// </summary>
		public void ClearAllGameData() {
			FrameWork.DataManager.getInstance().clearSenceDataList();
			FrameWork.DataManager.getInstance().clearToolsDoorDataList();
			
			FrameWork.DataManager.getInstance().clearRolePropertyConfigDataList();
			FrameWork.DataManager.getInstance().clearActionConfigDataList();
			FrameWork.DataManager.getInstance().clearSkillConfigDataList();
		}
		
		/// <summary>
		/// The id is the second '$'-separated field; for example, "a$12" gives 12, which is then
		/// looked up in the role-property list. A script with no '$' throws
		/// IndexOutOfRangeException and a non-numeric field throws FormatException. Only an id with
		/// no match returns null with a log.
		/// </summary>
		public RolePropertyConfigData getRolePropertyConfigDataFromSenceDataScript(string _script) {
			string[] tempArr = _script.Split(new char[] {'$'});
			int _role_property_id = int.Parse(tempArr[1]);
			RolePropertyConfigData _rolePropertyConfigData = gSharedLoadAllGameData.getRolePropertyWithID(_role_property_id);
            if (_rolePropertyConfigData == null)
            {
                Debug.Log("AllGameData:: getRolePropertyConfigDataFromSenceScript ( " + _script + ") error!!!");
				return null;
			}
			return _rolePropertyConfigData;
		}
		/// <summary>
		/// Same parsing as the role-property variant, but the id is looked up in the door list.
		/// </summary>
		public ToolsDoorDataModle getToolsDoorDataModleFromSenceDataScript(string _script) {
			string[] tempArr = _script.Split(new char[] {'$'});
			int _toolsdoor_id = int.Parse(tempArr[1]);
			ToolsDoorDataModle _toolsDoorDataModle = gSharedLoadAllGameData.getToolsDoorDataModleWithID(_toolsdoor_id);
			if(_toolsDoorDataModle == null) {
				Debug.Log("AllGameData:: getToolsDoorDataModleFromSenceScript ("+_script+") error");
				return null;
			}
			return _toolsDoorDataModle;
		}
		/// <summary>
		/// The skill-list value is used directly as a role-property id; null when no role property
		/// has it.
		/// </summary>
		public RolePropertyConfigData getRolePropertyConfigDataFromActionSkillList(int _skill_list_id) {
			int _role_property_config_skill_id = _skill_list_id;
			RolePropertyConfigData _rolePropertyConfigData = gSharedLoadAllGameData.getRolePropertyWithID(_role_property_config_skill_id);
			if(_rolePropertyConfigData == null) {
				return null;
			}
			return _rolePropertyConfigData;
		}
		/// <summary>
		/// Direct lookup in the loaded skill list; null when no skill has the id.
		/// </summary>
		public SkillConfigData getSkillConfigDataFromRoleRolePropertySkillList(int _skill_list_id) {
			int _skill_list_id_raw = _skill_list_id;
			SkillConfigData _skillConfigData = gSharedLoadAllGameData.getSkillConfigDataWithID(_skill_list_id_raw);
			return _skillConfigData;
		}
		
		
		//load sences
		private void LoadGameDataWithSences(int _room_id) {
			// The scan runs from the end without stopping, so when several rooms share the id, the
			// first in XML order is kept.
			RoomXmlInfo _roomInfo = null;
			int nCount = U3DConfigInfo.getInstance().list_roominfo.Count;
			while(--nCount >= 0) {
				if(U3DConfigInfo.getInstance().list_roominfo[nCount].id == _room_id) {
					_roomInfo = U3DConfigInfo.getInstance().list_roominfo[nCount];
				}
			}
			if(_roomInfo == null) {
				Debug.LogError("AllGameData:: LoadGameDataWithSences (room " + _room_id + ") error!!!");
				return;
			}
			
			string senceRoomFileName = _roomInfo.roomtablefile;
			// Cleared first because loadSenceData appends to its list. A missing asset therefore
			// leaves the list empty rather than holding the previous room.
			FrameWork.DataManager.getInstance().clearSenceDataList();
			List<SenceDataModle> _list = FrameWork.DataManager.getInstance().loadSenceData(m_jsonUrl, senceRoomFileName);
			_roomInfo = null;
			
			if(_list == null) {
				Debug.LogError("AllGameData:: LoadGameDataWithSences ("+senceRoomFileName+") error!!!");
				return;
			}
		}
		
		public List<SenceDataModle> getSenceDataList() {
			return FrameWork.DataManager.getInstance().list_sencedata;
		}
		
		/// <summary>
		/// Indexes the shared list directly; an index outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public SenceDataModle getSenceData(int index) {
			return FrameWork.DataManager.getInstance().list_sencedata[index];
		}
		
		//load door
		private void LoadGameDataWithToolsDoor(string _tablefile) {
			// Cleared first because the DataManager loader appends, which would otherwise mix
			// records from an earlier table.
			FrameWork.DataManager.getInstance().clearToolsDoorDataList();
			List<ToolsDoorDataModle> _list = FrameWork.DataManager.getInstance().loadToolsDoorData(m_jsonUrl, _tablefile);
			if(_list == null)
			{
				Debug.LogError("AllGameData:: LoadGameDataWithSences ( " + _tablefile + " ) error!!!");
				return;
			}
		}
		
		public List<ToolsDoorDataModle> getToolsDoorDataList() {
			return FrameWork.DataManager.getInstance().list_toolsdoordata;
		}
		/// <summary>
		/// Searches from the end, so with duplicate ids the later record wins; null when none
		/// matches.
		/// </summary>
		public ToolsDoorDataModle getToolsDoorDataModleWithID(int _id) {
			List<ToolsDoorDataModle> dataList = FrameWork.DataManager.getInstance().list_toolsdoordata;
			
			int nCount = dataList.Count;
			while(--nCount >= 0) {
				if(dataList[nCount].id == _id) {
					return dataList[nCount];
				}
			}
			return null;
		}
		
		private void LoadGameDataWithRoleProperty(string _tablefile) {
			FrameWork.DataManager.getInstance().clearRolePropertyConfigDataList();
			List<RolePropertyConfigData> _list = FrameWork.DataManager.getInstance().loadRolePropertyConfigData(m_jsonUrl, _tablefile);
			if(_list == null)
			{
				Debug.LogError("AllGameData:: LoadGameDataWithRoleProperty ( " + _tablefile + " ) error!!!");
				return;
			}
		}
		
		
		//获取
		public RolePropertyConfigData getRolePropertyWithID(int _id) {
			// Searches from the end, so with duplicate ids the later record wins; null when none
			// matches or before any role-property table is loaded.
			List<RolePropertyConfigData> _list = FrameWork.DataManager.getInstance().list_rolepropertyconfigdata;
			
			int nCount = _list.Count;
			while(--nCount >= 0) {
				if(_list[nCount].id == _id) {
					return _list[nCount];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Same clear-then-load pattern as the other loaders, with progress logging.
		/// </summary>
		private void LoadGameDataWithAction(string _tablefile) {
			
			Debug.Log("Load && Parse table: " + _tablefile);
			
			FrameWork.DataManager.getInstance().clearActionConfigDataList();
			List<ActionConfigData> _list = FrameWork.DataManager.getInstance().loadActionConfigData(m_jsonUrl, _tablefile);
			if(_list == null)
			{
				Debug.LogError("AllGameData:: LoadGameDataWithAction ( " + _tablefile + " ) error!!!");
				return;
			}
			Debug.Log("AllGameData:: LoadGameDataWithAction sucess!!!");
		}
		
		private void LoadGameDataWithSkill(string _tablefile) {	
			Debug.Log("Load && Parse table: " + _tablefile);
			FrameWork.DataManager.getInstance().clearSkillConfigDataList();
			List<SkillConfigData> _list = FrameWork.DataManager.getInstance().loadSkillConfigData(m_jsonUrl, _tablefile);
			if(_list == null)
			{
				Debug.LogError("AllGameData:: LoadGameDataWithSkill ( " + _tablefile + " ) error!!!");
				return;
			}
			Debug.Log("AllGameData:: LoadGameDataWithSkill sucess!!!");
		}

		public SkillConfigData getSkillConfigDataWithID(int _id) {
			// Searches from the end, so with duplicate ids the later record wins; null when none
			// matches.
			List<SkillConfigData> _list = FrameWork.DataManager.getInstance().list_skillconfigdata;
			
			int nCount = _list.Count;
			while(--nCount >= 0) {
				if(_list[nCount].id == _id) {
					return _list[nCount];
				}
			}
			return null;
		}
		
		//实例
		public static AllGameData getInstance() {
			// Created on the first call and reused until PurgeDataManager drops the reference.
			if(gSharedLoadAllGameData == null) {
				gSharedLoadAllGameData = new AllGameData();
				if(gSharedLoadAllGameData != null) {
					return gSharedLoadAllGameData;
				}
				Debug.LogError(" LoadAllGameData:: getInstance error !!!");
				return null;
			}
			return gSharedLoadAllGameData;
		}	
		
		/// <summary>
		/// Drops only this object. The U3DConfigInfo and DataManager singletons and their loaded
		/// lists remain, and the next getInstance builds a new AllGameData with an empty path
		/// prefix.
		/// </summary>
		public static void PurgeDataManager() {
			if(gSharedLoadAllGameData != null) {
				gSharedLoadAllGameData = null;
			}
		}
		
	}
	

	/// <summary>
	/// DataManager.reflectionSetValue fills each public field from the JSON key of the same name,
	/// so renaming a field breaks loading. skill_list comes from a JSON array of integers.
	/// </summary>
	[System.Serializable] public class ActionConfigData 
	{	
		public int action_id;
		public int unit_id;
		public string actionclip;
		
		public List<int> skill_list;
		
		public ActionConfigData() {}
	}
	
	/// <summary>
	/// Holds a single list; the DataManager loaders fill their own lists and do not use this type.
	/// </summary>
	public class ActionConfigDataList {
		public List<ActionConfigData> actionconfig_list;
		public ActionConfigDataList() {}
	}

	/// <summary>
	/// Each public field name is a JSON key read by reflectionSetValue. Lists are read from JSON
	/// arrays. The other fields are converted from the value's string form.
	/// </summary>
	[System.Serializable] public class RolePropertyConfigData
	{
		public int id;
		public string classinfo;
		public string class_icon;
		public string modle;
		
		public List<int> skill_list;
		
		public string race; 
		public string type; //boss or normal
		public int alert_radius;
		public int trace_radius;
		public string script;  //@rp_config$id@model_name@； @sc$id(static crrature) 
		
		public int level;
		public float speed;
		public float hp_regen;
		public float attack_speed;
		public int hp;
		public int attack;
		public int p_defence;
		public int m_defence;
		public float critical_rate;
		public float critical_power;
		public float hit_rate;
		public float dodge_rate;
		
		public RolePropertyConfigData() {}
	}
	public class RolePropertyConfigDataList {
		public List<RolePropertyConfigData> rolepropertyconfig_list;
		public RolePropertyConfigDataList() {}
	}
	
	
	//sence data
	public class SenceDataModle {	
		public int id;
		public string type;
		public Vector3 position;
		public Vector3 rotation;
		public string script;
		
		public SenceDataModle() {}
	}
	
	/// <summary>
	/// shape_param is read from a JSON integer array. The bool fields are converted by
	/// Convert.ChangeType from the JSON value's string form.
	/// </summary>
	[System.Serializable] public class SkillConfigData
	{	
		public int id;
		public string type;
		public string name_key;
		public string icon;//skill icon
		public string tip_key;
		public int cd;
		public bool TargetAble;
		public string Target;
		public int TargetNum;
		public int Dist;
		public string Condition;
		public string ai_target;
		public string shape;
		
		public List<int> shape_param;
		
		public int buff_id;		// BuffID
		public int buff_num;	// 随机BuffID数
		public int damage_Amount;
		public string damage_amountrandom;//damage_amountrandom
		public string damage_type;	//0：physic 1：magic
		public float AttackFactor;//attackfactor
		public bool IsHeal;
		public bool NoCritical;
		public bool AbsoluteCritical;
		public bool Kill;
		
		public SkillConfigData() {}
	}
	
	public class SkillConfigDataList {
		public List<SkillConfigData> skillconfig_list;
		public SkillConfigDataList() {}
	}

}
