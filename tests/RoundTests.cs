/*
 * Plays whole rounds through Host commands: hero movement and firing, the score display, waves and
 * clouds, the ways a round ends, and the pause, option and replay buttons. Each test begins with
 * Play. The ending tests then read the GameOver panel through Shown, which treats a zero y scale
 * as hidden.
 */
using System;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest {
	[Fact]
	public void HeroRunsTurnsFiresAndParks() {
		Play();
		float left = 0, right = 0;
		// 120 frames of 0.0167 s is about 2 s, enough for the hero to reach both turning points
		// near x ±3.3.
		for (int frame = 0; frame < 120; frame++) {
			Run("wait 0.0167");
			left = Math.Min(left, Position("Pacman").x);
			right = Math.Max(right, Position("Pacman").x);
		}
		Assert.InRange(left, -3.4f, -3.2f);
		Assert.InRange(right, 3.2f, 3.4f);

		Run("tap");
		Assert.Equal(7, PacmanScript.sodan);
		// A second tap while the first shot is still out fires nothing, so sodan stays 7.
		Run("tap");
		Assert.Equal(7, PacmanScript.sodan);
		Assert.Equal("x 7", Find("txtdan").GetComponent<UnityEngine.UI.Text>().text);
		Run("wait 1");

		float x = Position("Pacman").x;
		// While held, the hero stays within 0.5 of where it was; after release it moves again.
		Run("hold 1");
		Assert.InRange(Position("Pacman").x, x - 0.5f, x + 0.5f);
		x = Position("Pacman").x;
		Run("wait 0.1");
		Assert.NotEqual(x, Position("Pacman").x);
		Run("space", "wait 1");
		// Between the 7 checked earlier and this 5, the hold and the space key fired one shot
		// each.
		Assert.Equal(5, PacmanScript.sodan);
		x = Position("Pacman").x;
		Run("wait 0.1");
		Assert.NotEqual(x, Position("Pacman").x);
	}

	[Fact]
	public void ScoreLightsStarsKeepsBestEncodedAndWarnsOnLowAmmo() {
		Play();
		PacmanScript.diem = 40;
		PacmanScript.sodan = 3;
		Run("wait 0.1");
		// diem 40 lights star2 but not star3, judged by whether the red channel reaches 1.
		Assert.True(Find("star2").GetComponent<SpriteRenderer>().color.r >= 1);
		Assert.True(Find("star3").GetComponent<SpriteRenderer>().color.r < 1);
		Assert.Equal("40", CodeScript.Decode(PlayerPrefs.GetString("best")));
		Assert.Equal("BEST : 40", Find("txtBest").GetComponent<UnityEngine.UI.Text>().text);
		Assert.NotNull(Find("warning"));
		Assert.NotNull(Find("needBullet(Clone)"));
		Assert.False(Find("BgWarning").GetComponent<UnityEngine.UI.Image>().enabled);
		// At 3 the warning and needBullet exist but BgWarning stays off; at 1, BgWarning turns on.
		PacmanScript.sodan = 1;
		Run("wait 0.1");
		Assert.True(Find("BgWarning").GetComponent<UnityEngine.UI.Image>().enabled);
		Run("wait 2");
		Assert.Null(Find("needBullet(Clone)"));
	}

	[Fact]
	public void CloudsComeAndEachWaveSpeedsUp() {
		PacmanScript game = Play();
		float speed = Time.timeScale;
		game.createMonsters();
		Assert.Equal(speed + 0.03f, Time.timeScale, 3);
		PacmanScript.isStopMove = true;
		Run("wait 14");
		Assert.NotNull(Find("may1(Clone)"));
		Assert.NotNull(Find("may2(Clone)"));
	}

	[Fact]
	public void ContactKillsTheHeroAndShowsTheGameOverPanel() {
		PacmanScript game = Play();
		// With showAdsCount 1, a contact death shows no interstitial; the out-of-ammo ending
		// below, with showAdsCount 2, shows one.
		PacmanScript.showAdsCount = 1;
		int ads = AndroidAdMobController.instance.interstitialsShown;
		Vector3 hero = Position("Pacman");
		Spawn(game.camap, hero.x, hero.y + 0.5f);
		Run("wait 0.1");
		Assert.NotNull(Find("playerDie(Clone)"));
		// The effects come in steps: playerDie within 0.1 s, xacPlayer and the hidden hero 1 s
		// later, and the frozen game-over panel after another 1 s.
		Run("wait 1");
		Assert.NotNull(Find("xacPlayer(Clone)"));
		Assert.False(Find("Pacman").GetComponent<SpriteRenderer>().enabled);
		Assert.Null(Find("PacmanShadow"));
		Run("wait 1");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("GameOver") && Shown("play") && Shown("home") && Shown("share"));
		Assert.False(Shown("Buy") || Shown("resume"));
		Assert.True(PacmanScript.bannerView.IsShown);
		Assert.Equal(ads, AndroidAdMobController.instance.interstitialsShown);
	}

	[Fact]
	public void BottomLineSpiderBulletAndOutOfAmmoEndTheRound() {
		PacmanScript game = Play();
		float side = Position("Pacman").x > 0 ? -3 : 3;
		// hama starts low, at y -4.2, on the side away from the hero; within 0.2 s the round is
		// lost and hama is removed.
		Spawn(game.hama, side, -4.2f);
		Run("wait 0.2");
		Assert.True(PacmanScript.isPlayerDie);
		Assert.Null(Find("hama(Clone)"));
		Run("wait 1.5");
		Assert.True(Shown("GameOver") && Shown("play"));

		game = Play();
		Vector3 hero = Position("Pacman");
		// A spider bullet placed on the hero sets isDead.
		Spawn(game.nhen.GetComponent<NhenScript>().dannhen, hero.x, hero.y);
		Run("wait 1.5");
		Assert.True(PacmanScript.isDead);
		Assert.True(Shown("GameOver") && Shown("play"));

		Play();
		PacmanScript.showAdsCount = 2;
		int ads = AndroidAdMobController.instance.interstitialsShown;
		EndByOutOfAmmo();
		Assert.True(PacmanScript.isOutBullet);
		Assert.True(Shown("GameOver") && Shown("Buy") && Shown("Free") && Shown("play"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(ads + 1, AndroidAdMobController.instance.interstitialsShown);
	}

	[Fact]
	public void PauseTwiceThenResumeBringsTheSpeedBack() {
		Play();
		float speed = Time.timeScale;
		// A second pause keeps timeScale at 0 instead of toggling it, and resume still restores
		// the speed from before the pause.
		Run("click pause", "click pause");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("resume") && Shown("option") && Shown("home"));
		Run("click resume");
		Assert.Equal(speed, Time.timeScale);
		Assert.False(Shown("GameOver"));
	}

	[Fact]
	public void OptionsSetMusicAndEffectAndSoundsFollow() {
		PacmanScript game = Play();
		Run("click pause", "click option");
		Assert.False(Shown("resume"));
		Run("click music", "click effect");
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		Assert.False(Find("musicTick").GetComponent<SpriteRenderer>().enabled);
		Assert.False(Find("effectTick").GetComponent<SpriteRenderer>().enabled);
		GameObject hit = Spawn(game.camap.GetComponent<CaMapScript>().monsterDie, 0, 0);
		GameObject fall = Spawn(game.nhen.GetComponent<NhenScript>().xacnhen, 0, 0);
		Run("wait 0.05");
		Assert.Equal(0, Find("Main Camera").GetComponent<AudioSource>().volume);
		Assert.Equal(0, hit.GetComponent<AudioSource>().volume);
		Assert.Equal(0, fall.GetComponent<AudioSource>().volume);
		Run("click effect", "click back");
		// Turning effect back on restores 0.4 for the hit sound and 1 for the fall sound, while
		// music stays off.
		Assert.Equal(0.4f, hit.GetComponent<AudioSource>().volume);
		Assert.Equal(1, fall.GetComponent<AudioSource>().volume);
		Assert.True(Shown("resume"));
		Run("click home", "wait 0.1");
		Assert.Equal("GameMenu", Application.loadedLevelName);
	}

	[Fact]
	public void PlayAgainStartsANewRound() {
		Play();
		PacmanScript.diem = 7;
		EndByOutOfAmmo();
		Run("click play", "wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		// The new round starts with sodan 8 and diem 0, while best keeps the 7 from the round
		// before.
		Assert.Equal(8, PacmanScript.sodan);
		Assert.Equal(0, PacmanScript.diem);
		Assert.False(Shown("GameOver"));
		Assert.Equal("7", CodeScript.Decode(PlayerPrefs.GetString("best")));
	}
}
