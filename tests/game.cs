/*
 * Drives the scene from scene.build through engine.frame on a simulated clock and checks each
 * chapter only by what it shows: texts, marker positions, lit squares and objects that now equal
 * null. xUnit makes a new instance per test, so each test builds its own manager. The helpers move
 * the clock t in fixed steps, so timed chapter logic sees exact elapsed times. to_chess and
 * to_face replay the waits and presses that reach a chapter, and step and knight check moves on a
 * wrapping board.
 */
using System;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each on a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene that the start builds, frame by frame through the engine's frame step.
/// </summary>
public class game {

	/// <summary>
	/// scene.build calls engine.reset first, so static state left by an earlier test is cleared
	/// before this test's objects are made.
	/// </summary>
	private manager m = scene.build();
	/// <summary>
	/// The simulated time passed to engine.frame; it only grows.
	/// </summary>
	private float t;

	/// <summary>
	/// The default step of a hundredth of a second keeps a run of presses close together, so timers
	/// barely move between them.
	/// </summary>
	private void frame(KeyCode key = KeyCode.None, float step = .01f){
		engine.frame(t += step, key);
	}

	/// <summary>
	/// The key counts as down for one frame only, so n frames give n separate presses.
	/// </summary>
	private void presses(int n, KeyCode key = KeyCode.Return){
		for(int i = 0; i < n; i++) frame(key);
	}

	// Frames a tenth of a second apart.
	private void wait(float seconds){
		// Stops once t reaches end, so the last frame may overshoot it by less than a tenth of a
		// second.
		for(float end = t + seconds; t < end; ) frame(KeyCode.None, .1f);
	}

	private static string text(GameObject g){
		return g.GetComponent<GUIText>().text;
	}

	/// <summary>
	/// The title first, then three Enters to end the intro, then the next title before chess
	/// starts.
	/// </summary>
	private chess to_chess(){
		wait(5.2f);
		presses(3);
		wait(5.5f);
		return m.g2.GetComponent<chess>();
	}

	/// <summary>
	/// Six Enters end the chess chapter, then one more title comes before the face chapter.
	/// </summary>
	private board to_face(){
		to_chess();
		presses(6);
		wait(5.5f);
		return m.g3.GetComponent<board>();
	}

	// From a to b on a wrapping board of n, each axis in -n/2+1..n/2.
	private static Vector2 step(Vector3 a, Vector3 b, int n){
		// With n = 8: d = -7 gives 1, and d = 5 gives -3.
		Func<float, float> w = d => { float e = (d % n + n) % n; return e > n / 2 ? e - n : e; };
		return new Vector2(w(b.x - a.x), w(b.y - a.y));
	}

	/// <summary>
	/// For whole-number offsets, a product of ±2 means one axis moves 1 and the other 2.
	/// </summary>
	private static bool knight(Vector2 d){
		return Math.Abs(d.x * d.y) == 2;
	}

	// After a chapter ends the title shows for five seconds, then the next chapter starts.
	private void next(GameObject chapter, string title){
		wait(4.7f);
		Assert.True(m.chapter.activeSelf);
		Assert.Equal(title, text(m.chapter));
		Assert.False(chapter.activeSelf);
		wait(.8f);
		Assert.True(chapter.activeSelf);
		Assert.False(m.chapter.activeSelf);
	}

	[Fact]
	public void chapters_follow_each_other_then_the_game_quits(){
		frame();
		Assert.Equal(476, Screen.width);
		Assert.Equal(476, Screen.height);
		Assert.Equal(.5f, AudioListener.volume);
		next(m.g1, "");
		presses(3);
		next(m.g2, "A GAME ABOUT\nNOTHING");
		presses(6);
		next(m.g3, "A GAME ABOUT\nFORGETTING\nSOMEONE'S FACE");
		presses(100, KeyCode.Space);
		wait(4.7f);
		// A destroyed chapter equals null through the overloaded operator, and the game quits only
		// after one more title wait.
		Assert.True(m.g3 == null);
		Assert.False(Application.has_quit);
		wait(.8f);
		Assert.True(Application.has_quit);
	}

	[Fact]
	public void intro_counts_enters_only_and_ends_after_three(){
		wait(5.2f);
		intro i = m.g1.GetComponent<intro>();
		frame(KeyCode.Return);
		Assert.Equal("YOU WON", text(i.l));
		Assert.Equal("PRESS ENTER\n99 MORE TIMES\n TO WIN", text(i.r));
		presses(2, KeyCode.Space);
		frame(KeyCode.Return);
		Assert.Equal("PRESS ENTER\n98 MORE TIMES\n TO WIN", text(i.r));
		Assert.False(m.g1 == null);
		frame(KeyCode.Return);
		Assert.True(m.g1 == null);
	}

	[Fact]
	public void knight_jumps_onto_the_target_and_the_chapter_ends_after_six(){
		chess c = to_chess();
		Vector3 k = c.horse.transform.position;
		Assert.InRange(k.x, 3, 5);
		Assert.InRange(k.y, 3, 5);
		int moves = 0;
		// Forty tenth-second frames make four seconds, and every position the target takes stays a
		// knight's move from the knight.
		for(int f = 0; f < 40; f++){
			Vector3 a = c.horse2.transform.position;
			frame(KeyCode.None, .1f);
			Assert.True(knight(step(k, c.horse2.transform.position, 8)));
			if(!a.Equals(c.horse2.transform.position)) moves++;
		}
		Assert.InRange(moves, 3, 4);
		presses(2, KeyCode.Space);
		Assert.Equal(k, c.horse.transform.position);
		// The target just moved and stays for a second, so each jump takes the same step.
		frame(KeyCode.None, 1f);
		frame();
		Vector2 d = step(k, c.horse2.transform.position, 8);
		presses(6);
		frame();
		// Each jump adds d, wrapped into 0..7. For example, k = (4,4) and d = (1,2) give (2,0)
		// after six jumps.
		Assert.Equal(new Vector3(((k.x + 6 * d.x) % 8 + 8) % 8, ((k.y + 6 * d.y) % 8 + 8) % 8, -1f), c.horse.transform.position);
		Assert.Equal("6", text(c.counter));
		Assert.True(m.g2 == null);
	}

	[Fact]
	public void face_flips_the_knight_targets_of_the_marker_and_ends_at_a_hundred(){
		board b = to_face();
		// Find skips destroyed objects, so names that also existed on the chess board resolve only
		// to this board's squares.
		Func<int, int, square> at = (i, j) => GameObject.Find(i + "-" + j).GetComponent<square>();
		Func<int> lit = () => { int n = 0; for(int i = 0; i < 256; i++) if(at(i / 16, i % 16).on) n++; return n; };
		Assert.Equal(38, lit());
		Assert.True(at(1, 3).on);
		frame(KeyCode.None, 1f);
		bool[] before = new bool[25];
		// A 5 by 5 window centred on (7,7), where the marker stands after the press.
		for(int i = 0; i < 25; i++) before[i] = at(5 + i / 5, 5 + i % 5).on;
		frame(KeyCode.Space);
		for(int i = 0; i < 25; i++)
			Assert.Equal(knight(new Vector2(i / 5 - 2, i % 5 - 2)), before[i] != at(5 + i / 5, 5 + i % 5).on);
		for(int i = 0; i < 256; i++){
			square s = at(i / 16, i % 16);
			Assert.Same(s.on ? s.red : s.skin, s.GetComponent<Renderer>().material);
		}
		Assert.Equal("1", text(b.text));
		frame();
		Assert.Equal(new Vector3(7f, 7f, -1.5f), b.white2.transform.position);
		presses(2, KeyCode.Space);
		Assert.Equal("1", text(b.text));
		Assert.Equal(38, lit());
		// With the four presses before, this makes 99; the hundredth ends the chapter.
		presses(96, KeyCode.Space);
		frame();
		Assert.False(m.g3 == null);
		frame(KeyCode.Space);
		frame();
		Assert.True(m.g3 == null);
	}

	[Fact]
	public void face_counter_waits_one_press_longer_each_redraw_and_shows_the_total_from_seventy(){
		board b = to_face();
		string shown = "";
		for(int n = 0; n < 71; n++){
			frame(KeyCode.Space);
			shown += text(b.text) + " ";
		}
		// The count restarts after reaching 2, then 3, then 4, so it waits one press longer each
		// time.
		Assert.StartsWith("1 2 1 2 3 1 2 3 4 1 ", shown);
		Assert.EndsWith(" 3 4 70 71 ", shown);
	}

	[Fact]
	public void cycle_reverses_on_each_key_in_both_boards(){
		chess c = to_chess();
		Func<Vector2> target = () => step(c.horse.transform.position, c.horse2.transform.position, 8);
		frame(KeyCode.None, 1f);
		frame();
		Vector2 first = target();
		frame(KeyCode.None, 1f);
		frame();
		frame(KeyCode.Return);
		frame(KeyCode.None, 1f);
		frame();
		Assert.Equal(first, target());

		presses(5);
		wait(5.5f);
		board b = m.g3.GetComponent<board>();
		Vector2[] moves = new Vector2[3];
		frame(KeyCode.Space);
		frame();
		for(int i = 0; i < 3; i++){
			Vector3 from = b.white2.transform.position;
			frame(KeyCode.None, .6f);
			frame(KeyCode.Space);
			frame();
			moves[i] = step(from, b.white2.transform.position, 16);
		}
		Assert.NotEqual(moves[0], moves[1]);
		Assert.Equal(moves[0], moves[2]);
	}
}
