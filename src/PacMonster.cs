using UnityEngine;

/// <summary>
/// A leaderboard row of the table service; Id is the service's key.
/// </summary>
public class PacMonster {
	public string Id;
	public string FbID;
	public string Username;
	public int Score;
	public Sprite Avatar;
}
