/*
 * A palette button: Start renames its GameObject to ButtonName, a click forwards that name to the
 * controller, and Select and Unselect toggle the SelectMark object.
 */
using UnityEngine;

/// <summary>
/// 맵툴 오브젝트 팔레트 버튼
/// </summary>
public class MTool_ObjectButton : MonoBehaviour
{
    public string ButtonName;
    public MTool_ObjectButtonController ObjectButtonController;
    public GameObject SelectMark;

    void Start()
    {
        gameObject.name = ButtonName;
    }

    public void OnClickButton()
    {
        ObjectButtonController.SelectedButton(ButtonName);
    }

    public void Select()
    {
        SelectMark.SetActive(true);
    }

    public void Unselect()
    {
        SelectMark.SetActive(false);
    }
}
