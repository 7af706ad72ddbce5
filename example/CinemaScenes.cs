using System;
using UnityEngine;
using UnityEngine.UI;
using Games;
using Garvedex;
using Stubs;

namespace Example
{
    /// <summary>
    /// The scenes built in code, as Unity would load them from the project's scene files: the boot
    /// object, and the loading and cinema scenes, each with the player rig that a film needs.
    /// </summary>
    public static class CinemaScenes
    {
        private static readonly string[] Scenes =
        {
            DriveInfo.ROOT_LOADING, DriveInfo.SCENE_IMAX_2D, DriveInfo.SCENE_IMAX_3D, DriveInfo.SCENE_PANORAMA,
        };

        /// <summary>The control panel's buttons, left to right.</summary>
        private static readonly string[] ControlButtons =
        {
            "Button_back", "Button_play", "Button_pause", "Button_next", "Button_exit",
            "Button_soundmin", "Button_soundmax", "Button_config", "Button_focus", "Button_quit",
        };

        /// <summary>The settings panel's buttons, left to right.</summary>
        private static readonly string[] SettingButtons = { "Button_big", "Button_middle", "Button_small", "Button_esc" };

        public static void Register()
        {
            foreach (string scene in Scenes)
            {
                string name = scene;
                Host.RegisterScene(name, () => BuildCinema(name));
            }
            Host.RegisterPrefab(DriveInfo.PATH_UI + "UI_PlayerControlCanvas", new GameObject("UI_PlayerControlCanvas", typeof(RectTransform)));
        }

        /// <summary>The boot object: AppInit with MonoDontdestroy, and the loading icon under it.</summary>
        public static AppInit BuildBoot()
        {
            GameObject boot = new GameObject("AppInit");
            boot.SetActive(false);
            AppInit app = boot.AddComponent<AppInit>();
            app.guistyle = new GUIStyle();
            boot.AddComponent<MonoDontdestroy>();
            Child(boot, "LoadingIcon", Vector3.zero, typeof(RectTransform)).AddComponent<IconRotation>();
            boot.SetActive(true);
            return app;
        }

        public static void BuildCinema(string sceneName)
        {
            GameObject root = new GameObject(sceneName);
            root.SetActive(false);

            // The hall, which RotationSetting turns to face the viewer.
            GameObject sceneRoot = Child(root, "SceneRoot", Vector3.zero);
            RotationSetting rotation = sceneRoot.AddComponent<RotationSetting>();
            GameObject hall = Child(sceneRoot, "Hall", Vector3.zero);
            rotation.sceneGameobject = hall;
            Box(hall, "Screen", "Screen", new Vector3(0f, 0f, 10f), new Vector3(16f, 9f, 0.1f));
            GameObject panel0 = Child(hall, "Panel0", Vector3.zero);
            for (int i = 0; i < ControlButtons.Length; i++)
            {
                Box(panel0, ControlButtons[i], "UI", new Vector3(-2.7f + 0.6f * i, -1.5f, 4f), new Vector3(0.4f, 0.4f, 0.1f));
            }
            Slider filmBar = Child(panel0, "FilmBar", new Vector3(0f, -2f, 4f)).AddComponent<Slider>();
            Image playPause = Child(panel0, "PausePlayImage", new Vector3(0f, -2.4f, 4f)).AddComponent<Image>();
            GameObject panel1 = Child(hall, "Panel1", Vector3.zero);
            for (int i = 0; i < SettingButtons.Length; i++)
            {
                Box(panel1, SettingButtons[i], "UI", new Vector3(-0.9f + 0.6f * i, 1.5f, 4f), new Vector3(0.4f, 0.4f, 0.1f));
            }
            panel1.SetActive(false);

            // The viewer's head: the gyroscope turns it, the eyes and the gaze ray follow.
            GameObject cameraGroup = Child(root, "CameraGroup", Vector3.zero);
            cameraGroup.AddComponent<GyroDroidControlGarvedex>().sceneRoot = sceneRoot;
            GameObject cameraL = Child(cameraGroup, "Camera_L", new Vector3(-0.0105f, 0f, 0f));
            GameObject cameraR = Child(cameraGroup, "Camera_R", new Vector3(0.0105f, 0f, 0f));
            GameObject rayEnd = Child(cameraGroup, "RayEnd", new Vector3(0f, 0f, 10f));
            Image fillRing = Child(cameraGroup, "ImageProgress", new Vector3(0f, 0f, 3f)).AddComponent<Image>();
            fillRing.fillAmount = 0f;
            Text countText = Child(cameraGroup, "CountText", new Vector3(0f, 0.3f, 3f)).AddComponent<Text>();
            countText.gameObject.SetActive(false);
            Text loadingText = Child(cameraGroup, "LoadingText", new Vector3(0f, -0.3f, 3f)).AddComponent<Text>();
            loadingText.text = "Loading...";

            Ray_Control gaze = Child(root, "Gaze", Vector3.zero).AddComponent<Ray_Control>();
            gaze.CameraGroup = cameraGroup.transform;
            gaze.count_Text = countText;
            gaze.Panel0 = panel0;
            gaze.Panel1 = panel1;
            gaze.filmBar = filmBar;
            gaze.Pause_Play_Pic = playPause;
            gaze.pause_Pic = new Sprite { name = "pause" };
            gaze.Play_pic = new Sprite { name = "play" };
            gaze.rayEnd = rayEnd.transform;
            gaze.ImageProgress = fillRing;
            gaze.Camera_L = cameraL;
            gaze.Camera_R = cameraR;

            GameObject player = Child(root, "Player", Vector3.zero);
            MyMediaVideoControl video = player.AddComponent<MyMediaVideoControl>();
            video.mediaControl = player.AddComponent<MediaPlayerCtrl>();
            video.LoadingText = loadingText;
            video.filmBar = filmBar;
            Movie_LR stereo = player.AddComponent<Movie_LR>();
            stereo.Movie_L = new Material { name = "Movie_L" };
            stereo.Movie_R = new Material { name = "Movie_R" };

            if (sceneName == DriveInfo.ROOT_LOADING)
            {
                GameObject controls = Child(root, "UIControlGroup", Vector3.zero);
                controls.AddComponent<UIControl>().uiControlGroupParent = controls;
            }
            root.SetActive(true);
        }

        private static GameObject Child(GameObject parent, string name, Vector3 localPosition, params Type[] types)
        {
            GameObject child = new GameObject(name, types);
            child.transform.SetParent(parent.transform, false);
            child.transform.localPosition = localPosition;
            return child;
        }

        private static void Box(GameObject parent, string name, string tag, Vector3 localPosition, Vector3 size)
        {
            GameObject box = Child(parent, name, localPosition);
            box.tag = tag;
            box.AddComponent<BoxCollider>().size = size;
        }
    }
}
