/*
 * Pairs a display Name with a Guid Value, and ToString returns Name so list controls show the
 * name.
 */
using System;

namespace LibPlantsCatalog.UI
{
    public class CbItem
    {
        public CbItem()
        {

        }
        public override string ToString()
        {
            return this.Name;
        }

        public string Name { get; set; }
        public Guid Value { get; set; }
    }
}
