/*
 * Marked test class whose auto-properties all start at their defaults.
 */
using System.Text;

namespace SolraRex
{
    [HClonerTestObject]
    public class AutomaticPropsTestObject
    {
        public string Str { get; set; }
        public int Integer { get; set; }
        public StringBuilder SB { get; set; }
    }
}
