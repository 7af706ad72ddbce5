/*
 * Parses the level configuration XML and keeps one level's header, its rooms with their camera
 * limits, the extra data tables to load and its sound table. loadAndParseConfigXML resets every
 * field, loads the file, and fills the fields from the root child whose id attribute matches the
 * requested level. AllGameData then reads list_roominfo and list_otherstableinfo to decide which
 * JSON tables to load. Other code reaches the one shared instance through getInstance.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using DataDefine;

namespace DataDefine {
	//Level info
	public class LevelInfo {
		public int id;	//level id
		public string description;
		public int enter_room_id;	//first room
		public LevelInfo() {}
	}
	
	//XML-Room info
	public class RoomXmlInfo {
		public int id;	//room id
		public string roomeName;
		public float width;
		public float depth;
		public string description;
		public string roomtablefile;
		
		//limit
		public Rect rect_limite_camera;
		/// <summary>
		/// Three integers from limite_camera_rotationXYZ, stored in X, Y, Z order.
		/// </summary>
		public int[] rotationXYZ = new int[3];
		public float fieldView;
		
		
		public RoomXmlInfo() {}
		~RoomXmlInfo() {}
	}
	
	//other stable info
	public class OtherstableInfo {
		/// <summary>
		/// tabletype is compared with the JsonDataType constants to choose a loader. tablefile is
		/// appended to the resource path prefix.
		/// </summary>
		public int tableid;
		public string tabletype;
		public string tablefile;
		public OtherstableInfo() {}
	}
	//sound stable info
	public class SoundInfo {
		/// <summary>
		/// When a level has several sound elements, only the values of the last one remain.
		/// </summary>
		public int soundtableid;
		public string soundtablefile;
	}

	public class U3DConfigInfo
	{
		public int level_id;
		
		public LevelInfo levelInfo;
		public List<RoomXmlInfo> list_roominfo;
		public List<OtherstableInfo> list_otherstableinfo;
		public SoundInfo soundifo;
		
		public static U3DConfigInfo gSharedU3DConfigInfo = null;
		
		public U3DConfigInfo() {
			
		}
		~U3DConfigInfo() {
			
		}
		/// <summary>
		/// Restores the unloaded state: level_id -1 and every reference null.
		/// AllGameData.LoadGameDataFromDataTable refuses to run in this state.
		/// </summary>
		public void clearConfigXML() {
			level_id = -1;
			if(levelInfo != null) {
				levelInfo = null;
			}
			if(list_roominfo != null) {
				int nCount = list_roominfo.Count;
				while(--nCount >= 0) {
					list_roominfo[nCount] = null;
				}
				list_roominfo.Clear();
				list_roominfo = null;
			}
			if(list_otherstableinfo != null) {
				int nCount = list_otherstableinfo.Count;
				while(--nCount >= 0) {
					list_otherstableinfo[nCount] = null;
				}
				list_otherstableinfo.Clear();
				list_otherstableinfo = null;
			}
			if(soundifo != null) {
				soundifo = null;
			}
		}
		/// <summary>
		/// Returns true only when a child of root has an id equal to _level_id. A negative id fails
		/// before the file is read. A missing file, a missing root element or malformed numbers
		/// throw from this method instead of returning false.
		/// </summary>
		public bool loadAndParseConfigXML(string filePath, int _level_id)
		{
			clearConfigXML();
			
			level_id = _level_id;
			if(level_id < 0 || levelInfo != null) {
				Debug.LogError("U3DConfigInfo:: loadAndParseConfigXML is error !!!");
				return false;
			}
			string info = filePath;
			if(info == null) {
				Debug.LogError("U3DConfigInfo:: loadAndParseConfigXML (u3dconfig.xml) error!!!");
				return false;
			}
			// Stays true until a matching level is found, so true means not found; the return
			// value is its inverse.
			bool bFound = true; 
			
			XmlDocument tempXml = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched during Load.
			tempXml.XmlResolver = null;
			tempXml.Load(info);
			XmlNodeList rootList = tempXml.SelectSingleNode("root").ChildNodes;
			// Every child of root has its id parsed, matching or not, so each one needs a numeric
			// id attribute. If two levels share the id, the later one replaces all fields.
			foreach(XmlElement xeTemp in rootList) {
				int tempLevelID = int.Parse(xeTemp.GetAttribute("id"));
				if(level_id == tempLevelID) {
					bFound = false;
					//level info
					levelInfo = new LevelInfo();
					levelInfo.id = tempLevelID;
					levelInfo.description = xeTemp.GetAttribute("description");
					levelInfo.enter_room_id = int.Parse(xeTemp.GetAttribute("enter_room_id"));
					
					//rooms
					list_roominfo = new List<RoomXmlInfo>();
					XmlNodeList roomsList = xeTemp.SelectNodes("rooms/room");
					foreach(XmlElement roomTemp in roomsList) {
						RoomXmlInfo room = new RoomXmlInfo();
						room.id = int.Parse(roomTemp.GetAttribute("id"));
						room.roomeName = roomTemp.GetAttribute("roomeName");
						room.width = float.Parse(roomTemp.GetAttribute("width"));
						room.depth = float.Parse(roomTemp.GetAttribute("depth"));
						room.description = roomTemp.GetAttribute("description");
						room.roomtablefile = roomTemp.GetAttribute("roomtablefile");
						// Four comma-separated values in the order xMin, xMax, yMax, yMin; for
						// example, "0,10,8,2" gives xMin 0, xMax 10, yMax 8 and yMin 2.
						string[] tempLimit = roomTemp.GetAttribute("limite_camera_rect").Split(new char[] {','});
						room.rect_limite_camera = new Rect();
						room.rect_limite_camera.xMin = float.Parse(tempLimit[0]);
						room.rect_limite_camera.xMax = float.Parse(tempLimit[1]);
						room.rect_limite_camera.yMax = float.Parse(tempLimit[2]);
						room.rect_limite_camera.yMin = float.Parse(tempLimit[3]);
						string[] tempLimit2 = roomTemp.GetAttribute("limite_camera_rotationXYZ").Split(new char[] {','});
						room.rotationXYZ[0] = int.Parse(tempLimit2[0]);
						room.rotationXYZ[1] = int.Parse(tempLimit2[1]);
						room.rotationXYZ[2] = int.Parse(tempLimit2[2]);
						room.fieldView = float.Parse(roomTemp.GetAttribute("fieldView"));
						list_roominfo.Add(room);
					}
					
					//other tables
					list_otherstableinfo = new List<OtherstableInfo>();
					XmlNodeList otherList = xeTemp.SelectNodes("otherstables/itemdata");
					foreach(XmlElement otherTemp in otherList) {
						OtherstableInfo otherinfo = new OtherstableInfo();
						otherinfo.tableid = int.Parse(otherTemp.GetAttribute("tableid"));
						otherinfo.tabletype = otherTemp.GetAttribute("tabletype");
						otherinfo.tablefile = otherTemp.GetAttribute("tablefile");
						list_otherstableinfo.Add(otherinfo);
					}
					
					//sound info
					soundifo = new SoundInfo();
					// Allocated even when the level has no sound element, leaving id 0 and a null
					// file name.
					XmlNodeList soundNodeList = xeTemp.SelectNodes("sound");
					foreach(XmlElement soundTemp in soundNodeList) {
						soundifo.soundtableid = int.Parse(soundTemp.GetAttribute("soundtableid"));
						soundifo.soundtablefile = soundTemp.GetAttribute("soundtablefile");
					}
				}
			}
			if(bFound) {
				Debug.LogError("U3DConfigInfo:: loadAndParseConfigXML is error, id: " + level_id);
			}else {
				Debug.Log("U3DConfigInfo:: loadAndParseConfigXML sucess!!!");
			}
			tempXml = null;
			
			return bFound ? false : true;
		}
		
		
		
		//实例
		public static U3DConfigInfo getInstance() {
			if(gSharedU3DConfigInfo == null) {
				gSharedU3DConfigInfo = new U3DConfigInfo();
				if(gSharedU3DConfigInfo != null) {
					return gSharedU3DConfigInfo;
				}
				Debug.LogError(" U3DConfigInfo:: getInstance error !!!");
				return null;
			}
			return gSharedU3DConfigInfo;
		}
		
		public static void PurgeDataManager() {
			if(gSharedU3DConfigInfo != null) {
				gSharedU3DConfigInfo = null;
			}
		}
		
		//获取层级信息
		public RoomXmlInfo getXMLRoomInfoWithID(int _xml_room_id) {
			// Needs a successful parse first, because list_roominfo is null until then. Returns
			// the first room in XML order with the id.
			for(int i = 0;i < list_roominfo.Count;i++) {
				RoomXmlInfo roomTemp = list_roominfo[i];
				if(roomTemp.id == _xml_room_id) {
					return roomTemp;
				}
			}
			return null;
		}
		
	}
	
	/// <summary>
	/// Expected tabletype values, compared with exact, case-sensitive equality in AllGameData.
	/// </summary>
	public class JsonDataType {
		public const string TABLE_TOOLS_DOOR = "TABLE_TOOLS_DOOR";
		public const string TABLE_ROLEPROPERTY = "TABLE_ROLEPROPERTY";
		public const string TABLE_ACTION = "TABLE_ACTION";
		public const string TABLE_SKILL = "TABLE_SKILL";
	}
}
