/*
 * Tests enemy behaviour in a running round. Each test calls Play to get an empty round, places
 * enemy prefabs with Spawn, steps time with "wait" commands and hits targets with Shoot, which
 * taps and then moves the target onto the shot. Results are read from the static PacmanScript
 * counters, Animator triggers and what GameObject.Find still locates. Every assertion therefore
 * sees the state left by all earlier shots in the same test, so the order of Shoot calls matters.
 */
using System;
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest {
	[Fact]
	public void BodyHitsKnockBackAndCostHealthThenTheKillPaysAndCallsTheNextWave() {
		PacmanScript game = Play();
		GameObject nam = Spawn(game.nam, 0, 0);
		float speed = Time.timeScale;
		Shoot(nam, 0.4f, 0.35f);
		Assert.Equal("health1", nam.GetComponent<NamScript>().q.GetComponent<SpriteRenderer>().sprite.name);
		Assert.Equal("isDame", nam.GetComponent<Animator>().trigger);
		Assert.Equal(7, PacmanScript.sodan);
		Assert.Equal(0, PacmanScript.diem);
		Shoot(nam, 0.4f, 0.35f);
		Assert.DoesNotContain(nam, Engine.Scene(false));
		Assert.Equal(1, PacmanScript.diem);
		// Between these asserts, the second shot's cost and the kill's reward together move sodan
		// from 7 to 9.
		Assert.Equal(9, PacmanScript.sodan);
		// Precision 3 compares after rounding to three decimals, because float additions to
		// timeScale may not land exactly on speed + 0.03.
		Assert.Equal(speed + 0.03f, Time.timeScale, 3);
	}

	[Fact]
	public void EachEnemyHasItsOwnMovement() {
		PacmanScript game = Play();
		GameObject[] enemies = { Spawn(game.camap, 0, 5), Spawn(game.hama, 0, 5), Spawn(game.nam, 0, 5), Spawn(game.nam1, 0, 5) };
		// Both arrays start at 0, the spawn x, so each keeps the furthest reach on its side over
		// 360 frames of 0.0167 s, about 6 s.
		float[] left = new float[4], right = new float[4];
		for (int frame = 0; frame < 360; frame++) {
			Run("wait 0.0167");
			for (int i = 0; i < 4; i++) {
				left[i] = Math.Min(left[i], enemies[i].transform.position.x);
				right[i] = Math.Max(right[i], enemies[i].transform.position.x);
			}
		}
		// Expected sideways reach per enemy, in the order of enemies; each extreme must lie within
		// 0.1 beyond it, so camap's right edge must fall in 1.7 to 1.8.
		float[] reach = { 1.7f, 3.25f, 3.25f, 1f };
		for (int i = 0; i < 4; i++) {
			Assert.InRange(right[i], reach[i], reach[i] + 0.1f);
			Assert.InRange(left[i], -reach[i] - 0.1f, -reach[i]);
			// All four started at y 5, so ending below 3 means each also came down.
			Assert.True(enemies[i].transform.position.y < 3);
		}

		GameObject robot = Spawn(game.robot, 0, 5.5f);
		bool drifted = false;
		// Stops at the first frame in which the robot's y stays the same while its x changes, or
		// after 600 frames, about 10 s.
		for (int frame = 0; frame < 600 && !drifted; frame++) {
			Vector3 before = robot.transform.position;
			Run("wait 0.0167");
			drifted = robot.transform.position.y == before.y && robot.transform.position.x != before.x;
		}
		Assert.True(drifted, "the robot hovers while it drifts to its column");
		Assert.Equal("isbay", robot.GetComponent<Animator>().trigger);
	}

	[Fact]
	public void RobotLeftAloneEndsTheRoundAtTheBottomLine() {
		PacmanScript game = Play();
		GameObject robot = Spawn(game.robot, 0, 5.5f);
		for (int frame = 0; frame < 3600 && !PacmanScript.isPlayerDie; frame++) {
			Vector3 hero = Position("Pacman");
			// Each frame puts the hero at x -3 or 3, on the side away from the robot, keeping its
			// y, for up to 3600 frames (about 60 s).
			Find("Pacman").transform.position = new Vector3(robot.transform.position.x > 0 ? -3 : 3, hero.y);
			Run("wait 0.0167");
		}
		// The round ends without the playerDie effect, and the robot is gone.
		Assert.Null(Find("playerDie(Clone)"));
		Assert.Null(Find("robot(Clone)"));
		Run("wait 1.5");
		Assert.True(Shown("GameOver") && Shown("play"));
	}

	[Fact]
	public void WeakSpotKillsClimbTheComboAndABodyHitResetsIt() {
		PacmanScript game = Play();
		// diem goes 5, 11, 18: the three weak-spot kills add 5, 6 and 7, and each leaves its own
		// clone (per1, hopdan, sungdoi).
		Shoot(Spawn(game.camap, 0, 0));
		Assert.Equal(5, PacmanScript.diem);
		Assert.Equal(10, PacmanScript.sodan);
		Assert.NotNull(Find("per1(Clone)"));
		Shoot(Spawn(game.hama, 0, 0));
		Assert.Equal(11, PacmanScript.diem);
		Assert.Equal(10, PacmanScript.sodan);
		Assert.NotNull(Find("hopdan(Clone)"));
		Shoot(Spawn(game.robot, 0, 0));
		Assert.Equal(18, PacmanScript.diem);
		Assert.NotNull(Find("sungdoi(Clone)"));
		Assert.Equal(8, PacmanScript.diemPer);
		GameObject nam1 = Spawn(game.nam1, 0, 0);
		// The body hit drops diemPer from 8 to 5; the kill that follows adds only 1 to diem and
		// leaves diemPer at 5.
		Shoot(nam1, 0.4f, 0.35f);
		Assert.Equal(5, PacmanScript.diemPer);
		Shoot(nam1);
		Assert.Equal(5, PacmanScript.diemPer);
		Assert.Equal(19, PacmanScript.diem);
	}

	[Fact]
	public void BackgroundChangesEveryTwelveKills() {
		PacmanScript game = Play();
		Animator background = Find("Background").GetComponent<Animator>();
		string[] changes = { "isChangeBg1", "isChangeBg2", "isChangeBg3", "isChangeBg4", "isChangeBg1" };
		GameObject[] kinds = { game.camap, game.hama, game.nam, game.nam1, game.robot };
		for (int i = 0; i < 5; i++) {
			// Sets soquaichet to 11, 23, 35, 47 and 59, so each kill reaches the next multiple of
			// 12; the fifth one brings the triggers back to isChangeBg1.
			PacmanScript.soquaichet = 12 * (i + 1) - 1;
			Shoot(Spawn(kinds[i], 0, 0));
			Assert.Equal(changes[i], background.trigger);
		}
		PacmanScript.soquaichet = 0;
		// From 0 this kill reaches only 1, and the trigger stays the one the fifth kill set.
		Shoot(Spawn(game.hama, 0, 0));
		Assert.Equal("isChangeBg1", background.trigger);
	}

	[Fact]
	public void KosinhComesEveryFortySecondsAndCallsNoWave() {
		PacmanScript game = Play();
		PacmanScript.sodan = 100;
		// kosinh must appear after 19.4 s but by 19.8 s of waiting, counted from the end of Play.
		Run("wait 19.4");
		Assert.Null(Find("kosinh"));
		Run("wait 0.4");
		GameObject extra = Find("kosinh");
		float speed = Time.timeScale;
		Shoot(extra);
		// Exact equality: unlike a normal kill, this one adds nothing to timeScale.
		Assert.Equal(speed, Time.timeScale);
		Assert.Equal(5, PacmanScript.diem);
	}

	[Fact]
	public void EveryFifteenthWaveIsTheSpider() {
		PacmanScript game = Play();
		// Play's wave counts as the first, so fourteen calls bring wave 15, and the spider must be
		// absent before each of them.
		for (int wave = 2; wave <= 15; wave++) {
			Assert.Null(Find("nhen(Clone)"));
			game.createMonsters();
		}
		Assert.NotNull(Find("nhen(Clone)"));
	}

	[Fact]
	public void SpiderWarnsShootsAndDiesOfFourEyeHits() {
		PacmanScript game = Play();
		GameObject spider = Spawn(game.nhen, 0, 3);
		Run("wait 0.7");
		Assert.Equal("isNhenWarning", Find("Warning").GetComponent<Animator>().trigger);
		Assert.NotNull(Find("dannhen(Clone)"));
		// The spider's shot is removed so it cannot reach the hero, which RoundTests shows ends
		// the round.
		UnityEngine.Object.Destroy(Find("dannhen(Clone)"));
		float speed = Time.timeScale;
		for (int eye = 0; eye < 4; eye++) {
			// dx runs 0.45, 0.15, -0.15 and -0.45 at dy 0.95, one shot per eye.
			Shoot(spider, 0.45f - eye * 0.3f, 0.95f);
		}
		Assert.Null(Find("nhen(Clone)"));
		Assert.Equal(5, PacmanScript.diem);
		// Four shots take the round's 8 down to 4, and the kill adds 6.
		Assert.Equal(4 + 6, PacmanScript.sodan);
		Assert.Equal(speed + 0.03f, Time.timeScale, 3);
		Assert.False(Find("Warning").GetComponent<UnityEngine.UI.Image>().enabled);
	}

	[Fact]
	public void SpiderBulletGivesAmmoAndItsBodyBreaksTheStreak() {
		PacmanScript game = Play();
		GameObject spider = Spawn(game.nhen, 0, 3);
		// A shot at a spider bullet: the tap takes sodan to 7, the hit gives 1 back for 8, and
		// dantrung counts 1.
		Shoot(Spawn(spider.GetComponent<NhenScript>().dannhen, 0, 0), 0, 0.5f);
		Assert.Equal(8, PacmanScript.sodan);
		Assert.Null(Find("dannhen(Clone)"));
		Assert.Equal(1, PacmanScript.dantrung);
		Shoot(spider, 0.45f - 0.3f, 0.95f);
		Assert.Equal(2, PacmanScript.dantrung);
		// This body shot resets dantrung to 0 without killing the spider, which fires again within
		// the 5 s wait.
		Shoot(spider, -0.65f, 0.4f);
		Assert.Equal(0, PacmanScript.dantrung);
		Assert.NotNull(Find("nhen(Clone)"));
		Run("wait 5");
		Assert.NotNull(Find("dannhen(Clone)"));
	}
}
