/*
 * Extension methods on Transform that convert between screen and parent-local coordinates,
 * activate a transform together with its inactive ancestors, and set, reset or offset single
 * components of position, rotation and scale. Single-axis setters rebuild the whole vector because
 * Transform properties return Vector3 copies. The Reset methods delegate to the matching Set
 * methods with 0 or 1. The setLocal flag picks local or world space for position and rotation,
 * while the scale methods write localScale.
 */
using UnityEngine;

public static class TransformUtilty
{
    public static Vector3 ConvertScreenPosToLocalPos(this Transform tran, Camera cam, Vector3 screenPos)
    {
        // Screen z is read as distance from the camera, so using the near clip plane puts the
        // point on the near plane rather than at the camera itself.
        screenPos.z = cam.nearClipPlane;
        Vector3 worldPos = cam.ScreenToWorldPoint(screenPos);
        // Expressed in the parent's space so the result can be assigned to localPosition; tran
        // must have a parent.
        Vector3 localPos = tran.parent.InverseTransformPoint(worldPos);
        // Depth is dropped, leaving a flat position in the parent's plane.
        localPos.z = 0;
        return localPos;
    }

    public static Vector3 ConvertLocalPosToScreen(this Transform tran, Camera cam, Vector3 localPos)
    {
        // Inverse of the conversion above: parent-local to world, then to pixels, with z holding
        // the distance from the camera in world units.
        var worldpos = tran.parent.TransformPoint(localPos);
        return cam.WorldToScreenPoint(worldpos);
    }

    public static void SetActive(this Transform tran, bool active)
    {
        if (active)
        {
            tran.gameObject.SetActive(true);
            // Still being inactive in the hierarchy means some ancestor is off; the recursion
            // walks up, activating each parent until the chain is active. Deactivation touches
            // only this object.
            if (false == tran.gameObject.activeInHierarchy)
                tran.parent.SetActive(active);
        }
        else
            tran.gameObject.SetActive(false);
    }

    public static void SetParent(this Transform tran, Transform parent)
    {
        // Assigning parent keeps the world position, rotation and scale and adjusts the local
        // values to match.
        tran.parent = parent;
    }

    public static void Reset(this Transform tran, bool setLocal = true)
    {
        // Resets position, scale and rotation in that order, passing setLocal to each.
        tran.ResetPosition(setLocal);
        tran.ResetScale(setLocal);
        tran.ResetEulerAngles(setLocal);
    }

    public static void ResetPosition(this Transform tran, bool setLocal = true)
    {
        // true writes localPosition; false writes the world position.
        if (setLocal)
            tran.localPosition = Vector3.zero;
        else
            tran.position = Vector3.zero;
    }

    public static void ResetScale(this Transform tran, bool setLocal = true)
    {
        // Restores unit scale on the local transform.
        tran.localScale = Vector3.one;
    }

    public static void ResetEulerAngles(this Transform tran, bool setLocal = true)
    {
        if (setLocal)
            tran.localEulerAngles = Vector3.zero;
        else
            tran.eulerAngles = Vector3.zero;
    }

    public static void ResetScaleX(this Transform tran, bool setLocal = true)
    {
        // The Reset X, Y and Z methods pass 1 for scale and 0 for position and rotation to the
        // matching single-axis setter.
        tran.SetScaleX(1, setLocal);
    }

    public static void ResetScaleY(this Transform tran, bool setLocal = true)
    {
        tran.SetScaleY(1, setLocal);
    }

    public static void ResetScaleZ(this Transform tran, bool setLocal = true)
    {
        tran.SetScaleZ(1, setLocal);
    }

    public static void ResetPosX(this Transform tran, bool setLocal = true)
    {
        tran.SetPosX(0, setLocal);
    }

    public static void ResetPosY(this Transform tran, bool setLocal = true)
    {
        tran.SetPosY(0, setLocal);
    }

    public static void ResetPosZ(this Transform tran, bool setLocal = true)
    {
        tran.SetPosZ(0, setLocal);
    }

    public static void ResetEulerAnglesX(this Transform tran, bool setLocal = true)
    {
        tran.SetEulerAnglesX(0, setLocal);
    }

    public static void ResetEulerAnglesY(this Transform tran, bool setLocal = true)
    {
        tran.SetEulerAnglesY(0, setLocal);
    }

    public static void ResetEulerAnglesZ(this Transform tran, bool setLocal = true)
    {
        tran.SetEulerAnglesZ(0, setLocal);
    }

    public static void SetPos(this Transform tran, Vector3 pos, bool setLocal = true)
    {
        // Replaces the whole vector in the chosen space.
        if (setLocal)
            tran.localPosition = pos;
        else
            tran.position = pos;
    }

    public static void SetScale(this Transform tran, Vector3 scale, bool setLocal = true)
    {
        tran.localScale = scale;
    }

    public static void SetEulerAngles(this Transform tran, Vector3 angle, bool setLocal = true)
    {
        // true writes localEulerAngles; false writes world eulerAngles.
        if (setLocal)
            tran.localEulerAngles = angle;
        else
            tran.eulerAngles = angle;
    }

    /// <summary>
    /// 设置某个分量坐标 setLocal：true局部坐标设置，false世界坐标
    /// </summary>
    public static void SetPosX(this Transform transform, float x, bool setLocal = true)
    {
        // localPosition returns a copy, so assigning to its x alone would not compile; a new
        // vector is built, keeping y and z from the same space that is being written.
        if (setLocal)
            transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
        else
            transform.position = new Vector3(x, transform.position.y, transform.position.z);
    }

    public static void SetPosY(this Transform transform, float y, bool setLocal = true)
    {
        // Same pattern for y, keeping x and z from the chosen space.
        if (setLocal)
            transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);
        else
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
    }

    public static void SetPosZ(this Transform transform, float z, bool setLocal = true)
    {
        // Same pattern for z, keeping x and y from the chosen space.
        if (setLocal)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
        else
            transform.position = new Vector3(transform.position.x, transform.position.y, z);
    }

    public static void AddPosX(this Transform transform, float x, bool setLocal = true)
    {
        // Reads the current component in the chosen space and writes back the sum; e.g. a local x
        // of 10 plus 5 becomes 15.
        if (setLocal)
            transform.localPosition = new Vector3(transform.localPosition.x + x, transform.localPosition.y,
                transform.localPosition.z);
        else
            transform.position = new Vector3(transform.position.x + x, transform.position.y, transform.position.z);
    }

    public static void AddPosY(this Transform transform, float y, bool setLocal = true)
    {
        // Same read-and-add pattern for y.
        if (setLocal)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + y,
                transform.localPosition.z);
        else
            transform.position = new Vector3(transform.position.x, transform.position.y + y, transform.position.z);
    }

    public static void AddPosZ(this Transform transform, float z, bool setLocal = true)
    {
        // Same read-and-add pattern for z.
        if (setLocal)
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,
                transform.localPosition.z + z);
        else
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + z);
    }

    public static void SetScaleX(this Transform transform, float x, bool setLocal = true)
    {
        // Scale setters write localScale; Unity's world scale, lossyScale, is read-only.
        transform.localScale = new Vector3(x, transform.localScale.y, transform.localScale.z);
    }

    public static void SetScaleY(this Transform transform, float y, bool setLocal = true)
    {
        transform.localScale = new Vector3(transform.localScale.x, y, transform.localScale.z);
    }

    public static void SetScaleZ(this Transform transform, float z, bool setLocal = true)
    {
        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, z);
    }

    public static void AddScaleX(this Transform tran, float x, bool setLocal = true)
    {
        // Adds to the local scale component; a result of 0 collapses the object on that axis.
        tran.localScale  = new Vector3(tran.localScale.x + x, tran.localScale.y, tran.localScale.z);
    }

    public static void AddScaleY(this Transform tran, float y, bool setLocal = true)
    {
        tran.localScale = new Vector3(tran.localScale.x, tran.localScale.y + y, tran.localScale.z);
    }

    public static void AddScaleZ(this Transform tran, float z, bool setLocal = true)
    {
        tran.localScale = new Vector3(tran.localScale.x, tran.localScale.y, tran.localScale.z + z);
    }

    public static void SetEulerAnglesX(this Transform tran, float x, bool setLocal = true)
    {
        // The other two angles are read back from Unity's stored rotation, which reports Euler
        // angles normalized to 0..360 and may return an equivalent but different triple, so values
        // read after a set can differ from those written.
        if (setLocal)
            tran.localEulerAngles = new Vector3(x, tran.localEulerAngles.y, tran.localEulerAngles.z);
        else
            tran.eulerAngles = new Vector3(x, tran.eulerAngles.y, tran.eulerAngles.z);
    }

    public static void SetEulerAnglesY(this Transform tran, float y, bool setLocal = true)
    {
        // Same pattern for y; x and z come from Unity's reported angles.
        if (setLocal)
            tran.localEulerAngles = new Vector3(tran.localEulerAngles.x, y, tran.localEulerAngles.z);
        else
            tran.eulerAngles = new Vector3(tran.eulerAngles.x, y, tran.eulerAngles.z);
    }

    public static void SetEulerAnglesZ(this Transform tran, float z, bool setLocal = true)
    {
        // Same pattern for z; x and y come from Unity's reported angles.
        if (setLocal)
            tran.localEulerAngles = new Vector3(tran.localEulerAngles.x, tran.localEulerAngles.y, z);
        else
            tran.eulerAngles = new Vector3(tran.eulerAngles.x, tran.eulerAngles.y, z);
    }

    public static void AddEulerAnglesX(this Transform tran, float x, bool setLocal = true)
    {
        // Adds to the value Unity reports, which is normalized; e.g. 350 plus 20 is written as 370
        // and read back as 10.
        if (setLocal)
            tran.localEulerAngles = new Vector3(tran.localEulerAngles.x + x, tran.localEulerAngles.y,
                tran.localEulerAngles.z);
        else
            tran.eulerAngles = new Vector3(tran.eulerAngles.x + x, tran.eulerAngles.y, tran.eulerAngles.z);
    }

    public static void AddEulerAnglesY(this Transform tran, float y, bool setLocal = true)
    {
        // Same addition on y, with the same read-back normalization.
        if (setLocal)
            tran.localEulerAngles = new Vector3(tran.localEulerAngles.x, tran.localEulerAngles.y + y,
                tran.localEulerAngles.z);
        else
            tran.eulerAngles = new Vector3(tran.eulerAngles.x, tran.eulerAngles.y + y, tran.eulerAngles.z);
    }

    public static void AddEulerAnglesZ(this Transform tran, float z, bool setLocal = true)
    {
        // Same addition on z, with the same read-back normalization.
        if (setLocal)
            tran.localEulerAngles = new Vector3(tran.localEulerAngles.x, tran.localEulerAngles.y,
                tran.localEulerAngles.z + z);
        else
            tran.eulerAngles = new Vector3(tran.eulerAngles.x, tran.eulerAngles.y, tran.eulerAngles.z + z);
    }
}
