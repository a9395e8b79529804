/*
 * Marked test class mixing public and private string, int and StringBuilder fields, so a copy must
 * carry private state too; only StrProp starts null.
 */
using System.Text;
using System.Timers;

namespace SolraRex
{
    [HClonerTestObject]
    public class SimpleTestObject
    {
        private string mStr;
        public string StrProp { get { return mStr; } set { mStr = value; } }
        public string StrProp2 { get { return _StrProp2; } set { _StrProp2 = value; } }
        public int Method(string arg) { return PrivInt; }
        public int PubInt = 5;
        private int PrivInt = 3;
        private string _StrProp2 = "teststring";
        public StringBuilder StrBuilder = new StringBuilder();
    }
}
