/*
 * Converts weights between named units by first turning the given amount into kilograms, then
 * scaling that to the requested unit when To is called. The integer extension methods are
 * shortcuts that build a WeightUnit, and the NUnit fixture prints a few sample conversions. Unit
 * names are dictionary keys, so an unknown or misspelled name throws KeyNotFoundException in
 * either the constructor or To.
 */
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace CSharpTalk
{
    public class WeightUnit
    {
        /// <summary>
        /// Each value is how many of that unit make one kilogram, for example 2.20462262 pounds per
        /// kilogram.
        /// </summary>
        private readonly Dictionary<string, double> m_kgInUnits = new Dictionary<string, double>
                                                                      {
                                                                          {"Kilogram", 1},
                                                                          {"Pound", 2.20462262},
                                                                          {"Stone", 0.157473044}
                                                                      };

        private double AmountInKg { get; set; }

        public WeightUnit(double amount, string unitType)
        {
            var kilogramDivider = m_kgInUnits[unitType];

            // Dividing by units-per-kilogram gives kilograms, so 15 Stone / 0.157473044 ≈ 95.25
            // kg.
            AmountInKg = amount/kilogramDivider;
        }

        public string To(string otherUnit)
        {
            // Multiplying by the target unit's per-kilogram factor reverses the step: 95.25 kg *
            // 2.20462262 ≈ 210, printed as "210 Pound" with full double precision.
            return (AmountInKg * m_kgInUnits[otherUnit]) + " " + otherUnit;
        }
    }

    public static class WeightUnitExtensions
    {
        public static WeightUnit Kilograms(this int kilograms)
        {
            return new WeightUnit(kilograms, "Kilogram");
        }

        public static WeightUnit ToWeight(this int amount, string unitType)
        {
            return new WeightUnit(amount, unitType);
        }
    }

    [TestFixture]
    public class ExtensionMethod
    {
        [Test]
        public void TestWeightUnitExtension()
        {
            Console.WriteLine(1.Kilograms().To("Pound"));
            Console.WriteLine(1.ToWeight("Pound").To("Kilogram"));
            Console.WriteLine(15.ToWeight("Stone").To("Pound"));
            Console.WriteLine(15.ToWeight("Stone").To("Pound"));
        }
    }
}
