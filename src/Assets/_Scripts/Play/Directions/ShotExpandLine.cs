/*
 * Draws a guide line with one bounce: a ray along the aim, then a second segment that mirrors the
 * aim off the surface it hits.
 */
using UnityEngine;

public class ShotExpandLine : ShotBaseLine 
{
	private static int _hitCount = 1;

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
		
		RaycastHit2D info = Physics2D.Raycast (startPos, direction, 100000, 6145);
		
		if(info.collider != null) {
			
			_endPosition = info.point;
			
			_line.SetPosition(0, transform.position);
			_line.SetPosition(1, _endPosition);
			
			Vector2 normal;
			// A downward-facing normal keeps the aim's x and flips its y, otherwise y is kept and
			// x flips: aiming 30° left gives (-0.5, 0.87), which becomes (-0.5, -0.87) off a
			// ceiling and (0.5, 0.87) off a wall.
			if(0.0f > info.normal.y) {
				normal = Quaternion.Inverse(transform.rotation) * Vector2.down;
			} else {
				normal = Quaternion.Inverse(transform.rotation) * Vector2.up;
			}
			
			var resultInfo = Physics2D.Raycast (_endPosition +  (normal * 0.1f), normal,  100000, 
			                                    (1 << (int)Layers.Brick) 
			                                    | (1 << (int)Layers.Bottom) 
			                                    | (1 << (int) Layers.Boss) 
			                                    | (1 << (int)Layers.Blocking));
			

			if(resultInfo.collider != null) {
	
				// Index 2 relies on the LineRenderer having three positions.
				_line.SetPosition(2, resultInfo.point);
			}

			_hitCount++;
		}
	}
}
