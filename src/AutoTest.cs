/*
 * Finds the types in the executing assembly marked with HClonerTestObjectAttribute, creates one
 * instance of each, deep-copies it with HCloner and has Differ.Check compare original and copy. A
 * second test does the same for a fixed set of framework values. Differ throws ArgumentException
 * on any mismatch or shared reference, which fails the test.
 */
using SolraRex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using NUnit.Framework;
using System.Diagnostics;

namespace SolraRex
{
    [TestFixture]
    public class AutoTest
    {
        [Test]
        public void ProcessTestObjects()
        {
            List<object> objectsToDiff = new List<object>();
            
            Type[] alltypes = Assembly.GetExecutingAssembly().GetTypes();
            foreach (Type t in alltypes)
            {
                // Passing false skips inherited attributes, so a subclass of a marked class is
                // included only if it is marked itself.
                object[] attrs = t.GetCustomAttributes(typeof(HClonerTestObjectAttribute), false);
                if (attrs.Length>0)
                {
                    // CreateInstance needs a public parameterless constructor; a marked type
                    // without one throws and fails the whole test.
                    object o = Activator.CreateInstance(t);
                    objectsToDiff.Add(o);
                }
            }

            Debug.WriteLine("AutoTest + objects to diff :" + objectsToDiff.Count);
            foreach (var o in objectsToDiff)
            {
                // The copy is requested as object, so whatever DeepCopy does for the object type
                // parameter is what is checked here.
                var clone = HCloner.DeepCopy<object>(o);
                Differ.Check(o, clone);
            }
        }

        [Test]
        public void ProcessCLSObjects()
        {
            CheckCLSType<int>(0);
            CheckCLSType<int>(6);
            // Differ compares strings by value only, so returning the same string instance still
            // passes.
            CheckCLSType<string>("abba");
            CheckCLSType<long[]> (new long[] { 435343, 54634, 4356546 });
            // An empty nested list checks that the list's internal storage is copied even with
            // nothing in it.
            CheckCLSType<List<List<List<int>>>>(new List<List<List<int>>>());
            Dictionary<string, int> dict = new Dictionary<string, int>();
            dict.Add("a", 1);
            CheckCLSType<Dictionary<string, int>>(dict);
            // Its entries are structs that hold references, which must be copied and checked too.
            CheckCLSType<Dictionary<string, StringBuilder>>(new Dictionary<string, StringBuilder> { { "a", new StringBuilder() } });
            // The exception's state sits in private fields of its base classes, which Differ
            // reaches by walking each base type.
            CheckCLSType<ArgumentNullException>(new ArgumentNullException());
        }

        void CheckCLSType<T>(T obj)
        {
            var res = HCloner.DeepCopy<T>(obj);
            Differ.Check(obj, res);
        }
    }
}
