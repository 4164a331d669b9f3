using UnityEngine;

public class InputOutCheck : MonoBehaviour
{
    private void Awake()
    {
        MessageManager.Instance.Subscribe(MessageID.Popup_Open, MessagePopupOpen);
    }

    /// <summary>
    /// 플레이 중 나가기.
    /// </summary>
    /// <param name="pauseStatus"></param>
    private void OnApplicationPause(bool pauseStatus)
    {
        // Sends a cancel when the app goes to the background, ending any touch in progress.
        if (pauseStatus)
            SendTouchCancel();
    }

    /// <summary>
    /// 박스 밖으로 마우스가 이동.
    /// </summary>
    public void OnMouseEnter()
    {
        // Entering or dragging on this object's collider with the mouse cancels the touch.
        SendTouchCancel();
    }

    public void OnMouseDrag()
    {
        SendTouchCancel();
    }

    /// <summary>
    /// 플레이 도중 팝업 발생시 강제 종료.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="data"></param>
    void MessagePopupOpen(object sender, object data)
    {
        PopupManager.Popup popup = (PopupManager.Popup)data;
        if (popup == PopupManager.Popup.Pause)
        {
            // Opening the pause popup always sends a cancel, without the touch-count check.
            MessageManager.Instance.Send(MessageID.Play_Touch_Cancel, this);
        }
    }

    /// <summary>
    /// 캔슬키 전송.
    /// </summary>
    void SendTouchCancel()
    {
        // With more than one finger down, no cancel is sent.
        if (1 < Input.touchCount)
            return;

        MessageManager.Instance.Send(MessageID.Play_Touch_Cancel, this);
    }
}
