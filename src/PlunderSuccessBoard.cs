/*
 * Shows a popup with a plundered item's name, count and icon. Awake must run first to find the
 * child widgets. SetUIData then fills them from a RobInfo and keeps an optional callback. The
 * close button runs that callback before destroying the popup object.
 */
using System;
using pvp;
using UnityEngine;
using UnityEngine.UI;

public class PlunderSuccessBoard : MonoBehaviour
{
    private Image itemImage;
    private Button closeButton;
    private Text nameText;
    private Action call = null;

    private void Awake()
    {
        itemImage = transform.Find("PlunderSuccess/ItemImage").GetComponent<Image>();
        closeButton = transform.Find("PlunderSuccess/CloseButton").GetComponent<Button>();
        nameText = transform.Find("PlunderSuccess/NameText").GetComponent<Text>();
        closeButton.onClick.AddListener(Close);
    }

    private void Close()
    {
        if (call != null)
        {
            call();
        }
        DestroyImmediate(gameObject);
    }

    public void SetUIData(RobInfo info, Action callBack = null)
    {
        call = callBack;
        // The label reads name*count, so an item with num 3 shows its name followed by *3.
        nameText.text = GunDebris.Instance().getById(info.id.ToString(), "name") + "*" + info.num;
        itemImage.sprite = IconManager.Instance.GetSpriteByImgName(GunDebris.Instance().getById(info.id.ToString(), "pic"));
        itemImage.SetNativeSize();
    }
}
