/*
 * Maps a ReLoginType to the name of its login icon sprite, and holds fixed sprite names for
 * activity screens in the nested Active class. GetIconByType builds the MPhone, UUID and WxLogin
 * names from a prefix plus the result of GameConst.GetLoginBtnSuffix, so those names are formed at
 * each call. The other listed types map to fixed strings.
 */
using UnityEngine;
public static class IconConst
{
    public static string GetIconByType(ReLoginType Type)
    {
        // Starts empty, so a ReLoginType with no case falls through the switch and returns an
        // empty string rather than null.
        string iconName = string.Empty;
        switch (Type)
        {

            case ReLoginType.FaceBook:
                iconName = "title_facebook_btn";
                break;
            case ReLoginType.MPhone:
                iconName = "title_phone_btn_" + GameConst.GetLoginBtnSuffix();
                break;
            // PCLogin and QQLogin both return the same shop frame background name rather than a
            // login button sprite.
            case ReLoginType.PCLogin:
                iconName = "shop_frameTitle_bg";
                break;
            case ReLoginType.QQLogin:
                iconName = "shop_frameTitle_bg";
                break;
            case ReLoginType.UUID:
                iconName = "title_tourist_btn_" + GameConst.GetLoginBtnSuffix();
                break;
            case ReLoginType.WxLogin:
                iconName = "title_wet_btn_" + GameConst.GetLoginBtnSuffix();
                break;
        }
        return iconName;
    }
    public static class Active
    {
        public const string superValue = "active_superValue_icon";
        public const string recommend = "active_recommend_icon";
        public const string dayBigGift = "active_30dayBigGift_icon";
        public const string dayGift = "active_30dayGift_icon";
        public const string fishShopNor = "active_frame_bg";
        public const string fishShopSpec = "active_seniorFrame_bg";
        public const string fishShopSkinTip = "active_skinLabel_icon";
        public const string fishShopGuardTip = "active_guardLabel_icon";
        /// <summary>
        /// lotteryClose and lotteryOpen end in an underscore, the same prefix form that
        /// GetIconByType completes with a suffix, so they are not whole sprite names as they stand.
        /// </summary>
        public const string lotteryClose = "active_luckDrawCase_icon_";
        public const string lotteryOpen = "active_luckDrawCaseOpen_icon_";

        public const string lotterybigPrize = "active_bigPrize_bg";
        public const string lotteryPrize = "active_prize_bg";

        public const string lotteryItem1 = "active_mysticalSkin_icon";//皮肤
        public const string lotteryItem2 = "common_diamond_icon";//钻石
        public const string lotteryItem3 = "active_yellowSpirit_icon";//黄精灵
        public const string lotteryItem4 = "active_purpleSpirit_icon";//紫精灵
        public const string lotteryItem5 = "active_doubleCard_icon";//双倍卡
        public const string lotteryItem6 = "common_bigFishGold_icon";//小金鱼
        public const string lotteryItem7 = "common_bigBuleFishGold_icon";//大金鱼
        public const string lotteryItem8 = "active_seniorGuard_icon";//守卫
    }
}
