/*
 * Gaze control for the VR player. Each frame a ray from this object's starting position toward
 * rayEnd picks a collider, and resting on a UI-tagged collider for one second fills ImageProgress
 * and fires the button named by that collider. Buttons change eye-camera spacing, volume, playback
 * and panel visibility, recalibrate the gyro, or call QuitPlayer on the Android bridge. Two
 * three-second timers hide the control panel while the gaze rests on the Screen-tagged collider
 * and show it again once the gaze leaves both tags.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Games;
using U3DFrameWork;
using System.Collections.Generic;


public class Ray_Control : MonoBehaviour
{
    private bool finished = true;
    public Transform CameraGroup;
    public Text count_Text;
    public GameObject Panel0;
    public GameObject Panel1;
    public Slider filmBar;
    public Image Pause_Play_Pic;
    public Sprite pause_Pic;
    public Sprite Play_pic;
    private Ray m_ray = new Ray();
    //射线起始点
    private Vector3 rayStartPt;
    public Transform rayEnd;
    public Image ImageProgress;
    RaycastHit hit;
    private float time_choose;
    /// <summary>
    /// The volume sent to SetVolume, kept between 0 and 1 in 0.2 steps. It starts at 0.6 here and
    /// is not read back from the player.
    /// </summary>
    private float value = 0.6f;

    private float time_countdown;
    private float time_show;
    private float time_hide;
    private bool countdown;
    /// <summary>
    /// True while the control panel is shown and the hide timer runs; false while it is hidden and
    /// the show timer runs.
    /// </summary>
    private bool isHideControlPanel;
    private bool isSettingPanelvisiable;

    /// <summary>
    /// Each timer starts at 3 seconds and counts down only while its condition holds. It is not
    /// restored when the gaze moves away, so separate glances add up: three one-second looks at the
    /// screen also hide the panel.
    /// </summary>
    private float time_ControlPanelvisiable;
    private float time_ControlPaneldisiable;

    public GameObject Camera_L;
    public GameObject Camera_R;

    private AndroidJavaObject jo;
    private MediaPlayerCtrl.MEDIAPLAYER_STATE mediastate;

    void Awake()
    {
        //为设备启用陀螺仪
        Input.compensateSensors = true;
        isHideControlPanel = true;
        isSettingPanelvisiable = false;
        // The origin is fixed here once. Later moves of this transform don't shift the ray, and
        // Update only updates its direction.
        rayStartPt = transform.position;
        m_ray.origin = rayStartPt;
    }

    void Start()
    {

        time_ControlPanelvisiable = 3f;
        time_ControlPaneldisiable = 3f;
        time_choose = 0;
        //总时间这是一个2倍率的

        time_countdown = 2;
        time_show = 0;
        time_hide = 0;
        countdown = false;
        // Subscribed so the icon switches to pause_Pic whenever MyMediaVideoControl reports that
        // play has started.
        FacadeManager.instance.subMessage(MessageType.FILM_PLAYING, ChangePlayPic);
        jo = Garvedex.AndroidJavaInterNet.instance().androidJavaObject;
    }

    // Update is called once per frame
    void Update()
    {
        m_ray.direction = rayEnd.position - m_ray.origin;
        // The film bar is updated every fifth frame, not every frame.
        if (Time.frameCount % 5 == 0)
        {
            if (MyMediaVideoControl.getInstance.mediaControl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
                MyMediaVideoControl.getInstance.SETFilmBarValue();
        }
        if (Physics.Raycast(m_ray, out hit) && hit.collider != null && hit.collider.gameObject.tag == "UI")
        {
            time_choose += Time.deltaTime;
            SetSkillValue(time_choose);
            // An action fires once the gaze has rested for one second, about 60 frames at 60 fps.
            // Each handled case sets time_choose back to 0, so keeping the gaze there repeats the
            // action every second.
            if (time_choose >= 1)
            {
                switch (hit.collider.name)
                {
                    //调焦距
                    case "Button_big":
                        // Camera_R moves to +x and Camera_L to the same -x, so Button_big puts the
                        // cameras 0.022 apart, Button_middle 0.021 and Button_small 0.020.
                        Camera_R.transform.localPosition = MaxEyeDistance;
                        Camera_L.transform.localPosition = -MaxEyeDistance;
                        time_choose = 0;
                        break;
                    case "Button_middle":
                        Camera_R.transform.localPosition = CenterEyeDistance;
                        Camera_L.transform.localPosition = -CenterEyeDistance;
                        time_choose = 0;
                        break;
                    case "Button_small":
                        Camera_R.transform.localPosition = MinEyeDistance;
                        Camera_L.transform.localPosition = -MinEyeDistance;
                        time_choose = 0;
                        break;
                    //音量
                    case "Button_soundmax":
                        // Steps up by 0.2 and caps at 1. From 0.6, two presses reach 1, and
                        // further presses keep it at 1.
                        if (value < 1 && value + 0.2f <= 1)
                        {
                            value += 0.2f;
                        }
                        else
                        {
                            value = 1;
                        }
                        MyMediaVideoControl.getInstance.mediaControl.SetVolume( value);
                        time_choose = 0;
                        break;
                    case "Button_soundmin":
                        // Steps down by 0.2. When a step would go below 0, the else branch sets it
                        // to exactly 0.
                        if (value > 0 && value - 0.2f >= 0)
                        {
                            value -= 0.2f;
                        }
                        else
                        {
                            value = 0;
                        }
                        MyMediaVideoControl.getInstance.mediaControl.SetVolume( value);
                        time_choose = 0;
                        break;
                    case "Button_esc":
                        Panel1.SetActive(false);
                        // Clearing the flag lets the panel-hide timer run again.
                        isSettingPanelvisiable = false;
                        time_choose = 0;
                        break;
                    case "Button_quit":
                        time_choose = 0;

                        jo.CallStatic("QuitPlayer");
                        break;
                    //播放影片相关
                    case "Button_play":
                        // Toggles between playing and paused and sets the icon to match. In any
                        // other state only the dwell timer is reset.
                        if (MyMediaVideoControl.getInstance.mediaControl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PLAYING)
                        {
                            MyMediaVideoControl.getInstance.PauseFilm();
                            Pause_Play_Pic.sprite = Play_pic;
                        }
                        else if (MyMediaVideoControl.getInstance.mediaControl.GetCurrentState() == MediaPlayerCtrl.MEDIAPLAYER_STATE.PAUSED)
                        {
                            MyMediaVideoControl.getInstance.PlayFilm();
                            Pause_Play_Pic.sprite = pause_Pic;
                        }
                        time_choose = 0;
                        break;
                    case "Button_back":
                        MyMediaVideoControl.getInstance.FilmRewind();
                        time_choose = 0;
                        break;
                    case "Button_next":
                        MyMediaVideoControl.getInstance.FilmForward();
                        time_choose = 0;
                        break;
                    // Pauses without changing the play/pause icon.
                    case "Button_pause":
                        time_choose = 0;
                        MyMediaVideoControl.getInstance.PauseFilm();
                        break;
                    case "Button_exit":
                        // Stops the film and shows the play icon.
                        MyMediaVideoControl.getInstance.StopFilm();
                        Pause_Play_Pic.sprite = Play_pic;
                        time_choose = 0;
                        break;
                    //菜单栏
                    case "Button_config":
                        Panel1.SetActive(true);
                        // While the settings panel is flagged visible, the hide timer is paused.
                        isSettingPanelvisiable = true;
                        Debug.Log("菜单栏");
                        time_choose = 0;
                        break;
                    //校准
                    case "Button_focus":
                        // Hides both panels and starts the four-second recalibration countdown.
                        Panel0.SetActive(false);
                        Panel1.SetActive(false);
                        StartCoroutine(Countdown());
                        isSettingPanelvisiable = false;
                        time_choose = 0;
                        break;

                    // Unnamed UI colliders don't reset time_choose, so the progress value keeps
                    // growing while the gaze stays there.
                    default:
                        break;

                }
            }
        }
        //隐藏面板
        if (isHideControlPanel)
        {

            // The hide timer runs only while the gaze is on the Screen-tagged collider and the
            // settings panel is closed.
            if ((hit.collider != null && hit.collider.gameObject.tag == "Screen") && !isSettingPanelvisiable)
            {
                time_ControlPanelvisiable -= Time.deltaTime;
                if (time_ControlPanelvisiable <= 0)
                {
                    HideControlPanel();
                    isHideControlPanel = false;
                    time_ControlPanelvisiable = 3f;
                    time_ControlPaneldisiable = 3f;
                }
            }
        }
        else
        {
            // The show timer runs while the gaze hits nothing, or hits something tagged neither UI
            // nor Screen.
            if (hit.collider == null ||
               (hit.collider.gameObject.tag != "UI" &&
                hit.collider.gameObject.tag != "Screen"))
            {
                time_ControlPaneldisiable -= Time.deltaTime;
                if (time_ControlPaneldisiable <= 0)
                {
                    ShowControlPanel();
                    isHideControlPanel = true;
                    time_ControlPanelvisiable = 3f;
                    time_ControlPaneldisiable = 3f;
                }
            }
        }

        // Whenever the gaze is off UI, the progress fill and dwell time go back to 0, so an action
        // needs one second of unbroken gaze.
        if (hit.collider == null || hit.collider.gameObject.tag != "UI")
        {
            SetSkillValue(0);
            time_choose = 0;
        }
    }


    /// <summary>
    /// Shows 3, 2, 1 and 0 for one second each. After the wait that follows 0, it resets the gyro
    /// rotation and hides the text, about four seconds in all.
    /// </summary>
    IEnumerator Countdown()
    {
        count_Text.gameObject.SetActive(true);
        for (int i = 3; i >= 0; i--)
        {
            count_Text.text = i.ToString();
            yield return new WaitForSeconds(1);
            if (i == 0)
            {
                Garvedex.GyroDroidControlGarvedex.getInstance.reseatRotation(null);
                time_countdown = 2;
                count_Text.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Local x offsets for the right camera; the left camera gets the negated value.
    /// </summary>
    private readonly Vector3 MaxEyeDistance = new Vector3(0.011f, 0, 0);
    private readonly Vector3 CenterEyeDistance = new Vector3(0.0105f, 0, 0);
    private readonly Vector3 MinEyeDistance = new Vector3(0.0100f, 0, 0);


     /// <summary>
     /// The fill equals the dwell time, so the image fills over the one second before an action
     /// fires.
     /// </summary>
     void SetSkillValue(float num)
    {
            ImageProgress.fillAmount = num * 1f;
    }
    /// <summary>
    /// Hides the progress image and both panels. ShowControlPanel brings back only Panel0, and
    /// Panel1 stays hidden until Button_config is used.
    /// </summary>
    void HideControlPanel()
    {
        ImageProgress.gameObject.SetActive(false);
        Panel0.SetActive(false);
        Panel1.SetActive(false);
    }
    void ShowControlPanel()
    {
        ImageProgress.gameObject.SetActive(true);
        Panel0.SetActive(true);
    }


    /// <summary>
    /// The message argument is ignored; any FILM_PLAYING message sets the pause icon.
    /// </summary>
    void ChangePlayPic(object argc)
    {
        Pause_Play_Pic.sprite = pause_Pic;
    }

    
}
