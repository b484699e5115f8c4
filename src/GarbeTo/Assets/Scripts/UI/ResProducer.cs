/*
 * Building that holds an amount of gold or stone and lets the player collect it through a
 * clickable tag. InitInfo picks the resource kind from the element type, creates the matching tag
 * and binds its click to OnCollectRes. On top of the base countdown, UpdateTag shows the collect
 * prompt, the full markers, the fill bar and the model blend shape from the held amount, and picks
 * one of three effects from the upgrade and speed-up flags. OnCollectRes sets collectFlag, which
 * pauses those updates until the collect request succeeds, and drives the collect animation in
 * stages.
 */
using UnityEngine;
using System;
/// <summary>
/// 生产资源的建筑  矿场和水晶厂
/// </summary>
public class ResProducer : Build {

	/// <summary>
	/// 资源生产器类型  金矿场   水晶矿场
	/// </summary>
	protected ResProducerType m_Type;

	/// <summary>
	/// 资源采集标签
	/// </summary>
	protected GetResTag m_ResTag;

	/// <summary>
	/// Invoked after the next successful collect and then cleared, so each assignment fires once.
	/// </summary>
	public System.Action GuideCallBack;

    public GameObject EffectSpeedUp;
    public GameObject EffectUpgradeAndSpeed;
    /// <summary>
    /// True from a collect click until the request's success callback; while it is set, UpdateTag
    /// stops after the base update. InitInfo resets it.
    /// </summary>
    bool collectFlag = false;

    void CheckEffect()
    {

    }


    public override void UpdateTag()
    {
        base.UpdateTag();
        if (m_ResTag == null)
        {
            return;
        }
        if (collectFlag) return;
        long num = _info.ResNum;

        //资源小于该数量 则不显示 达到该数量 会显示可采集
        int num2 = ((m_Type == ResProducerType.GoldCreater) ? 10 : 1);
        // num2 is the minimum amount for the collect prompt: 10 for gold, 1 for stone. value is
        // the player's storage-full flag for the same resource.
        bool value = ((m_Type == ResProducerType.GoldCreater) ? Singleton<UserModel>.Instance.IsGoldFull : Singleton<UserModel>.Instance.IsStoneFull);
        //资源大于该数量 则显示可采集
        if (num >= num2)
        {
            //显示 根节点下的第一个子节点 也就是 可采集……
            TransformUtilty.SetActive(m_ResTag.transform.GetChild(0), true);
            m_ResTag.FullBg.SetActive(value);
            // FullWord appears only when the player's storage still has room but this building has
            // reached its capacity. For example, capacity 500 and ResNum 500 with gold not full
            // shows it and fills the bar to 1.0.
            m_ResTag.FullWord.SetActive(!value && num >= _info.Capacity);
            if (!value && num >= _info.Capacity)
            {
                m_ResTag.FullText.text = StrUtil.GetText("满啦");
            }

            m_ResTag.NoFullBg.SetActive(!value);
            m_ResTag.NoFullBg.GetComponent<UIProgressBar>().value = num * 1f / _info.Capacity;
        }
        else
        {

            // Below the threshold only the prompt is hidden; the full markers and the bar are set
            // the same way as above.
            TransformUtilty.SetActive(m_ResTag.transform.GetChild(0), false);
            m_ResTag.FullBg.SetActive(value);
            m_ResTag.FullWord.SetActive(!value && num >= _info.Capacity);
            if (!value && num >= _info.Capacity)
            {
                m_ResTag.FullText.text = StrUtil.GetText("满啦");
            }
            m_ResTag.NoFullBg.SetActive(!value);
            m_ResTag.NoFullBg.GetComponent<UIProgressBar>().value = num * 1f / _info.Capacity;
        }

        // Blend shape 0 follows the fill ratio times 100; 250 of 500 gives 50.
        MainModelSkin.SetBlendShapeWeight(0, num * 1f / _info.Capacity * 100);
        //特效控制
        CheckEffect();



        // Exactly one effect is left on: the combined one when upgrading and sped up, the
        // upgrading one alone, the speed-up one alone, or none.
        if (_info.IsUpgrade && _info.IsSpeedUp)
        { //城镇升级 元素加速加速全开

            if (!EffectUpgradeAndSpeed.activeInHierarchy)
            {
                EffectUpgradeAndSpeed.SetActive(true);
            }
            if (EffectUpgrading.activeInHierarchy)
            {
                EffectUpgrading.SetActive(false);
            }
            if (EffectSpeedUp.activeInHierarchy)
            {
                EffectSpeedUp.SetActive(false);
            }
        }
        else if (_info.IsUpgrade)
        {   //城镇正常升级
            if (EffectUpgradeAndSpeed.activeInHierarchy)
            {
                EffectUpgradeAndSpeed.SetActive(false);
            }
            if (!EffectUpgrading.activeInHierarchy)
            {
                EffectUpgrading.SetActive(true);
            }
            if (EffectSpeedUp.activeInHierarchy)
            {
                EffectSpeedUp.SetActive(false);
            }
        }
        else if (_info.IsSpeedUp)
        {   //元素加速
            if (EffectUpgradeAndSpeed.activeInHierarchy)
            {
                EffectUpgradeAndSpeed.SetActive(false);
            }
            if (EffectUpgrading.activeInHierarchy)
            {
                EffectUpgrading.SetActive(false);
            }
            if (!EffectSpeedUp.activeInHierarchy)
            {
                EffectSpeedUp.SetActive(true);
            }
        }
        else
        {   //正常收集资源  特效都不显示
            if (EffectUpgradeAndSpeed.activeInHierarchy)
            {
                EffectUpgradeAndSpeed.SetActive(false);
            }
            if (EffectUpgrading.activeInHierarchy)
            {
                EffectUpgrading.SetActive(false);
            }
            if (EffectSpeedUp.activeInHierarchy)
            {
                EffectSpeedUp.SetActive(false);
            }
        }
    }
    public override void InitInfo(ElementDataInfo data)
    {
        base.InitInfo(data);
        // Starts as the gold tag. For any other type the error is logged, m_Type keeps its
        // previous value and the gold tag is still created.
        UITagType tagType = UITagType.GetGoldTag;

        if (_info.type == UnitType.GoldCreator)
        {
            m_Type = ResProducerType.GoldCreater;
            tagType = UITagType.GetGoldTag;
        }
        else if (_info.type == UnitType.StoneCreator)
        {
            m_Type = ResProducerType.StoneCreater;
            tagType = UITagType.GetKeyTag;
        }
        else
        {
            Debug.LogError("类型出错了");
        }


        collectFlag = false;
        // A new tag is created on each call, and its click is bound to OnCollectRes.
        m_ResTag = (GetResTag)UITagManager.instant.CreateUITag(tagType, gameObject);

        m_ResTag.OnClickCall = OnCollectRes;


    }
    public void OnCollectRes()
    {
        if (_info == null)
        {
            return;
        }

        // Ignored while the guide blocks UI clicks or NetMsgControl.Limit is set; in those cases
        // collectFlag stays unchanged.
        if (!Singleton<GuideModel>.Instance.CanClickUI)
            return;
        if (NetMsgControl.Limit) return;

        collectFlag = true;
        m_ResTag.Pos.SetActive(false);
        //长按进度参数
        string anim = string.Empty;
        int coefficient1 = 0;
        int coefficient2 = 0;

        // Gold and stone use differently named animator parameters and two thresholds each, read
        // from constant-table items 27 and 28 or items 29 and 30.
        if (m_Type == ResProducerType.GoldCreater)
        {
            anim = "targetState";
            coefficient1 = Convert.ToInt32(Singleton<TCommonConstantHorizManager>.Instance.GetItem(27, true).value);
            coefficient2 = Convert.ToInt32(Singleton<TCommonConstantHorizManager>.Instance.GetItem(28, true).value);

        }
        else
        {
            anim = "TagetState";
            coefficient1 = Convert.ToInt32(Singleton<TCommonConstantHorizManager>.Instance.GetItem(29, true).value);
            coefficient2 = Convert.ToInt32(Singleton<TCommonConstantHorizManager>.Instance.GetItem(30, true).value);
        }
        DataManager.instant.CollectResFlag = true;

        // Set to 1 at once; the success callback later moves it to 2, 3 or 4.
        MainModelAnimator.SetInteger(anim, 1);

        Debugger.Log("---------->" + m_Type);

		Singleton<NetMsgControl>.Instance.RequestCollectResources((int)m_Type, _info.OnlyId, () =>
		 {
            // Lets UpdateTag refresh the tag again.
            collectFlag = false;
            if (m_Type == ResProducerType.GoldCreater)
			{
				int num = Singleton<UserModel>.Instance.CollectedGold;

				// Below the first threshold gives 2, below the second gives 3, otherwise 4. With
				// thresholds of 100 and 1000, 500 collected gives 3.
				int value = ((num < coefficient1) ? 2 : ((num < coefficient2) ? 3 : 4));

				MainModelAnimator.SetInteger(anim, value);
			}
			else
			{
				int num2 = Singleton<UserModel>.Instance.CollectedStone;

				int value2 = ((num2 < coefficient1) ? 2 : ((num2 < coefficient2) ? 3 : 4));

				MainModelAnimator.SetInteger(anim, value2);
			}


			if (GuideCallBack != null)
			{

				GuideCallBack();
				GuideCallBack = null;
			}


		}, null, true);


    }
}
