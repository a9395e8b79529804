/*
 * Marker attribute; AutoTest deep-copy checks every class carrying it.
 */
using System;

namespace SolraRex
{
    public class HClonerTestObjectAttribute : Attribute
    {
    }
}
