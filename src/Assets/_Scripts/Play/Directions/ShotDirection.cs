/*
 * Shows the aiming guide while the player drags and turns the finished aim into a shot message. A
 * touch down activates the object and clears its rotation, each drag angle becomes its z rotation,
 * and each ShotLine in Lines redraws after every change. On touch up it hides, reads each line's
 * world z angle and sends them as Play_Ball_Shot. Its position comes from
 * Play_Direction_SetPosition or, when a non-battle game is resumed, from the saved boss start
 * point. The touch down, drag and touch up handlers do nothing unless Use is set; cancel always
 * hides.
 */
using UnityEngine;

public class ShotDirection : MonoBehaviour 
{
	public ShotLine[] Lines;
	public bool Use = false;
	
	void Awake()
	{	
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Drag_Euler, 	MessagePlayTouchDragEuler);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Down, 		MessageTouchDown);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up, 			MessagePlayTouchUp);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Cancel, 		MessagePlayTouchCancel);

		MessageManager.Instance.Subscribe(MessageID.Play_Direction_SetPosition,			MessagePlayDirectionSetPosition);

		MessageManager.Instance.Subscribe(MessageID.Play_Item_Use_AutoShot, 		MessagePlayItemUseAutoShot);

		MessageManager.Instance.Subscribe(MessageID.Play_Boss_Data, 				MessagePlayBossData);
	}
	
	void Start() 
	{
		
	}

	public void SubscribePlayTouchUp()
	{
		MessageManager.Instance.Unsubscribe(MessageID.Play_Touch_Up, MessagePlayTouchUp);
		MessageManager.Instance.Subscribe(MessageID.Play_Touch_Up, 			MessagePlayTouchUp);
	}

	public void UnSubscribePlayTouchUp()
	{
		MessageManager.Instance.Unsubscribe(MessageID.Play_Touch_Up, 			MessagePlayTouchUp);
	}

	private void MessagePlayBossData(object sender ,object data)
	{
		// Only a resumed, non-battle game that has saved boss data moves the guide to the saved
		// start point.
		if(StageSaveManager.Instance.HasLastPlayedData () && StageSaveManager.Instance.Data.ModeType != ModeType.Battle) {
			if(StageSaveManager.Instance.BossData != null) {

				Vector2 position = new Vector2(StageSaveManager.Instance.BossData.StartPositionX,
					StageSaveManager.Instance.BossData.StartPositionY);
				transform.position = position;
			}
		}
	}
	
	private void MessagePlayTouchDragEuler(object sender ,object data)
	{
		if(Use == false)
			return;

		var angle = (float)data;

		transform.localRotation = Quaternion.Euler(0,0,angle);

		UpdateLine ();
	}
	
	private void MessageTouchDown(object sender ,object data)
	{
		if(Use == false)
			return;
			
		gameObject.SetActive(true);

		transform.rotation = Quaternion.identity;
		
		UpdateLine ();
	}
	
	private void MessagePlayTouchUp(object sender ,object data)
	{	
		if(Use == false)
			return;

		gameObject.SetActive(false);
		
		// Holds one boxed float per line, in the same order as Lines.
		object[] param = new object[Lines.Length];
		for(int i=0; i<Lines.Length; i++) {
			Vector3 rotation = Lines[i].transform.rotation.eulerAngles;
			if (i ==0) {
				// eulerAngles.z lies in 0 to 360, so a first line tilted 30° one way reads 30 and
				// picks LEFT_RIGHT, while 30° the other way reads 330 and picks UP_DOWN.
				if (rotation.z >= 0 && rotation.z <= 80)
					CharaterAni.AniType = (int)CharaterAni.CAC_TYPE.LEFT_RIGHT;
				else
					CharaterAni.AniType = (int)CharaterAni.CAC_TYPE.UP_DOWN;
			}
			
			param[i] = rotation.z;
		}

		MessageManager.Instance.Send(MessageID.Play_Ball_Shot,this,param);
	}
	
	private void MessagePlayTouchCancel(object sender ,object data)
	{
		gameObject.SetActive(false);
	}
	
	private void MessagePlayDirectionSetPosition(object sender ,object data)
	{
		transform.position = (Vector3) data;
	}

	private void MessagePlayItemUseAutoShot(object sender ,object data)
	{
	}

	private void UpdateLine()
	{
		if(Use == false)
			return;

		for(int i=0; i < Lines.Length; i++) {
			
			Lines[i].UpdateLine();
		}
	}
}
