using System.Linq;
using UnityEngine;
using Xunit;

public class ControllerTests {
	static script_ground[] Pieces(){
		// Ordered left to right by x, so each piece can be checked against its left neighbour.
		return Object.FindObjectsOfType<script_ground>().OrderBy(g => g.transform.position.x).ToArray();
	}

	[Fact]
	public void Level0GroundRunsOnPastTheViewWithGapsPlainPiecesAndEnemiesOnTheLast(){
		Level.Build(0, 1, 1);
		script_groundcontroller_0 c = GameObject.Find(app.name_grounds).GetComponent<script_groundcontroller_0>();
		c.enemy_max = 1;
		c.timer_enemy = 0.5f;
		Level.Wait(0.02f);
		Assert.Equal(Vector3.zero, Pieces()[0].transform.position);
		int gaps = 0;
		for(int run = 1; run <= 4; run++){
			Play.Player.transform.position = new Vector3(run * 12, 8, 0);
			Level.Wait(0.1f);
			script_ground[] p = Pieces();
			Assert.True(p[p.Length - 1].transform.position.x >= app.cameraView.getRight(Vector3.zero));
			for(int i = 1; i < p.Length; i++){
				// Each offsetX counts as a piece's reach from its centre, so the room between two
				// pieces is their centre distance less both reaches. For example, centres 0 and 5
				// with offsetX 2 each leave room 1.
				float room = p[i].transform.position.x - p[i - 1].transform.position.x - p[i].offsetX - p[i - 1].offsetX;
				// Neighbours may touch but never overlap by more than the float tolerance.
				Assert.True(room > -0.01f);
				// A gap is either open room or a step in height between neighbours.
				if(room > 0.01f || p[i].transform.position.y != p[i - 1].transform.position.y) gaps++;
				// Any piece that is not plain ground must be followed by a plain one.
				if(p[i - 1].name != "ground_0(Clone)") Assert.Equal("ground_0(Clone)", p[i].name);
				// made while the view stood around the player, up at 8
				if(p[i].transform.position.x > 13) Assert.InRange(p[i].transform.position.y, 6.5f, 10.5f);
			}
		}
		Assert.InRange(gaps, 4, 30);
		Level.Wait(2);
		// The remover trails the last piece by the view width plus 8. With a view 16 wide, it
		// stands 24 left of the last piece.
		Assert.Equal(c.last_ground.position.x - 8, c.removerLeft.position.x + (app.cameraView.getRight(Vector3.zero) - app.cameraView.getLeft(Vector3.zero)), 0);
		Transform enemys = GameObject.Find(app.name_enemys).transform;
		Assert.Equal(1, enemys.childCount);
		Assert.Equal(c.transform, enemys.parent);
	}

	[Fact]
	public void Level1DoorOpensLetsAnEnemyOutAtItsSpawnerAndCloses(){
		Level.Build(1, 1, 0);
		Script_groundcontroller_1 c = GameObject.Find(app.name_grounds).GetComponent<Script_groundcontroller_1>();
		Level.Wait(0.1f);
		// Single fails unless exactly one door is open after the first 0.1 seconds.
		Animator door = c.tranSpawner.Select(s => s.parent.GetComponent<Animator>()).Single(a => a.GetBool(app.anim_para_dooropen));
		Assert.Equal(0, GameObject.Find(app.name_enemys).transform.childCount);
		Level.Wait(0.5f);
		Transform enemy = Assert.Single(Object.FindObjectsOfType<Script_enemy>()).transform;
		Assert.Equal(GameObject.Find(app.name_enemys).transform, enemy.parent);
		Assert.Equal(door.transform.position.x, enemy.position.x, 0);
		Assert.True(door.GetBool(app.anim_para_doorclose));
		c.enemy_max = 1;
		c.timer_enemy = 0.2f;
		// With a cap of one and a short timer, three seconds still leave only the first enemy.
		Level.Wait(3);
		Assert.Equal(1, GameObject.Find(app.name_enemys).transform.childCount);
	}

	[Fact]
	public void Level2GroundRunsOnSideBySideAtOneHeight(){
		Level.Build(2, 1, 0);
		Play.Player.transform.position = new Vector3(30, 8, 0);
		Level.Wait(0.2f);
		script_ground[] p = Pieces();
		Assert.True(p[p.Length - 1].transform.position.x >= app.cameraView.getRight(Vector3.zero));
		for(int i = 1; i < p.Length; i++){
			Assert.Equal(p[i - 1].transform.position.x + p[i - 1].offsetX + p[i].offsetX, p[i].transform.position.x, 3);
			Assert.Equal(0, p[i].transform.position.y);
		}
		Assert.Contains(p, g => g.name == "ground_curb(Clone)");
	}

	[Fact]
	public void SwingingPieceSwingsInTheRoomLeftBeforeIt(){
		Level.Build(0, 1, 0);
		script_ground swing = null;
		// Moves the player right by 10 until some piece has swinging enabled, for at most 19
		// steps.
		for(int run = 1; swing == null && run < 20; run++){
			Play.Player.transform.position = new Vector3(run * 10, 8, 0);
			Level.Wait(0.02f);
			swing = Pieces().FirstOrDefault(g => g.enableSwing);
		}
		script_ground before = Pieces().Last(g => g.transform.position.x < swing.transform.position.x);
		float x0 = swing.transform.position.x, edge = before.transform.position.x + before.offsetX, least = x0;
		for(int i = 0; i < 200; i++){
			Level.Wait(0.02f);
			least = System.Math.Min(least, swing.transform.position.x);
			Assert.True(swing.transform.position.x <= x0);
		}
		// Swinging only moves the piece left of where it was made, and at its farthest it just
		// reaches the edge of the piece before it.
		Assert.Equal(edge + swing.offsetX, least, 1);
	}
}
