using System;
using System.Reflection;

namespace SolraRex
{
    /// <summary>
    /// Compares two object graphs field by field and throws ArgumentException on the first
    /// difference.
    /// </summary>
    public class Differ
    {
        public static void Check(object a, object b)
        {
            if (a == null && b == null) return;

            // If only one side is null this throws NullReferenceException, so such cases still
            // fail as errors.
            Type t = a.GetType();
            Type t2 = b.GetType();
            if (t != t2) Throw("Types are not same, type(1)={0}, types(2)={1}", t.ToString(), t2.ToString());

            // Boxed structs, nullables included, are compared with Equals and not walked field by
            // field.
            if (t.IsValueType)
            {
                // we are deleting nullity
                if (!a.Equals(b)) Throw("Value type not same!");
            }
            else if (a is string)
            {
                if (((string)a) != ((string)b)) Throw("Value diff");
            }
            else if (t.IsClass)
            {
                // Any reference-type node shared by the two graphs counts as a failure, because a
                // deep copy must share none.
                if (Object.ReferenceEquals(a, b)) Throw("Reference equals");
                // Only fields declared on this type are read, so fields inherited from base
                // classes are not compared.
                var fields = t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (var field in fields)
                {
                    var oa = field.GetValue(a);
                    var ob = field.GetValue(b);
                    // Recursion has no cycle guard, so self-referencing graphs would overflow the
                    // stack.
                    Check(oa, ob);
                }
            }
        }

        static void Throw(string format, params object[] args)
        {
            Throw(String.Format(format, args));
        }

        static void Throw(string message)
        {
            throw new ArgumentException(message);
        }
    }
}
