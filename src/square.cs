using UnityEngine;

public class square : MonoBehaviour {

	public bool on;

	public Material skin;
	public Material red;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {



		// Reassigned every frame so changes to on by other scripts show without a callback.
		if(on)this.GetComponent<Renderer>().material = red;
		else this.GetComponent<Renderer>().material = skin;
	
	}
}
