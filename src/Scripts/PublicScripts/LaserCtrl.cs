/*
 * Draws a row of laser segments forward from this object whenever the current mode raises
 * OnShowDangerPoint, unless gard appears in the rest-units data. ShowLaser steps along the
 * object's forward axis in two-unit strides. It places a copy of laser at each point that lies on
 * a loaded rail cell. It stops at the first cell missing from the rail set, or when a unit of type
 * above 200 and below 400 sits one unit further ahead. Spawned segments stay in laserList until
 * the next redraw, disable or destroy, while the temporary marker objects are destroyed within the
 * same call.
 */
using UnityEngine;
using System.Collections.Generic;
public class LaserCtrl : MonoBehaviour {
    /// <summary>
    /// World height given to every spawned segment; the x and z come from the stepping marker.
    /// </summary>
    public float offsetY = 0;
    /// <summary>
    /// Pose of this object at the end of the last ShowLaser call; nothing in this class reads these
    /// back.
    /// </summary>
    public Vector3 tempPosition;
    public Quaternion tempRotation;
    /// <summary>
    /// Key looked up in currentRestUnitsData; when it is present, ShowLaser only clears and draws
    /// nothing.
    /// </summary>
    public Units gard;

    public GameObject laser;

    /// <summary>
    /// Segments owned by this component; ClearLaserList destroys and empties them before each
    /// redraw and on teardown.
    /// </summary>
    public List<GameObject> laserList;
    /// <summary>
    /// Marker GameObjects created during one ShowLaser call and destroyed at its end.
    /// </summary>
    private List<GameObject> tempPool = new List<GameObject>();

    private void OnEnable() {
        // Pairs with the Remove calls in OnDisable and OnDestroy, so each enable adds one
        // subscription that teardown takes away.
        ModeManager.instant.currentMode.OnShowDangerPoint.Add(ShowLaser);
    }
    public void ShowLaser() {
        // In any mode not listed, the existing segments stay as they are, though the marker pool
        // below is still flushed.
        if (ModeManager.instant.currentMode is EditMode ||
            ModeManager.instant.currentMode is SolutionMode ||
            ModeManager.instant.currentMode is ReplayMode ||
            ModeManager.instant.currentMode is AttackMode ||
            ModeManager.instant.currentMode is CheckMode
            || ModeManager.instant.currentMode is GuideAttackMode
            || ModeManager.instant.currentMode is GuideEditMode
            || ModeManager.instant.currentMode is MapEditMode
            || ModeManager.instant.currentMode is CultivateEditMode) {

            if (DataManager.instant.currentRestUnitsData.ContainsKey(gard)) {
                ClearLaserList();
            } else {
                ClearLaserList();
                // leftTarget marks where a segment goes, one unit ahead, and rightTarget looks one
                // unit beyond it for a blocking building. Both copy this object's rotation, so
                // Translate moves them along its local forward axis.
                GameObject leftTarget = new GameObject();
                tempPool.Add(leftTarget);
                leftTarget.transform.position = transform.position;
                leftTarget.transform.rotation = transform.rotation;
                Transform tempLeft = leftTarget.transform;
                tempLeft.Translate(Vector3.forward);

                GameObject rightTarget = new GameObject();
                tempPool.Add(rightTarget);
                rightTarget.transform.position = transform.position;
                rightTarget.transform.rotation = transform.rotation;
                Transform tempRight = rightTarget.transform;
                tempRight.Translate(Vector3.forward * 2f);

                // Left markers land at 1, 3, 5… units ahead and right markers at 2, 4, 6…, so each
                // step checks the cell just past the segment it places.
                while(true) {
                    // The cell key packs rounded x and z: x 3.0 and z 7.0 give 307. The loop ends
                    // once the key is not in loadedRail.
                    int index = (int)(System.Math.Round(tempLeft.position.x) * 100 + System.Math.Round(tempLeft.position.z));
                    if (!DataManager.instant.loadedRail.Contains(index))
                        break;

                    Vector3 temp = new Vector3(tempLeft.position.x, offsetY, tempLeft.position.z);

                    // Parented under this transform. The segment is placed before the blocker
                    // check, so the cell in front of a building still gets one.
                    var tempLaser = GameObject.Instantiate(laser, temp, tempLeft.rotation, transform);

                    laserList.Add(tempLaser);

                    //遇到建筑停止
                    bool flag = false;
                    foreach (var item in DataManager.instant.currentUnitsData) {
                        if (item.Value.x == System.Math.Round(tempRight.position.x)) {
                            if (item.Value.y == System.Math.Round(tempRight.position.z)) {
                                if (item.Value.type > 200 && item.Value.type < 400) {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (flag) {
                        break;
                    }
                    // The next left marker starts from the segment just placed and moves two units
                    // on, so the spacing follows the spawned object's pose.
                    leftTarget = new GameObject();
                    tempPool.Add(leftTarget);
                    leftTarget.transform.position = laserList[laserList.Count - 1].transform.position;
                    leftTarget.transform.rotation = laserList[laserList.Count - 1].transform.rotation;
                    tempLeft = leftTarget.transform;
                    tempLeft.Translate(Vector3.forward*2f);

                    tempRight.Translate(Vector3.forward * 2f);

                }
            }
        }

        // Runs in every mode, so markers never outlive the call; Unity defers Destroy until after
        // the current frame's update.
        for (int i = 0; i < tempPool.Count; i++) {
            Destroy(tempPool[i]);
        }
        tempPool.Clear();

        tempPosition = transform.position;
        tempRotation = transform.rotation;
    }
    void OnDisable() {
        // The null check covers teardown when no mode is active; ClearLaserList runs either way.
        if (ModeManager.instant.currentMode != null) {
            ModeManager.instant.currentMode.OnShowDangerPoint.Remove(ShowLaser);
        }

        ClearLaserList();
    }

    void OnDestroy() {
        if (ModeManager.instant.currentMode != null) {
            ModeManager.instant.currentMode.OnShowDangerPoint.Remove(ShowLaser);
        }
        ClearLaserList();
    }

    /// <summary>
    /// Destroys every tracked segment and empties the list, so laserList must not be null here.
    /// </summary>
    private void ClearLaserList() {
        for (int i = 0; i < laserList.Count; i++) {
            Destroy(laserList[i]);
        }
        laserList.Clear();
    }
}
