/*
 * Sets up the player app and sends each film to a scene. Awake fills DriveInfo and starts the
 * Android bridge. Start subscribes loadScene to LOAD_SCENE, and Update polls that async load so it
 * can show or hide the root UI when the load ends. PlayLocalMovie and PlayInternetMovie put the
 * chosen path in DataCacheManager.FilmPath, where the scene's player reads it. They then send
 * LOAD_SCENE, either for the loading scene or, through the Start* methods, for a cinema scene
 * picked from the file-name suffix. OnGUI can draw debug counters, and a flag pair tracks pause
 * and focus events.
 */
using UnityEngine;
using U3DFrameWork;

namespace Games
{
    public  class AppInit:MonoBehaviour
    {
        public GameObject LocalSelectPanel;
        /// <summary>
        /// Set by loadScene and set back to null in Update once isDone, so each finished load sends
        /// SHOW_HIDE_ROOT_UI only once.
        /// </summary>
        private AsyncOperation m_async;
        /// <summary>
        /// 当前的URL
        /// </summary>
        private string m_current_url;

        public GameObject Panel;
        public GameObject root;


        // Use this for initialization
        void Awake()
        {
            // 初始化文件系统
            DriveInfo.streamingAssetsPath = Application.streamingAssetsPath;
            // 初始化系统
            DriveInfo.init();
            Garvedex.AndroidJavaInterNet.instance().init();
        }
        // Use this for initialization
        void Start()
        {
            FacadeManager.instance.removeMessage(MessageType.LOAD_SCENE, loadScene, true);
            FacadeManager.instance.subMessage(MessageType.LOAD_SCENE, loadScene);
        }

        // Update is called once per frame
        void Update()
        {
           


            // 加载完成是否
            if (m_async != null && m_async.isDone)
            {
                m_async = null;
                // The name is compared with the one given to loadScene. Finishing the loading
                // scene shows the root UI, and finishing any other scene hides it.
                if (m_current_url == DriveInfo.ROOT_LOADING)
                {
                    FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_ROOT_UI, true);

                }
                else
                {
                    // 隐藏加载画面
                    FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_ROOT_UI, false);
                }
               

            }

        }
        /// <summary>
        /// Handler for LOAD_SCENE. The payload must be a string scene name, or the cast throws
        /// InvalidCastException. A new call replaces m_async, so only the latest load is polled.
        /// </summary>
        void loadScene(object url)
        {
            m_current_url = (string)url;
            m_async = Application.LoadLevelAsync(m_current_url);
        }

       /// <summary>
       /// A local path goes to the loading scene, not straight to a cinema scene, and the list UI
       /// stays shown.
       /// </summary>
       public void PlayLocalMovie(string path)
        {
            localcount ++;
             this.localurl = path;
             DataCacheManager.FilmPath = path;
            FacadeManager.instance.sendMessage(MessageType.LOAD_SCENE, DriveInfo.ROOT_LOADING);
            FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_LIST_UI, true);
        }
       public void PlayInternetMovie(string path)
       {
           netcount ++;
           this.neturl = path;
           FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_LIST_UI, false);
           DataCacheManager.FilmPath = path;
           // The type is the text between the last "_" and the next "."; "movie_LR3D.mp4" gives
           // "LR3D". Without a "." after the last "_", the type runs to the end of the path.
           var key = path.Substring(path.LastIndexOf("_") + 1);
           // With no "_" at all, LastIndexOf gives -1, so key is the whole path. For example,
           // "movie.mp4" gives the type "movie", which falls to the default 2D scene.
           var filmType = key.IndexOf(".") < 0 ? key : key.Substring(0, key.IndexOf("."));
            // 判断播放类型
            switch (filmType)
            {
                case "2D":
                     StartImax2DMovie();
                    break;
                case "LR3D":
                    StartImax3DMovie();
                    break;
                // 2DCNM, FBS and BS only store the path and hide the list; no LOAD_SCENE is sent
                // for them.
                case "2DCNM":
                    break;
                case "3DCNM":
                    StartPanoramaMovie();
                    break;
                case "FBS":
                    break;
                case "BS":
                    break;
                // Any unknown suffix, including a path with no "_", plays as 2D.
                default:
                    StartImax2DMovie();
                    break;
            }

       }

        /// <summary>
        /// 播放全景
        /// </summary>
        public void StartPanoramaMovie()
        {
            // Each Start* method works the same way: it raises its debug counter, hides the list,
            // then loads its cinema scene by name through loadScene.
            panoramacount ++;
            FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_LIST_UI,false);
            FacadeManager.instance.sendMessage(MessageType.LOAD_SCENE, DriveInfo.SCENE_PANORAMA);
        }
        /// <summary>
        /// 播放2D电影
        /// </summary>
        public void StartImax2DMovie()
        {
            imax2dcount ++;
            FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_LIST_UI, false);
            FacadeManager.instance.sendMessage(MessageType.LOAD_SCENE, DriveInfo.SCENE_IMAX_2D);
        }
        /// <summary>
        /// 播放3D电影
        /// </summary>
        public void StartImax3DMovie()
        {
            imax3dcount ++;
            FacadeManager.instance.sendMessage(MessageType.SHOW_HIDE_LIST_UI, false);
            FacadeManager.instance.sendMessage(MessageType.LOAD_SCENE, DriveInfo.SCENE_IMAX_3D);
        }


        //---------------------测试
        public bool isDebug;
        public GUIStyle guistyle;
       private  void OnGUI()
        {
           // Drawn only while isDebug is set in the Inspector; it shows how many times each entry
           // point ran and the last local and network paths.
           if (isDebug)
            {
                guistyle.fontSize = 50;
                GUILayout.Label("localcount" + localcount);
                GUILayout.Label("netcount" + netcount);
                GUILayout.Label("imax2dcount" + imax2dcount);
                GUILayout.Label("imax3dcount" + imax3dcount);
                GUILayout.Label("panoramacount" + panoramacount);
                GUILayout.Label("localurl" + localurl);
                GUILayout.Label("neturl" + neturl);
            }
        }
        private int localcount=0;
        private int netcount=0;
        private int imax2dcount=0;
        private int imax3dcount=0;
        private int panoramacount=0;
        private string localurl;
        private string neturl;



        #region FOCUE
        /// <summary>
        /// The first pause event sets isPause. A focus event while isPause is set raises isFocus,
        /// and the next focus event clears both flags. For example, pause, focus, focus returns
        /// both flags to false.
        /// </summary>
        private bool isPause = false;
        private bool isFocus = false;

        /// <summary>
        /// Both flags start false each time the component is enabled.
        /// </summary>
        void OnEnable()
        {
            isPause = false;
            isFocus = false;
        }
        void OnApplicationPause()
        {
            // 不是暂停
            if (!isPause)
            {

            }
            else
            {
                isFocus = true;
            }
            isPause = true;
        }

        void OnApplicationFocus()
        {
            if (isFocus)
            {
                isPause = false;
                isFocus = false;
            }
            if (isPause)
                isFocus = true;
        }
        #endregion
    }
}
