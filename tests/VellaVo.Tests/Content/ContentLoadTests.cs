/*
 * Checks that the built content loads through a real ContentManager inside Gfx.Run. The first test
 * registers the fonts the way the game's start does, then asks FontPool for every member of every
 * font id enum at every scale in FONT_SCALES. The second test calls each public static
 * TextureManager method except Init with every combination of the argument values the game passes.
 * Both tests run an Init first and only load afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BF_Graphic;
using VellaVo.Tests.Support;
using Xunit;

namespace VellaVo.Tests.Content
{
    // The built content (fonts, placeholder textures) loads through a real ContentManager under every name the game asks for.
    public class ContentLoadTests
    {
        /// <summary>
        /// Each font id is checked once per scale here, 23 scales in all.
        /// </summary>
        static readonly float[] FONT_SCALES = { 0.75f, 1.0f, 1.125f, 1.5f, 1.6875f, 1.8f, 1.875f, 2.0f, 2.25f, 2.4f, 2.5f, 2.7f, 2.8125f,
                                                3.0f, 3.2f, 3.28125f, 3.375f, 3.6f, 3.75f, 4.5f, 4.8f, 5.0f, 5.625f };

        [Fact]
        public void EveryFontTheGameRegistersLoadsUnderEveryFontIdName()
        {
            Gfx.Run(() =>
            {
                // MiramagiaGame.InitFontPool as the game's start runs it (it only registers names), then the pool loads from the test content
                MiramagiaGame clGame = (MiramagiaGame)RuntimeHelpers.GetUninitializedObject(typeof(MiramagiaGame));
                // No constructor ran, so the finalizer is suppressed to keep it off a half-built
                // object when the GC collects it.
                GC.SuppressFinalize(clGame);
                // InitFontPool is private, so it is reached by reflection; it runs before
                // FontPool.Init so the names are registered when the pool loads.
                typeof(MiramagiaGame).GetMethod("InitFontPool", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(clGame, null);
                FontPool.Init(Gfx.Content);

                // Each of these enums is used as a font id, and their public static fields are the
                // enum members.
                Type[] arFontIdNames = { typeof(FontIndex), typeof(Fonts.EFont), typeof(EFont), typeof(FontType), typeof(FontManager.EType), typeof(FontID.EFont),
                                         typeof(GameFonts), typeof(Enums.FontTypes), typeof(Enums.FontType), typeof(Enums.EFonts), typeof(TextureManager.Fonts) };
                foreach (Type clType in arFontIdNames)
                {
                    foreach (FieldInfo clField in clType.GetFields(BindingFlags.Public | BindingFlags.Static))
                    {
                        // Convert.ToInt32 turns the boxed member into its number whatever the
                        // enum's underlying type; that number and a scale form the FontID.
                        int iFontID = Convert.ToInt32(clField.GetValue(null));
                        foreach (float fScale in FONT_SCALES)
                        {
                            // With ?. a null font compares as false instead of throwing, so a
                            // missing font fails with the enum and field name as the message.
                            Assert.True(FontPool.Load(new FontID(iFontID, fScale))?.LineSpacing > 0, clType.Name + "." + clField.Name);
                        }
                    }
                }
            });
        }

        [Fact]
        public void EveryTextureOfTheTextureManagerLoads()
        {
            // Numbers of the plant tile resource types, used for the iObjectID parameter.
            int[] arPlants = Enum.GetValues<Enums.ResourceTypes>().Where(Enums.IsPlantTile).Select(e => (int)e).ToArray();
            // values the game passes for int parameters, by parameter name
            Dictionary<string, object[]> dicIntValues = new Dictionary<string, object[]>
            {
                { "iIndex",                 Box(Enumerable.Range(0, (int)Enums.BonusLayers.WITHER + 1)) },  // plant graphic layers; the other indices pick parts of one file
                { "iArtLevel",              Box(Enumerable.Range(0, 16)) },
                { "iNumber",                Box(Enumerable.Range(1, 9)) },
                { "iObjectID",              Box(arPlants) },
                { "iParameterType",         Box(new[] { 1, 3, 8, 9, 10, 11, 12, 45, 182 }) },
                { "iAmount",                Box(new[] { 1, 10 }) },
                { "iIconID",                Box(new[] { 0, 51, 52, 53, 54, 80, 270, 30108 }) },
                { "iResourceGroup",         Box(new[] { 0, 6, 7, 14 }) },
            };

            Gfx.Run(() =>
            {
                // Init runs once before any getter and is skipped in the loop below.
                TextureManager.Init(Gfx.Content);
                int iCalls = 0;
                foreach (MethodInfo clMethod in typeof(TextureManager).GetMethods(BindingFlags.Public | BindingFlags.Static))
                {
                    if (clMethod.Name == "Init")
                    {
                        continue;
                    }
                    // Starts with one empty argument list; each parameter multiplies the lists by
                    // its number of values, so a method without parameters is called once.
                    IEnumerable<object[]> arArgLists = new[] { new object[0] };
                    foreach (ParameterInfo clParam in clMethod.GetParameters())
                    {
                        // A ref or out parameter reports a by-ref type, so its element type picks
                        // the values.
                        Type clType = clParam.ParameterType.IsByRef ? clParam.ParameterType.GetElementType() : clParam.ParameterType;
                        // Enums give all members except the count markers starting with NUM_ or
                        // ending in _NUM_REALMS; bools give both values, floats 1.0, and other
                        // parameters the values listed for their name or else 0.
                        object[] arValues = clType.IsEnum ? Enum.GetValues(clType).Cast<object>().Where(v => !v.ToString().StartsWith("NUM_") && !v.ToString().EndsWith("_NUM_REALMS")).ToArray()
                                          : clType == typeof(bool) ? new object[] { false, true }
                                          : clType == typeof(float) ? new object[] { 1.0f }
                                          : dicIntValues.GetValueOrDefault(clParam.Name, new object[] { 0 });
                        // Cartesian product in parameter order: an enum with 5 usable members
                        // followed by a bool turns 1 list into 5 and then 10; ToArray keeps the
                        // lazy query from being rebuilt on each pass.
                        arArgLists = arArgLists.SelectMany(a => arValues.Select(v => a.Append(v).ToArray())).ToArray();
                    }
                    foreach (object[] arArgs in arArgLists)
                    {
                        // Any exception thrown by a load fails the test.
                        clMethod.Invoke(null, arArgs);
                        iCalls++;
                    }
                }
                // Fails if the reflection produced 1000 calls or fewer, so a loop that calls
                // almost nothing cannot pass.
                Assert.True(iCalls > 1000);
            });
        }

        /// <summary>
        /// Boxes the ints into an object array, the element form that MethodInfo.Invoke takes its
        /// arguments in.
        /// </summary>
        static object[] Box(IEnumerable<int> arValues)
        {
            return arValues.Cast<object>().ToArray();
        }
    }
}
