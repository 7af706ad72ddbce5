/*
 * Plain data models filled by DataManager through reflection, so each public field name must match
 * a JSON key: a scene placement record with three vectors, and a door record.
 */
using UnityEngine;

namespace U3DFrameWork
{
public class DataDefine
{
	public class SenceDataModle
	{
		public int id = 0;
		public string senceFlag = "Prefab";
		public string tag = "tag";
		public string prefabName = "Prefab";
		public Vector3 scale = new Vector3 (1f, 1f, 1f);
		public Vector3 pos = new Vector3 (0f, 0f, 0f);
		public Vector3 angle = new Vector3 (0f, 0f, 0f);
	}
}

public class ToolsDoorDataModle
{
	public int doorType = 2;			
	public int isNeedKey = 0;
	public int searchDoorFlag = 0;	
	public string searchDoorKeyText;
}
}
