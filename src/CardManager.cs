using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// Holds every card of the game, read from Resources/Data/cards.xml, and the sprites that show
/// them.
/// </summary>
public class CardManager
{
	private static CardManager _instance;

	public static CardManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CardManager();
			}
			return _instance;
		}
	}

	private List<CardData> cards;

	private CardManager()
	{
		cards = new List<CardData>();
		foreach (XmlNode node in XMLParser.Parse("Data/cards", "//card"))
		{
			cards.Add(new CardData(node));
		}
	}

	/// <summary>
	/// Every card, in the file's order.
	/// </summary>
	public List<CardData> GetCards()
	{
		return cards;
	}

	/// <summary>
	/// Null for an unknown id.
	/// </summary>
	public CardData getCard(int a_cardId)
	{
		return cards.Find(c => c.index == a_cardId);
	}

	/// <summary>
	/// Cell a_value of the values sheet, from 0 to 10.
	/// </summary>
	public Sprite GetSpriteValue(int a_value)
	{
		return (Sprite)Resources.LoadAll("Sprites/card_values", typeof(Sprite))[a_value];
	}

	public Sprite GetSprite(int a_cardId, bool a_isThumb)
	{
		string fileName = "Sprites/Cards/" + getCard(a_cardId).image;
		if (a_isThumb)
		{
			fileName += "_tb";
		}
		return (Sprite)Resources.Load(fileName, typeof(Sprite));
	}

	/// <summary>
	/// The border of a level, from 1 to 5.
	/// </summary>
	public static Sprite GetBorderSprite(int a_level)
	{
		return (Sprite)Resources.LoadAll("Sprites/card_borders", typeof(Sprite))[a_level - 1];
	}
}
