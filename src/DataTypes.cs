/*
 * Lists the value kinds a property can have; editors switch on them.
 */
using System;
using System.Collections.Generic;

namespace LibPlantsCatalog
{
	public enum DataTypes
	{
		Picture,
		Digit,
		String,
		List,
		Bool,
		Date
	}
}
