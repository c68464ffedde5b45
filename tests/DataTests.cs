using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using CardGameTypes;

public class DataTests : Game
{
	/// <summary>
	/// AddComponent wakes a component at once when its object is active, so the object is made
	/// inactive first: the key, case mode and parameters are set before SetActive(true) activates
	/// the setter with them in place.
	/// </summary>
	static Text Label(string a_key, I18nTextSetter.ECaseMode a_caseMode, params I18nGettable[] a_parameters)
	{
		GameObject label = new GameObject("Label");
		label.SetActive(false);
		Text text = label.AddComponent<Text>();
		I18nTextSetter setter = label.AddComponent<I18nTextSetter>();
		setter.m_I18nKey = a_key;
		setter.m_caseMode = a_caseMode;
		setter.m_Parameters = a_parameters;
		label.SetActive(true);
		return text;
	}

	[Fact]
	public void LabelsShowTheTextOfTheirKey()
	{
		Assert.Equal("Your cards", Label("YourCards", I18nTextSetter.ECaseMode.Unchanged).text);
		Assert.Equal("YOUR CARDS", Label("YourCards", I18nTextSetter.ECaseMode.UpperCase).text);
		Assert.Equal("your cards", Label("YourCards", I18nTextSetter.ECaseMode.LowerCase).text);
		Assert.Equal("Your Cards", Label("YourCards", I18nTextSetter.ECaseMode.Word).text);
		// A key with no text gives an empty label, not the key itself.
		Assert.Equal("", Label("NoSuchKey", I18nTextSetter.ECaseMode.Unchanged).text);
		Assert.Equal("When put, this card's sides gain 9.", Constants.GetSpecialRulesDescription(SpecialFeature.BLESSING));

		GameObject list = new GameObject("List");
		list.AddComponent<DM_CardListScroll>();
		// GetGettable lists "None" first, then the list component's currentIndex under the name
		// Type/property, which is the form m_PropertyName takes below.
		Assert.Equal(new[] { "None", "DM_CardListScroll/currentIndex" }, I18nUtils.GetGettable(list, true, false));
		I18nGettable index = new I18nGettable { m_Target = list, m_PropertyName = "DM_CardListScroll/currentIndex" };
		// The key "empty" is expected to show only the parameter's value, -1 for this newly added
		// list.
		Assert.Equal("-1", Label("empty", I18nTextSetter.ECaseMode.Unchanged, index).text);
	}

	[Fact]
	public void CardsAreReadFromTheirFile()
	{
		CardData card = CardManager.instance.getCard(17);
		// Expected values in record order: name, level, the four sides as top, right, bottom,
		// left, then the special feature and the image name.
		Assert.Equal(new object[] { "Saint Lamp", 5, 9, 8, 0, 7, SpecialFeature.BLESSING, "card_17" },
			new object[] { card.name, card.level, card.top, card.right, card.bottom, card.left, card.specialFeature, card.image });
		Assert.Equal(string.Empty, card.description);
		Assert.NotEmpty(CardManager.instance.getCard(4).description);
		// An id with no record gives null.
		Assert.Null(CardManager.instance.getCard(99));

		XmlDocument document = new XmlDocument();
		document.LoadXml("<card><stat name=\"idcard\">7</stat><stat name=\"special_rule\">15</stat></card>");
		// A special_rule number of 15 is expected to give no feature, so the record falls back to
		// NONE.
		Assert.Equal(SpecialFeature.NONE, new CardData(document.DocumentElement).specialFeature);
	}

	[Fact]
	public void CollectionAndDeckAreKeptFromOneRunToTheNext()
	{
		// Starting state: one copy of card 5, none of card 6, and card 3 in deck slot 2.
		Assert.Equal(1, UserCards.instance.GetCardQuantity(5));
		Assert.Equal(0, UserCards.instance.GetCardQuantity(6));
		Assert.Equal(3, UserDeck.GetInstance().GetCardIndex(2));
		UserCards.instance.AddCard(6);
		UserCards.instance.AddCard(5);
		// The card comes first and the slot second: this empties slot 2, as the later assert on
		// GetCardIndex(2) shows.
		UserDeck.GetInstance().SetCardIndex(-1, 2);

		// Giving the path its own value stands for a new run here: the asserts after it expect the
		// counts and deck saved before it.
		PlayerPrefs.path = PlayerPrefs.path;
		Assert.Equal(2, UserCards.instance.GetCardQuantity(5));
		Assert.Equal(1, UserCards.instance.GetCardQuantity(6));
		Assert.Equal(-1, UserDeck.GetInstance().GetCardIndex(2));
		Assert.Equal(4, UserDeck.GetInstance().GetCardIndex(3));
	}

	[Fact]
	public void SlotsHaveNeighboursOnTheBoardOnly()
	{
		// (0, 2) is the top-left corner: TOP means y + 1 and BOTTOM y - 1, so x and y both run up
		// to 2, with row 2 at the top.
		CG_Slot corner = new CG_Slot(0, 2);
		Assert.False(corner.GetNeighbourSlot(Direction.TOP).IsValid());
		Assert.False(corner.GetNeighbourSlot(Direction.LEFT).IsValid());
		Assert.True(corner.GetNeighbourSlot(Direction.RIGHT).IsEqualTo(new CG_Slot(1, 2)));
		Assert.True(corner.GetNeighbourSlot(Direction.BOTTOM).IsEqualTo(new CG_Slot(0, 1)));
		Assert.False(new CG_Slot(2, 0).GetNeighbourSlot(Direction.RIGHT).IsValid());
	}

	/// <summary>
	/// Each point becomes one number, x * 100 + y, so whole point lists compare as float arrays;
	/// (3, 1.5) gives 301.5. z is dropped, and y must stay under 100, which holds for every point
	/// here.
	/// </summary>
	static float[] Flat(Vector3[] a_points)
	{
		return System.Array.ConvertAll(a_points, p => p.x * 100 + p.y);
	}

	[Fact]
	public void LinesAreSplitIntoDashes()
	{
		Vector3[] corner = { new Vector3(0, 0), new Vector3(3, 0), new Vector3(3, 3) };
		// Dash 2, gap 1: the gap at 2..3 ends at the corner, the next dash starts on the second side.
		Assert.Equal(Flat(new[] { new Vector3(0, 0), new Vector3(2, 0), new Vector3(3, 0), new Vector3(3, 2) }), Flat(LineSplitter.SplitLine(corner, 2, 1)));
		// A dash across the corner is cut there and goes on past it.
		Assert.Equal(Flat(new[] { new Vector3(0, 0), new Vector3(2, 0), new Vector3(2.5f, 0), new Vector3(3, 0), new Vector3(3, 0), new Vector3(3, 1.5f), new Vector3(3, 2), new Vector3(3, 3) }),
			Flat(LineSplitter.SplitLine(corner, 2, 0.5f)));
		Vector3[] line = { new Vector3(0, 0), new Vector3(5, 0) };
		// Each pair of points is one dash. Offset 1 leaves 1 of the first dash, 0..1, then gap
		// 1..2, a full dash 2..4, and 4..5 falls in the next gap.
		Assert.Equal(Flat(new[] { new Vector3(0, 0), new Vector3(1, 0), new Vector3(2, 0), new Vector3(4, 0) }), Flat(LineSplitter.SplitLine(line, 2, 1, 1)));
		// With both flags false the cut dash at the start is left out, and only the whole dash
		// 2..4 remains.
		Assert.Equal(Flat(new[] { new Vector3(2, 0), new Vector3(4, 0) }), Flat(LineSplitter.SplitLine(line, 2, 1, 1, false, false)));
		// An offset past the first dash starts in the gap after it.
		Assert.Equal(Flat(new[] { new Vector3(0.5f, 0), new Vector3(2.5f, 0), new Vector3(3.5f, 0), new Vector3(5, 0) }), Flat(LineSplitter.SplitLine(line, 2, 1, 2.5f)));
		// A dash length of 0 gives back the line unchanged.
		Assert.Equal(Flat(new[] { new Vector3(0, 0), new Vector3(5, 0) }), Flat(LineSplitter.SplitLine(line, 0, 1)));
		// A single point gives null.
		Assert.Null(LineSplitter.SplitLine(new[] { new Vector3(1, 1) }, 2, 1));
	}
}
