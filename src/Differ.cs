using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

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
            Check(a, b, new ObjectIDGenerator(), new HashSet<Tuple<long, long>>());
        }

        static void Check(object a, object b, ObjectIDGenerator ids, HashSet<Tuple<long, long>> pairs)
        {
            if (a == null && b == null) return;

            // If only one side is null this throws NullReferenceException, so such cases still
            // fail as errors.
            Type t = a.GetType();
            Type t2 = b.GetType();
            if (t != t2) Throw("Types are not same, type(1)={0}, types(2)={1}", t.ToString(), t2.ToString());

            // Primitives and enums are compared with Equals. Other structs, nullables' values
            // included, are walked field by field like classes, so the references they hold are
            // checked too.
            if (t.IsPrimitive || t.IsEnum)
            {
                // we are deleting nullity
                if (!a.Equals(b)) Throw("Value type not same!");
            }
            else if (a is string)
            {
                if (((string)a) != ((string)b)) Throw("Value diff");
            }
            else
            {
                // Any reference-type node shared by the two graphs counts as a failure, because a
                // deep copy must share none.
                if (Object.ReferenceEquals(a, b)) Throw("Reference equals");
                // A pair met again is already being compared, so self-referencing graphs end here.
                bool firstTime;
                if (!pairs.Add(Tuple.Create(ids.GetId(a, out firstTime), ids.GetId(b, out firstTime)))) return;
                // Arrays hold their elements outside any field, so they are compared one by one.
                var arrayA = a as Array;
                if (arrayA != null)
                {
                    if (arrayA.Length != ((Array)b).Length) Throw("Array length not same!");
                    var elementsB = ((Array)b).GetEnumerator();
                    foreach (var element in arrayA)
                    {
                        elementsB.MoveNext();
                        Check(element, elementsB.Current, ids, pairs);
                    }
                }
                // Private fields are declared per class, so every base class is walked too.
                for (Type type = t; type != null; type = type.BaseType)
                {
                    var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                    foreach (var field in fields)
                    {
                        var oa = field.GetValue(a);
                        var ob = field.GetValue(b);
                        Check(oa, ob, ids, pairs);
                    }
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
