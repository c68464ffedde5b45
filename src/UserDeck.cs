using UnityEngine;

/// <summary>
/// The card at each of the deck's 5 positions, -1 for an empty one, kept in PlayerPrefs. A new
/// player's deck holds cards 1 to 5.
/// </summary>
public class UserDeck
{
	private static readonly string s_Key = "UserDeck";
	private static UserDeck _instance;

	public static UserDeck GetInstance()
	{
		if (_instance == null)
		{
			_instance = new UserDeck();
		}
		return _instance;
	}

	private string[] GetPositions()
	{
		return PlayerPrefs.GetString(s_Key, "1,2,3,4,5").Split(',');
	}

	public int GetCardIndex(int a_position)
	{
		return int.Parse(GetPositions()[a_position]);
	}

	public void SetCardIndex(int a_cardIndex, int a_position)
	{
		string[] positions = GetPositions();
		positions[a_position] = a_cardIndex.ToString();
		PlayerPrefs.SetString(s_Key, string.Join(",", positions));
	}
}
