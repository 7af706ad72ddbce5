/*
 * Drives this object's rotation from the device gyroscope, with the starting heading cancelled.
 * Start subscribes the reset message, sets up the sensors and runs Calibration, which waits for
 * SensorHelper's first reading, stores the inverse of its yaw in initialCameraRotation and calls
 * Init to place the object and align the RotationSetting on sceneRoot. Update checks each frame
 * whether the gyro is nearly still. FixedUpdate uses that to freeze rotation after a short
 * countdown and, once movement resumes, subtracts the yaw turned during the freeze. reseatRotation
 * starts RotationSetting's turn back and clears the still state.
 */
using UnityEngine;
using System.Collections;

using U3DFrameWork;

namespace Garvedex
{
    public class GyroDroidControlGarvedex : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; getInstance searches the scene only if no instance has woken yet.
        /// </summary>
        private static GyroDroidControlGarvedex m_Instance;

        [Tooltip("拖动场景的根容器到此")]
        public GameObject sceneRoot;

        public bool isDebug = false;

        /// <summary>
        /// True while FixedUpdate has frozen rotation; nexty holds the calibrated yaw recorded at
        /// the moment of freezing.
        /// </summary>
        private bool isstopRotation;
        private float nexty;

        private bool gotFirstValue;
        private int frameRate;
        private Quaternion initialCameraRotation = Quaternion.identity;
        /// <summary>
        /// Still FixedUpdate steps left before freezing, reset to targetFrameRate times
        /// countDownTime, e.g. 60 × 0.2 = 12.
        /// </summary>
        private float countDownNumber;

        private string verionNum = "7++";

        /// <summary>
        /// Set by checkRotationRateChange when all three gyro rates are under their limits.
        /// </summary>
        private bool isStopRender = false;

        private readonly float minLimitValue = 20f;
        private readonly float countDownTime = 0.2f;


        public static GyroDroidControlGarvedex getInstance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType<GyroDroidControlGarvedex>();
                }
                return m_Instance;
            }
        }

        private void Awake()
        {
            m_Instance = this;
            if (sceneRoot == null)
            {
                // Stops here if sceneRoot is unassigned; a missing RotationSetting only leaves
                // m_rs null, which later code checks.
                throw new UnityException("引用没有指定");
            }
            m_rs = sceneRoot.GetComponent<RotationSetting>();
        }


        // Use this for initialization
        void Start()
        {
            // reseatRotation ignores the message argument.
            FacadeManager.instance.subMessage("look_at_camera", reseatRotation);

            Application.targetFrameRate = 60;
            countDownNumber = Application.targetFrameRate * countDownTime;

            //禁止手机休眠
            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            //激活陀螺仪
            SensorHelper.ActivateRotation();
            Input.compensateSensors = true;

            // Update does nothing until this coroutine sets gotFirstValue.
            StartCoroutine(Calibration());
        }

        IEnumerator Calibration()
        {
            gotFirstValue = false;
            // Polls one sensor fetch per frame until SensorHelper reports its first value.
            while (!SensorHelper.gotFirstValue)
            {
                SensorHelper.FetchValue();
                yield return null;
            }
            SensorHelper.FetchValue();
            yield return new WaitForSeconds(0.1f);
            Quaternion initialSensorRotation = SensorHelper.rotation;
            // Pre-multiplying by the negative sensor yaw shifts every later calibrated yaw by that
            // amount, e.g. a starting yaw of 40 makes that heading read as 0.
            initialCameraRotation *=
                Quaternion.Euler(0, -initialSensorRotation.eulerAngles.y, 0);
            gotFirstValue = true;
            //初始化
            Init(Vector3.zero);
        }

        private RotationSetting m_rs;
        public void Init(Vector3 seatPos)
        {
            transform.position = seatPos;
            if (m_rs != null)
            {
                m_rs.Init(this.gameObject);

                // Only the calibrated yaw is applied, so the object starts level;
                // lookAtCameraForward then snaps the scene root to the same heading.
                Vector3 euler = (initialCameraRotation * SensorHelper.rotation).eulerAngles;
                transform.rotation = Quaternion.Euler(0, euler.y, 0);

                m_rs.lookAtCameraForward();
            }
        }

        void OnGUI()
        {
            if (isDebug)
            {
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label(" ");
                GUILayout.Label("                                 " + "当前旋转:::::::::::::" + (initialCameraRotation * SensorHelper.rotation).eulerAngles);
                GUILayout.Label("                                 Input.gyro.rotationRate.x:" + Input.gyro.rotationRate.x);
                GUILayout.Label("                                 Input.gyro.rotationRate.y:" + Input.gyro.rotationRate.y);
                GUILayout.Label("                                 Input.gyro.rotationRate.z:" + Input.gyro.rotationRate.z);
                GUILayout.Label("                                 " + "Input.gyro.attrib" + Input.gyro.attitude);
                
                GUILayout.Label("                                                      m_rs.isReseating::: " + m_rs.isReseating);

                GUILayout.Label("                                                      手机静止: " + isStopRender.ToString());

                GUILayout.Label("                                                      " + "版  本 : " + verionNum);//系统版本


                if (GUI.Button(new Rect(100, 20, 100, 40), "复位."))
                {
                    reseatRotation();
                }

                if (GUI.Button(new Rect(100, 80, 100, 40), "返回主界面."))
                {
                    // Asks the framework to load the scene named by Games.DriveInfo.ROOT_LOADING.
                    FacadeManager.instance.sendMessage("load_scene", Games.DriveInfo.ROOT_LOADING);
                }
            }
        }

        /// <summary>
        /// Yaw accumulated over all freezes; FixedUpdate subtracts it from the sensor rotation so
        /// the view does not jump by the turn made while frozen.
        /// </summary>
        private Vector3 panv=Vector3.zero;
        // Update is called once per frame
        void Update()
        {
            if (!gotFirstValue)
                return;

            // Stillness detection pauses while the scene root turns back, so isStopRender keeps
            // its last value.
            if(m_rs!=null && m_rs.isReseating)
            {
                return;
            }

            checkRotationRateChange();
        }

        void FixedUpdate()
        {
            
            if(!isStopRender)
            {
                // Any movement restarts the countdown, so freezing needs an unbroken run of still
                // steps.
                countDownNumber = Application.targetFrameRate * countDownTime;
                if (isstopRotation)
                {
                    isstopRotation = false;
                    // Yaw gained while frozen, e.g. frozen at 90 and now at 93 adds 3 to panv.y,
                    // on top of what earlier freezes gained.
                    panv += new Vector3(0f, ((initialCameraRotation * SensorHelper.rotation).eulerAngles.y-nexty), 0f);
                    // The step that folds in the drift skips the rotation update; the next step
                    // uses the new panv.
                    return;
                }
            }
            else
            {
                // Counted in FixedUpdate steps: starting at 12 it reaches -1 after 13 still steps,
                // and the 14th step freezes.
                if (countDownNumber < 0)
                {
                    if (!isstopRotation)
                    {
                        isstopRotation = true;
                        // Recorded once per freeze; later frozen steps just return, so the object
                        // holds its rotation.
                        nexty = (initialCameraRotation * SensorHelper.rotation).eulerAngles.y;
                    }
                    return;
                }
                countDownNumber--;
            }
            
            Quaternion gyroRotationQ = initialCameraRotation * SensorHelper.rotation;
                // Removes the yaw turned while frozen, e.g. panv.y of 3 turns a sensor yaw of 93
                // into 90.
                gyroRotationQ.eulerAngles -= panv;
                // In FixedUpdate deltaTime is the fixed step, so at 0.02 s the object covers 0.12
                // of the remaining angle each step.
                transform.rotation = Quaternion.Lerp(transform.rotation,gyroRotationQ,Time.deltaTime * 6f);
        }

        #region 复位
        public void reseatRotation(object args = null)
        {
            if (m_rs != null)
            {
                Debug.Log("复位。。");
                m_rs.lookAtCamera();
            }
            // isstopRotation is left set, so if a freeze was active the next FixedUpdate still
            // folds its drift into panv.
            isStopRender = false;
            countDownNumber = Application.targetFrameRate * countDownTime;
        }
        #endregion

        private static Quaternion ConvertRotation(Quaternion q)
        {
            return Quaternion.Inverse(q);
        }

        #region 每一帧速率判断
        private void checkRotationRateChange()
        {
			Vector3 myr = Input.gyro.rotationRate;
			// The int cast truncates to two decimals before Abs, e.g. 0.089 becomes 0.08 and still
			// counts as still; rates are in radians per second.
			float x = Mathf.Abs((int)(myr.x * 100) / 100f);
			float y = Mathf.Abs((int)(myr.y * 100) / 100f);
			float z = Mathf.Abs((int)(myr.z * 100) / 100f);
            
            // y has a tighter limit than x and z; any one axis over its limit counts as moving.
            if(x <= 0.08f && y <=0.06f && z <=0.08f)
            {
                isStopRender = true;
            }else
            {
                isStopRender = false;
            }
        }
        #endregion
    }
}
