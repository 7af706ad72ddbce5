/*
 * Plays one film in a scene through a MediaPlayerCtrl. Start shows the loading text, takes the
 * Android bridge object, turns DataCacheManager.FilmPath into a file name and loads it. When the
 * player is ready the loading text is hidden, and when play starts FILM_PLAYING is broadcast. On
 * end the handlers are detached, the player component is destroyed and the Java side is asked to
 * quit. Other scripts reach this class through getInstance.
 */
using UnityEngine;
using U3DFrameWork;
using Games;
using UnityEngine.UI;
using System;


namespace Games{
	public class MyMediaVideoControl : MonoBehaviour 
	 {
		private static MyMediaVideoControl m_Instance;

        /// <summary>
        /// Returns the instance set in Awake. If it is called before Awake has run, it falls back
        /// to searching the scene with FindObjectOfType.
        /// </summary>
        public static MyMediaVideoControl getInstance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = FindObjectOfType<MyMediaVideoControl>();
                return m_Instance;
            }
        }
        void Awake()
        {
            m_Instance = this;
        }


        public MediaPlayerCtrl mediaControl;

        private bool Volume_left;
        private bool Volume_right;
        public Text LoadingText;
        public Slider filmBar;
        private int filmTotallength;
        private int filmCurrentDuiration;
        private AndroidJavaObject jo;

        void Start()
        {
            ShowLoadingText(true);
            jo = Garvedex.AndroidJavaInterNet.instance().androidJavaObject;
            Volume_left = false ;
            Volume_right = false;
            SetFilmPath(DataCacheManager.FilmPath);
            LoadFilm();
        }
        private void ShowLoadingText(object args)
        {
            if (LoadingText != null)
            {
                LoadingText.gameObject.SetActive((bool)args);
            }
        }
        void Update()
        {
        }
        public void SetFilmPath(string filmPath)
        {
            try
            {
                if (filmPath.Trim().Contains("//"))
                {
                    mediaControl.m_strFileName = filmPath.Trim();
                }
                else
                {
                    mediaControl.m_strFileName = "file:///sdcard/" + filmPath.Trim();
                }
            }
            catch (Exception)
            {
                Debug.LogWarning("读取错误");
            }
        }
        /// <summary>
        /// The event handlers are attached after Load, and OnEnd removes them again.
        /// </summary>
        public void LoadFilm()
        {

            mediaControl.Load(mediaControl.m_strFileName);
            //入口
            mediaControl.OnReady += OnReady;
            mediaControl.OnEnd += OnEnd;
            mediaControl.OnPlay += OnPlay;
        }
        public void PlayFilm()
        {
           
            mediaControl.Play();
        }

        public void PauseFilm()
        {
            mediaControl.Pause();
        }

        public void StopFilm()
        {
            mediaControl.Stop();
        }
        public void SeekTo()
        {
            mediaControl.SeekTo(0);
        }

        /// <summary>
        /// Seeks 20000 ahead of the current seek position.
        /// </summary>
        public void FilmForward()
        {
            mediaControl.SeekTo(mediaControl.GetSeekPosition() + 20000);
        }
        public void FilmRewind()
        {
            // Rewinds only when the result stays at or above 0. At position 15000, for example,
            // nothing happens, rather than a seek to 0.
            if (mediaControl.GetSeekPosition() - 20000 >= 0)
            {
                mediaControl.SeekTo(mediaControl.GetSeekPosition() - 20000);
            }
        }


        /// <summary>
        /// Ray_Control calls this every fifth frame. Only while playing, the bar is set to position
        /// over duration, so 30000 of 120000 gives 0.25.
        /// </summary>
        public void SETFilmBarValue()
        {
            if (mediaControl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
            {
                filmCurrentDuiration = mediaControl.GetSeekPosition();
                filmTotallength = mediaControl.GetDuration();
                if (filmBar != null)
                    filmBar.value = (float)filmCurrentDuiration / (float)filmTotallength;
            }
        }
        public void PlayerUnload()
        {
        }
        /// <summary>
        /// Ray_Control subscribes to FILM_PLAYING to switch its play/pause icon.
        /// </summary>
        void OnPlay()
        {
            FacadeManager.instance.sendMessage(MessageType.FILM_PLAYING, true);
        }

        /// <summary>
        /// kk counts how many times OnReady has fired.
        /// </summary>
        void OnReady()
        {

            
            ShowLoadingText(false);
            kk++;
        }

        /// <summary>
        /// Detaches all three handlers, destroys the player component, clears the field, then calls
        /// QuitPlayer on the Android object taken in Start.
        /// </summary>
        void OnEnd()
        {
            mediaControl.OnReady -= OnReady;
            mediaControl.OnEnd -= OnEnd;
            mediaControl.OnPlay -= OnPlay;
            if(mediaControl!=null)
                Destroy(mediaControl);
            mediaControl = null;
            jo.CallStatic("QuitPlayer");
        }

        /// <summary>
        /// Makes the same Java static call as OnEnd, without unloading the player.
        /// </summary>
        public void Quitplayer()
        {
            jo.CallStatic("QuitPlayer");
        }

        private int kk;

	}
}
