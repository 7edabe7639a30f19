/*
 * Exercises shooting in the running game. Hitting spawned targets with dantrung preset must spawn
 * the matching praise object, and hitting the robot's drops must change the ammo counters sodan
 * and sodan2.
 */
using UnityEngine;
using Xunit;

public class ShotTests : GameTest {
	[Fact]
	public void StreakPraiseAndCmon() {
		PacmanScript game = Play();
		string[] praise = { "nice", "hunter", "excellent", "amazing" };
		for (int i = 0; i < 4; i++) {
			// dantrung takes 7, 11, 15 and 19, so each pass checks the next praise object in
			// order.
			PacmanScript.dantrung = 7 + 4 * i;
			GameObject hama = Spawn(game.hama, 0, 0);
			Shoot(hama, 0.4f, 0.35f);
			Assert.NotNull(Find(praise[i] + "(Clone)"));
			Object.Destroy(hama);
		}
		Assert.NotNull(Find("yeah(Clone)"));
		PacmanScript.dantrung = 9;
		// A tap with dantrung at 9 must spawn the cmon object; two seconds later the counter is
		// back at 0 and isShot is cleared.
		Run("tap");
		Assert.NotNull(Find("cmon(Clone)"));
		Run("wait 2");
		Assert.Equal(0, PacmanScript.dantrung);
		Assert.False(PacmanScript.isShot);
	}

	[Fact]
	public void AmmoBoxGivesSixAndTheGunGivesTenDoubleShotsSpentFirst() {
		PacmanScript game = Play();
		RoBotScript drops = game.robot.GetComponent<RoBotScript>();
		Shoot(Spawn(drops.hopdan, 0, 0), 0, 0.5f);
		Assert.Equal(7 + 6, PacmanScript.sodan);
		Assert.Null(Find("hopdan(Clone)"));
		Shoot(Spawn(drops.sungdoi, 0, 0), 0, 0.5f);
		Assert.Equal(12 + 1, PacmanScript.sodan);
		Assert.Equal(10, PacmanScript.sodan2);
		Assert.Equal("x 10", Find("txtdan2").GetComponent<UnityEngine.UI.Text>().text);
		// With sodan2 above zero, one tap spawns two dan objects and takes from sodan2 only,
		// leaving sodan at 13.
		Run("tap");
		Assert.Equal(2, Engine.Scene(true).FindAll(go => go.name == "dan(Clone)").Count);
		Assert.Equal(9, PacmanScript.sodan2);
		Assert.Equal(13, PacmanScript.sodan);
		Run("wait 2");
		Assert.Equal("isPlayer2Run", Find("Pacman").GetComponent<Animator>().trigger);
	}
}
