/*
 * Each frame, finds the unit whose data type is 201 and points a position tween from that unit to
 * master. Both are mapped into UI coordinates centred on the screen. When not solo and master is
 * null, the tag destroys itself instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideEditPointTag : UITag {

    public Transform target;
    public Vector2 targetVec2;
    public TweenPosition tp;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Cleared first, so if no unit has type 201 the tween is left unchanged this frame.
        target = null;
        if (DataManager.instant != null)
        {
            foreach (KeyValuePair<Units, UnitsData> kv in DataManager.instant.currentUnitsData) {
                if (kv.Value.type == 201)
                {
                    target = kv.Key.transform;
                }
            }

            // Rest units are scanned second, so a type-201 match here overrides one from the
            // current units.
            foreach (KeyValuePair<Units, UnitsData> kv in DataManager.instant.currentRestUnitsData)
            {
                if (kv.Value.type == 201)
                {
                    target = kv.Key.transform;
                }
            }
        }

        if (!solo)
        {
            if (master == null)
            {
                Destroy(gameObject);
            }
            else if (target != null)
            {
                targetVec2 = Camera.main.WorldToScreenPoint(target.position + offest);
                // Screen pixels become centred UI units scaled by RootHeight over screen height.
                // For example, at 1920x1080 with RootHeight 720, x 1460 gives
                // (1460-960)*0.667≈333.
                tp.from = new Vector2((targetVec2.x - Screen.width / 2f) * (GameManager.RootHeight * 1.0f / Screen.height), (targetVec2.y - Screen.height / 2f) * (GameManager.RootHeight * 1.0f / Screen.height));
                vec2 = Camera.main.WorldToScreenPoint(master.position + offest);
                tp.to = new Vector2((vec2.x - Screen.width / 2f) * (GameManager.RootHeight * 1.0f / Screen.height), (vec2.y - Screen.height / 2f) * (GameManager.RootHeight * 1.0f / Screen.height));
            }
        }
    }
}
