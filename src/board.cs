/*
 * Runs a knight-move game on a wrapping 16 by 16 grid of squares, which it looks up by their
 * "row-column" names. Each key press moves the marker to the highlighted target, reverses the
 * circling direction and flips the eight new targets. A half-second timer walks the highlight
 * around those targets. The fixed pattern is repainted after a growing number of presses, and the
 * object destroys itself after 100 presses.
 */
using UnityEngine;

public class board : MonoBehaviour {

	private bool[,] smile;

	private Vector2 p;

	private Vector2[] jumps;

	public GameObject text;
	public GameObject white;
	public GameObject white2;
	private float time_check;

	private int jump_counter;
	private int total_counter;

	private bool start = true;
	private int click_counter = -1;
	private int reset_limit = 2;
	private int clock_wise=1;

	// Use this for initialization
	void Start () {

		smile = new bool[16,16];
		// Fixed pattern of lit cells that make_face copies onto the board; every other cell stays
		// false.
		smile[1,3]=smile[1,4]=smile[1,5]=smile[1,10]=smile[1,11]=smile[1,12]
			=smile[2,2]=smile[2,13]=smile[3,1]=smile[3,14]=smile[4,4]=smile[4,11]
				=smile[5,3]=smile[5,4]=smile[5,5]=smile[5,10]=smile[5,11]=smile[5,12]
				=smile[6,2]=smile[6,6]=smile[6,9]=smile[6,13]
				=smile[9,6]=smile[9,9]=smile[10,7]=smile[10,8]
				=smile[12,4]=smile[12,11]
				=smile[13,5]=smile[13,6]=smile[13,7]=smile[13,8]=smile[13,9]=smile[13,10]
				=smile[14,6]=smile[14,7]=smile[14,8]=smile[14,9]
					=true;
		
		jumps = new Vector2[8];

		make_face();

		// The int overload of Random.Range excludes its upper bound, so the marker always starts
		// at (7,7).
		int i = Random.Range(7,8);
		int j = Random.Range(7,8);
		p = new Vector2(i,j);

	}

	/// <summary>
	/// Adds an offset and wraps the result onto 0..15; for example 15+2 gives 1 and 0-2 gives 14.
	/// </summary>
	private float pos(float a, float b){
		float c = a + b;
		if(c>15) c-=16;
		if(c<0) c+=16;
		return c;
	}
	private void make_face(){
		for(int i = 0; i < 16; i++){
			for(int j = 0; j < 16; j ++){
				GameObject l = GameObject.Find(i +"-"+ j);
				l.GetComponent<square>().on = smile[i,j];
			}
		}
	}

	
	/// <summary>
	/// Lists the eight knight moves from p in circular order, so stepping jump_counter by one moves
	/// the highlight to the neighbouring target.
	/// </summary>
	private void update_jumps(){

		jumps[0] = new Vector2(pos(p.x,1),pos(p.y,2));
		jumps[1] = new Vector2(pos(p.x,2),pos(p.y,1));
		jumps[2] = new Vector2(pos(p.x,2),pos(p.y,-1));
		jumps[3] = new Vector2(pos(p.x,1),pos(p.y,-2));
		jumps[4] = new Vector2(pos(p.x,-1),pos(p.y,-2));
		jumps[5] = new Vector2(pos(p.x,-2),pos(p.y,-1));
		jumps[6] = new Vector2(pos(p.x,-2),pos(p.y,1));
		jumps[7] = new Vector2(pos(p.x,-1),pos(p.y,2));

			
	}

	void update_jump_counter(int x){

		jump_counter = jump_counter + x;

		if(jump_counter > 7)
			jump_counter = jump_counter - 8;
		if(jump_counter < 0)
			jump_counter = jump_counter + 8;
	}


	void Update () {

		if(total_counter >= 100)
			Destroy(this.gameObject);

		if(start){
			GameObject l;

			if(click_counter >=0){
			int white_counter = Random.Range (0,8);

			l = GameObject.Find(jumps[white_counter].x +"-"+jumps[white_counter].y);
			white.transform.position = l.transform.position + new Vector3(0f, 0f, -1.5f);

			l = GameObject.Find(p.x +"-"+ p.y);
			white2.transform.position = l.transform.position + new Vector3(0f, 0f, -1.5f);
			white2.GetComponent<Renderer>().material.color =l.GetComponent<Renderer>().sharedMaterial.color*(0.85f);

			}

			if(Input.anyKeyDown){
			clock_wise = -1*(clock_wise);

			// The first press only sets up targets; later presses move the marker onto the target
			// the timer currently highlights.
			if(click_counter >= 0){
				p = jumps[jump_counter];
			}

				click_counter++;
				total_counter++;
			update_jumps();
			for(int i = 0; i< 8; i++){	
				
				l = GameObject.Find(jumps[i].x +"-"+ jumps[i].y);
				l.GetComponent<square>().on = !(l.GetComponent<square>().on);
			}

				// Each round needs one more press than the last before the pattern is repainted
				// and the round count restarts.
				if(click_counter >= reset_limit){
					make_face();
					click_counter = 0;
					reset_limit++;
				}

				if(total_counter <70){
					text.GetComponent<GUIText>().text = "" + (click_counter+1);
				}
				else{
				text.GetComponent<GUIText>().text = "" + total_counter;
				}
			}

			// Toggling the old target back before stepping means only one target is flipped by the
			// highlight at a time, so it appears to circle p.
			if(Time.time > time_check){
				l = GameObject.Find(jumps[jump_counter].x+"-"+jumps[jump_counter].y);
				l.GetComponent<square>().on = !(l.GetComponent<square>().on);

				time_check = Time.time + 0.5f;
				update_jump_counter(clock_wise);
				l = GameObject.Find(jumps[jump_counter].x+"-"+jumps[jump_counter].y);
				l.GetComponent<square>().on = !(l.GetComponent<square>().on);
			}
		}

		if(Input.anyKeyDown){
			start = true;
		}
	}
}
