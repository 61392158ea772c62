using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the host's part, as the game's scene and player would: builds the objects that the scripts
/// look up, then runs frames in real time in a terminal and draws the shown texts and the running
/// chapter's board as characters. Art is a blank placeholder: the materials are plain colours.
/// </summary>
public class scene {

	private static List<GUIText> texts = new List<GUIText>();

	static void Main(){
		manager m = build();
		Stopwatch clock = Stopwatch.StartNew();
		string shown = "";
		while(!Application.has_quit){
			KeyCode key = KeyCode.None;
			if(Console.KeyAvailable)
				key = Console.ReadKey(true).Key == ConsoleKey.Enter ? KeyCode.Return : KeyCode.Space;
			engine.frame((float)clock.Elapsed.TotalSeconds, key);
			string s = draw(m);
			if(s != shown) Console.Write("\x1b[H\x1b[J" + s);
			shown = s;
			Thread.Sleep(20);
		}
	}

	/// <summary>
	/// A fresh scene: the manager, the title, and the three chapters, inactive, holding their objects.
	/// Square "i-j" stands at (i, j), so a marker's position tells its square.
	/// </summary>
	public static manager build(){
		engine.reset();
		texts.Clear();
		Material skin = new Material { color = new Color(1f, .8f, .6f) };
		Material red = new Material { color = new Color(1f, 0f, 0f) };

		manager m = new GameObject("manager").AddComponent<manager>();
		m.chapter = text("chapter", null);

		m.g1 = new GameObject("g1");
		intro i = m.g1.AddComponent<intro>();
		i.l = text("l", m.g1);
		i.r = text("r", m.g1);

		m.g2 = new GameObject("g2");
		chess c = m.g2.AddComponent<chess>();
		squares(m.g2, 8, skin, red);
		c.horse = child("horse", m.g2);
		c.horses = with_square(child("horses", m.g2), skin, red);
		c.horse2 = with_square(child("horse2", m.g2), skin, red);
		c.counter = text("counter", m.g2);

		m.g3 = new GameObject("g3");
		board b = m.g3.AddComponent<board>();
		squares(m.g3, 16, skin, red);
		b.white = child("white", m.g3);
		b.white2 = child("white2", m.g3);
		foreach(GameObject w in new GameObject[] { b.white, b.white2 }){
			w.AddComponent<Renderer>().material = new Material { color = new Color(1f, 1f, 1f) };
			w.transform.position = new Vector3(-1f, -1f, 0f); // out of sight until the board moves it
		}
		b.text = text("text", m.g3);

		m.g1.SetActive(false);
		m.g2.SetActive(false);
		m.g3.SetActive(false);
		return m;
	}

	private static GameObject child(string name, GameObject parent){
		GameObject g = new GameObject(name);
		if(parent != null) g.transform.parent = parent.transform;
		return g;
	}

	private static GameObject text(string name, GameObject parent){
		GameObject g = child(name, parent);
		texts.Add(g.AddComponent<GUIText>());
		return g;
	}

	private static GameObject with_square(GameObject g, Material skin, Material red){
		g.AddComponent<Renderer>().material = skin;
		square s = g.AddComponent<square>();
		s.skin = skin;
		s.red = red;
		return g;
	}

	private static void squares(GameObject parent, int n, Material skin, Material red){
		for(int i = 0; i < n; i++)
			for(int j = 0; j < n; j++)
				with_square(child(i +"-"+ j, parent), skin, red).transform.position = new Vector3(i, j, 0f);
	}

	/// <summary>
	/// The texts that are shown, then the running chapter's board: '#' on, '.' off, and a letter
	/// for each marker (N knight, o target, ? decoy; @ the face's marker).
	/// </summary>
	private static string draw(manager m){
		string s = "";
		foreach(GUIText t in texts)
			if(t != null && t.gameObject.activeInHierarchy) s += t.text + "\n\n";
		if(m.g2 != null && m.g2.activeSelf){
			chess c = m.g2.GetComponent<chess>();
			s += grid(8, "?oN", c.horses, c.horse2, c.horse);
		}
		else if(m.g3 != null && m.g3.activeSelf){
			board b = m.g3.GetComponent<board>();
			s += grid(16, "?@", b.white, b.white2);
		}
		return s;
	}

	private static string grid(int n, string letters, params GameObject[] marks){
		char[,] c = new char[n, n];
		for(int i = 0; i < n; i++)
			for(int j = 0; j < n; j++)
				c[i,j] = GameObject.Find(i +"-"+ j).GetComponent<square>().on ? '#' : '.';
		for(int k = 0; k < marks.Length; k++){
			int i = (int)marks[k].transform.position.x, j = (int)marks[k].transform.position.y;
			if(i >= 0 && j >= 0 && i < n && j < n) c[i,j] = letters[k];
		}
		string s = "";
		for(int i = 0; i < n; i++){
			for(int j = 0; j < n; j++) s += " " + c[i,j];
			s += "\n";
		}
		return s;
	}
}
