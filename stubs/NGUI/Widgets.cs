// Stand-in for NGUI's widgets and panels (UIRect, UIWidget, UILabel, UISprite, UITexture, UIPanel, UIRoot, UIAnchor, UIAtlas): they keep what the code sets; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // A struct so that each copy of a widget keeps its own anchors.
    public struct AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.RoundToInt(absolute);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            Set(relative, absolute);
        }
    }

    public AnchorPoint leftAnchor;
    public AnchorPoint bottomAnchor;

    // Anchors only keep their settings: without a renderer there is no layout pass to run.
    public void UpdateAnchors()
    {
    }

    public void ResetAndUpdateAnchors()
    {
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnWidth,
    }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int depth;
    int mWidth = 100;
    int mHeight = 100;
    float mAspect = 1f;
    AspectRatioSource mKeep;

    public AspectRatioSource keepAspectRatio
    {
        get { return mKeep; }
        set
        {
            mKeep = value;
            mAspect = (float)mWidth / mHeight;
        }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = value;
            if (mKeep == AspectRatioSource.BasedOnWidth)
            {
                mHeight = Mathf.RoundToInt(value / mAspect);
            }
        }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    // Bottom-left, top-left, top-right, bottom-right, from the pivot and size.
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            float x0 = -po.x * mWidth, y0 = -po.y * mHeight, x1 = x0 + mWidth, y1 = y0 + mHeight;
            Transform t = transform;
            return new Vector3[] { t.TransformPoint(x0, y0, 0f), t.TransformPoint(x0, y1, 0f), t.TransformPoint(x1, y1, 0f), t.TransformPoint(x1, y0, 0f) };
        }
    }

    public virtual void MakePixelPerfect()
    {
        // Only the position is rounded in this stub, whereas NGUI's widget also resets the local
        // scale to 1 on each axis, keeping its sign.
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), Mathf.Round(p.z));
    }

    public void ResizeCollider()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
        {
            Vector2 po = NGUIMath.GetPivotOffset(pivot);
            box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, 0f);
            box.size = new Vector3(mWidth, mHeight, 0f);
        }
    }
}

public class UILabel : UIWidget
{
    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
    }

    public string text = "";
    public int fontSize = 16;
    public Color effectColor = new Color(0f, 0f, 0f);
    public int maxLineCount;
    public int overflowWidth;
    public Overflow overflowMethod;
    Font mFont;

    public Font trueTypeFont
    {
        // A label with no font set gets a new empty Font in this stub, so this never gives null,
        // unlike NGUI, which gives null when no font is set.
        get { return mFont ?? (mFont = new Font()); }
        set { mFont = value; }
    }

    // Fits text into the label's width and the given height, ASCII glyphs half as wide as the font size, others as wide; false if it had to cut.
    public bool Wrap(string text, out string final, int height)
    {
        int lines = Mathf.Max(1, height / fontSize), line = 1;
        float x = 0f;
        for (int i = 0; i < text.Length; i++)
        {
            bool newLine = text[i] == '\n';
            float w = text[i] < 128 ? fontSize * 0.5f : fontSize;
            if (newLine || x + w > width)
            {
                if (++line > lines)
                {
                    final = text.Substring(0, i);
                    return false;
                }
                x = 0f;
            }
            x += newLine ? 0f : w;
        }
        final = text;
        return true;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public UIAtlas atlas;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mainTexture != null)
        {
            width = mainTexture.width;
            height = mainTexture.height;
        }
    }
}

public class UISpriteData
{
    public string name;
}

public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping
    {
        None,
        SoftClip,
    }
}

public class UIPanel : UIRect
{
    public int depth;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Action<UIPanel> onClipMove;
    Vector2 mClipOffset;
    float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }

    // A panel clips its content when it scrolls.
    public UIDrawCall.Clipping clipping
    {
        // Clipping follows whether a UIScrollView sits on the same object and cannot be set,
        // unlike NGUI, where clipping is a setting of the panel.
        get { return GetComponent<UIScrollView>() != null ? UIDrawCall.Clipping.SoftClip : UIDrawCall.Clipping.None; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (value != mClipOffset)
            {
                mClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    // The clip region's size, or the whole screen in UI units when the panel does not clip.
    public Vector2 GetViewSize()
    {
        if (clipping != UIDrawCall.Clipping.None)
        {
            return new Vector2(baseClipRegion.z, baseClipRegion.w);
        }
        UIRoot root = GetComponentInParent<UIRoot>();
        float s = root == null ? 1f : (float)root.activeHeight / Screen.height;
        return new Vector2(Screen.width * s, Screen.height * s);
    }

    public Vector3[] worldCorners
    {
        get
        {
            Vector2 size = GetViewSize();
            bool clip = clipping != UIDrawCall.Clipping.None;
            float cx = clip ? baseClipRegion.x + mClipOffset.x : 0f, cy = clip ? baseClipRegion.y + mClipOffset.y : 0f;
            float hx = size.x * 0.5f, hy = size.y * 0.5f;
            Transform t = transform;
            return new Vector3[] { t.TransformPoint(cx - hx, cy - hy, 0f), t.TransformPoint(cx - hx, cy + hy, 0f), t.TransformPoint(cx + hx, cy + hy, 0f), t.TransformPoint(cx + hx, cy - hy, 0f) };
        }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight
    {
        // This is always manualHeight in this stub, whereas NGUI's UIRoot derives the active
        // height from its scaling style and the screen height.
        get { return manualHeight; }
    }
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}
