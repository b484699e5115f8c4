/*
 * Shows a frame-rate readout on screen. Update counts frames and, once more than SampleTime real
 * seconds have passed since the last sample, turns the count into frames per second and starts
 * counting again. OnGUI draws that figure each GUI pass, colored by the goodFrame and badFrame
 * thresholds.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour {

    public int fontSize = 20;
    public float goodFrame = 50f;
    public float badFrame = 30f;
    public float SampleTime = 1.0f;

    private int m_frameCount = 0;
    private float m_fps = 0f;
    /// <summary>
    /// Starts at zero, so the first sample covers all real time since startup.
    /// </summary>
    private float m_lastSampleTime = 0f;

    Rect m_rect;
    GUIStyle m_guiStyle;

    void Start()
    {
        m_guiStyle = new GUIStyle();
        // fontSize is read only here, so changing it after Start has no effect on the label.
        m_guiStyle.fontSize = fontSize;        

        // The label sits at half the screen height measured once; a later resize does not move it.
        m_rect = new Rect(0, Screen.height * 0.5f, 500f, 50f);
    }


    void Update()
    {
        ++m_frameCount;

        // Real time ignores Time.timeScale, so the reading stays correct while the game is paused
        // or slowed.
        float newTime = Time.realtimeSinceStartup;

        float dt = newTime - m_lastSampleTime;

        if(dt > SampleTime)
        {
            // For example, 62 frames over 1.04 seconds gives about 59.6, which OnGUI shows as
            // "59.6".
            m_fps = m_frameCount / dt;
            m_lastSampleTime = newTime;
            m_frameCount = 0;
        }
    }

    void OnGUI()
    {
        // Both checks are strict: exactly goodFrame shows yellow, and exactly badFrame shows red.
        if (m_fps > goodFrame)
        {
            m_guiStyle.normal.textColor = Color.green;
        }
        else if (m_fps > badFrame)
        {
            m_guiStyle.normal.textColor = Color.yellow;
        }
        else
        {
            m_guiStyle.normal.textColor = Color.red;
        }

        GUI.Label(m_rect, string.Format("{0:0.0}", m_fps), m_guiStyle);
    }
}
