/*
 * A serializable film entry with a name, id, path and icon, the kind held in
 * DataCacheManager.filmItemlist.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemVO{

    public string itemName;
    public int itemID;
    public string FilmPath;
    public Texture2D itemIcon;
  
    public ItemVO(string filmname = "", int filmid = 0, string filmpath = "", Texture2D itemicon = null)
    {
        this.itemName = filmname;
        this.itemID =filmid;
        this.FilmPath = filmpath;
        this.itemIcon = itemicon;
    }
    /// <summary>
    /// A shallow copy: the new item shares the same string and Texture2D references as the source.
    /// </summary>
    public ItemVO Clone()
    {
        return new ItemVO(string.Empty,0,string.Empty) {
			itemName = this.itemName,
			itemID = this.itemID,
			FilmPath = this.FilmPath,
			itemIcon = this.itemIcon};

    }

}
