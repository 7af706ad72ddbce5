/*
 * Turns the scene root to face the camera group's heading. Init stores the camera group, moves
 * this object onto it and moves sceneGameobject to the negated position. lookAtCamera records the
 * camera group's rotation as the target and sets the flag that makes Update ease localRotation
 * toward it; Update clears the flag once the angles match within half a degree, allowing for
 * wraparound at 360. lookAtCameraForward sets target and rotation at once, without easing.
 */
using UnityEngine;
using System;

namespace Garvedex
{
    public class RotationSetting : MonoBehaviour
    {
        private GameObject m_cameraGroup;

        [Tooltip("引用场景")]
        public GameObject sceneGameobject;
        // Use this for initialization
        public void Init(GameObject cameraGroup)
        {
            m_cameraGroup = cameraGroup;
            transform.position = m_cameraGroup.transform.position;
            Vector3 pos = m_cameraGroup.transform.position;
            // E.g. a camera group at (1, 2, 3) puts sceneGameobject at (-1, -2, -3).
            sceneGameobject.transform.position = new Vector3(-pos.x, -pos.y, -pos.z);
        }

        private bool isStartLookAt;
        private Quaternion targetQuaternion;
        public void lookAtCamera()
        {
            isStartLookAt = true;
            // Needs Init to have run first, since m_cameraGroup is read here.
            targetQuaternion = m_cameraGroup.transform.rotation;
        }
        public void lookAtCameraForward()
        {
            Quaternion quaternion = m_cameraGroup.transform.rotation;
            // Zeroing the x and z components keeps y and w; for a yaw-only rotation, as
            // GyroDroidControlGarvedex.Init sets, this changes nothing.
            quaternion.x = 0f;
            quaternion.z = 0f;
            targetQuaternion = quaternion;
            transform.localRotation = quaternion;
        }
        private void reseatSet()
        {
            isStartLookAt = false;
        }

        public bool isReseating
        {
            get { return isStartLookAt; }
        }

        // Update is called once per frame
        void Update()
        {
            if (!isStartLookAt)
            {
                return;
            }
			if (m_cameraGroup != null)
            {
                // Covers 13 × deltaTime of the remaining angle per frame, about 0.22 at 60 fps, so
                // it approaches the target gradually, hence the tolerance checks below.
                transform.localRotation = Quaternion.Lerp(transform.localRotation,targetQuaternion,Time.deltaTime * 13f);
                
                Vector3 myR = transform.rotation.eulerAngles;
                Vector3 targertR = targetQuaternion.eulerAngles;
                
                // Finishes on exact equality, on all three Euler angles within 0.5, or on the
                // wrap-aware per-axis checks.
                if (transform.rotation == targetQuaternion || 
                    isDisance(myR.x, targertR.x,0.5f)  && isDisance(myR.y, targertR.y, 0.5f) && isDisance(myR.z, targertR.z, 0.5f)||getX(myR.x,targertR.x) && getY(myR.y,targertR.y) && getZ(myR.z,targertR.z))
                {
                    MyDebug.msg("基本完成。。。", "red");
                    reseatSet();
                }
            }
        }

        private bool isDisance(float a = 0f, float b = 0f, float c = 0.5f)
        {
            // True when a and b differ by at most c.
            return Math.Abs(a - b) <= c ? true : false;
        }

        //数据两端判断
        private bool getX(float x1, float x2)
        {
            
            // E.g. 359.8 against 0.2 differs by 359.6, at least 359.5, so the pair counts as
            // matched across the 0/360 wrap.
            if (x1 >= 359f && x1 <= 360f && x2 >= 0f && x2 <= 1f)
            {
                return Math.Abs(x1-x2) >= 359.5f ? true : false;
            }
            else if (x2 >= 359f && x2 <= 360f && x1 >= 0f && x1 <= 1f)
            {
                return Math.Abs(x1 - x2) >= 359.5f ? true : false;
            }
            else if (x1 >= 269f && x1 <= 270f && x2 >= 0f && x2 <= 1f)
            {
                // Same test for a value near 270 against one near 0, e.g. 269.8 and 0.2 differ by
                // 269.6.
                return Math.Abs(x1 - x2) >= 269.5f ? true : false;
            }
            else if (x2 >= 269f && x2 <= 270f && x1 >= 0f && x1 <= 1f)
            {
                return Math.Abs(x1 - x2) >= 269.5f ? true : false;
            }
            else
            {
                return isDisance(x1, x2, 0.5f);
            }
        }

        private bool getY(float y1,float y2)
        {
            // Same wrap test as getX, without the 270 case.
            if (y1 >= 359f && y1 <= 360f && y2 >= 0f && y2 <= 1f)
            {
                return Math.Abs(y1 - y2) >= 359.5f ? true : false;
            }
            else if (y2 >= 359f && y2 <= 360f && y1 >= 0f && y1 <= 1f)
            {
                return Math.Abs(y1 - y2) >= 359.5f ? true : false;
            }
            
            else
            {
                return isDisance(y1, y2, 0.5f);
            }
        }

        private bool getZ(float z1, float z2)
        {
            if (z1 >= 359f && z1 <= 360f && z2 >= 0f && z2 <= 1f)
            {
                return Math.Abs(z1 - z2) >= 359.5f ? true : false;
            }
            else if (z2 >= 359f && z2 <= 360f && z1 >= 0f && z1 <= 1f)
            {
                return Math.Abs(z1 - z2) >= 359.5f ? true : false;
            }           
            else
            {
                return isDisance(z1, z2, 0.5f);
            }
        }

        public void Dispose()
        {
            // Only stops an easing in progress; the current rotation is kept.
            isStartLookAt = false;
        }
    }
}
