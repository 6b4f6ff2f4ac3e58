/*
 * Demonstrates delegates. A Sandwich hands itself to a ConsumeAmountOfSandwich callback, which
 * returns the fraction of the sandwich to eat, and the sandwich then shrinks its remaining amount
 * by that fraction. SandwichConsumer supplies two instance methods that match the delegate, and
 * the tests pass either these methods or an anonymous method that closes over a local variable.
 */
using System;
using NUnit.Framework;

namespace CsharpTalk.Mono
{
    public class Sandwich
    {
        public double AmountLeft = 1;

        public void PassToSandwichConsumer(ConsumeAmountOfSandwich sandwichConsumer)
        {
            var amountToConsume = sandwichConsumer(this);
            // The fraction applies to what is left, not to the whole sandwich. Starting at 1,
            // eating .1 leaves .9. A fraction of 1 leaves 0, and a fraction above 1 makes the
            // amount negative.
            AmountLeft *= 1 - amountToConsume;

            Console.WriteLine("AmountLeft:" + AmountLeft);
        }
    }

    public delegate double ConsumeAmountOfSandwich(Sandwich sandwich);


    public class SandwichConsumer
    {
        private readonly double amountToConsume;
        private readonly string reaction;

        public SandwichConsumer(double amountToConsume, string reaction)
        {
            this.amountToConsume = amountToConsume;
            this.reaction = reaction;
        }

        public double Consume(Sandwich sandwich)
        {
            Console.WriteLine(reaction);
            return amountToConsume;
        }
		
		public double ConsumeHalfHeartedly(Sandwich sandwich)
		{
		    Console.WriteLine("No so hungry...");
		    // Eats half of the configured fraction, so .99 becomes .495.
		    return amountToConsume*.5;
		}
    }

    [TestFixture]
    class Delegates
    {
        [Test]
        public void Delegate()
        {
            var sandwich = new Sandwich();

            var weirdSandwichConsumer = new SandwichConsumer(.1,"It's Kosher alright!");
            
			var hungrySandwichConsumer = new SandwichConsumer(.99,"Yumm");

            var actionHungrySandwichConsumer = new SandwichConsumer(1,"Squeak");

            sandwich.PassToSandwichConsumer(weirdSandwichConsumer.Consume);
            
			// After the first call .9 is left, and this call eats .495 of it, leaving .9 * .505 =
			// .4545.
			sandwich.PassToSandwichConsumer(hungrySandwichConsumer.ConsumeHalfHeartedly);
				
			// Eating .99 of .4545 leaves about .004545; the next consumer's fraction of 1 then
			// leaves 0.
			sandwich.PassToSandwichConsumer(hungrySandwichConsumer.Consume);


            sandwich.PassToSandwichConsumer(actionHungrySandwichConsumer.Consume);
        }

        [Test]
        public void Closure()
        {
            var sandwich = new Sandwich();
            var random = new Random();

            double amount = 0;

            // The anonymous method captures the variable amount, not its current value, so each
            // call reads whatever the loop assigned last.
            ConsumeAmountOfSandwich consumer = delegate { Console.WriteLine("Consuming random amount: " + amount); return amount; };

            for (int i = 0; i < 5; i++)
            {
                amount = random.NextDouble();
                sandwich.PassToSandwichConsumer(consumer);
            }
        }
    }
}
