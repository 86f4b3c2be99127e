/*
 * Enumerations for the library's controls, many of whose members are aliases sharing an earlier
 * member's value.
 */
namespace ProductionTestControlsLib
{
	public enum eCalTarget 
	{ 
		PHOENIX_AM = 0,
		PHOENIX_C3_MAIN = 1,
		PHOENIX_C3_LEIA = 2,
		PHOENIX_AM2_HIGH_SPEED = 3,
		PHOENIX_AM2_LOW_SPEED = 4,
		/// <summary>
		/// Aliases cannot be separate switch cases; in CalTarget, FALCON_AM and CALTARGET_TD equal
		/// 1 and disable the same buttons as PHOENIX_C3_MAIN.
		/// </summary>
		PHOENIX_DUAL = PHOENIX_AM,
		FALCON_AM = PHOENIX_C3_MAIN,
		FALCON_AM2 = PHOENIX_AM2_LOW_SPEED,
		CALTARGET_TD = PHOENIX_C3_MAIN,
		CALTARGET_VI = PHOENIX_C3_LEIA,
		CALTARGET_AM2_MP = PHOENIX_AM2_LOW_SPEED,
		CALTARGET_AM2_VI = PHOENIX_AM2_HIGH_SPEED,
	}
}

namespace ProductionTestControlsLib
{
	public enum eGridType
	{  
		PHOENIX_AM = 0,
		FALCON_LEIA = 1,
		FALCON_MAIN = 2,
		PHOENIX_DICAL = 3,
		FALCON_DICAL = 4,
		PHOENIX = PHOENIX_AM,
		PHOENIX_DIGITAL = PHOENIX_DICAL,
		FALCON = FALCON_MAIN,
		FALCON_EX = FALCON_LEIA,
		FALCON_DIGITAL = FALCON_DICAL
	}
}

namespace ProductionTestControlsLib
{
	public enum e_OUTPUT_HIGHLIGHT_LEVEL
	{
		INFORMATIONAL = 0,		// Display in regular font-face
		WARNING = 1,			// Display in bold	
		ERROR = 2,				// Display in red and boldface font
		GREEN = 3,				// Display in green
		/// <summary>
		/// Each alias below equals one of the four levels above, so only the values 0 to 3 are
		/// distinct.
		/// </summary>
		NORMAL = INFORMATIONAL,
		LevelNORMAL = INFORMATIONAL,
		HIGHLIGHT_NORMAL = INFORMATIONAL,
		WARN = WARNING,
		LevelWARNING = WARNING,
		LevelERROR = ERROR,
		HIGHLIGHT_ERROR = ERROR,
		FATAL_ERROR = ERROR
	}
}
