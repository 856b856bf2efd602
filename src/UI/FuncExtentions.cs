/*
 * Joins two predicates into one that evaluates the second only when the first returns true.
 */
using System;

namespace LibPlantsCatalog.UI
{
    public static class FuncExtentions
    {
        public static Func<T, bool> AndAlso<T>(this Func<T, bool> predicate1, Func<T, bool> predicate2)
        {
            return arg => predicate1(arg) && predicate2(arg);
        }
    }
}
