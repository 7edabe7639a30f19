/*
 * Covers the panels shown after a round stops by pause, death or EndByOutOfAmmo: the Buy page, the
 * Free button, BackBuy, and sharing from GameOver. A purchase goes through only while
 * AndroidInAppPurchaseManager.instance.paid is true.
 */
using System;
using UnityEngine;
using Xunit;

public class PanelTests : GameTest {
	[Fact]
	public void BuyingAmmoResumesOnlyWhenPaid() {
		Play();
		EndByOutOfAmmo();
		Run("click Buy");
		Assert.True(Shown("1do") && Shown("2do") && Shown("3do") && Shown("BackBuy") && Shown("ImgBuy"));
		Run("click 1do");
		// Unpaid, the purchase changes nothing: sodan stays 0 and the game stays frozen at
		// timeScale 0.
		Assert.Equal(0, PacmanScript.sodan);
		Assert.Equal(0, Time.timeScale);
		AndroidInAppPurchaseManager.instance.paid = true;
		Run("click 2do");
		Assert.Equal(25, PacmanScript.sodan);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(Shown("GameOver"));
		Assert.False(PacmanScript.isStopMove);
		EndByOutOfAmmo();
		Run("click Buy", "click 3do");
		// paid is still true, so 3do takes sodan from 0 to 45.
		Assert.Equal(45, PacmanScript.sodan);
	}

	[Fact]
	public void BackBuyReturnsToThePanelOfTheWayTheRoundStopped() {
		Play();
		Run("click pause", "click Buy", "click BackBuy");
		Assert.True(Shown("resume") && Shown("Buy") && Shown("home"));
		Assert.False(Shown("play") || Shown("1do") || Shown("ImgBuy"));
		Run("click resume");
		EndByOutOfAmmo();
		Run("click Buy", "click BackBuy");
		Assert.True(Shown("play") && Shown("Buy"));
		Assert.False(Shown("resume"));

		PacmanScript game = Play();
		Vector3 hero = Position("Pacman");
		Spawn(game.hama, hero.x, hero.y + 0.5f);
		// A hama spawned 0.5 above the hero kills it within the wait, so BackBuy then shows
		// neither resume nor play.
		Run("wait 0.05", "click pause", "click Buy", "click BackBuy");
		Assert.True(PacmanScript.isPlayerDie);
		Assert.False(Shown("resume") || Shown("play"));
	}

	[Fact]
	public void FreeAmmoOnceThenAskToWait() {
		Run("fb 7 Ana");
		Play();
		EndByOutOfAmmo();
		Run("click Free");
		Assert.Equal(10, PacmanScript.sodan);
		Assert.Equal(1.5f, Time.timeScale);
		Assert.False(Shown("GameOver"));
		EndByOutOfAmmo();
		Run("click Free");
		Assert.Equal(0, PacmanScript.sodan);
		Assert.StartsWith("Fails ! / You need wait 29:", AndroidMessage.lastShown);
		// Backdating the stored time by the full cooldown makes Free work again.
		PlayerPrefs.SetString("time", DateTime.Now.AddMinutes(-CodeScript.freeCooldownMinutes).ToString());
		Run("click Free");
		Assert.Equal(10, PacmanScript.sodan);
	}

	[Fact]
	public void FreeAmmoShareWithoutAnAccountGivesNothingAndUsesTheCooldown() {
		Play();
		EndByOutOfAmmo();
		Run("click Free");
		Assert.Equal(0, PacmanScript.sodan);
		Assert.NotEqual("T", CodeScript.TimeReturn());
	}

	[Fact]
	public void ShareFromTheGameOverPanel() {
		Run("fb 7 Ana");
		Play();
		EndByOutOfAmmo();
		Run("click share");
		Assert.Equal("Ana: Pac Monster ", Facebook.FB.lastPost);
		Assert.Equal("Share / Success !", AndroidMessage.lastShown);
		// Sharing hides the banner that the game-over panel shows.
		Assert.False(PacmanScript.bannerView.IsShown);
	}
}
