/*
 * Sequences three game objects. Five seconds after launch g1 is activated, and each later one is
 * activated five seconds after the previous one has been destroyed. Between games the chapter text
 * is shown, and five seconds after all three are gone the application quits.
 */
using UnityEngine;

public class manager : MonoBehaviour {

	public GameObject g1;
	public GameObject g2;
	public GameObject g3;
	public GameObject chapter;
	


    void Start () {
		Screen.SetResolution(476,476, false);
		AudioListener.volume =.5f;
	}

	private bool g1_done;
	private bool g2_started;
	private bool g2_done;
	private bool g3_started;
	private bool start;

	private bool end;

	private float g2_timer;
	private float g3_timer;

	private float end_timer;

	void Update () {

    	if(Time.time > 5 && !start){
    		start = true;
			g1.SetActive(true);
    	}

		if(Time.time > 5 && start){

		if(g1 ==null && !g1_done){
			g1_done=true;
			g2_timer = Time.time+5;
		}

    	if(g2_timer < Time.time && g1_done&&!g2_started){
			g2_started = true;
			g2.SetActive(true);
		}

    	if(g2 ==null && g1 == null && !g2_done){
			g2_done=true;
			g3_timer = Time.time+5;
		}

    	if(g2_done && g3_timer < Time.time && !g3_started ){
			g3_started = true;			
			g3.SetActive(true);
		}
	}
		// Destroyed Unity objects compare equal to null, so chapter shows whenever no game is
		// active.
		chapter.SetActive((g1 == null || !g1.activeSelf) && (g2 == null || !g2.activeSelf) && (g3 == null || !g3.activeSelf));
		
		if(chapter.activeSelf){
			// The checks run in order, so the latest stage reached overwrites the text; once g3
			// has started the text is blank.
			if(g1_done)
				chapter.GetComponent<GUIText>().text = "A GAME ABOUT\nNOTHING";
			
			if(g2_done)
				chapter.GetComponent<GUIText>().text = "A GAME ABOUT\nFORGETTING\nSOMEONE'S FACE";

			if(g3_started)
				chapter.GetComponent<GUIText>().text = "";

			if(g1 == null && g2 == null && g3 ==null && !end ){
				end = true;
				end_timer = Time.time +5;
			}
		}

		if(end && end_timer < Time.time)
			Application.Quit();
	}
}
