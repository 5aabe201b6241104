// The start: builds a level (LEVEL 0, 1 or 2, GUN 1, 2 or 3, SEED) and plays the touches read from
// standard input, one a line: "wait S" or "touch X0 Y0 X1 Y1 S"; prints a line each second and at the end.
using System;
using System.Globalization;
using UnityEngine;

Level.Build(int.Parse(args[0]), int.Parse(args[1]), args.Length > 2 ? int.Parse(args[2]) : 0);
Level.tick = Print;
string line;
while((line = Console.ReadLine()) != null){
	string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	float[] n = new float[w.Length];
	bool ok = w.Length > 0;
	for(int i = 1; i < w.Length; i++) ok &= float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i]);
	if(ok && w[0] == "wait" && w.Length == 2) Level.Wait(n[1]);
	else if(ok && w[0] == "touch" && w.Length == 6) Level.Touch(n[1], n[2], n[3], n[4], n[5]);
	else if(line.Trim() != "") Console.Error.WriteLine("can't read: " + line);
}
Print();

static void Print(){
	GameObject p = GameObject.Find(app.name_player);
	string player = p == null ? "player destroyed" : string.Format(CultureInfo.InvariantCulture, "player ({0:F2}, {1:F2}) health {2}",
		p.transform.position.x, p.transform.position.y, p.GetComponent<script_health>().health);
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "t={0:F2} {1} score {2} enemies {3} bullets {4} grounds {5}", Time.time, player, app.score,
		UnityEngine.Object.FindObjectsOfType<Script_enemy>().Length, UnityEngine.Object.FindObjectsOfType<script_shoot>().Length, UnityEngine.Object.FindObjectsOfType<script_ground>().Length));
}
