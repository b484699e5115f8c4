/*
 * Award copies two preset strings into an NGUI label and sprite when it starts. AwardData builds
 * those strings for a reward amount and uses the AwardType member's name as the sprite name.
 */
using UnityEngine;
public class Award : MonoBehaviour 
{
	public UILabel awardLabel;
	public UISprite awardSprite;
	
	public string awardLabelText = string.Empty;
	public string awardSpriteName = string.Empty;

	// Use this for initialization
	void Start () 
	{
		// Values set after Start are not shown, because nothing else copies them to the widgets.
		awardLabel.text = awardLabelText;
		awardSprite.spriteName = awardSpriteName;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}

public class AwardData
{
  
    public string awardLabelText = string.Empty;
    public string awardSpriteName = string.Empty;
    
    public enum AwardType
    {
        common_coin_icon = 0,
    	common_key_icon = 1,
    	common_diamond_icon = 2,
        common_active_icon = 3,
    }
  
    /// <summary>
    /// A fixed amount of 50 gives "+50". With randomValue, minAward 10 and maxAward 50 give "10 -
    /// 50". The sprite name is the enum member's name, for example "common_coin_icon".
    /// </summary>
    public void Init(AwardType type, int maxAward, int minAward = 0, bool randomValue = false)
    {
        if (!randomValue)
        {
            awardLabelText = "+" + maxAward;
            awardSpriteName = type.ToString();
        }
        else
        {
            awardLabelText = minAward + " - " + maxAward;
            awardSpriteName = type.ToString();
        }
    }
}
