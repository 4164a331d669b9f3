/*
 * Draws a straight aiming line from the object to the first brick, bottom, boss or blocking
 * collider along its up direction, with the ray starting one unit ahead.
 */
using UnityEngine;

public class ShotNormalLine : ShotBaseLine 
{
	private LineRenderer _line;
	
	private Vector2 _endPosition = Vector2.zero;
	
	void Awake()
	{
		_line = GetComponent<LineRenderer> ();
	}
	
	public override void UpdateLine()
	{
		var direction = transform.rotation * Vector2.up;
		var startPos = (Vector2)transform.position + ((Vector2)direction);
		
		RaycastHit2D info = Physics2D.Raycast (startPos, direction, 
		                                       100000, 
		                                       (1 << (int)Layers.Brick) | (1 << (int)Layers.Bottom) | (1 << (int)Layers.Boss) | (1 << (int)Layers.Blocking));
		
		if(info.collider != null) {
			
			_endPosition.x = info.point.x;
			_endPosition.y = info.point.y;
			
			_line.SetPosition(0, transform.position);
			_line.SetPosition(1, _endPosition);
		}
	}
}
