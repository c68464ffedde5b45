/*
 * Holds fixed layout numbers for the card game and two lookups: the opposite of a direction, and
 * the localized description of a special feature.
 */
using UnityEngine;
 
using CardGameTypes;

public class Constants {

	public Constants() {
	}

	// All sizes are in game resolution
	public static int CARD_SIZE { get { return 200; } }
	public static int CARD_THUMB_SIZE { get { return 100; } }
	
	public static int SPACE_BETWEEN_CARDS_IN_BOARD { get { return 10; } }
	public static int SPACE_BETWEEN_CARDS_IN_DECK { get { return 7; } }
	
	// In card count
	public static int BOARD_WIDTH { get { return 3; } }
	public static int BOARD_HEIGHT { get { return 3; } }

	// For card Games
	public static CardGameTypes.Direction GetOppositeDirection(CardGameTypes.Direction a_direction) {
		switch (a_direction) {
		case Direction.TOP:
			return Direction.BOTTOM;
		case Direction.BOTTOM:
			return Direction.TOP;
		case Direction.LEFT:
			return Direction.RIGHT;
		case Direction.RIGHT:
			return Direction.LEFT;
		default:
			DebugUtils.AssertFailed("Invalid direction");
			return Direction.BOTTOM;
		}
	}

	/// <summary>
	/// Each listed feature maps to its own localization key. NONE and any unlisted feature get an
	/// empty string.
	/// </summary>
	public static string GetSpecialRulesDescription(SpecialFeature feature) {
		switch (feature) {
			case SpecialFeature.ABUNDANCE :
				return I18nFinder.GetLocalizedString("SFAbundanceDesc");
			case SpecialFeature.BLESSING :
				return I18nFinder.GetLocalizedString("SFBlessingDesc");
			case SpecialFeature.BRAVERY :
				return I18nFinder.GetLocalizedString("SFBraveryDesc");
			case SpecialFeature.CHARGE :
				return I18nFinder.GetLocalizedString("SFChargeDesc");
			case SpecialFeature.COMBO_BREAKER:
				return I18nFinder.GetLocalizedString("SFComboDesc");
			case SpecialFeature.CONFUSE:
				return I18nFinder.GetLocalizedString("SFConfuseDesc");
			case SpecialFeature.CORRUPTION:
				return I18nFinder.GetLocalizedString("SFCorruptionDesc");
			case SpecialFeature.CRAZY:
				return I18nFinder.GetLocalizedString("SFCrazyDesc");
			case SpecialFeature.FRIENDLY:
				return I18nFinder.GetLocalizedString("SFFriendlyDesc");
			case SpecialFeature.HATE:
				return I18nFinder.GetLocalizedString("SFHateDesc");
			case SpecialFeature.POWERFULL:
				return I18nFinder.GetLocalizedString("SFPowerfullDesc");
			case SpecialFeature.TREATMENT:
				return I18nFinder.GetLocalizedString("SFTreatmentDesc");
			case SpecialFeature.UNBEATABLE:
				return I18nFinder.GetLocalizedString("SFUnbeatableDesc");
			case SpecialFeature.UNCHARGE:
				return I18nFinder.GetLocalizedString("SFUnchargeDesc");
			default: 
				return string.Empty;
		}
	}
}
