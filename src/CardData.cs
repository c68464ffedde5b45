using UnityEngine;
using System.Xml;

/// <summary>
/// Represents a card in the card game.
/// </summary>
public class CardData 
{
	/// <summary>
	/// Fields absent from the XML keep their defaults: 0 for numbers, null for name and image.
	/// </summary>
	public CardData(XmlNode a_cardData)
	{
		//initialise all values to a "null" state
		this.description = string.Empty ; //Only a few cards will have a description to display
		//Read from the xml data
		foreach (XmlNode stat in a_cardData.ChildNodes)
		{
			// Each child node must carry a "name" attribute; a missing one throws, and names not
			// listed below are ignored.
			switch (stat.Attributes ["name"].Value) {
			case "idcard":
				// int.Parse throws on empty or non-numeric text, so one malformed stat aborts
				// loading the whole card.
				this.index = int.Parse(stat.InnerText);
				break;
			case "level" : 
				this.level = int.Parse(stat.InnerText);
				break;
			case "top" : 
				this.top = int.Parse(stat.InnerText);
				break;
			case "right" : 
				this.right = int.Parse(stat.InnerText);
				break;
			case "bottom":
				this.bottom = int.Parse(stat.InnerText);
				break;
			case "left" :
				this.left = int.Parse(stat.InnerText);
				break;
			case "img":
				this.image = stat.InnerText;
				break;
			case "special_rule":
				CardGameTypes.SpecialFeature requestedSpecialFeature = (CardGameTypes.SpecialFeature)int.Parse(stat.InnerText);
				// Any value at or beyond ERROR is treated as no rule, so bad data never yields an
				// out-of-range feature.
				if (requestedSpecialFeature < CardGameTypes.SpecialFeature.ERROR)
				{
					this.specialFeature = requestedSpecialFeature;
				}
				else
				{
					this.specialFeature = CardGameTypes.SpecialFeature.NONE;
				}
				break;
			case "name":
				this.name = stat.InnerText;
				break;
			case "description":
				this.description = stat.InnerText;
				break;
			}
		}
	}
	
	public int index { get; private set; }
	public string name { get; private set; }
	public string description { get; private set;}

	public int top { get; private set;}
	public int right { get; private set;}
	public int bottom { get; private set;}
	public int left { get; private set;}
	public int level { get; private set;}
	
	public CardGameTypes.SpecialFeature specialFeature { get; private set;}
		
	public string image { get; private set; }

	/// <summary>
	/// Gets the value of a particular direction (relative to the card).
	/// </summary>
	/// <returns>The value.</returns>
	/// <param name="a_direction">A direction.</param>
	public int GetValue(CardGameTypes.Direction a_direction)
	{
		// Directions are relative to the card, so callers compare a side with the opposite side of
		// its neighbour.
		switch(a_direction)
		{
		case CardGameTypes.Direction.TOP:
			return this.top;
		case CardGameTypes.Direction.BOTTOM:
			return this.bottom;
		case CardGameTypes.Direction.LEFT:
			return this.left;
		case CardGameTypes.Direction.RIGHT:
			return this.right;
		default:
			// Unknown directions return -1, below any real side value, so such a comparison never
			// wins.
			DebugUtils.AssertFailed ( "Invalid direction");
			return -1;
		}
	}
}
