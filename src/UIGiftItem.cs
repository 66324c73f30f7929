/*
 * Holds gift data and shows one gift's name in a list, with a selection highlight that starts
 * hidden and is toggled by Select and CancelSelect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UDGift
{
    public int m_id;
    public String m_name;
    public string m_pic;
    public string m_describe;
    public string m_anglePic;
    public int m_goodsID;
}

public class UIGiftItem : MonoBehaviour 
{
	public UDGift m_data;

	private Transform m_trans;

	private Text m_nameText;

	private GameObject m_selectGo;

	private void Awake ()
	{
		m_trans = transform;

		m_nameText = m_trans.Find("NameText").GetComponent<Text>();

		m_selectGo = m_trans.Find ("Select").gameObject;

		m_selectGo.SetActive (false);
	}

	public void Refresh(UDGift gift)
	{ 
		m_data = gift;

		m_nameText.text = gift.m_name;
	}

	/// <summary>
	/// Selecting records a report built from text 201 and the gift name, so Refresh must have set
	/// m_data first.
	/// </summary>
	public void Select()
	{
        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(201) + m_data.m_name);
        m_selectGo.SetActive (true);
	}

	public void CancelSelect()
	{
		m_selectGo.SetActive (false);
	}
}
