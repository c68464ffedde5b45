using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cards the player owns, one id a copy, kept in PlayerPrefs. A new player owns one copy each
/// of cards 1 to 5.
/// </summary>
public class UserCards
{
	private static readonly string s_Key = "UserCards";
	private static UserCards _instance;

	public static UserCards instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new UserCards();
			}
			return _instance;
		}
	}

	private List<string> GetCards()
	{
		return new List<string>(PlayerPrefs.GetString(s_Key, "1,2,3,4,5").Split(','));
	}

	public int GetCardQuantity(int a_cardId)
	{
		return GetCards().FindAll(c => c == a_cardId.ToString()).Count;
	}

	public void AddCard(int a_cardId)
	{
		List<string> cards = GetCards();
		cards.Add(a_cardId.ToString());
		PlayerPrefs.SetString(s_Key, string.Join(",", cards));
	}
}
