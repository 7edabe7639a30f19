/*
 * Checks the leaderboard scene against the AzureMobileServices table, which GameTest points at a
 * fresh file for each test. Rows reads the table back by FbID, and Listed reads the texts shown
 * under the List object.
 */
using System.Collections.Generic;
using Bitrave.Azure;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest {
	static List<PacMonster> Rows(string fbId) {
		List<PacMonster> rows = null;
		// rows is set by the callback, so it comes back filled only if Where calls back before
		// returning; otherwise the result is null.
		new AzureMobileServices("", "").Where<PacMonster>(p => p.FbID == fbId, response => rows = response.ResponseData);
		return rows;
	}

	static List<string> Listed() {
		List<string> lines = new List<string>();
		Transform list = Find("List").transform;
		for (int i = 0; i < list.childCount; i++) {
			// Each entry's texts sit under its first child; children 0, 2 and 3 are joined, and
			// child 1 is skipped.
			Transform row = list.GetChild(i).GetChild(0);
			lines.Add(row.GetChild(0).GetComponent<UnityEngine.UI.Text>().text + " " + row.GetChild(2).GetComponent<UnityEngine.UI.Text>().text + " " + row.GetChild(3).GetComponent<UnityEngine.UI.Text>().text);
		}
		return lines;
	}

	[Fact]
	public void MyBestIsInsertedAndEveryRowListed() {
		new AzureMobileServices("", "").Insert(new PacMonster { FbID = "insert-2", Username = "Minh", Score = 3 });
		new AzureMobileServices("", "").Insert(new PacMonster { FbID = "insert-0", Username = "Lan", Score = 30 });
		PlayerPrefs.SetString("best", CodeScript.Encode("12"));
		Run("fb insert-1 Bảo Anh", "click btnLeaderboard", "wait 0.2");
		Assert.Equal(12, Rows("insert-1")[0].Score);
		// Rows come out in descending Score, with the signed-in account's best of 12 placed among
		// the existing rows.
		Assert.Equal(new[] { "1 Lan 30", "2 Bảo Anh 12", "3 Minh 3" }, Listed());
		Assert.Null(Find("Loading"));
		Assert.Null(Find("Load"));
	}

	[Fact]
	public void BackButtonLoadsTheMenu() {
		Application.LoadLevel("GameLeaderboard");
		Run("wait 0.1", "click back", "wait 0.1");
		Assert.Equal("GameMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MyBestRaisesMyRowOnlyWhenHigher() {
		AzureMobileServices table = new AzureMobileServices("", "");
		table.Insert(new PacMonster { FbID = "raise-1", Username = "Ana", Score = 5 });
		table.Insert(new PacMonster { FbID = "raise-2", Username = "Bo", Score = 50 });
		PlayerPrefs.SetString("FBName", CodeScript.Encode("Ana"));
		PlayerPrefs.SetString("best", CodeScript.Encode("20"));
		foreach (string id in new[] { "raise-1", "raise-2" }) {
			PlayerPrefs.SetString("FBId", id);
			Application.LoadLevel("GameLeaderboard");
			Run("wait 0.1");
			// Single shows that each visit updates the existing row instead of adding one; only
			// raise-1's 5 is below the best of 20, so only that row changes.
			Assert.Single(Rows(id));
		}
		Assert.Equal(20, Rows("raise-1")[0].Score);
		Assert.Equal(50, Rows("raise-2")[0].Score);
	}

	[Fact]
	public void LeaderboardOpensOnAFreshDevice() {
		Application.LoadLevel("GameLeaderboard");
		Run("wait 0.1");
		Assert.Equal("GameLeaderboard", Application.loadedLevelName);
		Assert.Equal(0, Rows("")[0].Score);
	}
}
