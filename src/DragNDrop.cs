/*
 * Lets a UI element be dragged with the pointer and dropped onto one of five targets, a0 to a4.
 * BeignDrag records the start position and the gap between the element and the pointer, and Drag
 * keeps that gap while moving. EndDrag plays the Mini6 click clip, then tests the targets in
 * order. The first target that lies within offset on both axes and shows "1st", "2nd", "3rd" or
 * empty text takes this element's text. This element's text is then cleared and Mini6.DoCheck
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragNDrop : MonoBehaviour {

	/// <summary>
	/// Half the side of the square drop zone around each target. The comparisons are strict, so a
	/// distance of exactly offset misses.
	/// </summary>
	public int offset = 50;
	public GameObject a0, a1, a2, a3, a4;
	private Vector3 startPos;
	private float offsetX, offsetY;

	public void BeignDrag()
	{
		startPos = this.transform.position;
		// Storing the pointer gap keeps the element from jumping so that its centre sits under the
		// pointer when the drag starts.
		offsetX = this.transform.position.x - Input.mousePosition.x;
		offsetY = this.transform.position.y - Input.mousePosition.y;
	}

	public void Drag()
	{
		// No z is given, so the new position has z 0.
		this.transform.position = new Vector3 (offsetX + Input.mousePosition.x, offsetY + Input.mousePosition.y);
	}

	public void EndDrag()
	{
		Camera.main.GetComponent<AudioSource> ().clip = Camera.main.GetComponent<Mini6> ().clickClip;
		Camera.main.GetComponent<AudioSource> ().Play ();
		// Only the first matching target is filled, because the branches are exclusive. A target
		// holding any other text is skipped and the next one is tested.
		if (this.transform.position.x > a0.transform.position.x - offset && this.transform.position.x < a0.transform.position.x + offset
			&& this.transform.position.y > a0.transform.position.y  - offset && this.transform.position.y < a0.transform.position.y  + offset
			&& (a0.GetComponentInChildren <Text> ().text == "1st" || a0.GetComponentInChildren <Text> ().text == "2nd" || a0.GetComponentInChildren <Text> ().text == "3rd" || a0.GetComponentInChildren <Text> ().text == string.Empty))
		{
				// Only text moves to the target; the dragged element itself does not stay there.
				a0.GetComponentInChildren <Text> ().text = this.GetComponentInChildren <Text> ().text;
				this.GetComponentInChildren <Text> ().text = string.Empty;
					Camera.main.GetComponent<Mini6> ().DoCheck ();
		}
		else if (this.transform.position.x > a1.transform.position.x - offset && this.transform.position.x < a1.transform.position.x + offset
			&& this.transform.position.y > a1.transform.position.y - offset && this.transform.position.y < a1.transform.position.y + offset
			&& (a1.GetComponentInChildren <Text> ().text == "1st" || a1.GetComponentInChildren <Text> ().text == "2nd" || a1.GetComponentInChildren <Text> ().text == "3rd" || a1.GetComponentInChildren <Text> ().text == string.Empty))
		{
				a1.GetComponentInChildren <Text> ().text = this.GetComponentInChildren <Text> ().text;
				this.GetComponentInChildren <Text> ().text = string.Empty;
					Camera.main.GetComponent<Mini6> ().DoCheck ();
		}
		else if (this.transform.position.x > a2.transform.position.x - offset && this.transform.position.x < a2.transform.position.x + offset
			&& this.transform.position.y > a2.transform.position.y - offset && this.transform.position.y < a2.transform.position.y + offset
			&& (a2.GetComponentInChildren <Text> ().text == "1st" || a2.GetComponentInChildren <Text> ().text == "2nd" || a2.GetComponentInChildren <Text> ().text == "3rd" || a2.GetComponentInChildren <Text> ().text == string.Empty))
		{
				a2.GetComponentInChildren <Text> ().text = this.GetComponentInChildren <Text> ().text;
				this.GetComponentInChildren <Text> ().text = string.Empty;
					Camera.main.GetComponent<Mini6> ().DoCheck ();
		}
		else if (this.transform.position.x > a3.transform.position.x - offset && this.transform.position.x < a3.transform.position.x + offset
			&& this.transform.position.y > a3.transform.position.y - offset && this.transform.position.y < a3.transform.position.y + offset
			&& (a3.GetComponentInChildren <Text> ().text == "1st" || a3.GetComponentInChildren <Text> ().text == "2nd" || a3.GetComponentInChildren <Text> ().text == "3rd" || a3.GetComponentInChildren <Text> ().text == string.Empty))
		{
				a3.GetComponentInChildren <Text> ().text = this.GetComponentInChildren <Text> ().text;
				this.GetComponentInChildren <Text> ().text = string.Empty;
					Camera.main.GetComponent<Mini6> ().DoCheck ();
		}
		else if (this.transform.position.x > a4.transform.position.x - offset && this.transform.position.x < a4.transform.position.x + offset
			&& this.transform.position.y > a4.transform.position.y - offset && this.transform.position.y < a4.transform.position.y + offset
			&& (a4.GetComponentInChildren <Text> ().text == "1st" || a4.GetComponentInChildren <Text> ().text == "2nd" || a4.GetComponentInChildren <Text> ().text == "3rd" || a4.GetComponentInChildren <Text> ().text == string.Empty))
		{
				a4.GetComponentInChildren <Text> ().text = this.GetComponentInChildren <Text> ().text;
				this.GetComponentInChildren <Text> ().text = string.Empty;
					Camera.main.GetComponent<Mini6> ().DoCheck ();
		}
		// Runs after every drop, whether or not a target was filled, so the element snaps back and
		// only its cleared text shows a successful drop.
		this.transform.position = startPos; 
	}
}
