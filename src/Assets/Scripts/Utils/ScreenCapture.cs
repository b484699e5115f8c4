/*
 * Captures a rectangle of the screen into a PNG, kept in PicBytes and written to
 * persistentDataPath. The rectangle is either an NGUI widget's on-screen bounds (Capture) or a
 * given Rect (GetTexTure). Both start the SetTure coroutine, which may first wait for
 * ActiveShareView to load its head image, then reads the pixels, saves them and runs the optional
 * callback.
 */
using UnityEngine;
using System.Collections;
using System.IO;


public class ScreenCapture : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it stays null until a component has awoken, and each later Awake replaces
    /// it.
    /// </summary>
    private static ScreenCapture _inst;
    private string filename;
    public ScreenCapture()
    {
    }

    public static ScreenCapture Inst
    {
        get { return _inst; }
    }

    void Awake()
    {
        _inst = this;
    }

    public void Capture(UIWidget widget, System.Action call = null)
    {
        // The corners are taken at plus and minus half the widget's size around its own transform
        // origin, so the bounds assume the widget is drawn centred on that origin.
        Vector3 vector3_1 = widget.transform.TransformPoint(-widget.width / 2.0f, -widget.height / 2.0f,
            widget.transform.localPosition.z);
        Vector3 vector3_2 =
            widget.transform.TransformPoint(widget.width / 2.0f, widget.height / 2.0f, widget.transform.localPosition.z);
        Vector3 vector3_3 = UICamera.currentCamera.WorldToScreenPoint(vector3_1);
        Vector3 vector3_4 = UICamera.currentCamera.WorldToScreenPoint(vector3_2);
        // The rect runs from the lower-left to the upper-right screen corner: corners (100,50) and
        // (300,250) give a 200 by 200 rect at (100,50).
        Rect rect = new Rect(vector3_3.x, vector3_3.y, vector3_4.x - vector3_3.x, vector3_4.y - vector3_3.y);
        StartCoroutine(SetTure(rect, call));
    }

    public void GetTexTure(Rect mRect, System.Action call = null)
    {
        StartCoroutine(SetTure(mRect, call));
    }


    IEnumerator SetTure(Rect mRect, System.Action call = null)
    {
        if (null != ActiveShareView.Instance && ActiveShareView.Instance.IsOpen)
        {
            bool wait = true;
            ActiveShareView.Instance.LoadHead(() => { wait = false; });
            while (wait)
            {
                yield return 0;
            }
        }


        // Every capture overwrites the same file.
        filename = Application.persistentDataPath + "/0.png";
        Debug.Log(filename);
        // ReadPixels must run after rendering has finished, so the read waits for the end of the
        // frame.
        yield return new WaitForEndOfFrame();
        var mTexture = new Texture2D((int) mRect.width, (int) mRect.height, TextureFormat.RGB24, false);
        mTexture.ReadPixels(mRect, 0, 0);
        yield return 0;
        mTexture.Apply();
        yield return 0;
        byte[] bytes = mTexture.EncodeToPNG();
        PicBytes = bytes;
        //通过IO流的方式来进行图片保存
        System.IO.File.WriteAllBytes(filename, bytes);

        yield return 0;
        if (call != null)
        {
            call();
            call = null;
        }
    }

    public byte[] PicBytes { get; set; }

    public string getTexturePath()
    {
        // filename stays null until a SetTure run has got past its optional wait.
        if (string.IsNullOrEmpty(filename))
            Debug.Log("=====filename路径为空=======");
        return filename;
    }
}
