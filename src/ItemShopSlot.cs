/*
 * One shop entry. Set names the object after the ID, fills the icon, name and price, and keeps the
 * click action, which OnClickButton runs after the click sound.
 */
using UnityEngine;
using UnityEngine.UI;

// 아이템 상점 목록의 한 칸 : 누르면 상점이 BuyPopup 을 엶
public class ItemShopSlot : MonoBehaviour
{
    public Image Icon;
    public Text Name;
    public Text Price;
    public Text Count;
    public GameObject Owned;

    System.Action _onClick;

    public void Set(string id, Sprite icon, string name, int price, System.Action onClick)
    {
        gameObject.name = id;
        Icon.sprite = icon;
        Name.text = name;
        Price.text = price.ToString();
        _onClick = onClick;
    }

    public void OnClickButton()
    {
        Singleton<SoundManager>.Instance.PlayFX(SoundManager.FX.FX_ButtonClick, false);
        // Set must run first; until then _onClick is null and this call throws.
        _onClick();
    }
}
