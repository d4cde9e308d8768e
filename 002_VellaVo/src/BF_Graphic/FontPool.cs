/*
 * Maps integer font IDs to font asset names, each tagged with a scale factor, and loads the best
 * match through a shared ContentManager. Init must run first, because it creates the static
 * dictionary that AddFont fills and that Load, and through it GetLineSpacing, reads. AddFont keeps
 * each ID's list in ascending scale order, so GetFont can pick the smallest registered scale that
 * is at least the requested one, or the largest one when none is. All state is static and shared
 * by every caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace BF_Graphic
{
    /// <summary>
    /// Pairs a font ID with the scale the caller wants; FontPool uses that scale to choose among
    /// the assets registered under the ID, with 1.0 as the default.
    /// </summary>
    struct FontID
    {
        public int m_iFontID;
        public float m_fScaleFactor;

        public FontID(int iFontID, float fScaleFactor = 1.0f)
        {
            m_iFontID = iFontID;
            m_fScaleFactor = fScaleFactor;
        }

        // font name of another port, as the id of the font MiramagiaGame.InitFontPool registers
        public static class EFont
        {
            public const int FONT_ARIAL_BLACK_12_BORDER_YELLOW = VellaVo.FontIndex.FREE_SANS_SMALL_BOLD;
        }
    }

    class FontPool
    {
        /// <summary>
        /// One list per font ID, kept in ascending scale order by the private AddFont; null until
        /// Init runs.
        /// </summary>
        private static Dictionary<int, List<SFont>> m_clFonts;

        private static ContentManager m_clContent;

        public static void Init(ContentManager clContent)
        {
            // A second Init keeps the fonts already registered and only replaces the content
            // manager.
            if (m_clFonts == null)
            {
                m_clFonts = new Dictionary<int, List<SFont>>();
            }
            m_clContent = clContent;
        }

        public static void AddFont(FontID sFont, string strFont)
        {
            List<SFont> clPreloadedList = null;

            // A font registered under an existing ID joins that ID's list; a new ID gets a fresh
            // list holding just this entry.
            if (m_clFonts.TryGetValue(sFont.m_iFontID, out clPreloadedList) == true)
            {
                AddFont(clPreloadedList, sFont.m_fScaleFactor, strFont);
            }
            else
            {
                clPreloadedList = new List<SFont>();
                AddFont(clPreloadedList, sFont.m_fScaleFactor, strFont);

                m_clFonts.Add(sFont.m_iFontID, clPreloadedList);
            }
        }

        public static SpriteFont Load(FontID sFont)
        {
            List<SFont> clPreloadedList = null;
            // An ID that was never registered gives null rather than an exception.
            if (m_clFonts.TryGetValue(sFont.m_iFontID, out clPreloadedList) == true)
            {
                string strFont = GetFont(clPreloadedList, sFont.m_fScaleFactor);

                return m_clContent.Load<SpriteFont>(strFont);
            }

            return null;
        }

        public static int GetLineSpacing(FontID sFont)
        {
            int iLineSpace = 0;

            SpriteFont cSpriteFont = Load(sFont);
            // An unknown ID gives a line spacing of 0.
            if (cSpriteFont != null)
            {
                iLineSpace = cSpriteFont.LineSpacing;
            }


            return iLineSpace;
        }

        // private methods

        static void AddFont(List<SFont> clFontList, float fScaleFactor, string strFont)
        {
            // Inserts in ascending scale order. A scale equal to one already in the list matches
            // no branch, so the asset registered first for that scale is kept and the new one is
            // dropped.
            switch (clFontList.Count)
            {
                case 0:
                    {
                        // add front
                        clFontList.Add(new SFont(fScaleFactor, strFont));
                    }
                    break;
                case 1:
                    {
                        if (fScaleFactor > clFontList[0].m_fScaleFactor)
                        {
                            // add back
                            clFontList.Add(new SFont(fScaleFactor, strFont));
                        }
                        else if (fScaleFactor < clFontList[0].m_fScaleFactor)
                        {
                            // add front
                            clFontList.Insert(0, new SFont(fScaleFactor, strFont));
                        }
                    }
                    break;
                default:
                    {
                        if (fScaleFactor > clFontList.Last().m_fScaleFactor)
                        {
                            clFontList.Add(new SFont(fScaleFactor, strFont));
                            return;
                        }

                        if (fScaleFactor < clFontList.First().m_fScaleFactor)
                        {
                            clFontList.Insert(0, new SFont(fScaleFactor, strFont));
                            return;
                        }

                        // A scale between the two ends goes between the neighbouring pair that
                        // brackets it, e.g. with 0.5, 1.0 and 2.0, adding 1.5 inserts at index 2;
                        // the inserted entry fails the strict test on later passes, so it is not
                        // added twice.
                        for (int i = 0; i < clFontList.Count - 1; ++i)
                        {
                            if (fScaleFactor > clFontList[i].m_fScaleFactor && fScaleFactor < clFontList[i + 1].m_fScaleFactor)
                            {
                                clFontList.Insert(i + 1, new SFont(fScaleFactor, strFont));
                            }
                        }
                    }
                    break;
            }
        }

        static string GetFont(List<SFont> clFontList, float fScaleFactor)
        {
            if (clFontList.Count > 0)
            {
                int iIdx = clFontList.Count - 1;

                // Requests at or below the smallest scale take the first entry; otherwise the loop
                // looks for i with list[i-1] < scale <= list[i]. With 0.5, 1.0 and 2.0, a request
                // of 0.3 gives 0.5 and 1.2 gives 2.0, while 3.0 matches nothing and iIdx stays at
                // the last entry, 2.0.
                if (fScaleFactor <= clFontList.First().m_fScaleFactor)
                {
                    iIdx = 0;
                }
                else
                {
                    for (int i = iIdx; i >= 1; --i)
                    {
                        if (fScaleFactor <= clFontList[i].m_fScaleFactor && fScaleFactor > clFontList[i - 1].m_fScaleFactor)
                        {
                            iIdx = i;
                            break;
                        }
                    }
                }

                return clFontList[iIdx].m_strFont;
            }

            return null;
        }

        /// <summary>
        /// Pairs one content asset name with the scale factor it is registered for.
        /// </summary>
        struct SFont
        {
            public float m_fScaleFactor;
            public string m_strFont;

            public SFont(float fScaleFactor, string strFont)
            {
                m_fScaleFactor = fScaleFactor;
                m_strFont = strFont;
            }
        }

    }

}
