/*
 * Parses an inline XML tree and uses LINQ to XML to collect the text of handtool elements that sit
 * inside the root's child elements, then prints them with LinqExamples.printResults.
 */
using System.Linq;
using NUnit.Framework;
using System.Xml.Linq;

namespace CsharpTalk.Mono
{
    [TestFixture]
    public class LinqToXml
    {
        [Test]
        public void TestCase()
        {
            var tree = XElement.Parse(
                    @"<bench>
				  <toolbox>
				    <handtool>Hammer</handtool>
				    <handtool>Rasp</handtool>
				  </toolbox>
				  <toolbox>
				    <handtool>Saw</handtool>
				    <powertool>Nailgun</powertool>
				  </toolbox>
				  <!--Be careful with the nailgun-->
				</bench>");


            // Elements() returns child elements only, so the XML comment under bench is skipped.
            // The name filter compares XName with a string through implicit conversion, and it
            // drops Nailgun, which is a powertool. The output is Hammer, Rasp and Saw.
            var results = tree.Elements()                                           // toolbox elements
                .SelectMany(toolbox => toolbox.Elements(),                          // all elements inside toolboxes
                            (toolbox, tool) => new { toolbox, tool})                        // pair toolbox with inner element,
                .Where(a => a.tool.Name == "handtool")                              // that are hand-tools
                .Select(a => a.tool.Value);                                         // and just give me their values

            LinqExamples.printResults(results);
        }
    }
}
