/*
 * Shows lambdas used both as delegates and as expression trees. The first test filters a word list
 * with lambdas. The second builds str.Length == 5 by hand and compiles it. The third builds Moq
 * setup expressions by hand, each calling an interface method with a fixed argument, and prints
 * what the mock returns for matching and non-matching hosts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NUnit.Framework;
using Moq;

namespace CsharpTalk.Mono
{
    [TestFixture]
    public class Lambda
    {
        [Test]
        public void Test()
        {
            var words = new List<string> { "bla", "boom", "gag", "jam", "tattarrattat" };

            // First throws InvalidOperationException when no element matches; here "boom" is the
            // first four-letter word.
            string first4LettersWord = words.First(s=>s.Length==4);

            Console.WriteLine("first4LettersWord:" + first4LettersWord);
            
            // Compares a word with its own characters reversed. "gag" and "tattarrattat" match;
            // "boom" does not, because it reverses to "moob".
            Func<string, bool> isPalindome = (a) => a == new string(a.Reverse().ToArray());

            // Where is deferred, so the predicate runs only when ToList enumerates the results.
            var palindromeWords = words.Where(isPalindome);

            Console.WriteLine("Palindromic words:");
            palindromeWords.ToList().ForEach(s=>Console.WriteLine(s));

            // OrderBy sorts ascending by length, so Last returns the longest palindrome,
            // "tattarrattat". Last throws if no word is a palindrome.
            string longestPalindromeWord = words.Where(isPalindome).OrderBy(s => s.Length).Last();

            Console.WriteLine("Longest Palindrome:" + longestPalindromeWord);
        }

        [Test]
        public void TestExpression()
        {
            Predicate<string> lambdaDelegate = str => str.Length == 5;

            // The same ParameterExpression instance must appear in both the body and the lambda's
            // parameter list; if they were separate instances, the body would refer to an unbound
            // parameter and Compile would fail.
            ParameterExpression param = Expression.Parameter(typeof(string), "str");
            
            Expression<Predicate<string>> expression = 
                Expression.Lambda<Predicate<string>>( //                 <- This is an expression (of a delegate)
                    Expression.Equal(                 //     == Comparison
                        Expression.Property(          //         Property
                            param,                    //                   "str" <-+
                            typeof(string).           //                so i can call "Length" property
                            GetMethod("get_Length")), //                         | getter of "Length" property
                    Expression.Constant(5)),          //         to the constant 5
                    param                             //       str            <- str to compare (defined above with Expression.Parameter() )
                );                                    //      "(str.Length == 5)"

            Console.WriteLine("String representation of the expression: " + expression);

            // Both this call and the compiled tree return true for "Fiver"; the results are not
            // used.
            lambdaDelegate("Fiver");

            // Compile turns the tree into an executable delegate at runtime, and the returned
            // delegate is invoked immediately.
            expression.Compile()("Fiver");
        }

        public interface IFoo
        {
            string Ping(string host);
        }

        [Test]
        public void TestMoq()
        {
            var fooParmeter = Expression.Parameter(typeof (IFoo), "foo");

            Expression<Func<IFoo, string>> lambda1 = foo => foo.Ping("google.com");
            
            Expression<Func<IFoo, string>> lambda2 = Expression.Lambda<Func<IFoo, string>>(
                Expression.Call(fooParmeter, //                                  foo.Ping("host")
                            typeof(IFoo).GetMethod("Ping", new []{ typeof(string)}),//       define which method "Ping" to call (with the param)
                            Expression.Constant("google.com")), //                         the vaule of the host parameter is "google.com"
                fooParmeter);


            Console.WriteLine("String representation of the expression: " + lambda2);




            // Each tree binds its own parameter, mirroring the pattern used for lambda2.
            var fooParmeter2 = Expression.Parameter(typeof(IFoo), "foo");

            Expression<Func<IFoo, string>> lambda3 = Expression.Lambda<Func<IFoo, string>>(
                Expression.Call(fooParmeter2, //                                  foo.Ping("host")
                            typeof(IFoo).GetMethod("Ping", new[] { typeof(string) }),//       define which method "Ping" to call (with the param)
                            Expression.Constant("sun.com")), //                         the vaule of the host parameter is "sun.com"
                fooParmeter2);


            Console.WriteLine("String representation of the expression: " + lambda3);



            Mock<IFoo> mockFoo = new Mock<IFoo>();

            // Moq matches the constant argument inside the expression, so this setup answers only
            // Ping("google.com").
            mockFoo.Setup(lambda2).Returns("pong"); // I expect this call (example: foo.Ping("host"))....will return "pong"

            mockFoo.Setup(lambda3).Returns("gong");

            IFoo foo = mockFoo.Object;

            // Prints "pong", then "gong" on the next line, because each host matches its own
            // setup.
            Console.WriteLine(foo.Ping("google.com"));
            Console.WriteLine(foo.Ping("sun.com"));
            // No setup matches "msft.com", so the mock falls back to its default value for string
            // instead of throwing.
            Console.WriteLine(foo.Ping("msft.com"));
        }
    }
}
