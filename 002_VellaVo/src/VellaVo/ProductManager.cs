using System;
using System.Collections.Generic;
using System.Linq;
using Enums = VellaVo.Enums;
using System.Xml.Linq;

namespace VellaVo
{
    /// <summary>
    /// Class that loads and finds products
    /// </summary>
    static class ProductManager
    {
        #region ATTRIBUTES

        /// <summary>
        /// dictionary containing all products
        /// </summary>
        static SortedDictionary<int, SProductInfo> s_dicProducts;
        #endregion

        #region STRUCTS

        /// <summary>
        /// Struct for product information
        /// </summary>
        public struct SProductInfo
        {
            public int m_iID;
            public String m_strName;
            public int m_iAmount;
            public String m_strDescription;
            public String m_strPrice;
            public Enums.ResourceTypes? m_eResourceType;
        }

        #endregion

        #region INIT METHODS

        /// <summary>
        /// Create the product dictionary
        /// </summary>
        static ProductManager()
        {
            // Keys are product IDs, kept sorted, so GetProducts always returns products in
            // ascending ID order.
            s_dicProducts = new SortedDictionary<int, SProductInfo>();
        }

        /// <summary>
        /// Execute init musst be called before any other method
        /// </summary>
        public static void Init()
        {
            // LoadProducts clears the dictionary first. Calling Init again drops any changes made
            // by UpdateSAI or TranslateProductNames.
            LoadProducts("data/products.xml");
        }

        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Update the products from the SAI packages
        /// </summary>
        public static void UpdateSAI()
        {
            SAIManager.UpdatePackages();

            HashSet<String> hsUpdatedPackages = new HashSet<string>();

            for (int i = 0; i < SAIManager.GetNumPackages(); ++i)
            {
                SAIManager.SPackage sSaiPackage = new SAIManager.SPackage();
                if (SAIManager.GetPackage(i, ref sSaiPackage))
                {
                    SProductInfo clProduct = new SProductInfo();
                    // Only products already loaded from products.xml are updated, because
                    // SetProduct never adds. Int32.Parse throws on a package ID or credit that is
                    // not numeric.
                    if (GetProductInfo(Int32.Parse(sSaiPackage.m_strPackageId), out clProduct))
                    {
                        clProduct.m_iAmount = Int32.Parse(sSaiPackage.m_strCredit);
                        clProduct.m_eResourceType = sSaiPackage.m_eResourceType;

                        SetProduct(clProduct.m_iID, clProduct);

                        hsUpdatedPackages.Add(sSaiPackage.m_strPackageId);
                    }
                }
            }

            // remove products not longer available
            if (SAIManager.GetNumPackages() > 0)
            {
                List<int> lstKeys = new List<int>();
                foreach (int iProductId in s_dicProducts.Keys)
                {
                    string strProductId = iProductId.ToString();
                    // The comparison uses the decimal form of each key, so a package counts only
                    // if its ID string has that exact form.
                    if (!hsUpdatedPackages.Contains(strProductId))
                    {
                        lstKeys.Add(iProductId);
                    }
                }
                foreach (int iProductId in lstKeys)
                {
                    s_dicProducts.Remove(iProductId);
                }
            }
        }

        /// <summary>
        /// Returns all products as an array
        /// </summary>
        /// <returns>Array with all products</returns>
        public static SProductInfo[] GetProducts()
        {
            // Returns null rather than an empty array when no products exist, so callers must
            // check.
            if(s_dicProducts.Values.Count == 0) 
            {
                return null;
            }

            SProductInfo[] sProductInfos = new SProductInfo[s_dicProducts.Values.Count];
            // The structs are copied in ascending key order. Edits to the array do not reach the
            // dictionary.
            s_dicProducts.Values.CopyTo(sProductInfos, 0);

            return sProductInfos;
        }

        /// <summary>
        /// Gets a product 
        /// </summary>
        /// <param name="iProductID">ID of the product, which product info should be returned ( Enums.ERubiesPacket )</param>
        /// <param name="sProductInfo">Product info</param>
        /// <returns>Found product</returns>
        public static bool GetProductInfo(int iProductID, out SProductInfo sProductInfo)
        {
            // When the ID is missing, the out value is the default struct and the result is false.
            return s_dicProducts.TryGetValue(iProductID, out sProductInfo);
        }

        /// <summary>
        /// Gets a product 
        /// </summary>
        /// <param name="iProductID">ID of the product, which product info should be returned</param>
        /// <param name="sProductInfo">Will be set to the product info if found</param>
        /// <returns>Found product</returns>
        public static bool GetProduct(int iProductID, ref SProductInfo sProductInfo)
        {
            // If the ID is not found, the ref argument is left unchanged.
            if (s_dicProducts.ContainsKey(iProductID))
            {
                sProductInfo = s_dicProducts[iProductID];
                return true;
            }

            return false;
        }

        /// <summary>
        /// sets a product 
        /// </summary>
        /// <param name="iProductID">ID of the product, which product info should be set</param>
        /// <param name="sProductInfo">product data</param>
        public static void SetProduct(int iProductID, SProductInfo sProductInfo)
        {
            // Unknown IDs are ignored, so this never adds a product.
            if (s_dicProducts.ContainsKey(iProductID))
            {
                s_dicProducts[iProductID] = sProductInfo;
            }
        }

        public static void TranslateProductNames()
        {
            // The keys are snapshotted because writing through the indexer while enumerating Keys
            // would invalidate the enumerator. SProductInfo is a struct, so the changed copy must
            // be written back.
            foreach (int iKey in s_dicProducts.Keys.ToList())
            {
                SProductInfo sInfo = s_dicProducts[iKey];
                sInfo.m_strName = Translations.GetString("IDS_PRODUCT_NAME_" + sInfo.m_iID.ToString());
                s_dicProducts[iKey] = sInfo;
            }
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Loads the product from a xml file to the s_dicProducts dictionary
        /// </summary>
        /// <param name="strFilePath">filepath to the xml file</param>
        private static void LoadProducts(String strFilePath)
        {
            s_dicProducts.Clear();

            XDocument clXDoc = Utilities.LoadXMLFromAssets(strFilePath);
            XElement xePackages = clXDoc.Element("products");
            // A missing <products> root leaves the dictionary empty and raises no error.
            if (xePackages == null)
            {
                return;
            }

            IEnumerable<XElement> xeProducts = xePackages.Elements("product");
            foreach (var clProduct in xeProducts)
            {
                AddProduct(clProduct);
            }
        }

        /// <summary>
        /// Adds a product to the items dictionary
        /// </summary>
        /// <param name="clProductItem">Product Xelement as read from the xml file</param>
        private static void AddProduct(XElement clProductItem)
        {
            SProductInfo sItem = new SProductInfo();

            var xeId = clProductItem.Element("id");
            if (xeId == null)
            {
                // A missing element throws. Products added before the faulty one stay in the
                // dictionary.
                throw new Exception("Can't find <id>-element for product in products.xml");
            }
            sItem.m_iID = Int32.Parse(xeId.Value);
            sItem.m_strName = Translations.GetString("IDS_PRODUCT_NAME_" + sItem.m_iID.ToString());

            var xeAmount = clProductItem.Element("amount");
            if (xeAmount == null)
            {
                throw new Exception("Can't find <amount>-element for product in products.xml");
            }
            sItem.m_iAmount = Int32.Parse(xeAmount.Value);

            var xeDescription = clProductItem.Element("description");
            if (xeDescription == null)
            {
                throw new Exception("Can't find <description>-element for product in products.xml");
            }
            sItem.m_strDescription = xeDescription.Value;

            var xePrice = clProductItem.Element("price");
            if (xePrice == null)
            {
                throw new Exception("Can't find <price>-element for product in products.xml");
            }
            sItem.m_strPrice = xePrice.Value;

            // Only UpdateSAI sets the resource type.
            sItem.m_eResourceType = null;

            // Add throws on a duplicate ID in the file.
            s_dicProducts.Add(sItem.m_iID, sItem);
        }
        #endregion

    }
}
