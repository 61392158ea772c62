/*
 * Shows a message on each Enter press, with a countdown from 100 in the text (99 after the first
 * press), and removes itself after the third press.
 */
using UnityEngine;

public class intro : MonoBehaviour {


	public GameObject l;
	public GameObject r;

	private int counter;

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetKeyDown(KeyCode.Return)){
			counter++;
			l.GetComponent<GUIText>().text = "YOU WON";
			r.GetComponent<GUIText>().text = "PRESS ENTER\n"+ (100-counter)+" MORE TIMES\n TO WIN";
		}

		if(counter ==3)
			Destroy(this.gameObject);

	}
}
