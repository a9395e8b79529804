/*
 * Marked test class whose two list fields stay null after construction.
 */
using System.Collections.Generic;
using System.Text;

namespace SolraRex
{
    [HClonerTestObject]
    public class ListPropTestObject
    {
        public List<int> IntList;
        public List<StringBuilder> SBList;
    }
}
