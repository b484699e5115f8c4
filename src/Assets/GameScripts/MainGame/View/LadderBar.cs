/*
 * Fills one leaderboard row: Init sets the rank icon or rank number plus the name, id and cup
 * texts, while ChangeVaules updates only the texts.
 */
using UnityEngine;

public class LadderBar : MonoBehaviour {
    public GameObject[] topIcons;
    public  UILabel topLabel;
    public UILabel userNameLabel;
    public UILabel userIdLabel;
    public UILabel CupLabel;
    public UIGrid grid;
    public UITable elseRankTable;

	void Awake () {
	
	}

    private void Start()
    {
    }

    void Update () {
	
	}

    public void Init(int no,string name,string id,string _cup)
    {
        //设置名字
        for (int i = 0; i < topIcons.Length; i++)
        {
            // Indexes 0 to 2 are the top-three icons: icon i stays active only when no equals i +
            // 1, and every other one reaches the SetActive(false) below.
            if (i <= 2)
            {
                if (i+1 == no)
                {
                    topIcons[i].SetActive(true);
                    continue;
                }
            }else
            {
                // At the first index past those, a rank above 3 shows that icon with the number in
                // topLabel and hides the next icon, so rank 5 shows icon 3 and hides icon 4. A
                // negative rank shows only the last icon, and ranks 0 to 3 just hide the icon and
                // continue.
                if (no > 3)
                {
                    topIcons[i].SetActive(true);
                    topLabel.text = no.ToString()+string.Empty ;
                    topIcons[i+1].SetActive(false);


                    break;
                }
                else if (no < 0)
                {
                    topIcons[topIcons.Length - 2].SetActive(false);
                    topIcons[topIcons.Length - 1].SetActive(true);
                    break;
                }
            }
            topIcons[i].SetActive(false);
           
        }
        
        userNameLabel.text = name;
        userIdLabel.text = id;
        CupLabel.text = _cup;

        // The table is laid out again after its texts change.
        elseRankTable.Reposition();
    }

    public void ChangeVaules( string name, string id, string _cup)
    {
        userNameLabel.text = name;
        userIdLabel.text = id;
        CupLabel.text = _cup;

        elseRankTable.Reposition();
    }

}
