/*
 * Splits a sequence of ints into consecutive lists of a fixed size.
 */
using System.Collections.Generic;
using System.Linq;

namespace VelriRen.ApiIntegration.Helpers
{
    public class Chunker
    {
        public List<List<int>> Chunk(IEnumerable<int> ints, int size)
        {
            var listOfLists = new List<List<int>>();

            // Five ints, size 2, give lists of 2, 2 and 1; size must be positive for the loop to
            // advance.
            for (int i = 0; i < ints.Count(); i += size)
            {
                listOfLists.Add(ints.Skip(i).Take(size).ToList());
            }

            return listOfLists;
        }
    }
}
