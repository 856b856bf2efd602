/*
 * Exposes which DataTypes kind an object carries, so callers can switch on it.
 */
using System;

namespace LibPlantsCatalog
{
    public interface IDataTypes
	{
		DataTypes Type { get; }
	}
}
