// Stand-in for the two plugins the scripts call: the video player component MediaPlayerCtrl and the
// gyroscope helper SensorHelper. Neither can run here: the player decodes nothing and plays a film
// of the length that Stubs.Host gives for its file; the sensor reads the attitude the host feeds.
using System;
using UnityEngine;
using Stubs;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_STATE
    {
        NOT_READY,
        READY,
        END,
        PLAYING,
        PAUSED,
        STOPPED,
        ERROR,
    }

    public string m_strFileName;
    public event Action OnReady;
    public event Action OnPlay;
    public event Action OnEnd;

    private MEDIAPLAYER_STATE m_state = MEDIAPLAYER_STATE.NOT_READY;
    private int m_loadFrame = -1;
    private float m_position;
    private int m_duration;
    private Texture2D m_texture;

    /// <summary>The last volume set, for a test to read.</summary>
    public float volume { get; private set; } = 1f;

    /// <summary>Opens the file; on a later frame it is ready and starts playing by itself.</summary>
    public void Load(string fileName)
    {
        m_strFileName = fileName;
        m_state = MEDIAPLAYER_STATE.NOT_READY;
        m_position = 0f;
        m_loadFrame = Time.frameCount;
    }

    void Update()
    {
        if (m_loadFrame >= 0 && Time.frameCount > m_loadFrame)
        {
            m_loadFrame = -1;
            if (!Host.FilmLengths.TryGetValue(System.IO.Path.GetFileName(m_strFileName), out m_duration))
            {
                m_state = MEDIAPLAYER_STATE.ERROR;
                Debug.LogError("MediaPlayerCtrl: cannot open " + m_strFileName);
                return;
            }
            m_texture = new Texture2D(0, 0);
            m_state = MEDIAPLAYER_STATE.READY;
            if (OnReady != null) OnReady();
            Play();
        }
        else if (m_state == MEDIAPLAYER_STATE.PLAYING)
        {
            m_position = Math.Min(m_duration, m_position + Time.deltaTime * 1000f);
            if (m_position >= m_duration)
            {
                m_state = MEDIAPLAYER_STATE.END;
                if (OnEnd != null) OnEnd();
            }
        }
    }

    public void Play()
    {
        if (m_state == MEDIAPLAYER_STATE.READY || m_state == MEDIAPLAYER_STATE.PAUSED || m_state == MEDIAPLAYER_STATE.STOPPED)
        {
            m_state = MEDIAPLAYER_STATE.PLAYING;
            if (OnPlay != null) OnPlay();
        }
    }

    public void Pause()
    {
        if (m_state == MEDIAPLAYER_STATE.PLAYING)
        {
            m_state = MEDIAPLAYER_STATE.PAUSED;
        }
    }

    public void Stop()
    {
        if (m_state == MEDIAPLAYER_STATE.PLAYING || m_state == MEDIAPLAYER_STATE.PAUSED)
        {
            m_state = MEDIAPLAYER_STATE.STOPPED;
            m_position = 0f;
        }
    }

    /// <summary>Milliseconds, kept within the film.</summary>
    public void SeekTo(int position)
    {
        m_position = Math.Max(0, Math.Min(m_duration, position));
    }

    public int GetSeekPosition() { return (int)m_position; }
    public int GetDuration() { return m_duration; }
    public MEDIAPLAYER_STATE GetCurrentState() { return m_state; }
    public Texture2D GetVideoTexture() { return m_texture; }
    public void SetVolume(float value) { volume = value; }
}

public static class SensorHelper
{
    private static bool s_active;

    public static bool gotFirstValue { get; private set; }

    public static void ActivateRotation() { s_active = true; }

    /// <summary>Reads the sensor; once active, the first read gives the first value.</summary>
    public static void FetchValue()
    {
        gotFirstValue = s_active;
    }

    /// <summary>The phone's current attitude, read from the gyroscope the host feeds.</summary>
    public static Quaternion rotation
    {
        get { return s_active ? Input.gyro.attitude : Quaternion.identity; }
    }
}
