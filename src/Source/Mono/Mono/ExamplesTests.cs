/*
 * Runs each example with Console.Out redirected through Printed and compares the lines it prints
 * with the expected text. The two LINQ ordering tests share one expected array, so the
 * method-syntax and query-syntax examples must print identical output. The closure test cannot
 * know its random amounts in advance, so it reads them back from the output and recomputes each
 * remaining amount.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;

namespace CsharpTalk.Mono
{
    [TestFixture]
    public class ExamplesTests
    {
        /// <summary>
        /// The words one per line, then a blank line, then the four-letter words with their two
        /// middle letters, ordered by those letters: "es" &lt; "le" &lt; "uc" &lt; "ve".
        /// </summary>
        private static readonly string[] m_wordsThenFourLetterWordsByMiddle =
            {
                "", "The", "big", "squeaky", "duck", "flew", "over", "the", "cookoo", "nest",
                "",
                "{ word = nest, MidWord = es }",
                "{ word = flew, MidWord = le }",
                "{ word = duck, MidWord = uc }",
                "{ word = over, MidWord = ve }"
            };

        // The lines that the example prints, each without its line end.
        private static string[] Printed(Action example)
        {
            var printed = new StringWriter();
            var console = Console.Out;
            Console.SetOut(printed);
            try
            {
                example();
            }
            finally
            {
                // Restoring in finally means an exception from the example cannot leave later
                // tests writing into this buffer.
                Console.SetOut(console);
            }
            // Output that ends with a line break splits into a trailing empty string, and [..^1]
            // drops it, so "a\nb\n" yields ["a","b"].
            return printed.ToString().Split(Environment.NewLine)[..^1];
        }

        [Test]
        public void DelegatePrintsEachReactionAndTheSandwichLeft()
        {
            // Each reaction is followed by the amount left, and the digits are compared exactly as
            // the double prints by default.
            Assert.That(Printed(new Delegates().Delegate),
                        Is.EqualTo(new[]
                                       {
                                           "It's Kosher alright!", "AmountLeft:0.9",
                                           "No so hungry...", "AmountLeft:0.4545",
                                           "Yumm", "AmountLeft:0.004545000000000004",
                                           "Squeak", "AmountLeft:0"
                                       }));
        }

        [Test]
        public void ClosureConsumesTheAmountAsChangedSinceItWasCaptured()
        {
            var printed = Printed(new Delegates().Closure);

            // Ten lines are five pairs, with "Consuming random amount: x" at even indices and the
            // amount left at odd ones.
            Assert.That(printed, Has.Length.EqualTo(10));
            var amounts = printed.Where((line, i) => i % 2 == 0)
                                 .Select(line => double.Parse(line.Replace("Consuming random amount: ", "")))
                                 .ToArray();
            Assert.That(amounts, Is.Unique);
            double amountLeft = 1;
            for (int i = 0; i < 5; i++)
            {
                // Each step keeps amountLeft * (1 - amount), so amounts 0.5 then 0.2 expect
                // "AmountLeft:0.5" and then "AmountLeft:0.4". The doubles are matched through
                // their string form, so the product must be formed in the same order.
                amountLeft *= 1 - amounts[i];
                Assert.That(printed[2 * i + 1], Is.EqualTo("AmountLeft:" + amountLeft));
            }
        }

        [Test]
        public void LambdaFindsTheFourLetterWordAndThePalindromes()
        {
            Assert.That(Printed(new Lambda().Test),
                        Is.EqualTo(new[]
                                       {
                                           "first4LettersWord:boom",
                                           "Palindromic words:", "gag", "tattarrattat",
                                           "Longest Palindrome:tattarrattat"
                                       }));
        }

        [Test]
        public void ExpressionPrintsAsTheLambdaItWasBuiltFor()
        {
            // The expected text is the expression tree's ToString form, with parameter and body as
            // written in the lambda.
            Assert.That(Printed(new Lambda().TestExpression),
                        Is.EqualTo(new[] { "String representation of the expression: str => (str.Length == 5)" }));
        }

        [Test]
        public void MoqAnswersEachHostAsItsExpressionWasSetUp()
        {
            // The two setup expressions print before the answers "pong" and "gong". The final ""
            // survives Printed's trimming, so the example ends with a blank line.
            Assert.That(Printed(new Lambda().TestMoq),
                        Is.EqualTo(new[]
                                       {
                                           "String representation of the expression: foo => foo.Ping(\"google.com\")",
                                           "String representation of the expression: foo => foo.Ping(\"sun.com\")",
                                           "pong", "gong", ""
                                       }));
        }

        [Test]
        public void ExtensionMethodsOrderTheFourLetterWordsByTheirMiddle()
        {
            Assert.That(Printed(new LinqExamples().TestUsingExtensionMethods), Is.EqualTo(m_wordsThenFourLetterWordsByMiddle));
        }

        [Test]
        public void QuerySyntaxOrdersTheFourLetterWordsByTheirMiddle()
        {
            Assert.That(Printed(new LinqExamples().TestUsingLINQ), Is.EqualTo(m_wordsThenFourLetterWordsByMiddle));
        }

        [Test]
        public void GroupingJoinsSandwichesToCategoriesAndAveragesTheirCalories()
        {
            // The first block lists the sandwich–category pairs of a join. The second groups those
            // pairs by category name, in alphabetical order, with the count and mean calories, so
            // Sleezie has five pairs averaging 245.6.
            Assert.That(Printed(new LinqExamples().TestGroupingLinq),
                        Is.EqualTo(new[]
                                       {
                                           "",
                                           "{ sandwich = Avocado, category = Yummy }",
                                           "{ sandwich = Avocado, category = Sleezie }",
                                           "{ sandwich = Avocado, category = Avocado!!!! }",
                                           "{ sandwich = Tuna, category = Sleezie }",
                                           "{ sandwich = Cheese, category = Yummy }",
                                           "{ sandwich = Cheese, category = Sleezie }",
                                           "{ sandwich = Omlette, category = Sleezie }",
                                           "{ sandwich = Omlette, category = Funky }",
                                           "{ sandwich = Omlette, category = Yummy }",
                                           "",
                                           "{ name = Avocado!!!!, count = 1, average = 123 }",
                                           "{ name = Funky, count = 2, average = 176 }",
                                           "{ name = Sleezie, count = 5, average = 245.6 }",
                                           "{ name = Yummy, count = 3, average = 291.6666666666667 }"
                                       }));
        }

        [Test]
        public void LinqToXmlGivesTheHandToolsOnly()
        {
            // Only Hammer, Rasp and Saw are expected, in that order, after a leading blank line.
            Assert.That(Printed(new LinqToXml().TestCase), Is.EqualTo(new[] { "", "Hammer", "Rasp", "Saw" }));
        }
    }
}
