using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace SolraRex
{
    /// <summary>
    /// Makes deep copies of object graphs. An object reached twice within one graph is copied
    /// once, so graphs that refer back to themselves copy too.
    /// </summary>
    public static class HCloner
    {
        public static T DeepCopy<T>(T source)
        {
            if (source == null) throw new ArgumentNullException("source");
            return (T)Copy(source, new ObjectIDGenerator(), new Dictionary<long, object>());
        }

        static object Copy(object source, ObjectIDGenerator ids, Dictionary<long, object> copies)
        {
            if (source == null) return null;
            // The runtime type decides, not the generic argument.
            Type t = source.GetType();
            // Immutable, so they are shared; a nullable arrives boxed as its value.
            if (t.IsPrimitive || t.IsEnum || source is string) return source;

            bool firstTime;
            long id = ids.GetId(source, out firstTime);
            if (!firstTime) return copies[id];

            if (t.IsArray)
            {
                var array = (Array)source;
                var arrayCopy = (Array)array.Clone();
                copies.Add(id, arrayCopy);
                var indices = new int[array.Rank];
                for (int i = 0; i < array.Length; i++)
                {
                    // Spells the running count i out as one index a dimension, the last fastest.
                    for (int d = array.Rank - 1, rest = i; d >= 0; rest /= array.GetLength(d), d--)
                        indices[d] = array.GetLowerBound(d) + rest % array.GetLength(d);
                    arrayCopy.SetValue(Copy(array.GetValue(indices), ids, copies), indices);
                }
                return arrayCopy;
            }

            object copy = FormatterServices.GetUninitializedObject(t);
            copies.Add(id, copy);
            // Private fields are declared per class, so every base class is walked too.
            for (Type type = t; type != null; type = type.BaseType)
            {
                var fields = type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                foreach (var field in fields)
                {
                    field.SetValue(copy, Copy(field.GetValue(source), ids, copies));
                }
            }
            return copy;
        }
    }
}
