/*
 * Defines six tree kinds, numbered from zero in declared order.
 */
namespace UnityEditor.XCodeEditor
{
	public enum TreeEnum
	{
	    ABSOLUTE = 0,
	    /// <summary>
	    /// Later members take implicit values, so GROUP is 1 and SOURCE_ROOT is 5.
	    /// </summary>
	    GROUP,
	    BUILT_PRODUCTS_DIR,
	    DEVELOPER_DIR,
	    SDKROOT,
		SOURCE_ROOT
	}
}
