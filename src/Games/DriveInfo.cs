/*
 * Holds the Resources folder prefixes, the scene names sent with LOAD_SCENE, and platform info.
 * AppInit.Awake sets streamingAssetsPath just before it calls init.
 */
using UnityEngine;

namespace Games
{
    public class DriveInfo
    {

        public static string PATH_TEXTURE = "Texture/";
        public static string PATH_MODELS = "Models/Sprite3d/";
        public static string PATH_UI = "UI/";
        public static string PATH_EFFECTS = "Effects/";
        public static string PATH_SOUNDS = "Sounds/";
        public static string PATH_VIDEOS = "Videos/";
        public static string PATH_DATAS = "Configdatas/";
        public static string PATH_OTHERS = "Models/Otherobjects/";

        /// <summary>
        /// AppInit loads this scene for local films. Its Update also compares against it to choose
        /// between showing and hiding the root UI.
        /// </summary>
        public static string ROOT_LOADING = "LoadingPlayer";
        public static string SCENE_IMAX_2D = "Cinema_Imax_2D";
        public static string SCENE_IMAX_3D = "Cinema_Imax_3D";
        public static string SCENE_PANORAMA = "Cinema_Panorama";

        public static string ROOT_LOADING_TEST = "LoadingPlayer_test";

        public static string streamingAssetsPath;
        public static RuntimePlatform currentRuntimPlatfrom;
        /// <summary>
        /// Copies Application.platform into currentRuntimPlatfrom for the Windows editor, Android,
        /// iPhone and the OSX editor. On any other platform the field keeps its earlier value.
        /// </summary>
        public static void init()
        {

            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:
                    DriveInfo.currentRuntimPlatfrom = RuntimePlatform.WindowsEditor;
                    break;
                case RuntimePlatform.Android:
                    DriveInfo.currentRuntimPlatfrom = RuntimePlatform.Android;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    DriveInfo.currentRuntimPlatfrom = RuntimePlatform.IPhonePlayer;
                    break;
                case RuntimePlatform.OSXEditor:
                    DriveInfo.currentRuntimPlatfrom = RuntimePlatform.OSXEditor;
                    break;
                default:

                    break;
            }
        }

    }
}
