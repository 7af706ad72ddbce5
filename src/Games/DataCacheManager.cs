/*
 * Keeps process-wide state in static fields: the film list, the volume and sound levels, and
 * FilmPath, which AppInit writes before a scene load and MyMediaVideoControl reads in Start. The
 * instance is created on its first access, with no locking.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Games
{
    public class DataCacheManager
    {

        public static List<ItemVO> filmItemlist = new List<ItemVO>();

        private static DataCacheManager _instance;
        public static DataCacheManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DataCacheManager();
                }
                return _instance;
            }
        }






        /// <summary>
        /// 音量大小
        /// </summary>
        public static float Volume;
        /// <summary>
        /// 音效大小
        /// </summary>
        public static float Sound;

        /// <summary>
        /// 影片路径
        /// </summary>
        public static string FilmPath ;


    }
}
