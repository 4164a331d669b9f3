/*
 * Picks one of two line drawers at startup, the expanded one when the Guide special item is
 * selected, shows only that one and forwards redraws to it.
 */
using UnityEngine;

public class ShotLine : MonoBehaviour 
{
	public ShotBaseLine NormalLine;
	public ShotBaseLine ExpandLine;
	
	private ShotBaseLine _currentLine;
	
	void Awake()
	{
		NormalLine.gameObject.SetActive(false);
		ExpandLine.gameObject.SetActive(false);
		
		if(UserManager.Instance.IsSelectedSpecialItem(SpecialItemID.Guide)) {
			_currentLine = ExpandLine;
		} else {
			_currentLine = NormalLine;
		}
		
		_currentLine.gameObject.SetActive(true);
	}
	
	public void UpdateLine()
	{
		_currentLine.UpdateLine();
	}
}
