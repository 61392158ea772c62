using UnityEngine;

public class manager : MonoBehaviour {

	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject chapter;
	


    void Start () {
		// The board is laid out for a fixed square window.
		Screen.SetResolution(476,476, false);
		AudioListener.volume =.5f;
	}

	private bool b1;
	private bool b2;
	private bool b3;
	private bool b4;
	private bool start;

	private bool end;

	private float g2_timer;
	private float g3_timer;

	private float end_timer;

	void Update () {

    	// The first chapter starts five seconds after launch.
    	if(Time.time > 5 && !start){
    		start = true;
			g1.SetActive(true);
    	}

		if(Time.time > 5 && start){

		// A destroyed chapter compares equal to null, which is how completion is detected; each
		// flag latches so timers are set once.
		if(g1 ==null && !b1){
			b1=true;
			g2_timer = Time.time+5;
		}

    	if(g2_timer < Time.time && b1&&!b2){
			b2 = true;
			g2.SetActive(true);
		}

    	if(g2 ==null && g1 == null && !b3){
			b3=true;
			g3_timer = Time.time+5;
		}

    	if(b3 && g3_timer < Time.time && !b4 ){
			b4 = true;			
			g3.SetActive(true);
		}
	}
		// The title shows only while no chapter is active, including the pause between chapters.
		chapter.SetActive((g1 == null || !g1.activeSelf) && (g2 == null || !g2.activeSelf) && (g3 == null || !g3.activeSelf));
		
		if(chapter.activeSelf){
			if(b1)
				chapter.GetComponent<GUIText>().text = "A GAME ABOUT\nNOTHING";
			
			if(b3)
				chapter.GetComponent<GUIText>().text = "A GAME ABOUT\nFORGETTING\nSOMEONE'S FACE";

			if(b4)
				chapter.GetComponent<GUIText>().text = "";

			// Five seconds after all three chapters are gone the application quits.
			if(g1 == null && g2 == null && g3 ==null && !end ){
				end = true;
				end_timer = Time.time +5;
			}
		}

		if(end && end_timer < Time.time)
			Application.Quit();
	}
}
