/*
 * Shifts this object's world x by a value, only when the result exceeds 2.
 */
using UnityEngine;

public class MoveSelector : MonoBehaviour {

	public void MoveFriendPanel(float value) {
		Vector3 newpos = transform.position;
		newpos.x += value;
		if (newpos.x > 2f) {
			transform.position = newpos;
		}
	}


}
