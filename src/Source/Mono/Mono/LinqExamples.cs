/*
 * Compares LINQ written as extension-method chains with the same queries written in query syntax,
 * and shows flattening, joining and grouping over in-memory sandwich data. The static printResults
 * is also used by LinqToXml. It writes a blank line, then each item's ToString, so anonymous types
 * print as "{ word = ..., MidWord = ... }".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;

namespace CsharpTalk.Mono
{
    [TestFixture]
    public class LinqExamples
    {
        public class Sandwich
        {
            public string Name { get; set; }
            public int[] Categories { get; set; }
            public int Calories { get; set; }
        }

        public class SandwichCategory
        {
            public string Name { get; set; }
            public int Id{ get; set; }
        }

        public static void printResults<T>(IEnumerable<T> results)
        {
            Console.WriteLine();
            // Enumerating here is what actually runs the deferred queries passed in.
            foreach (var result in results) Console.WriteLine(result);
        }

        [Test]
        public void TestUsingExtensionMethods()
        {
            // Split with no arguments splits on whitespace, giving nine words.
            var words =
                "The big squeaky duck flew over the cookoo nest".Split();

            var projectionResults = words.Select(word => word);

            printResults(projectionResults);

            // The four-letter words are duck, flew, over and nest. Their MidWord values are "uc",
            // "le", "ve" and "es", so sorting by MidWord gives nest, flew, duck, over.
            // Substring(1, 2) needs at least three characters, and the length filter guarantees
            // four.
            var filterAndTransformResults =
                words.Where(delegate(string word)
                                {
                                    return word.Length == 4;
                                } // this is an anonymous method
                            )
                .Select(delegate(string word)
                            {
                                   return new {word, MidWord = word.Substring(1, 2)};
                               })
                .OrderBy(projectionValue => projectionValue.MidWord); // the anonymous type is the generated return type

            printResults(filterAndTransformResults);
        }

        [Test]
        public void TestUsingLINQ()
        {
            var words = "The big squeaky duck flew over the cookoo nest".Split();

            var projectionResults = from word in words
                                    select word;
            printResults(projectionResults);

            // "into" continues the query over the projected anonymous objects, so orderby can use
            // MidWord; the output is the same as the method-chain version.
            var filterAndTransformResults = from word in words
                                            where word.Length == 4
                                            select new {word, MidWord = word.Substring(1, 2)}
                                            into newValue
                                            orderby newValue.MidWord
                                            select newValue;

            printResults(filterAndTransformResults);
        }

        [Test]
        public void TestGroupingLinq()
        {
            var sandwichCategories = new[]
                                         {
                                             new SandwichCategory {Name = "Yummy", Id = 1},
                                             new SandwichCategory {Name = "Sleezie", Id = 2},
                                             new SandwichCategory {Name = "Funky", Id = 3},
                                             new SandwichCategory {Name = "Avocado!!!!", Id = 4}
                                             
                                         };
            var sandwiches = new[]
                                 {
                                     new Sandwich {Name = "Avocado", Categories = new[] {1, 2, 4}, Calories = 123},
                                     new Sandwich {Name = "Tuna", Categories = new[] {2}, Calories = 253},
                                    new Sandwich {Name = "BLT", Categories = new[] {2, 3}, Calories = 100},
                                    new Sandwich {Name = "Cheese", Categories = new[] {1, 2}, Calories = 500},
                                    new Sandwich {Name = "Margarito", Categories = new[] {1,3}, Calories = 10},
                                    new Sandwich {Name = "Omlette", Categories = new[] {2,3,1}, Calories = 252}
                                 };
            // SelectMany emits one pair per sandwich and category id, so Avocado yields three
            // pairs. Every id from 1 to 4 has a matching category, so Join drops no pairs. The
            // strict "> 100" removes Margarito (10) and BLT (100), leaving 9 pairs from Avocado,
            // Tuna, Cheese and Omlette.
            var results = 
                sandwiches.SelectMany(
                    sandwich => sandwich.Categories, (sandwich, sandwichCategory) =>
                    new
                      {
                        sandwich, sandwichCategory
                      }
                    )
                    .Join(sandwichCategories, a => a.sandwichCategory, category => category.Id,
                          (a, category) => new {a, category})
                .Where(a => a.a.sandwich.Calories > 100)
                .Select(a => new { sandwich = a.a.sandwich.Name, category = a.category.Name });
            printResults(results);


            // The query lambdas capture this variable, and the query runs only inside
            // printResults, so the value at that point is the one used.
            int minCalories = 50;

            // Only Margarito falls at or below 50 calories. Grouping uses the category object from
            // the array as the key, so pairs with the same id share a group. Sorted by name:
            // Avocado!!!! has 1 sandwich with average 123; Funky has BLT and Omlette, average 176;
            // Sleezie has 5 sandwiches, average 1228 / 5 = 245.6; Yummy has Avocado, Cheese and
            // Omlette, average 875 / 3 ≈ 291.67.
            var groupedResults = from sandwich in sandwiches
                                 from sandwichCategory in sandwich.Categories
                                 join category in sandwichCategories
                                     on sandwichCategory equals category.Id
                                 where sandwich.Calories > minCalories
                                 group sandwich by category into grouping
                                 orderby grouping.Key.Name
                                 select new {name = grouping.Key.Name, count = grouping.Count(), average = grouping.Average(p => p.Calories )};

            printResults(groupedResults);
        }
    }
}
