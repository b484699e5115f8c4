/*
 * Creates particle effects from prefabs under Prefabs/Effect/, using a name looked up from
 * EffectType. The public CreateEffect overloads instantiate a fresh EffectCtrl on each call, place
 * it and play it. showEffet, showLongClickEffet and the two hide methods work differently: they
 * reuse one cached GameObject per type from effectDict. Showing attaches that object to the
 * caller's transform. Hiding moves it back under the manager and deactivates it. Awake stores the
 * manager in a static field, so instant is null until some instance has woken, and after that it
 * refers to the latest one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectTypeDefine
{
    /// <summary>
    /// Every creation path indexes this table directly, so an EffectType without an entry throws
    /// KeyNotFoundException. Some prefab names differ from the key, for example Die_Cat loads
    /// "Die_CatA1".
    /// </summary>
    public static readonly Dictionary<EffectType, string> effectTypeDefineDic = new Dictionary<EffectType, string>()
    {
        { EffectType.Die_Cat,"Die_CatA1"},
        { EffectType.Die_Cat2,"Die_CatA2"},
        { EffectType.Die_Cat3,"Die_CatA3"},
        { EffectType.Attack1,"Attack1"},
        { EffectType.Gold_01,"Gold_01"},
        { EffectType.Gold_02,"Gold_02"},
        { EffectType.Gold_03,"Gold_03"},
        { EffectType.Gem_01,"Gem_01"},
        { EffectType.Gem_02,"Gem_02"},
        { EffectType.Gem_03,"Gem_03"},
        { EffectType.Fire_GarD,"Fire_GarD"},
        { EffectType.Bullet,"Bullet"},
        { EffectType.Die_GardA,"Die_GardA1"},
        { EffectType.Die_GardA2,"Die_GardA2"},
        { EffectType.Die_GardA3,"Die_GardA3"},
        { EffectType.Die_GardB,"Die_GardB1"},
        { EffectType.Die_GardB2,"Die_GardB2"},
        { EffectType.Die_GardB3,"Die_GardB3"},
        { EffectType.Die_GardC,"Die_GardC1"},
        { EffectType.Die_GardC2,"Die_GardC2"},
        { EffectType.Die_GardC3,"Die_GardC3"},
        { EffectType.Die_GardD,"Die_GardD1"},
        { EffectType.Die_GardD2,"Die_GardD2"},
        { EffectType.Die_GardD3,"Die_GardD3"},
        { EffectType.Die_GardE,"Die_GardE1"},
        { EffectType.Die_GardE2,"Die_GardE2"},
        { EffectType.Die_GardE3,"Die_GardE3"},
        { EffectType.Die_GardF,"Die_GardF1"},
        { EffectType.Die_GardF2,"Die_GardF2"},
        { EffectType.Die_GardF3,"Die_GardF3"},
        { EffectType.Die_GardG,"Die_GardG1"},
        { EffectType.Die_GardG2,"Die_GardG2"},
        { EffectType.Die_GardG3,"Die_GardG3"},
        { EffectType.Die_GardH,"Die_GardH1"},
        { EffectType.Die_GardH2,"Die_GardH2"},
        { EffectType.Die_GardH3,"Die_GardH3"},
        { EffectType.Die_GardI,"Die_GardI1"},
        { EffectType.Die_GardI2,"Die_GardI2"},
        { EffectType.Die_GardI3,"Die_GardI3"},
        { EffectType.OpenBox,"OpenBox"},
        { EffectType.Upgrade,"Upgrade"},
        { EffectType.FireUp,"FireUp"},
        { EffectType.FireDown,"FireDown"},
        { EffectType.Explode,"Explode"},
        { EffectType.IceAttack,"IceAttack"},
        { EffectType.SmallExplode,"SmallExplode"},
        { EffectType.BlinkDown,"BlinkDown"},
        { EffectType.BlinkUp,"BlinkUp"},
        { EffectType.LeavesFall,"LeavesFall"},
        { EffectType.TriggerBomb,"TriggerBomb"},
        { EffectType.ToInvisible,"ToInvisible"},
        { EffectType.StarExpolde,"StarExpolde"},
        { EffectType.SelectEffect,"SelectEffect"},
        { EffectType.LongClickEffect,"LongClickEffect"},
        { EffectType.CatOutDoorEffect,"CatOutDoorEffect"},
        { EffectType.ChangeSkin, "ChangeSkin" },
        { EffectType.PurpleStartEffect, "PurpleStartEffect" },
        { EffectType.YellowStartEffect, "YellowStartEffect" },
        { EffectType.FireOut, "FireOut" },
        { EffectType.ThreeFire,"ThreeFire"},
    };
};
public class EffectManager : MonoBehaviour {
    /// <summary>
    /// Overwritten by each EffectManager's Awake; the last instance to wake wins.
    /// </summary>
    private static EffectManager m_instant;
    public static EffectManager instant
    {
        get
        {
            return m_instant;
        }
    }

    /// <summary>
    /// Holds one pooled instance per effect type, so showing a type that is already shown elsewhere
    /// moves that same object to the new parent.
    /// </summary>
    private Dictionary<EffectType, GameObject> effectDict = new Dictionary<EffectType, GameObject>();

    void Awake()
    {
        m_instant = this;
    }
    public EffectCtrl CreateEffect(EffectType effect, Transform createrTransform, bool isChild)
    {
        EffectCtrl effectController = Singleton<ResourcesManager>.Instance.InstantiateObject<EffectCtrl>("Prefabs/Effect/" + EffectTypeDefine.effectTypeDefineDic[effect]);
        // Parenting to the creator before Reset places the effect relative to the creator. If
        // isChild is false, it is then moved under the manager, and SetParent's default keeps its
        // world placement, so it stays put but no longer follows the creator.
        effectController.transform.SetParent(createrTransform);
        effectController.transform.Reset(true);
        if (!isChild)
            effectController.transform.SetParent(transform);

        effectController.PlayEffect();
        return effectController;
    }
    public EffectCtrl CreateEffect(EffectType effect, Vector3 position) {
        EffectCtrl effectController = Singleton<ResourcesManager>.Instance.InstantiateObject<EffectCtrl>("Prefabs/Effect/" + EffectTypeDefine.effectTypeDefineDic[effect]);
        // No parent is set here, so the effect stays wherever the resource manager placed it in
        // the hierarchy, at the given world position.
        effectController.transform.position = position;
        effectController.PlayEffect();
        return effectController;
    }
    public EffectCtrl CreateEffect(EffectType effect, Vector3 position, int direction) {
        EffectCtrl effectController = Singleton<ResourcesManager>.Instance.InstantiateObject<EffectCtrl>("Prefabs/Effect/" + EffectTypeDefine.effectTypeDefineDic[effect]);
        effectController.transform.position = position;
        // Maps direction to a yaw around Y: 0 gives 0°, 1 gives 90°, 2 gives 180° and 3 gives
        // -90°. Any other value keeps the prefab's own rotation.
        switch (direction) {
            case 0: effectController.transform.eulerAngles = new Vector3(0, 0, 0); break;
            case 1: effectController.transform.eulerAngles = new Vector3(0, 90, 0); break;
            case 2: effectController.transform.eulerAngles = new Vector3(0, 180, 0); break;
            case 3: effectController.transform.eulerAngles = new Vector3(0, -90, 0); break;
        }
        effectController.PlayEffect();
        return effectController;
    }

    /// <summary>
    /// This private overload builds the cached copy: it is parented to the manager and left
    /// inactive, and it is not played here.
    /// </summary>
    private GameObject CreateEffect(EffectType effect)
    {
        GameObject effectGo = Singleton<ResourcesManager>.Instance.InstantiateGameObject("Prefabs/Effect/" + EffectTypeDefine.effectTypeDefineDic[effect]);
        effectGo.transform.SetParent(transform);
        effectGo.SetActive(false);
        return effectGo;
    }

    private GameObject getEffect(EffectType effect) {
        GameObject effectGo;
        // The first request for a type creates and caches the object; every later request returns
        // that same instance.
        if (effectDict.ContainsKey(effect)) {
            effectDict.TryGetValue(effect, out effectGo);
        } else {
            effectGo = CreateEffect(effect);
            effectDict.Add(effect, effectGo);
        }
        return effectGo;
    }

    /// <summary>
    /// child selects which direct child to activate after the object is shown. With needHideChild,
    /// all children are first turned off, so for example child 2 leaves only the third child
    /// visible. If there are fewer children than child + 1, none is switched on by this call.
    /// </summary>
    public GameObject showEffet(EffectType effect, Transform createrTransform, int child = 0, bool needHideChild = false) {

        GameObject effectGo = getEffect(effect);
        
        if (effectGo == null) {
            return null;
        }
        effectGo.transform.SetParent(createrTransform);
        effectGo.transform.Reset(true);
        effectGo.SetActive(true);
        if (needHideChild) {
            HideChild(effectGo.transform);
        }
        if (effectGo.transform.childCount > child) {
            effectGo.transform.GetChild(child).SetActive(true);
        }

        return effectGo;
    }

    public GameObject showLongClickEffet(Vector3 pos, Action EndcallBack = null) {
        GameObject effectGo = getEffect(EffectType.LongClickEffect);
        // Moves the cached long-click effect onto layer 5 before it is shown.
        NGUITools.SetLayer(effectGo, 5);
        Animator anim = effectGo.transform.GetComponentInChildren<Animator>();
        // The LongClickEvent is added to the Animator's object once and then reused. Each call
        // replaces its EndCallBack, so only the latest caller's callback runs when the animation
        // ends.
        LongClickEvent longClickEvent = anim.gameObject.GetComponent<LongClickEvent>();
        if (longClickEvent == null) {
            longClickEvent = anim.gameObject.AddComponent<LongClickEvent>();
        }
        longClickEvent.EndCallBack = EndcallBack;
        // The effect is repositioned only when no animation is running, so calling again
        // mid-animation leaves it where it started. The world point goes through the main camera
        // to screen space and then into the UI camera's world space, with z forced to 0.
        if (!longClickEvent.isPlaying) {
            Vector3 tmp =  Camera.main.WorldToScreenPoint(pos);
            Vector3 tmp2 =  UICamera.currentCamera.ScreenToWorldPoint(tmp);
            effectGo.transform.position = new Vector3(tmp2.x, tmp2.y, 0);
        }
        effectGo.SetActive(true);
        return effectGo;
    }

    /// <summary>
    /// If the type has not been shown before, getEffect creates the cached object just so it can be
    /// hidden.
    /// </summary>
    public void HideEffect(EffectType effect,bool haveChild=false) {
        GameObject effectGo = getEffect(effect);
        
        if (effectGo == null) {
            return;
        }
        effectGo.transform.SetParent(transform);
        if (haveChild) {
            HideChild(effectGo.transform);
        }
        effectGo.SetActive(false);
    }

    public void HideLongClickEffect() {
        GameObject effectGo = getEffect(EffectType.LongClickEffect);
        if (effectGo == null) {
            return;
        }
        Animator anim = effectGo.transform.GetComponentInChildren<Animator>();
        if (anim != null) {
            anim.StopPlayback();
        }
        LongClickEvent longClickEvent = anim.gameObject.GetComponent<LongClickEvent>();
        if (longClickEvent != null) {
            // Clearing the flag lets the next showLongClickEffet reposition the effect, even
            // though the end event never fired.
            longClickEvent.isPlaying = false;
        }
        effectGo.SetActive(false);
    }

    /// <summary>
    /// Visits only direct children, so deeper descendants keep their own active state.
    /// </summary>
    void HideChild(Transform transform) {
        foreach (Transform child in transform) {
            child.SetActive(false);
        }
    }

    void Update() {
    }
}
