/*
 * Static bridge from Unity to Android: the platform type and MAC address getters return fixed
 * values (0 and an empty string). CopyText forwards its arguments to a static Java method through
 * AndroidJavaClass.
 */
using UnityEngine;

public class AndroidIntraction : MonoBehaviour
{
    private const string SDK_JAVA_CLASS = "com.dratavo.fblx.GetPlatformTypeHandler";
    private const string SDK_COPY_JAVA_CLASS = "com.dratavo.fblx.PlatformGameSDK";
    private const string SDK_JAVA_UTIL_CLASS = "com.dratavo.fblx.common.Utils";

    public static int getPlatformType()
    {
        return 0;
    }

    public static string getMacAddress()
    {
        return string.Empty;
    }

    public static void CopyText(params object[] args)
    {
        try
        {
            MonoBehaviour.print("Unity3D CopyText calling...");
            // The using block disposes the Java class reference after the call. A UnityException
            // from the JNI call is logged, not rethrown.
            using (AndroidJavaClass java = new AndroidJavaClass(SDK_COPY_JAVA_CLASS))
            {
                java.CallStatic("SDKCopy", args);
            }
        }
        catch (UnityException)
        {
            Debug.Log("Unity3D CopyText ERROR");
        }
    }
}
