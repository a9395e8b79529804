using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SolraRex
{
    /// <summary>
    /// Copies a list of StringBuilders made from the command line, checks the copy with Differ,
    /// then changes the copy to show that the original stays as it was.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: mono Example.exe word [word ...]");
                return;
            }

            List<StringBuilder> original = args.Select(word => new StringBuilder(word)).ToList();
            var copy = HCloner.DeepCopy<List<StringBuilder>>(original);
            Differ.Check(original, copy);
            Console.WriteLine("The copy matches the original.");

            foreach (var sb in copy)
            {
                sb.Append("!");
            }
            copy.Add(new StringBuilder("more"));
            Console.WriteLine("original: " + String.Join(" ", original));
            Console.WriteLine("copy:     " + String.Join(" ", copy));

            try
            {
                Differ.Check(original, copy);
            }
            catch (ArgumentException e)
            {
                Console.WriteLine("Differ: " + e.Message);
            }
        }
    }
}
