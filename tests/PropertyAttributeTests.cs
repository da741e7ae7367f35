/*
 * Checks the PropertyAttribute constructor overloads used on Annotated. For each property it reads
 * the attribute back by reflection and compares ReadOnly, IsSimple, Category and Order with one
 * row of expected values.
 */
namespace PrireNor.PM.Common.Tests
{
    using Xunit;

    public class PropertyAttributeTests
    {
        private class Annotated
        {
            [Property]
            public int Plain { get; set; }

            [Property("General")]
            public int Categorized { get; set; }

            [Property(true)]
            public int ReadOnly { get; set; }

            [Property(true, "General")]
            public int ReadOnlyCategorized { get; set; }

            [Property(true, false)]
            public int NotSimple { get; set; }

            [Property(true, false, "General")]
            public int NotSimpleCategorized { get; set; }

            [Property(true, "General", Order = 3)]
            public int Ordered { get; set; }
        }

        /// <summary>
        /// The rows show the defaults: without a read-only argument Category stays null, but with
        /// one it becomes empty; IsSimple equals ReadOnly unless passed; Order is 0 unless set by
        /// name.
        /// </summary>
        [Theory]
        [InlineData("Plain", false, false, null, 0)]
        [InlineData("Categorized", false, false, "General", 0)]
        [InlineData("ReadOnly", true, true, "", 0)]
        [InlineData("ReadOnlyCategorized", true, true, "General", 0)]
        [InlineData("NotSimple", true, false, "", 0)]
        [InlineData("NotSimpleCategorized", true, false, "General", 0)]
        [InlineData("Ordered", true, true, "General", 3)]
        public void OverloadsGiveTheirDefaults(string property, bool readOnly, bool isSimple, string category, int order)
        {
            // The [0] index assumes the property carries a PropertyAttribute, and inherit false
            // reads only attributes declared on the property itself.
            PropertyAttribute attribute = (PropertyAttribute)typeof(Annotated).GetProperty(property).GetCustomAttributes(typeof(PropertyAttribute), false)[0];
            Assert.Equal(readOnly, attribute.ReadOnly);
            Assert.Equal(isSimple, attribute.IsSimple);
            Assert.Equal(category, attribute.Category);
            Assert.Equal(order, attribute.Order);
        }
    }
}
