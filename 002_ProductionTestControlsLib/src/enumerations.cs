namespace ProductionTestControlsLib
{
	public enum eCalTarget 
	{ 
		/// <summary>
		/// CalTarget disables no range for this value.
		/// </summary>
		PHOENIX_AM = 0,
		PHOENIX_C3_MAIN = 1,
		PHOENIX_C3_LEIA = 2,
		PHOENIX_AM2_HIGH_SPEED = 3,
		PHOENIX_AM2_LOW_SPEED = 4,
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
		FALCON_DICAL = 4
	}
}

namespace ProductionTestControlsLib
{
	public enum e_OUTPUT_HIGHLIGHT_LEVEL
	{
		INFORMATIONAL = 0,		// Display in regular font-face
		WARNING = 1,			// Display in bold	
		ERROR = 2				// Display in red and boldface font
	}
}
