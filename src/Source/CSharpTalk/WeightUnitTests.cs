/*
 * Runs the weight-unit example with console output captured and compares the four printed
 * conversions line by line. It also checks that an unknown unit name throws KeyNotFoundException,
 * both when converting an int and when converting an existing weight.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;

namespace CSharpTalk
{
    [TestFixture]
    public class WeightUnitTests
    {
        [Test]
        public void ExtensionMethodPrintsTheConvertedWeights()
        {
            var printed = new StringWriter();
            var console = Console.Out;
            // Output goes to a StringWriter so it can be compared, and the finally puts the
            // original writer back even if the example throws.
            Console.SetOut(printed);
            try
            {
                new ExtensionMethod().TestWeightUnitExtension();
            }
            finally
            {
                Console.SetOut(console);
            }

            // Splitting after the last line break leaves an empty string, which is why the
            // expected array ends with "".
            Assert.That(printed.ToString().Split(Environment.NewLine),
                        Is.EqualTo(new[]
                                       {
                                           "2.20462262 Pound",
                                           "0.4535923703803783 Kilogram",
                                           "210.00000038101757 Pound",
                                           "210.00000038101757 Pound",
                                           ""
                                       }));
        }

        [Test]
        public void AnUnknownUnitIsNotFound()
        {
            Assert.Throws<KeyNotFoundException>(() => 1.ToWeight("Ounce"));
            Assert.Throws<KeyNotFoundException>(() => 1.Kilograms().To("Ounce"));
        }
    }
}
