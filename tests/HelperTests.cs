using org.quanora.helper;
using Xunit;

namespace Tests
{
    public class Item
    {
        public int id;
        public string name;
    }

    public class XmlObjectHelperTests
    {
        [Fact]
        public void ObjectsWrittenToXmlAreReadBack()
        {
            string xml = XmlObjectHelper.objectsToXml(new object[] { new Item { id = 7, name = "词典" }, new Item { id = 8, name = "a<b>&c" } });
            object[] back = XmlObjectHelper.xmlToObjects(xml, typeof(Item));
            Assert.Equal(2, back.Length);
            Assert.Equal(7, ((Item)back[0]).id);
            Assert.Equal("词典", ((Item)back[0]).name);
            Assert.Equal("a<b>&c", ((Item)back[1]).name);
        }
    }
}
