/*
 * Shows a chapter's star reward. When the CURCHAPTER event delivers a chapter, SetChapter reads
 * the star count for the current mode and the saved diamond flag, then sets the award image, box
 * sprite and effects to match. A saved flag of 0 means fewer than 15 stars, 1 means claimable, and
 * 2 means claimed. SetChapter itself moves the flag from 0 to 1 once StarCount reaches 15.
 * BoxBtnClick opens the StarAwardPg page and hands it callbacks that update this UI after a claim
 * or on close.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public class StarAwardManager : MonoBehaviour {

    public Sprite[] m_sprites;//  0奖励图片   1已领取图片

    public Sprite[] m_BoxSprites;// 0未领取宝箱  1已领取宝箱  

    private Image m_awardImg;

    private Image m_boxImg;

    private Text m_starCount;

    private Transform m_starAwardPg;

    private StarAwardPg m_starpg;

    private Transform m_awardTrans;

    private int StarCount { get; set; }

    private int ChaPter { get; set; }

    private Transform m_boxEffect;

    private Transform m_boxShine;

    private Transform m_boxStar;

    private void Awake()
    {
        m_awardImg = transform.Find("AwardImage").GetComponent<Image>();
        m_boxImg = transform.Find("Box").GetComponent<Image>();
        m_starCount = transform.Find("StarCount").GetComponent<Text>();
        m_boxEffect = transform.Find("Box/ef_baoxiang_texiao");
        m_boxShine = transform.Find("Box/ef_baoxiang_texiao/ef_shanrao_xingxing2");
        m_boxStar = transform.Find("Box/ef_baoxiang_texiao/ef_shanrao_xingxing");

        // Registered in Awake and removed in OnDestroy, so a destroyed panel stops receiving
        // chapter updates.
        vp_GlobalEvent<int>.Register(EventName.CURCHAPTER, SetChapter);
    }

    private void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.CURCHAPTER, SetChapter);
    }

    private void ShowShine()
    {
        if (!m_boxShine.gameObject.activeSelf)
        {
            m_boxShine.gameObject.SetActive(true);
        }
    }

    private void HideShine()
    {
        if (m_boxShine.gameObject.activeSelf)
        {
            m_boxShine.gameObject.SetActive(false);
        }
    }

    public void SetChapter(int chapter)
    {
        ChaPter = chapter;
        int curMode = (int) GlobalLevelData.Instance.CurModeType;

        ModeData modeData;
        SaveManager.Instance.ModeGroup.TryGetValue(curMode, out modeData);

        // Without data for the current mode the method returns early. The previous chapter's
        // images stay in place, though ChaPter already holds the new value.
        if (modeData == null)
        {
            return;
        }

        StarCount =modeData.GetPassLevelStart(ChaPter);
        int flag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);

        m_boxEffect.gameObject.SetActive(true);
        m_awardImg.gameObject.SetActive(true);

        // Worked case: flag 0 with 15 stars shows the award, turns on the shine and saves flag 1.
        // With 12 stars the award is hidden and 0 is saved again.
        if (flag == 0)//  未取钻石且未领取宝箱
        {
            int dimandFlagTemp;
            if (StarCount == 15)//  可以领宝石
            {
                m_awardImg.sprite = m_sprites[0];
                dimandFlagTemp = 1;
                ShowShine();
            }
            else //  还未达到15颗星
            {
                m_awardImg.gameObject.SetActive(false);
                dimandFlagTemp = 0;
                HideShine();
            }
            //  宝石领取完之后可以领宝箱
            if (!m_boxStar.gameObject.activeSelf)
            {
                m_boxStar.gameObject.SetActive(true);
            }
            m_boxImg.sprite = m_BoxSprites[0];

            m_boxImg.SetNativeSize();
            SaveManager.Instance.SetChapterDimandFlag(ChaPter, dimandFlagTemp);
        }
        else if (flag == 1)//可以领钻石和宝箱
        {
            m_awardImg.sprite = m_sprites[0];
            m_awardImg.SetNativeSize();
            ShowShine();
            //  可以领钻石之后可以领宝箱
            if (!m_boxStar.gameObject.activeSelf)
            {
                m_boxStar.gameObject.SetActive(true);
            }
            m_boxImg.sprite = m_BoxSprites[0];
            m_boxImg.SetNativeSize();
        }
        else if (flag == 2)//  领钻石和宝箱
        {
            m_awardImg.sprite = m_sprites[1];
            m_awardImg.SetNativeSize();
            // Once claimed, the whole box effect, including its shine and stars, is switched off.
            m_boxEffect.gameObject.SetActive(false);
            m_boxImg.sprite = m_BoxSprites[1];
            m_boxImg.SetNativeSize();
        }

        // Shown as, for example, 12/15 for every flag value, including any value other than 0, 1
        // or 2.
        m_starCount.text = string.Format("{0}/{1}", StarCount, 15);
    }

    public void BoxBtnClick()
    {
        // StarAwardPg is looked up on each click as a sibling, and its StarAwardPg child holds the
        // component.
        m_starAwardPg = transform.parent.Find("StarAwardPg");
        m_starpg = m_starAwardPg.FindChild("StarAwardPg").GetComponent<StarAwardPg>();
        m_starAwardPg.gameObject.SetActive(true);
        // CurStarCount must be set before CurChapter, because the CurChapter setter refreshes the
        // page and its flag 0 title reads CurStarCount.
        m_starpg.CurStarCount = StarCount;
        m_starpg.CurChapter = ChaPter;

        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(456) + ChaPter + ChooseTextHandle.getFontContent(615));

        int flag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);
        if (flag == 1)//  挂件动画
        {
            m_boxShine.gameObject.SetActive(false);
        }
        //  星星动画
        if (m_boxStar.gameObject.activeSelf)
        {
            m_boxStar.gameObject.SetActive(false);
        }
        //  爆炸动画
        if (m_boxEffect.gameObject.activeSelf)
        {
            m_boxEffect.gameObject.SetActive(false);
        }
        // StarAwardPg.GetDiamond runs the first callback after a claim, and StarAwardPg.ClosePage
        // runs the second. Each click assigns them again, replacing the previous ones.
        m_starpg.OnGetDiamondCall = OnUpdateUI;
        m_starpg.OnCloseCall = OnCloseUpdateUI;
    }

    /// <summary>
    /// 领取钻石宝箱之后更新UI
    /// </summary>
    private void OnUpdateUI()
    {
        m_awardImg.sprite = m_sprites[1];
        m_awardImg.SetNativeSize();
        m_boxImg.sprite = m_BoxSprites[1];
        m_boxImg.SetNativeSize();
        m_boxEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭之后更新UI
    /// </summary>
    private void OnCloseUpdateUI()
    {
        int flag = SaveManager.Instance.GetChapterDimandFlag(ChaPter);
        // Effects hidden by BoxBtnClick come back only while the reward is still unclaimed.
        if (flag == 0 || flag == 1)
        {
            m_boxEffect.gameObject.SetActive(true);
            m_boxStar.gameObject.SetActive(true);
        }
    }
}
