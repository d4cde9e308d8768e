/*
 * Checks that ProductManager, once Utilities has an AssetManager, offers one product per
 * ERubiesPacket value in enum order, each with an amount, a price and no resource type, and that
 * GetProduct fills a translated name for a known id and returns false for id 1.
 */
using System;
using System.Linq;
using Android.Content.Res;
using Xunit;

namespace VellaVo.Tests.Content
{
    public class ContentProductTests
    {
        [Fact]
        public void ProductsShippedWithTheGameAreTheRubiesPackets()
        {
            Utilities.Init(new AssetManager());
            ProductManager.Init();

            ProductManager.SProductInfo[] arProducts = ProductManager.GetProducts();
            Assert.Equal(Enum.GetValues<Enums.ERubiesPacket>().Select(e => (int)e), arProducts.Select(s => s.m_iID));
            Assert.All(arProducts, s => Assert.True(s.m_iAmount > 0 && s.m_strPrice != "" && s.m_eResourceType == null));

            ProductManager.SProductInfo sInfo = new ProductManager.SProductInfo();
            Assert.True(ProductManager.GetProduct((int)Enums.ERubiesPacket.PACKET_A, ref sInfo));
            Assert.Equal(Translations.GetString("IDS_PRODUCT_NAME_1001"), sInfo.m_strName);
            // The name must differ from the id, so a text that comes back as its own id fails.
            Assert.NotEqual("IDS_PRODUCT_NAME_1001", sInfo.m_strName);
            Assert.False(ProductManager.GetProduct(1, ref sInfo));
        }
    }
}
