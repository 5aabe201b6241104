using System;
using System.Diagnostics;
using UnityEngine;
using Xunit;

public class StartTests {
	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(2)]
	public void EachLevelPlaysAndItsControllerMakesWhatItMakes(int level){
		// Each case builds the level given by the theory value and waits before checking that a
		// player exists.
		Level.Build(level, level + 1, 0);
		Level.Wait(3);
		Assert.NotNull(Play.Player);
		// Level 1 must have children under the object named app.name_enemys, while levels 0 and 2
		// must have more than one script_ground.
		if(level == 1) Assert.NotEqual(0, GameObject.Find(app.name_enemys).transform.childCount);
		else Assert.True(UnityEngine.Object.FindObjectsOfType<script_ground>().Length > 1);
	}

	[Fact]
	public void StartPlaysTheTouchesPrintsEachSecondAndTellsLinesItCantRead(){
		// Runs the program as its own process with arguments 2 1 0 and captures its input, output
		// and error streams.
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "example.dll 2 1 0") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
		using Process p = Process.Start(start);
		p.StandardInput.Write("wait 1\njump\ntouch 600 200 600 200 0.1\n");
		// Closing input ends the command stream so the program can finish and ReadToEnd returns.
		p.StandardInput.Close();
		string[] lines = p.StandardOutput.ReadToEnd().Trim().Split('\n');
		string errors = p.StandardError.ReadToEnd();
		p.WaitForExit();
		Assert.Equal(0, p.ExitCode);
		Assert.Equal("t=1.00 player (0.00, 1.00) health 100 score 0 enemies 1 bullets 0 grounds 4", lines[0]);
		Assert.Equal("sound weapon_3_shoot", lines[1]);
		Assert.StartsWith("t=1.12 player", lines[2]);
		// The unreadable "jump" line goes to the error stream, yet the exit code stays 0.
		Assert.Equal("can't read: jump", errors.Trim());
	}

	[Fact]
	public void AppSplitsTheScreenAndGivesTheGunAngleOfADragOrAim(){
		// The split falls at x = 400: 399 counts as left and 400 as right.
		Assert.True(app.touchZone_left.Contains(new Vector2(399, 479)) && app.touchZone_right.Contains(new Vector2(400, 0)));
		Assert.False(app.touchZone_left.Contains(new Vector2(400, 0)));
		// A zero drag gives 0; (-30, 30) gives 45 and (0, -5) gives -90, each compared to 3
		// decimal places.
		Assert.Equal(0, app.getWeapon_RZ(0, 0));
		Assert.Equal(45, app.getWeapon_RZ(-30, 30), 3);
		Assert.Equal(-90, app.getWeapon_RZ(0, -5), 3);
	}
}
