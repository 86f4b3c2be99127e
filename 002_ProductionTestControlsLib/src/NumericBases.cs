namespace ProductionTestControlsLib
{
	/***************************************************************************
     * These are the valid base values we use with our Numeric Fields.
     */
	public enum NumericBases
	{
		/// <summary>
		/// Zero makes decimal the default value of this enum.
		/// </summary>
		DECIMAL_BASE = 0,
		HEXADECIMAL_BASE = 1 
	}
}
