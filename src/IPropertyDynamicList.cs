/*
 * A property whose values are chosen from its Selections strings.
 */
using System.Collections.Generic;

namespace LibPlantsCatalog
{
	public interface IPropertyDynamicList: IPropertyDynamic, IDataTypes
	{
		List<string> Selections { get; }
	}
}
