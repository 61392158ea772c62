/*
 * Runs a knight-move game on a wrapping 8 by 8 grid. A highlight circles the eight knight-move
 * targets of the current square once per second. Enter jumps to the highlighted target and
 * reverses the circling direction, and after six presses the object destroys itself. Every frame,
 * marker objects are moved over the current square, a random target and the highlighted target.
 */
using UnityEngine;

public class chess : MonoBehaviour {

	private Vector2 p;

	private Vector2[] jumps;

	public GameObject horse;
	public GameObject horses;
	public GameObject horse2;

	public GameObject counter;
	private float time_check;

	private int jump_counter;
	private int key_counter;

	private int clock_wise=1;

	// Use this for initialization
	void Start () {


		// The start square is 3, 4 or 5 on each axis, because the int overload excludes 6.
		int x = Random.Range(3,6);
		int y = Random.Range(3,6);
		p = new Vector2(x,y);
		jumps = new Vector2[8];
		update_jumps();

		GameObject a = GameObject.Find(jumps[jump_counter].x +"-"+ jumps[jump_counter].y);
		a.GetComponent<square>().on = !(a.GetComponent<square>().on);
	}

	/// <summary>
	/// Wraps the result onto 0..7; for example 6+2 gives 0.
	/// </summary>
	private float pos(float a, float b){
		float c = a + b;
		if(c>7) c-=8;
		if(c<0) c+=8;
		return c;
		}

	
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

	void next_jump(){
	jump_counter = jump_counter + clock_wise;

		if(jump_counter > 7)
			jump_counter = jump_counter - 8;
		if(jump_counter < 0)
			jump_counter = jump_counter + 8;
	}


	void Update () {

		GameObject a = GameObject.Find(p.x + "-" + p.y);
		horse.transform.position = a.transform.position + new Vector3(0f, 0f, -1f);

		// A new random target is chosen every frame, so this marker keeps jumping between targets
		// and shows the opposite state of the square under it.
		int q = Random.Range (0,8);
		a = GameObject.Find(jumps[q].x +"-"+ jumps[q].y);
		horses.transform.position = a.transform.position + new Vector3(0f, 0f, -1f);
		horses.GetComponent<square>().on = !(a.GetComponent<square>().on);

		a = GameObject.Find (jumps [jump_counter].x + "-" + jumps [jump_counter].y);
		horse2.transform.position = a.transform.position + new Vector3(0f, 0f, -1f);
		horse2.GetComponent<square>().on = !(a.GetComponent<square>().on);


		if(key_counter > 0)
			counter.GetComponent<GUIText>().text = ""+key_counter;

		if(key_counter > 5)
			Destroy(this.gameObject);

		// The direction flips on every jump, so consecutive rounds circle in opposite ways.
		if(Input.GetKeyDown(KeyCode.Return)){			
			key_counter++;
			p = jumps[jump_counter];
			clock_wise = -1*(clock_wise);
			update_jumps();
		}


		if(Time.time > time_check){
			a = GameObject.Find(jumps[jump_counter].x+"-"+jumps[jump_counter].y);
			a.GetComponent<square>().on = !(a.GetComponent<square>().on);
			
			time_check = Time.time + 1f;
			next_jump();
			a = GameObject.Find(jumps[jump_counter].x+"-"+jumps[jump_counter].y);
			a.GetComponent<square>().on = !(a.GetComponent<square>().on);
		}
	}
}
