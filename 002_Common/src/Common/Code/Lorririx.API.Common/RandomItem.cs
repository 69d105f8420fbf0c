/*
 * Returns a shuffled copy of an array, leaving the original order intact.
 */
using System;

namespace Lorririx.API.Common
{
    /// <summary>打乱数组顺序</summary>
    public class RandomItem<T>
    {
        private readonly T[] items;

        public RandomItem(T[] items)
        {
            this.items = items;
        }

        public T[] GetDisruptedItems()
        {
            T[] result = (T[])items.Clone();
            Random rnd = new Random();
            // Fisher–Yates: each position from the end swaps with a random index in 0..i, which
            // gives a uniform shuffle.
            for (int i = result.Length - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                T t = result[i]; result[i] = result[j]; result[j] = t;
            }
            return result;
        }
    }
}
