/*
 * Declares the plain enums the card game shares: card special features, six wall layouts, player
 * identity and four directions. Each member has an explicit number, so casts between these enums
 * and int keep the same values even if members are reordered.
 */
using CardGameTypes;

namespace CardGameTypes
{
	public enum SpecialFeature
	{
		NONE            = 0,
		COMBO_BREAKER   = 1, 
		CHARGE          = 2,
		UNCHARGE        = 3,
		POWERFULL       = 4,
		CONFUSE         = 5,
		UNBEATABLE      = 6,
		CRAZY           = 7,
		FRIENDLY        = 8,
		HATE            = 9,
		CORRUPTION      = 10, 
		BRAVERY         = 11,
		TREATMENT       = 12,
		ABUNDANCE       = 13,
		BLESSING        = 14,
		ERROR           = 15,
    }

	public enum WallsConfiguration
	{
		CONF_1 = 0,
		CONF_2 = 1,
		CONF_3 = 2,

		CONF_4 = 3, 
		CONF_5 = 4,
		CONF_6 = 5,
	}
	
	public enum PlayerId
	{
		NONE = 0,
		PLAYER1 = 1,
		PLAYER2 = 2,
	}

    public enum Direction
    {
        LEFT = 0, RIGHT = 1, BOTTOM = 2, TOP = 3
    }
}
