/*
 * Renders a 9×9 isometric garden field over a 1024×800 background, handles panning and pinch zoom,
 * maps screen points to tile indices, and turns spell input into tile actions or server cast_spell
 * calls. GardenView is a lazily created singleton, and Initialize must run before any other method
 * because it supplies the game, the garden and the view size. Input goes through HighLightTile,
 * the AddCached* methods and ApplyMagic. Depending on the spell, ApplyMagic acts on one tile
 * container, queues the spell while another async call runs, or sends a "[[x,y],...]" tile list to
 * the server. Each server callback updates the garden and starts the selected tile's cooldown.
 * OnAsyncCallFinished replays queued spells one per finished cast_spell call, and Draw renders
 * everything through one scale matrix built from Zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using AcademyInterface = ServerCall.AcademyInterface;

using BF_GUI;
using BF_Graphic;
using Newtonsoft.Json.Linq;
using Microsoft.Xna.Framework.Input;

using GameStates;
using Enums = VellaVo.Enums;

using ServerCall;

namespace VellaVo
{
    /// <summary>
    /// Holds all view state (scroll, zoom, selection, highlight and cached-tile sets, spell queue),
    /// so every caller shares one selection and one queue through Instance.
    /// </summary>
    class GardenView
    {
        /// <summary>
        /// View rectangle in unscaled map coordinates. X and Y are the scroll position. Width and
        /// Height are the viewport-derived size fixed in Initialize; zoom is applied only when
        /// GetZoomedViewRect divides them.
        /// </summary>
        public Microsoft.Xna.Framework.Rectangle ViewRect
        {
            get
            {
                return m_sViewRect;
            }
        }

        /// <summary>
        /// Setting the zoom rebuilds the draw matrix and recomputes the scroll limit, but does not
        /// move the current view. The current position is clamped to the new limit only by a later
        /// SetViewPos.
        /// </summary>
        public float Zoom
        {
            get
            {
                return m_fZoom;
            }
            set
            {
                m_fZoom = value;
                UpdateScaleMatrix();
                UpdateMaxViewPos();
            }
        }

        /// <summary>
        /// Created on first read without locking. The constructor only builds the animation, so
        /// Initialize must be called before anything that touches the game or garden.
        /// </summary>
        public static GardenView Instance
        { 
            get
            {
                if (instance == null)
                {
                    instance = new GardenView();
                }
                return instance;
            }
        }

        /// <summary>
        /// Starts as (-1,-1). SelectTile stores whatever ScreenToTilePos returns without range
        /// checking, so this can hold coordinates outside the grid.
        /// </summary>
        public Microsoft.Xna.Framework.Point SelectedTile
        {
            get
            {
                return new Microsoft.Xna.Framework.Point(m_iSelectedTileX, m_iSelectedTileY);
            }
        }

        // Constants
        private const int FIELD_BACKGROUND_WIDTH        = 1024;
        /// <summary>
        /// Size of the field background in map pixels. Initialize uses it as the overall map size
        /// that bounds scrolling and zoomed view size.
        /// </summary>
        private const int FIELD_BACKGROUND_HEIGHT       = 800;

        private const int NUM_FIELD_TILES               = 5;
        private const int TILE_SOURCE_SIZE              = 116;
        /// <summary>
        /// Drawn tile footprint. DrawVisibleTiles uses it for culling and DrawHighlight uses it to
        /// place the speed-growing icon; its halves (58×34) are the steps used in ScreenToTilePos.
        /// </summary>
        private const int ACTUAL_TILE_WIDTH             = 116;
        private const int ACTUAL_TILE_HEIGHT            = 68;
        /// <summary>
        /// The grid is NUM_TILES_X by NUM_TILES_Y. Tile indices throughout the class are y *
        /// NUM_TILES_X + x, giving 0..80, and are split back with % and /.
        /// </summary>
        private const int NUM_TILES_X                   = 9;
        private const int NUM_TILES_Y                   = 9;
        private const int NUM_PLANT_LEVELS              = 4;

        /// <summary>
        /// Map-pixel offset added to every tile's isometric position before scrolling, so tile
        /// (0,0) is drawn at (449,37) in map space.
        /// </summary>
        private const float TILES_DRAW_OFFSET_X         = 449.0f;
        private const float TILES_DRAW_OFFSET_Y         = 37.0f;

        /// <summary>
        /// Upper bound for ChangeZoom. The lower bound is the viewport-dependent m_fMinZoom.
        /// </summary>
        private const float MAX_ZOOM                    = 10f;

        // Variables
        private MiramagiaGame m_clMiramagiaGame         = null;
        /// <summary>
        /// Source of every tile container. It is set in Initialize and read by the highlight,
        /// cache, spell and draw code.
        /// </summary>
        private Garden m_clGarden                       = null;

        /// <summary>
        /// Background for the current garden zone, chosen in UpdateZone.
        /// </summary>
        private STexture m_sTexFieldBackground          = default;
        private STexture m_sTexHighlightTile            = default;
        private STexture m_sTexAura                     = default;
        /// <summary>
        /// Pixel offset of the aura sprite from a tile's draw position, set in Initialize.
        /// </summary>
        private Microsoft.Xna.Framework.Point m_sAuraOffset;

        /// <summary>
        /// Single view-wide animation, configured only for FERTILIZE by StartAnim and drawn at the
        /// selected tile.
        /// </summary>
        private TextureAnimation m_clAnimation;

        /// <summary>
        /// Number of tiles that passed culling in the most recent DrawVisibleTiles call.
        /// </summary>
        public int m_iNumRenderedTiles                  = 0;

        // Spells
        Queue<SQueuedSpell> m_queueSpells;

        // View
        private Microsoft.Xna.Framework.Point m_sOverallMapSize;
        /// <summary>
        /// See ViewRect. Its X and Y are kept within 0..m_sMaxViewPos by SetViewPos.
        /// </summary>
        private Microsoft.Xna.Framework.Rectangle m_sViewRect;
        /// <summary>
        /// Largest allowed scroll position: map size minus zoomed view size. Zoomed size is capped
        /// at the map size, so neither component goes below 0.
        /// </summary>
        private Microsoft.Xna.Framework.Point m_sMaxViewPos;
        /// <summary>
        /// Current zoom factor. Only the Zoom setter should change it, so the matrix and scroll
        /// limit stay in step.
        /// </summary>
        private float m_fZoom;
        /// <summary>
        /// Smallest zoom at which the zoomed view still fits inside the map along its limiting
        /// axis. Computed once in Initialize.
        /// </summary>
        public float m_fMinZoom;

        /// <summary>
        /// Tile targeted by the last ApplyMagic/ApplyMagicOntoTile call. Spell methods and their
        /// server callbacks read it when they run, not when the call was made.
        /// </summary>
        private int m_iSelectedTileX                    = -1;
        private int m_iSelectedTileY                    = -1;
        private int m_iHighlightTileX                   = -1;
        private int m_iHighlightTileY                   = -1;

        /// <summary>
        /// Set when a pinch first hits a zoom limit. Further pinches past the same limit then
        /// return early instead of reapplying the clamp and shifting the view.
        /// </summary>
        private bool m_bMinZoomReached                  = false;
        private bool m_bMaxZoomReached                  = false;

        /// <summary>
        /// Uniform scale by Zoom, passed to SpriteBatch.Begin so all drawing happens in unzoomed
        /// map coordinates.
        /// </summary>
        private Matrix m_sScaleMatrix                   = Matrix.Identity;
        /// <summary>
        /// Tile indices drawn with the highlight overlay. Being a set, repeated adds of the same
        /// tile count once.
        /// </summary>
        private HashSet<int> m_setHighlightedTiles      = new HashSet<int>();

        /// <summary>
        /// Tile indices collected during a drag for multi-tile water, seed, harvest or cancel.
        /// Cleared after the spell is applied.
        /// </summary>
        private HashSet<int> m_setCachedMagicTiles      = new HashSet<int>();
        /// <summary>
        /// Index of the most recently cached tile, or -1 when the cache is empty.
        /// </summary>
        private int m_iLastCachedMagicTile              = -1;

        /// <summary>
        /// Both message boxes are kept so OnClosePanel can tell a zone-confirmation close apart
        /// from other panels sharing the callback.
        /// </summary>
        private MessageBox m_clRenewZoneMsgBox;
        private MessageBox m_clReplaceZoneMsgBox;

        /// <summary>
        /// Icon for speed-grown plants. The rectangle is reused on every DrawHighlight call instead
        /// of being allocated per tile.
        /// </summary>
        private TileTexture m_clSpeedGrowingIndicatorTexture;
        private Microsoft.Xna.Framework.Rectangle m_sSpeedGrowingIndicatorDestRect;

        // Singleton
        private static GardenView instance              = null;

        // Constructors
        private GardenView()
        {
            // Only the animation is created here. All references, textures and event hooks wait
            // for Initialize.
            m_clAnimation = new TextureAnimation();
        }

        // Functions
        public void Initialize(MiramagiaGame clMiramagiaGame, Garden clGarden)
        {
            // Member
            m_clMiramagiaGame   = clMiramagiaGame;
            // The garden must be set before LoadTextures, because UpdateZone reads its zone to
            // pick the background.
            m_clGarden          = clGarden;

            // Load textures
            LoadTextures();

            // Create view
            m_sOverallMapSize = new Microsoft.Xna.Framework.Point(FIELD_BACKGROUND_WIDTH, FIELD_BACKGROUND_HEIGHT);

            // Viewport size in screen pixels; it sets the view rectangle and minimum zoom below.
            int iViewWidth;
            int iViewHeight;
            iViewWidth = m_clMiramagiaGame.GraphicsDevice.Viewport.Width;
            iViewHeight = m_clMiramagiaGame.GraphicsDevice.Viewport.Height;

            m_sViewRect.X = 0;
            m_sViewRect.Y = 0;
            // If the viewport is larger than the map along either axis, each side takes the larger
            // value; otherwise each takes the smaller. Example: 1280×720 gives 1280×800, while
            // 800×480 gives 800×480.
            if (m_clMiramagiaGame.GraphicsDevice.Viewport.Width > m_sOverallMapSize.X || m_clMiramagiaGame.GraphicsDevice.Viewport.Height > m_sOverallMapSize.Y)
            {
                m_sViewRect.Width = Math.Max(iViewWidth, m_sOverallMapSize.X);
                m_sViewRect.Height = Math.Max(iViewHeight, m_sOverallMapSize.Y);
            }
            else
            {
                m_sViewRect.Width = Math.Min(iViewWidth, m_sOverallMapSize.X);
                m_sViewRect.Height = Math.Min(iViewHeight, m_sOverallMapSize.Y);
            }

            // Minimum zoom is the larger of the two ratios, so at that zoom the map fills the
            // viewport along the tighter axis. For 1280×720 the ratios are 1.25 and 0.9, so min
            // zoom is 1.25, and the zoomed view becomes round(1280/1.25)=1024 wide.
            float fMinZoomX = (float)iViewWidth / (float)m_sOverallMapSize.X;
            float fMinZoomY = (float)iViewHeight / (float)m_sOverallMapSize.Y;
            m_fMinZoom = Math.Max(fMinZoomX, fMinZoomY);

            // Fixed aura draw offset relative to a tile's top-left draw position.
            m_sAuraOffset = new Microsoft.Xna.Framework.Point(12, -51);

            // Needs m_sOverallMapSize and m_fMinZoom, which are set above.
            Reset();

            // The queue must exist before the async-finished handler can fire, because that
            // handler dequeues from it.
            m_queueSpells = new Queue<SQueuedSpell>();
            MethodCall.OnAsyncCallFinished += new MethodCall.OnAsynCallFinishedEvent(OnAsyncCallFinished);

            // When the server rejects a cast, OnCastSpellFailed clears the tile's SpellInProgress
            // flag, so the AddCached* methods accept that tile again.
            AcademyInterface.cast_spell.OnCastSpellFailed += new AcademyInterface.cast_spell.OnCastSpellFailedEvent(OnCastSpellFailed);

            // Reuses the inactive spell-button icon of SPELL_PLAY_VIDEO_AD as the speed-growing
            // marker drawn in DrawHighlight.
            m_clSpeedGrowingIndicatorTexture = TextureManager.GetSpellButtonIconTexture(Enums.SpellTypes.SPELL_PLAY_VIDEO_AD, Button.EVisualStates.VsInactive);
        }

        // Calculate view rect with zoom
        public Microsoft.Xna.Framework.Rectangle GetZoomedViewRect()
        {
            // Scale rectangle
            int iWidth = Round(m_sViewRect.Width / Zoom);
            // Dividing by zoom turns the screen-sized view into map pixels. At zoom 2 an 800×480
            // view covers 400×240 of the map. Rounding is away from zero (see Round).
            int iHeight = Round(m_sViewRect.Height / Zoom);

            // Position is clamped to non-negative values and size to the map size. This capping
            // keeps m_sMaxViewPos non-negative and keeps the background source rectangle inside
            // the texture.
            return new Microsoft.Xna.Framework.Rectangle(Math.Max(0, m_sViewRect.X), Math.Max(0, m_sViewRect.Y), Math.Min(iWidth, m_sOverallMapSize.X), Math.Min(iHeight, m_sOverallMapSize.Y));
        }

        /// <summary>
        /// Returns to the starting zoom and centres the map. Both Initialize and outside callers
        /// can use it.
        /// </summary>
        public void Reset()
        {
            // When the viewport is larger than the map, zoom 1 would show area past the map edge.
            // Min zoom is used instead so the map fills the screen.
            if (m_clMiramagiaGame.GraphicsDevice.Viewport.Width > m_sOverallMapSize.X || m_clMiramagiaGame.GraphicsDevice.Viewport.Height > m_sOverallMapSize.Y)
            {
                Zoom = m_fMinZoom;
            }
            else
            {
                Zoom = 1.0f;
            }

            // Must follow the zoom change because centring uses the zoomed view size.
            CenterOnMap();
        }

        public void CenterOnMap()
        {
            // Center view
            Microsoft.Xna.Framework.Rectangle sViewRect = GetZoomedViewRect();
            // Example: map width 1024 and zoomed width 400 gives X = 312. The view is placed
            // directly, without SetViewPos; the result is already within 0..max because the zoomed
            // size is capped at the map size.
            m_sViewRect.X = (m_sOverallMapSize.X - sViewRect.Width) / 2;
            m_sViewRect.Y = (m_sOverallMapSize.Y - sViewRect.Height) / 2;
        }

        /// <summary>
        /// Converts a screen-pixel drag into map pixels and moves the view, clamped by SetViewPos.
        /// </summary>
        public void Scroll(Microsoft.Xna.Framework.Point sOffset)
        {
            Microsoft.Xna.Framework.Point sNewScrollPosition;
            sNewScrollPosition = new Microsoft.Xna.Framework.Point();
            // The cast truncates toward zero. At zoom 4 a drag of 10 pixels moves 2 map pixels and
            // a drag of 3 moves none.
            sNewScrollPosition.X = m_sViewRect.X + (int)((float)sOffset.X / Zoom);
            sNewScrollPosition.Y = m_sViewRect.Y + (int)((float)sOffset.Y / Zoom);
            SetViewPos(sNewScrollPosition);
        }

        /// <summary>
        /// Multiplies the current zoom by the pinch scale, clamps it to [m_fMinZoom, MAX_ZOOM],
        /// then shifts the view so the map point under the pinch midpoint stays under it.
        /// </summary>
        public void ChangeZoom(float fZoomScale, Microsoft.Xna.Framework.Point sPinchMidPoint)
        {
            // Set new zoom
            float fZoom = Zoom * fZoomScale;

            // Check min zoom
            if (fZoom <= m_fMinZoom)
            {
                // Already clamped on an earlier pinch: ignore this one entirely, including the
                // view shift, until the zoom moves back inside the range.
                if (m_bMinZoomReached)
                {
                    return;
                }
                fZoom = m_fMinZoom;
                m_bMinZoomReached = true;
            }
            else
            {
                m_bMinZoomReached = false;
            }

            // Check max zoom
            if (fZoom >= MAX_ZOOM)
            {
                if (m_bMaxZoomReached)
                {
                    // Same early return as for the minimum, so holding a pinch past the maximum
                    // leaves the view unchanged.
                    return;
                }
                fZoom = MAX_ZOOM;
                m_bMaxZoomReached = true;
            }
            else
            {
                m_bMaxZoomReached = false;
            }


            // Get mid point in non-zoomed coords
            Microsoft.Xna.Framework.Point sMidPoint;
            sMidPoint = new Microsoft.Xna.Framework.Point();
            // The midpoint is converted with the old zoom, before Zoom is reassigned below. After
            // the assignment this conversion would use the new factor.
            sMidPoint.X = Round((float)sPinchMidPoint.X / Zoom);
            sMidPoint.Y = Round((float)sPinchMidPoint.Y / Zoom);

            // Calculate mid point error
            Microsoft.Xna.Framework.Point sMidPointError;
            sMidPointError = new Microsoft.Xna.Framework.Point();
            // Shift needed to keep the anchor fixed. Example: zoom 1→2 (scale 2) with the pinch at
            // x=400 gives mid 400 and error 400 - 200 = 200. The point was at viewX+400 before,
            // and afterwards it is viewX+200 + 400/2, the same place.
            sMidPointError.X = sMidPoint.X - Round((float)sMidPoint.X / fZoomScale);
            sMidPointError.Y = sMidPoint.Y - Round((float)sMidPoint.Y / fZoomScale);

            // Apply new zoom
            Zoom = fZoom;

            // Calculate new view position
            Microsoft.Xna.Framework.Point sNewViewPos;
            sNewViewPos = new Microsoft.Xna.Framework.Point();
            sNewViewPos.X = m_sViewRect.X + sMidPointError.X;
            sNewViewPos.Y = m_sViewRect.Y + sMidPointError.Y;

            SetViewPos(sNewViewPos);
        }

        /// <summary>
        /// Takes a point in unzoomed view pixels (callers divide screen coordinates by Zoom first).
        /// It adds the scroll offset and inverts the isometric projection, so tile x grows toward
        /// the lower right and tile y toward the lower left.
        /// </summary>
        public Microsoft.Xna.Framework.Point ScreenToTilePos(int iScreenX, int iScreenY)
        {
            // Calc offset with view port
            int iScreenXWithOffset = iScreenX;
            int iScreenYWithOffset = iScreenY;
            // Uses the raw scroll position. SetViewPos keeps it non-negative, so it matches the
            // zoomed view rect's X and Y.
            iScreenXWithOffset += m_sViewRect.X;
            iScreenYWithOffset += m_sViewRect.Y;

            // Calculate tile
            float fTileDistX = 58;
            // Half of the 116×68 tile: one step in tile x moves the drawn tile 58 right and 34
            // down, and one step in tile y moves it 58 left and 34 down.
            float fTileDistY = 34;

            // Horizontal reference: TILES_DRAW_OFFSET_X plus half a tile width, i.e. x = 507.
            // fOffsetY is the vertical reference for the same corner.
            float fOffsetX = TILES_DRAW_OFFSET_X + fTileDistX;
            float fOffsetY = 81f;

            // Equals 1/3944 and normalises both projection formulas, which solve X = 58(x - y) +
            // 507 and Y = 34(x + y) + 81 for x and y.
            float fOneDividedByFor = 1f / (2f * fTileDistX * fTileDistY);

            // Example: map point (507,81) gives 0 for both, so it is the top corner of tile (0,0).
            // Point (507,115) gives 0.5 and 0.5, which floors to tile (0,0). Floor makes points
            // above or left of the grid negative, so callers must range-check.
            int iResultX = (int) Math.Floor(fOneDividedByFor * ( (float)iScreenXWithOffset*fTileDistY + (float)iScreenYWithOffset*fTileDistX + (-1f)*fOffsetX*fTileDistY + (-1f)*fOffsetY*fTileDistX) );
            int iResultY = (int) Math.Floor(fOneDividedByFor * ( (float)iScreenXWithOffset*(-1f)*fTileDistY + (float)iScreenYWithOffset*fTileDistX + fOffsetX*fTileDistY + (-1f)*fOffsetY*fTileDistX ));

            return new Microsoft.Xna.Framework.Point(iResultX, iResultY);
        }

        /// <summary>
        /// Stores the hovered tile with no range check, so off-grid positions are stored as given.
        /// </summary>
        public void HighLightTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            m_iHighlightTileX = sTilePos.X;
            m_iHighlightTileY = sTilePos.Y;
        }

        /// <summary>
        /// Adds the tile under a screen point to the highlight set, but only inside the 9×9 grid.
        /// Off-grid points are ignored.
        /// </summary>
        public void AddHighlightedTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            if (sTilePos.X >= 0 && sTilePos.X < NUM_TILES_X && sTilePos.Y >= 0 && sTilePos.Y < NUM_TILES_Y)
            {
                m_setHighlightedTiles.Add((sTilePos.Y * NUM_TILES_X) + sTilePos.X);
            }
        }

        public int GetNumHighlightedTiles()
        {
            return m_setHighlightedTiles.Count;
        }

        public void ClearHighlightedTiles()
        {
            m_setHighlightedTiles.Clear();
        }


        /// <summary>
        /// Rebuilds the highlight set for the spell being chosen. The area spells mark the tiles
        /// they would affect, and the zone, fairy and aura spells mark the whole field.
        /// </summary>
        public void UpdateHighlightedTiles(Enums.SpellTypes eSpell)
        {
            ClearHighlightedTiles();

            switch(eSpell)
            {
                case Enums.SpellTypes.SPELL_SEED_ALL:
                    HighlightEmptyTiles();
                    break;

                case Enums.SpellTypes.SPELL_WATER_ALL:
                    HighlightUnwateredPlants();
                    break;

                case Enums.SpellTypes.SPELL_HARVEST_ALL:
                    HighlightRipePlants();
                    break;

                case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
                case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
                case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
                case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
                case Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION:
                    HighlightAllTiles();
                    break;

                case Enums.SpellTypes.SPELL_DUNG_FIELD:
                case Enums.SpellTypes.SPELL_DUNG_FIELD_XXL:
                    HighlightGrowingPlants();
                    break;

                case Enums.SpellTypes.SPELL_AURA:
                case Enums.SpellTypes.SPELL_AURA_DELETE:
                    HighlightAllTiles();
                    break;

                case Enums.SpellTypes.SPELL_REVIVE:
                    HighlightWitheredPlants();
                    break;

                // These spells, and any spell not listed, leave the set empty after the clear
                // above.
                case Enums.SpellTypes.SPELL_FIREWORKS:
                case Enums.SpellTypes.SPELL_DONATE_FLOWER:
                default:
                    // Do nothing
                    break;
            }
        }

        /// <summary>
        /// Does not clear first. It adds every index 0..80 and relies on the set to ignore tiles
        /// already present.
        /// </summary>
        public void HighlightAllTiles()
        {
            int iNumTiles = NUM_TILES_X * NUM_TILES_Y;
            for (int iTileIndex = 0; iTileIndex < iNumTiles; ++iTileIndex)
            {
                m_setHighlightedTiles.Add(iTileIndex);
            }
        }

        /// <summary>
        /// Marks plant tiles reporting IsWithered. Empty, blocked or other non-plant tiles fail the
        /// cast and are skipped.
        /// </summary>
        public void HighlightWitheredPlants()
        {
            ClearHighlightedTiles();

            // Find all withered tiles
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                    if (cPlantTile != null && cPlantTile.IsWithered())
                    {
                        m_setHighlightedTiles.Add(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Marks every plant tile whose IsRipe is false. This matches the dung spells, which
        /// DoDungFieldSpell allows only when the garden has growing plants.
        /// </summary>
        public void HighlightGrowingPlants()
        {
            ClearHighlightedTiles();

            // Find all growing tiles
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                    if (cPlantTile != null && !cPlantTile.IsRipe())
                    {
                        m_setHighlightedTiles.Add(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Marks ripe plants but excludes withered ones, the same test AddCachedHarvestTile
        /// applies.
        /// </summary>
        public void HighlightRipePlants()
        {
            ClearHighlightedTiles();

            // Find all ripe tiles
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                    if (cPlantTile != null && !cPlantTile.IsWithered() && cPlantTile.IsRipe())
                    {
                        m_setHighlightedTiles.Add(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Marks plants not yet watered, excluding withered ones.
        /// </summary>
        public void HighlightUnwateredPlants()
        {
            ClearHighlightedTiles();

            // Find all unwatered tiles
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                    if (cPlantTile != null && !cPlantTile.IsWatered() && !cPlantTile.IsWithered())
                    {
                        m_setHighlightedTiles.Add(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Marks tiles whose content is an EmptyTile, which are the tiles DoSeedAll can sow.
        /// </summary>
        public void HighlightEmptyTiles()
        {
            ClearHighlightedTiles();

            // Find all empty tiles
            for (int iTileY = 0; iTileY < NUM_TILES_Y; ++iTileY)
            {
                for (int iTileX = 0; iTileX < NUM_TILES_X; ++iTileX)
                {
                    int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
                    EmptyTile cEmptyTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as EmptyTile;
                    if (cEmptyTile != null)
                    {
                        m_setHighlightedTiles.Add(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the tile under a dragged finger to the harvest batch. It must be inside the grid,
        /// not already cached, ripe, not withered, and not in the middle of another spell. Accepted
        /// tiles start their harvest animation immediately.
        /// </summary>
        public void AddCachedHarvestTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            if (sTilePos.X >= 0 && sTilePos.X < GardenView.NUM_TILES_X && sTilePos.Y >= 0 && sTilePos.Y < GardenView.NUM_TILES_Y)
            {
                // Check if index is already set
                int iTileIndex = (sTilePos.Y * GardenView.NUM_TILES_X) + sTilePos.X;
                if (!m_setCachedMagicTiles.Contains(iTileIndex))
                {
                    // Check tile
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).GardenTile as PlantTile;

                    if (cPlantTile != null && cPlantTile.IsRipe() && !cPlantTile.IsWithered() && !cPlantTile.Container.SpellInProgress)
                    {
                        // Started with a duration argument of -1f, unlike the batch methods, which
                        // use StartAnim's default.
                        m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).StartAnim(Enums.Animation.HARVEST, true, -1f);
                        AddCachedMagicTile(iTileIndex);
                    }
                }
            }
        }
        /// <summary>
        /// Adds an empty tile to the seed batch, but never more tiles than the user has seeds of
        /// the selected type.
        /// </summary>
        public void AddCachedSeedTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            if (sTilePos.X >= 0 && sTilePos.X < GardenView.NUM_TILES_X && sTilePos.Y >= 0 && sTilePos.Y < GardenView.NUM_TILES_Y)
            {
                // Check if index is already set
                int iTileIndex = (sTilePos.Y * GardenView.NUM_TILES_X) + sTilePos.X;
                if (!m_setCachedMagicTiles.Contains(iTileIndex))
                {
                    // Check tile
                    EmptyTile cEmptyTile = m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).GardenTile as EmptyTile;

                    // The seed check subtracts tiles already cached. With 3 seeds and 3 cached
                    // tiles it gives 0, so a fourth tile is rejected.
                    if (cEmptyTile != null && !cEmptyTile.Container.SpellInProgress && (CUser.Instance[CUser.Instance.SelectedSeed] - GetNumCachedMagicTiles()) > 0)
                    {
                        m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).StartAnim(Enums.Animation.SEED, true, -1f);
                        m_iLastCachedMagicTile = iTileIndex;
                        AddCachedMagicTile(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a plant to the cancel (pluck-out) batch when it is still growing or withered; ripe,
        /// healthy plants are left for harvesting.
        /// </summary>
        public void AddCachedCancelTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            if (sTilePos.X >= 0 && sTilePos.X < GardenView.NUM_TILES_X && sTilePos.Y >= 0 && sTilePos.Y < GardenView.NUM_TILES_Y)
            {
                // Check if index is already set
                int iTileIndex = (sTilePos.Y * GardenView.NUM_TILES_X) + sTilePos.X;
                if (!m_setCachedMagicTiles.Contains(iTileIndex))
                {
                    // Check tile
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).GardenTile as PlantTile;

                    if (cPlantTile != null && !cPlantTile.Container.SpellInProgress)
                    {
                        if (!cPlantTile.IsRipe() || cPlantTile.IsWithered())
                        {
                            m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).StartAnim(Enums.Animation.PLUCKOUT, true, -1f);
                            AddCachedMagicTile(iTileIndex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a plant to the water batch when it is neither watered nor withered, and no other
        /// spell is running on it.
        /// </summary>
        public void AddCachedWaterTile(int iScreenX, int iScreenY)
        {
            // Get tile make it temporary
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            if (sTilePos.X >= 0 && sTilePos.X < GardenView.NUM_TILES_X && sTilePos.Y >= 0 && sTilePos.Y < GardenView.NUM_TILES_Y)
            {
                // Check if index is already set
                int iTileIndex = (sTilePos.Y * GardenView.NUM_TILES_X) + sTilePos.X;
                if (!m_setCachedMagicTiles.Contains(iTileIndex))
                {
                    // Check tile
                    PlantTile cPlantTile = m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).GardenTile as PlantTile;

                    if (cPlantTile != null && !cPlantTile.Container.SpellInProgress && !cPlantTile.IsWatered() && !cPlantTile.IsWithered())
                    {
                        m_clGarden.GetTileContainer(sTilePos.X, sTilePos.Y).StartAnim(Enums.Animation.RAIN, true, -1f);
                        AddCachedMagicTile(iTileIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Drops every pending queued spell and clears the animation on each tile it targeted, so
        /// no queued effect remains visible.
        /// </summary>
        public void ClearQueuedSpells()
        {
            foreach (SQueuedSpell sSpell in m_queueSpells)
            {
                m_clGarden.GetTileContainer(sSpell.m_iTileX, sSpell.m_iTileY).ClearAnim();
            }
            m_queueSpells.Clear();
        }

        /// <summary>
        /// Every cached add also records the index as the last one. ApplyMagic uses it to choose
        /// the target tile for multi-tile harvest, seed and cancel.
        /// </summary>
        private void AddCachedMagicTile(int iTileIndex)
        {
            m_iLastCachedMagicTile = iTileIndex;
            m_setCachedMagicTiles.Add(iTileIndex);
        }

        public int GetNumCachedMagicTiles()
        {
            return m_setCachedMagicTiles.Count;
        }

        /// <summary>
        /// Resetting the last index to -1 makes a later index-to-tile conversion land off-grid (see
        /// ApplyMagicOntoTile).
        /// </summary>
        public void ClearCachedMagicTiles()
        {
            m_iLastCachedMagicTile = -1;
            m_setCachedMagicTiles.Clear();
        }

        /// <summary>
        /// Applies a spell to known tile coordinates. It matches ApplyMagic except that single-tile
        /// water, seed, harvest and cancel are applied immediately instead of queued.
        /// OnAsyncCallFinished uses it to replay queued spells.
        /// </summary>
        public void ApplyMagicOntoTile(int iTileX, int iTileY, Enums.SpellTypes eSpell)
        {
            m_iSelectedTileX = iTileX;
            m_iSelectedTileY = iTileY;

            // True only with more than one highlighted tile and a harvest, seed or cancel spell;
            // the first count test is implied by the second.
            bool bSingleCachedMagic = (GetNumHighlightedTiles() >= 1 && GetNumHighlightedTiles() > 1 && (eSpell == Enums.SpellTypes.SPELL_HARVEST || eSpell == Enums.SpellTypes.SPELL_SEED || eSpell == Enums.SpellTypes.SPELL_CANCEL));
            if (bSingleCachedMagic)
            {
                // Converts the last cached index back into coordinates. Index 40 gives (4,4). With
                // an empty cache, -1 % 9 is -1 in C#, so X becomes -1 and the range check below
                // returns.
                m_iSelectedTileX = m_iLastCachedMagicTile % GardenView.NUM_TILES_X;
                m_iSelectedTileY = m_iLastCachedMagicTile / GardenView.NUM_TILES_X;
            }


            // early check for field
            if (m_iSelectedTileX < 0 || m_iSelectedTileX >= GardenView.NUM_TILES_X || m_iSelectedTileY < 0 || m_iSelectedTileY >= GardenView.NUM_TILES_Y)
            {
                // Off-grid targets stop here, before any spell runs and before the garden refresh
                // request at the end.
                return;
            }

            switch (eSpell)
            {
                // All tile spells
                case Enums.SpellTypes.SPELL_WATER:
                    // Two or more cached tiles go out as one batched call. Otherwise only the
                    // selected tile's container is affected. The cache is cleared in both cases.
                    if (GetNumCachedMagicTiles() > 1)
                    {
                        DoWaterCached();
                    }
                    else
                    {
                        m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    }
                    ClearCachedMagicTiles();
                    break;

                case Enums.SpellTypes.SPELL_WATER_ALL:
                    // The field-wide spells are guarded inside their Do* methods by the async-call
                    // flag and the selected tile's cooldown.
                    DoSpellWaterAll(Enums.SpellTypes.SPELL_WATER_ALL);
                    break;

                case Enums.SpellTypes.SPELL_SEED:
                    if (GetNumCachedMagicTiles() > 1)
                    {
                        DoSeedCached(CUser.Instance.SelectedSeed);
                    }
                    else
                    {
                        m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    }
                    ClearCachedMagicTiles();
                    break;

                case Enums.SpellTypes.SPELL_SEED_ALL:
                    DoSeedAll(CUser.Instance.SelectedSeed);
                    break;

                case Enums.SpellTypes.SPELL_HARVEST:
                    if (GetNumCachedMagicTiles() > 1)
                    {
                        DoHarvestCached();
                    }
                    else
                    {
                        m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    }
                    ClearCachedMagicTiles();
                    break;

                case Enums.SpellTypes.SPELL_HARVEST_ALL:
                    DoHarvestAll();
                    break;

                // Each crop-zone spell goes through DoZoneSpell, which may ask the user to confirm
                // before casting.
                case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_0);
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_1);
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_2);
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_3);
                    break;

                case Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION:
                    DoCastFairy();
                    break;

                case Enums.SpellTypes.SPELL_DUNG_FIELD:
                    DoDungFieldSpell(Enums.SpellTypes.SPELL_DUNG_FIELD);
                    break;
                case Enums.SpellTypes.SPELL_DUNG_FIELD_XXL:
                    DoDungFieldSpell(Enums.SpellTypes.SPELL_DUNG_FIELD_XXL);
                    break;

                case Enums.SpellTypes.SPELL_CANCEL:
                    if (GetNumCachedMagicTiles() > 1)
                    {
                        DoCancelCached();
                    }
                    else
                    {
                        m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    }
                    ClearCachedMagicTiles();
                    break;

                case Enums.SpellTypes.SPELL_AURA:
                    DoSpellAura();
                    break;
                case Enums.SpellTypes.SPELL_AURA_DELETE:
                    DoSpellAuraDelete();
                    break;

                case Enums.SpellTypes.SPELL_REVIVE:
                    DisplayRevicePlantsScreen();
                    break;

                // Not supported spells
                case Enums.SpellTypes.SPELL_FIREWORKS:
                case Enums.SpellTypes.SPELL_DONATE_FLOWER:
                default:
                    // Spells without a dedicated path are passed to the selected tile's container
                    // as they are.
                    m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    break;
            }

            // Every spell that reaches this point asks the server for a fresh garden state, except
            // moving a field.
            if (eSpell != Enums.SpellTypes.SPELL_MOVE_FIELD)
            {
                CommServerBridge.RequestGardenUpdate(Garden.Instance.YardID, true);
            }
        }

        /// <summary>
        /// Entry point for a tap or drag end in screen pixels. It selects the tile under the point,
        /// then routes the spell the same way as ApplyMagicOntoTile.
        /// </summary>
        public void ApplyMagic(int iScreenX, int iScreenY, Enums.SpellTypes eSpell)
        {
            // Screen coordinates are divided by Zoom inside SelectTile before tile lookup.
            SelectTile(iScreenX, iScreenY);

            bool bSingleCachedMagic = (GetNumHighlightedTiles() >= 1 && GetNumHighlightedTiles() > 1 && (eSpell == Enums.SpellTypes.SPELL_HARVEST || eSpell == Enums.SpellTypes.SPELL_SEED || eSpell == Enums.SpellTypes.SPELL_CANCEL));
            if (bSingleCachedMagic)
            {
                m_iSelectedTileX = m_iLastCachedMagicTile % GardenView.NUM_TILES_X;
                m_iSelectedTileY = m_iLastCachedMagicTile / GardenView.NUM_TILES_X;
            }


            // early check for field
            if (m_iSelectedTileX < 0 || m_iSelectedTileX >= GardenView.NUM_TILES_X || m_iSelectedTileY < 0 || m_iSelectedTileY >= GardenView.NUM_TILES_Y)
            {
                return;
            }

            switch (eSpell)
            {
                // All tile spells
                case Enums.SpellTypes.SPELL_WATER:
                    {
                        // Three cases: several cached tiles go as a batch; one tile with no call
                        // running is applied now; one tile while a call runs is queued and
                        // replayed when that cast finishes.
                        if (GetNumCachedMagicTiles() > 1)
                        {
                            DoWaterCached();
                        }
                        else if (!MethodCall.m_bAsyncCallInProgress)
                        {
                            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                        }
                        else
                        {
                            // AddQueuedSpell keeps at most one entry per tile, so repeated taps on
                            // a busy tile add nothing.
                            AddQueuedSpell(m_iSelectedTileX, m_iSelectedTileY, eSpell);
                        }
                        ClearCachedMagicTiles();
                    }
                    break;

                case Enums.SpellTypes.SPELL_WATER_ALL:
                    {
                        DoSpellWaterAll(Enums.SpellTypes.SPELL_WATER_ALL);
                    }
                    break;

                case Enums.SpellTypes.SPELL_SEED:
                    {
                        if (GetNumCachedMagicTiles() > 1)
                        {
                            DoSeedCached(CUser.Instance.SelectedSeed);
                        }
                        else if (!MethodCall.m_bAsyncCallInProgress)
                        {
                            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                        }
                        else
                        {
                            AddQueuedSpell(m_iSelectedTileX, m_iSelectedTileY, eSpell);
                        }
                        ClearCachedMagicTiles();
                    }
                    break;

                case Enums.SpellTypes.SPELL_SEED_ALL:
                    {
                        DoSeedAll(CUser.Instance.SelectedSeed);
                    }
                    break;

                case Enums.SpellTypes.SPELL_HARVEST:
                    {
                        if (GetNumCachedMagicTiles() > 1)
                        {
                            DoHarvestCached();
                        }
                        else if (!MethodCall.m_bAsyncCallInProgress)
                        {
                            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                        }
                        else
                        {
                            AddQueuedSpell(m_iSelectedTileX, m_iSelectedTileY, eSpell);
                        }
                        ClearCachedMagicTiles();
                    }
                    break;

                case Enums.SpellTypes.SPELL_HARVEST_ALL:
                    {
                        DoHarvestAll();
                    }
                    break;

                case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_0);
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_1);
                    break;
                case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_2);
                    break;

                case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
                    DoZoneSpell(Enums.SpellTypes.SPELL_INCREASE_CROP_3);
                    break;

                case Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION:
                    DoCastFairy();
                    break;

                case Enums.SpellTypes.SPELL_DUNG_FIELD:
                    DoDungFieldSpell(Enums.SpellTypes.SPELL_DUNG_FIELD);
                    break;
                case Enums.SpellTypes.SPELL_DUNG_FIELD_XXL:
                    DoDungFieldSpell(Enums.SpellTypes.SPELL_DUNG_FIELD_XXL);
                    break;

                case Enums.SpellTypes.SPELL_CANCEL:
                    {
                        if (GetNumCachedMagicTiles() > 1)
                        {
                            DoCancelCached();
                        }
                        else if (!MethodCall.m_bAsyncCallInProgress)
                        {
                            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                        }
                        else
                        {
                            AddQueuedSpell(m_iSelectedTileX, m_iSelectedTileY, eSpell);
                        }
                        ClearCachedMagicTiles();
                    }
                    break;

                case Enums.SpellTypes.SPELL_AURA:
                    DoSpellAura();
                    break;
                case Enums.SpellTypes.SPELL_AURA_DELETE:
                    DoSpellAuraDelete();
                    break;

                case Enums.SpellTypes.SPELL_REVIVE:
                    DisplayRevicePlantsScreen();
                    break;

                // Not supported spells
                case Enums.SpellTypes.SPELL_FIREWORKS:
                case Enums.SpellTypes.SPELL_DONATE_FLOWER:
                default:
                    // Unrecognised spells go straight to the tile container, with no queueing even
                    // while a call is running.
                    m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).ApplyMagic(eSpell);
                    break;
            }

            if (eSpell != Enums.SpellTypes.SPELL_MOVE_FIELD)
            {
                // As in ApplyMagicOntoTile, a refresh is requested for everything but field moves,
                // and early-returned off-grid taps skip it.
                CommServerBridge.RequestGardenUpdate(Garden.Instance.YardID, true);
            }
        }

        /// <summary>
        /// Configures and starts the view-wide animation. Only FERTILIZE sets anything up; other
        /// values fall through without touching m_clAnimation.
        /// </summary>
        private void StartAnim(Enums.Animation eAnimation, bool bRandomStartFrame, float fDuration = 2)
        {
            STexture sTexture = TextureManager.GetTexture(eAnimation);

            int iStartFrame = 0;
            switch (eAnimation)
            {
                case Enums.Animation.FERTILIZE:
                    // The dimensions and frame values passed to Init belong to the texture's
                    // animation layout and are used as given.
                    m_clAnimation.Init(sTexture.m_clTexture, sTexture.m_sRect, 108, 86, 0, 2, 15, TextureAnimation.EType.LOOP, fDuration);
                    // Triples the rendered size, then centres the enlarged frame on the tile. The
                    // 58 is the half tile width used in ScreenToTilePos.
                    m_clAnimation.Rect = new Microsoft.Xna.Framework.Rectangle(0, 0, m_clAnimation.Rect.Width * 3, m_clAnimation.Rect.Height * 3);
                    m_clAnimation.Origin = new Microsoft.Xna.Framework.Point(m_clAnimation.Rect.Width / 2 - 58, m_clAnimation.Rect.Height / 2 - 58);
                    m_clAnimation.Start(iStartFrame);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Drops a finished animation before advancing time, so DrawAnimation stops drawing it on
        /// the same frame.
        /// </summary>
        public void Update(GameTime clGameTime)
        {
            // Update animation
            if (m_clAnimation.IsFinished())
            {
                m_clAnimation.Clear();
            }
            // Advances by real elapsed seconds.
            m_clAnimation.Update((float)clGameTime.ElapsedRealTime.TotalSeconds);
        }

        /// <summary>
        /// One deferred sprite batch with the zoom matrix draws background, tiles and animation in
        /// that order, so each layer appears over the previous one.
        /// </summary>
        public void Draw()
        {
            // Start drawing
            GameStates.StateManager.m_clSpriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, SamplerState.PointClamp, DepthStencilState.Default, RasterizerState.CullNone, null, m_sScaleMatrix);

            // Draw background
            DrawBackground();

            // Draw tiles
            DrawVisibleTiles();

            // Draw Animation
            DrawAnimation();

            // Finish drawing
            GameStates.StateManager.m_clSpriteBatch.End();
        }

        /// <summary>
        /// Picks the background texture for the garden's zone type. Unlisted zone types use the
        /// plain garden background. Does nothing before a garden is set.
        /// </summary>
        public void UpdateZone()
        {
            if (m_clGarden != null)
            {
                switch (m_clGarden.GardenZone.m_eZoneTypeID)
                {
                    case Enums.ZoneTypes.TEMPUS_VERIS:
                        m_sTexFieldBackground = TextureManager.GetTexture(Enums.TextureID.GARDEN_ZONE_COLD, 0);
                        break;
                    case Enums.ZoneTypes.TEMPUS_AESTATIS:
                        m_sTexFieldBackground = TextureManager.GetTexture(Enums.TextureID.GARDEN_ZONE_WARM, 0);
                        break;
                    case Enums.ZoneTypes.TEMPUS_AUTUMNI:
                        m_sTexFieldBackground = TextureManager.GetTexture(Enums.TextureID.GARDEN_ZONE_SHADY, 0);
                        break;
                    case Enums.ZoneTypes.TEMPUS_CAELUM:
                        m_sTexFieldBackground = TextureManager.GetTexture(Enums.TextureID.GARDEN_ZONE_ISLAND, 0);
                        break;
                    default:
                        m_sTexFieldBackground = TextureManager.GetTexture(Enums.TextureID.GARDEN_BACKGROUND, 0);
                        break;
                }
            }
        }

        /// <summary>
        /// Stores the tile under a screen point, dividing by Zoom first. The range check happens in
        /// the caller.
        /// </summary>
        private void SelectTile(int iScreenX, int iScreenY)
        {
            // Get current tile
            Microsoft.Xna.Framework.Point sTilePos = ScreenToTilePos((int)((float)iScreenX / Zoom), (int)((float)iScreenY / Zoom));
            m_iSelectedTileX = sTilePos.X;
            m_iSelectedTileY = sTilePos.Y;
        }

        /// <summary>
        /// Casts the fairy (mana production) spell at the selected tile, only when no async call is
        /// running and the tile has no cooldown. The spell animation starts before the reply
        /// arrives.
        /// </summary>
        private void DoCastFairy()
        {
            GardenTileContainer clContainer = m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY);
            if (!MethodCall.m_bAsyncCallInProgress && !clContainer.IsSpellCooldownActive)
            {
                // set spell cooldown for fairy
                clContainer.StartAnimSpell(Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION);

                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(DoCastFairyCB), Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION, m_iSelectedTileX, m_iSelectedTileY);
            }
        }

        /// <summary>
        /// Applies the server reply to the field, reloads fairies, starts the cooldown on whatever
        /// tile is selected when the reply arrives, and reports an analytics event.
        /// </summary>
        private void DoCastFairyCB(AcademyInterface.cast_spell clCastSpell)
        {
            m_clGarden.UpdateField(clCastSpell);
            m_clGarden.UpdateFairiesFromServer(true);
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();

            // raise renvario when spell was activated
            RenvarioManager.CustomEvent("Android", "Gardening", "SeedHarvest", "ActivatedFairy", "");
        }

        /// <summary>
        /// Casts a dung spell only when the garden has at least one growing plant; otherwise an
        /// info box explains why nothing happened. The FERTILIZE animation is drawn at the selected
        /// tile.
        /// </summary>
        private void DoDungFieldSpell(Enums.SpellTypes eDungSpell)
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive)
            {
                if (m_clGarden.GetNumberOfGrowingPlants() > 0)
                {
                    StartAnim(Enums.Animation.FERTILIZE, true);
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(DoDungFieldSpellCB), eDungSpell, m_iSelectedTileX, m_iSelectedTileY);
                }
                else
                {
                    MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_SPELL_NOT_POSSIBLE_NO_GROWING_PLANTS_MSG_BOX_TEXT"), Translations.GetString("IDS_ACTION_NOT_POSSIBLE"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_OK, null);
                }
            }
        }

        /// <summary>
        /// Updates the field from the reply and starts the selected tile's cooldown.
        /// </summary>
        private void DoDungFieldSpellCB(AcademyInterface.cast_spell clCastSpell)
        {
            m_clGarden.UpdateField(clCastSpell);
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();
        }

        /// <summary>
        /// Zone spells have three outcomes. If the spell matches the current zone (CROP_0 with
        /// TEMPUS_AESTATIS, CROP_1 with AUTUMNI, CROP_2 with VERIS, CROP_3 with CAELUM), the user
        /// is asked to renew it. If it differs and the current zone is not TEMPUS_ASTRUM, the user
        /// is asked to replace it. Otherwise, which happens only when the current zone is
        /// TEMPUS_ASTRUM, the spell is cast at once.
        /// </summary>
        private void DoZoneSpell(Enums.SpellTypes eZoneSpell)
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive && CUser.Instance.SpellAllowed(eZoneSpell))
            {
                // Replace/Activate zone
                if ((Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_AESTATIS && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_0) ||
                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_AUTUMNI && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_1) ||
                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_VERIS && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_2) ||
                    (Garden.Instance.GardenZone.m_eZoneTypeID == Enums.ZoneTypes.TEMPUS_CAELUM && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_3))
                {
                    // The box result arrives later in OnClosePanel; nothing is cast here.
                    m_clRenewZoneMsgBox = MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_RENEW_ZONE_MSG_BOX_TEXT"), Translations.GetString("IDS_RENEW_ZONE_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
                }
                else if (Garden.Instance.GardenZone.m_eZoneTypeID != Enums.ZoneTypes.TEMPUS_ASTRUM &&
                         ((Garden.Instance.GardenZone.m_eZoneTypeID != Enums.ZoneTypes.TEMPUS_AESTATIS && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_0) ||
                         (Garden.Instance.GardenZone.m_eZoneTypeID != Enums.ZoneTypes.TEMPUS_AUTUMNI && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_1) ||
                         (Garden.Instance.GardenZone.m_eZoneTypeID != Enums.ZoneTypes.TEMPUS_VERIS && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_2) ||
                         (Garden.Instance.GardenZone.m_eZoneTypeID != Enums.ZoneTypes.TEMPUS_CAELUM && eZoneSpell == Enums.SpellTypes.SPELL_INCREASE_CROP_3)
                 ))
                {
                    m_clReplaceZoneMsgBox = MessageBox.ShowMsgBox(GameStates.StateManager.GetTopMostPanel(), Translations.GetString("IDS_REPLACE_ZONE_MSG_BOX_TEXT"), Translations.GetString("IDS_REPLACE_ZONE_MSG_BOX_CAPTION"), MessageBox.EType.TYPE_INFO, MessageBox.EButtons.BUTTONS_YES_NO, OnClosePanel);
                }
                else
                {
                    // Direct cast: the spell animation starts, then the server call with
                    // DoZoneSpellCB as callback.
                    m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartAnimSpell(eZoneSpell);
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(DoZoneSpellCB), eZoneSpell, m_iSelectedTileX, m_iSelectedTileY);
                }
            }
        }

        /// <summary>
        /// Shared close handler for both zone boxes. A YES casts the user's currently selected
        /// spell, so that selection must still be the zone spell when the box closes.
        /// </summary>
        private void OnClosePanel(ControlPanel clSender, ControlPanel.ECloseCode eCloseCode)
        {
            if (clSender == m_clRenewZoneMsgBox || clSender == m_clReplaceZoneMsgBox)
            {
                if (eCloseCode == ControlPanel.ECloseCode.CLOSE_CODE_YES)
                {
                    m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartAnimSpell(CUser.Instance.SelectedSpell);
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(DoZoneSpellCB), CUser.Instance.SelectedSpell, m_iSelectedTileX, m_iSelectedTileY);
                }
            }
        }

        /// <summary>
        /// Timeouts and failed calls only show an error box. On success the zone is updated when
        /// the reply carries zone data, and the selected tile's cooldown starts.
        /// </summary>
        private void DoZoneSpellCB(AcademyInterface.cast_spell clCastSpell)
        {
            if (clCastSpell.ConnectionTimeOut)
            {
                StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (clCastSpell.CallFailed)
            {
                StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                if (clCastSpell.zone_data != null)
                {
                    m_clGarden.UpdateZone((Enums.ZoneTypes)clCastSpell.zone_data.zone_type_id, clCastSpell.zone_data.level, clCastSpell.zone_data.remaining_time);
                }
                m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();
            }
        }

        /// <summary>
        /// Plays the sound and starts rain on every plant tile, watered or not. It then sends one
        /// cast with the selected tile's coordinates rather than a tile list, and sends nothing if
        /// the field has no plants.
        /// </summary>
        private void DoSpellWaterAll(Enums.SpellTypes eSpell)
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive)
            {
                SoundManager.PlaySound("field_water_all");

                // Gather up tiles
                int iNumTiles = 0;
                for (int iTileY = 0; iTileY < GardenView.NUM_TILES_Y; ++iTileY)
                {
                    for (int iTileX = 0; iTileX < GardenView.NUM_TILES_X; ++iTileX)
                    {
                        PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                        if (cPlantTile != null)
                        {
                            // Autowater animation
                            m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.RAIN, true);

                            iNumTiles += 1;
                        }
                    }
                }

                if (iNumTiles > 0)
                {
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(DoSpellWaterAllCB), eSpell, m_iSelectedTileX, m_iSelectedTileY);
                }
            }
        }

        /// <summary>
        /// Updates the field and starts the selected tile's cooldown, with no separate handling for
        /// timeouts.
        /// </summary>
        private void DoSpellWaterAllCB(AcademyInterface.cast_spell clCastSpell)
        {
            m_clGarden.UpdateField(clCastSpell);
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();
        }

        /// <summary>
        /// Sends one seed cast for the cached empty tiles when the seed type is a plant. Unlike
        /// DoSeedAll, it checks neither the async flag nor the cooldown, and it relies on
        /// AddCachedSeedTile to cap the tile count at the seed stock.
        /// </summary>
        private void DoSeedCached(Enums.ResourceTypes eSeedType)
        {
            if (Enums.IsPlantTile(eSeedType))
            {
                // Gather low-level api call
                StringBuilder sbTiles = new StringBuilder("[", 512);
                int iNumTiles = 0;

                foreach (int iTileIndex in m_setCachedMagicTiles)
                {
                    int iTileX = iTileIndex % GardenView.NUM_TILES_X;
                    int iTileY = iTileIndex / GardenView.NUM_TILES_X;

                    EmptyTile cEmptyTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as EmptyTile;

                    // The seed-count test does not drop as tiles are added; the per-tile limit was
                    // applied when each tile was cached.
                    if (cEmptyTile != null && CUser.Instance[eSeedType] > 0)
                    {
                        // Autoseed animation
                        m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.SEED, true);

                        if (iNumTiles == 0)
                        {
                            // Builds the tile list as a JSON-style array of [x,y] pairs. Cached
                            // indices 10 and 12 produce "[[1,1],[3,1]]", in the set's enumeration
                            // order.
                            sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                        }
                        else
                        {
                            sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                        }
                        iNumTiles += 1;
                    }
                }

                sbTiles.Append("]");

                // Only sow, if there exist empty field
                if (iNumTiles > 0)
                {
                    // Seeds are sent as SPELL_SEED with the tile list and the seed type as an
                    // integer resource id.
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(SeedAllCB), Enums.SpellTypes.SPELL_SEED, sbTiles.ToString(), (int)eSeedType);
                }
            }
        }

        /// <summary>
        /// Sows the first empty tiles in row-major order, stopping once as many tiles are listed as
        /// the user has seeds. With 5 seeds and 20 empty tiles, only the first 5 found are sent.
        /// </summary>
        private void DoSeedAll(Enums.ResourceTypes eSeedType)
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive && Enums.IsPlantTile(eSeedType))
            {
                SoundManager.PlaySound("field_sow_all");

                // Gather low-level api call
                StringBuilder sbTiles = new StringBuilder("[", 512);
                int iNumTiles = 0;
                for (int iTileY = 0; iTileY < GardenView.NUM_TILES_Y; ++iTileY)
                {
                    // Both limit checks are needed: the outer one stops scanning further rows, and
                    // the inner one stops partway through the current row.
                    if (iNumTiles >= CUser.Instance[eSeedType])
                    {
                        break;
                    }
                    for (int iTileX = 0; iTileX < GardenView.NUM_TILES_X; ++iTileX)
                    {
                        if (iNumTiles >= CUser.Instance[eSeedType])
                        {
                            break;
                        }
                        EmptyTile cEmptyTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as EmptyTile;

                        if (cEmptyTile != null && CUser.Instance[eSeedType] > 0)
                        {
                            // Autoseed animation
                            m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.SEED, true);

                            if (iNumTiles == 0)
                            {
                                sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                            }
                            else
                            {
                                sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                            }
                            iNumTiles += 1;
                        }
                    }
                }

                sbTiles.Append("]");

                // Only sow, if there exist empty field
                if (iNumTiles > 0)
                {
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(SeedAllCB), Enums.SpellTypes.SPELL_SEED, sbTiles.ToString(), (int)eSeedType);
                }
            }
        }
        /// <summary>
        /// Starts the cooldown before looking at the result, so a timed-out or failed sow still
        /// puts the selected tile on cooldown. The field is updated only on success.
        /// </summary>
        private void SeedAllCB(AcademyInterface.cast_spell clCastSpell)
        {
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();

            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Update field
                m_clGarden.UpdateField(clCastSpell);
            }
        }

        /// <summary>
        /// Batches the cached tiles whose plant has m_iGrowthUntil below zero into one
        /// SPELL_HARVEST call. The resource argument is -1 because no seed type applies.
        /// </summary>
        private void DoHarvestCached()
        {
            // Gather low-level api call
            StringBuilder sbTiles = new StringBuilder("[", 512);
            int iNumTiles = 0;

            foreach (int iTileIndex in m_setCachedMagicTiles)
            {
                int iTileX = iTileIndex % GardenView.NUM_TILES_X;
                int iTileY = iTileIndex / GardenView.NUM_TILES_X;

                PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;

                // Ripeness here is m_iGrowthUntil < 0 with no withered test, while
                // AddCachedHarvestTile used IsRipe and excluded withered plants.
                if (cPlantTile != null && cPlantTile.m_iGrowthUntil < 0)
                {
                    // Autoharvest animation
                    m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.HARVEST, true);

                    if (iNumTiles == 0)
                    {
                        sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                    }
                    else
                    {
                        sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                    }
                    iNumTiles += 1;
                }
            }

            sbTiles.Append("]");

            // Init api call
            if (iNumTiles > 0)
            {
                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(GatherHarvestAll), Enums.SpellTypes.SPELL_HARVEST, sbTiles.ToString(), -1);
            }
        }

        /// <summary>
        /// Batches cached plants that are still growing or withered into one SPELL_CANCEL call,
        /// with a matching pluck-out animation on each.
        /// </summary>
        private void DoCancelCached()
        {
            // Gather low-level api call
            StringBuilder sbTiles = new StringBuilder("[", 512);
            int iNumTiles = 0;

            foreach (int iTileIndex in m_setCachedMagicTiles)
            {
                int iTileX = iTileIndex % GardenView.NUM_TILES_X;
                int iTileY = iTileIndex / GardenView.NUM_TILES_X;

                PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;

                if (cPlantTile != null)
                {
                    if (!cPlantTile.IsRipe() || cPlantTile.IsWithered())
                    {
                        // Pluck out animation
                        m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.PLUCKOUT, true);

                        if (iNumTiles == 0)
                        {
                            sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                        }
                        else
                        {
                            sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                        }
                        iNumTiles += 1;
                    }
                }
            }

            sbTiles.Append("]");

            // Init api call
            if (iNumTiles > 0)
            {
                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(GatherCancelMore), Enums.SpellTypes.SPELL_CANCEL, sbTiles.ToString(), -1);
            }
        }

        /// <summary>
        /// A missing result is treated like a failed call. The field is updated only from a
        /// complete reply.
        /// </summary>
        private void GatherCancelMore(AcademyInterface.cast_spell clCastSpell)
        {
            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (clCastSpell.result == null || clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Update field
                m_clGarden.UpdateField(clCastSpell);
            }
        }

        /// <summary>
        /// Batches cached plants not yet watered into one SPELL_WATER call. Withered plants are not
        /// excluded here, though AddCachedWaterTile rejects them when caching.
        /// </summary>
        private void DoWaterCached()
        {
            // Gather low-level api call
            StringBuilder sbTiles = new StringBuilder("[", 512);
            int iNumTiles = 0;

            foreach (int iTileIndex in m_setCachedMagicTiles)
            {
                int iTileX = iTileIndex % GardenView.NUM_TILES_X;
                int iTileY = iTileIndex / GardenView.NUM_TILES_X;

                PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;

                if (cPlantTile != null && !cPlantTile.IsWatered())
                {
                    // Autowater animation
                    m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.RAIN, true);

                    if (iNumTiles == 0)
                    {
                        sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                    }
                    else
                    {
                        sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                    }
                    iNumTiles += 1;
                }
            }

            sbTiles.Append("]");

            // Init api call
            if (iNumTiles > 0)
            {
                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(GatherWaterMore), Enums.SpellTypes.SPELL_WATER, sbTiles.ToString(), -1);
            }
        }

        /// <summary>
        /// Same result handling as GatherCancelMore: timeout box, error box on failure or a null
        /// result, otherwise a field update.
        /// </summary>
        private void GatherWaterMore(AcademyInterface.cast_spell clCastSpell)
        {
            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (clCastSpell.result == null || clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Update field
                m_clGarden.UpdateField(clCastSpell);
            }
        }

        /// <summary>
        /// Collects every plant with m_iGrowthUntil below zero that is not withered and sends them
        /// as one SPELL_HARVEST_ALL call, provided no call is running and the selected tile has no
        /// cooldown. Nothing is sent when no plant qualifies, though the sound has already played.
        /// </summary>
        private void DoHarvestAll()
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive)
            {
                SoundManager.PlaySound("field_harvest_all");

                // Gather low-level api call
                StringBuilder sbTiles = new StringBuilder("[", 512);
                int iNumTiles = 0;
                for (int iTileY = 0; iTileY < GardenView.NUM_TILES_Y; ++iTileY)
                {
                    for (int iTileX = 0; iTileX < GardenView.NUM_TILES_X; ++iTileX)
                    {
                        PlantTile cPlantTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile as PlantTile;
                        if (cPlantTile != null && cPlantTile.m_iGrowthUntil < 0 && !cPlantTile.IsWithered())
                        {
                            // Autoharvest animation
                            m_clGarden.GetTileContainer(iTileX, iTileY).StartAnim(Enums.Animation.HARVEST, true);

                            if (iNumTiles == 0)
                            {
                                sbTiles.AppendFormat("[{0},{1}]", iTileX, iTileY);
                            }
                            else
                            {
                                sbTiles.AppendFormat(",[{0},{1}]", iTileX, iTileY);
                            }
                            iNumTiles += 1;
                        }
                    }
                }

                sbTiles.Append("]");

                if (iNumTiles > 0)
                {
                    new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.GatherCastSpellCB(GatherHarvestAll), Enums.SpellTypes.SPELL_HARVEST_ALL, sbTiles.ToString(), -1);
                }
            }
        }
        /// <summary>
        /// Shared by single batched harvests and harvest-all. The cooldown starts first, before any
        /// result check. On success the field and the yield display change only when the reply
        /// lists added plants.
        /// </summary>
        private void GatherHarvestAll(AcademyInterface.cast_spell clCastSpell)
        {
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();

            if (clCastSpell.ConnectionTimeOut)
            {
                GameStates.StateManager.DisplayConnectionTimeoutMsgBox(false);
            }
            else if (clCastSpell.result == null || clCastSpell.CallFailed)
            {
                GameStates.StateManager.DisplayServerCallErrorMsgBox(false);
            }
            else
            {
                // Update field
                if (clCastSpell.added_plants != null)
                {
                    m_clGarden.UpdateField(clCastSpell);
                    m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartAnimHarvestResult(clCastSpell.m_iAddedSeeds, clCastSpell.added_xp, clCastSpell.added_mana, clCastSpell.m_iAddedMiragie);
                }
            }
        }

        /// <summary>
        /// Creates an aura only when none is active (remaining time zero or less). This callback
        /// form takes no reply object, so the callback reloads the whole field from the server.
        /// </summary>
        private void DoSpellAura()
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive && Garden.Instance.GetRemainingAuraTime() <= 0)
            {
                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.SyncGardenCB(DoSpellAuraCB), Enums.SpellTypes.SPELL_AURA, m_iSelectedTileX, m_iSelectedTileY);
            }
        }
        /// <summary>
        /// Reloads the field, tells the work-mode overlay when it is the top panel, then starts the
        /// cooldown.
        /// </summary>
        private void DoSpellAuraCB()
        {
            m_clGarden.UpdateFieldFromServer(true);

            // Give notification to user
            OverlayWorkMode pOverlayWorkMode = GameStates.StateManager.GetTopMostPanel() as OverlayWorkMode;
            if (pOverlayWorkMode != null)
            {
                pOverlayWorkMode.OnAuraCreation();
            }

            // Start Cooldown
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();
        }

        /// <summary>
        /// Removes the aura only while one is active, the mirror of DoSpellAura's condition.
        /// </summary>
        private void DoSpellAuraDelete()
        {
            if (!MethodCall.m_bAsyncCallInProgress && !m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).IsSpellCooldownActive && Garden.Instance.GetRemainingAuraTime() > 0)
            {
                new AcademyInterface.cast_spell(new AcademyInterface.cast_spell.SyncGardenCB(DoSpellAuraDeleteCB), Enums.SpellTypes.SPELL_AURA_DELETE, m_iSelectedTileX, m_iSelectedTileY);
            }
        }
        /// <summary>
        /// Same sequence as DoSpellAuraCB, but with the deletion notice.
        /// </summary>
        private void DoSpellAuraDeleteCB()
        {
            m_clGarden.UpdateFieldFromServer(true);

            // Give notification to user
            OverlayWorkMode pOverlayWorkMode = GameStates.StateManager.GetTopMostPanel() as OverlayWorkMode;
            if (pOverlayWorkMode != null)
            {
                pOverlayWorkMode.OnAuraDeletion();
            }

            // Start Cooldown
            m_clGarden.GetTileContainer(m_iSelectedTileX, m_iSelectedTileY).StartSpellCooldown();
        }

        /// <summary>
        /// Raised by the server interface with the failing tile's coordinates, not the selected
        /// tile. Clearing the flag lets that tile be cached and cast on again.
        /// </summary>
        private void OnCastSpellFailed(int iTileX, int iTileY)
        {
            m_clGarden.GetTileContainer(iTileX, iTileY).SpellInProgress = false;
        }

        /// <summary>
        /// Opens the revive screen only when the work-mode overlay is the top panel, at a fixed
        /// 460×300 size; otherwise the spell does nothing.
        /// </summary>
        private void DisplayRevicePlantsScreen()
        {
            OverlayWorkMode pOverlayWorkMode = GameStates.StateManager.GetTopMostPanel() as OverlayWorkMode;
            if (pOverlayWorkMode != null)
            {
                RevivePlantsScreen pRevivePlantsScreen = new RevivePlantsScreen(GameStates.StateManager.m_clContent, pOverlayWorkMode);
                pRevivePlantsScreen.Create(new Microsoft.Xna.Framework.Rectangle(10, 10, 460, 300));
            }
        }


        // Drawing
        private void LoadTextures()
        {
            // Gaden
            UpdateZone();

            // The zone background comes from UpdateZone above; the highlight and aura textures are
            // fixed.
            m_sTexHighlightTile = TextureManager.GetTexture(Enums.TextureID.GARDEN_TILE_SELECTION, 0);

            m_sTexAura = TextureManager.GetTexture(Enums.TextureID.GARDEN_AURA, 0);
        }

        /// <summary>
        /// The source is the zoomed view rectangle in map pixels, drawn at the origin with the same
        /// size. The batch matrix then scales it to the screen. At zoom 2 a 400×240 map region
        /// fills an 800×480 viewport.
        /// </summary>
        private void DrawBackground()
        {
            Microsoft.Xna.Framework.Rectangle sRect = GetZoomedViewRect();
            GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexFieldBackground.m_clTexture, new Microsoft.Xna.Framework.Rectangle(0, 0, sRect.Width, sRect.Height), sRect, Microsoft.Xna.Framework.Color.White);
        }

        /// <summary>
        /// Draws only tiles that may be on screen. It converts the four view corners to tile
        /// coordinates to get an index window, clamps it to 0..8, culls each tile by its projected
        /// position, then draws the tile, its aura and its highlights.
        /// </summary>
        private void DrawVisibleTiles()
        {
            Microsoft.Xna.Framework.Rectangle zoomedViewRect = GetZoomedViewRect();

            int iTileDistanceX = GardenTile.SIZE_X / 2;
            int iTileDistanceY = GardenTile.SIZE_Y / 2;

            // Check who in the viewrect
            Microsoft.Xna.Framework.Point posTileA = ScreenToTilePos(0, 0);
            Microsoft.Xna.Framework.Point posTileB = ScreenToTilePos(zoomedViewRect.Width, 0);

            Microsoft.Xna.Framework.Point posTileC = ScreenToTilePos(0, zoomedViewRect.Height);
            Microsoft.Xna.Framework.Point posTileD = ScreenToTilePos(zoomedViewRect.Width, zoomedViewRect.Height);

            int iPosXLeft   = Math.Max(0, posTileA.X);
            int iPosXRight  = Math.Min(8, posTileD.X);

            int iPosYTop    = Math.Max(0, posTileB.Y);
            int iPosYBottom = Math.Min(8, posTileC.Y);

            m_iNumRenderedTiles = 0;
            for (int iTileY = iPosYTop; iTileY <= iPosYBottom; ++iTileY)
            {
                for (int iTileX = iPosXLeft; iTileX <= iPosXRight; ++iTileX)
                {
                    // Getting position
                    int iScreenX = iTileDistanceX * iTileX - iTileDistanceX * iTileY;
                    iScreenX += (int)TILES_DRAW_OFFSET_X;
                    iScreenX -= zoomedViewRect.X;

                    int iScreenY = iTileDistanceY * iTileX + iTileDistanceY * iTileY;
                    iScreenY += (int)TILES_DRAW_OFFSET_Y;
                    iScreenY -= zoomedViewRect.Y;

                    // Check if drawing is out of bounds
                    if (iScreenX < 0 && iScreenX + ACTUAL_TILE_WIDTH < 0)
                    {
                        continue;
                    }
                    if (iScreenX > zoomedViewRect.Width)
                    {
                        continue;
                    }
                    if (iScreenY < 0 && iScreenY + ACTUAL_TILE_WIDTH < 0)
                    {
                        continue;
                    }
                    if (iScreenY + ACTUAL_TILE_WIDTH - ACTUAL_TILE_HEIGHT > zoomedViewRect.Height)
                    {
                        continue;
                    }
                    m_iNumRenderedTiles += 1;

                    // Get tile
                    GardenTile cTile = m_clGarden.GetTileContainer(iTileX, iTileY).GardenTile;
                    // Tiles are drawn row by row in increasing x, so later tiles overlap earlier
                    // ones.
                    cTile.DrawTile(GameStates.StateManager.m_clSpriteBatch, iScreenX, iScreenY, Microsoft.Xna.Framework.Color.White);

                    // Draw Aura
                    if (Enums.IsPlantTile(cTile.Type))
                    {
                        PlantTile cPlantTile = (PlantTile)cTile;
                        // The aura sprite is drawn only over plants that report CanWither, after
                        // the tile and before its highlights.
                        if (cPlantTile != null && cPlantTile.CanWither())
                        {
                            GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexAura.m_clTexture, new Microsoft.Xna.Framework.Vector2(iScreenX + m_sAuraOffset.X, iScreenY + m_sAuraOffset.Y), m_sTexAura.m_sRect, Microsoft.Xna.Framework.Color.White);
                        }
                    }

                    // Draw tile highlight
                    DrawHighlight(cTile, iTileX, iTileY, iScreenX, iScreenY);
                }
            }
        }

        /// <summary>
        /// Places the view-wide animation at the selected tile's projected position each frame
        /// while it runs, so it follows scrolling.
        /// </summary>
        private void DrawAnimation()
        {
            if (!m_clAnimation.IsFinished())
            {
                Microsoft.Xna.Framework.Rectangle zoomedViewRect = GetZoomedViewRect();

                int iTileDistanceX = GardenTile.SIZE_X / 2;
                int iTileDistanceY = GardenTile.SIZE_Y / 2;

                int iScreenX = iTileDistanceX * m_iSelectedTileX - iTileDistanceX * m_iSelectedTileY;
                iScreenX += (int)TILES_DRAW_OFFSET_X;
                iScreenX -= zoomedViewRect.X;

                int iScreenY = iTileDistanceY * m_iSelectedTileX + iTileDistanceY * m_iSelectedTileY;
                iScreenY += (int)TILES_DRAW_OFFSET_Y;
                iScreenY -= zoomedViewRect.Y;

                m_clAnimation.Location = new Microsoft.Xna.Framework.Point(iScreenX, iScreenY);
                m_clAnimation.Render(GameStates.StateManager.m_clSpriteBatch);
            }
        }

        /// <summary>
        /// Layers up to five overlays on a tile: the highlight set, the selected tile during a
        /// field move, blue on watered plants while a water spell is chosen, the speed-growing icon
        /// on growing speed-grown plants, and green on blocked tiles the clean-field spell can
        /// clear.
        /// </summary>
        private void DrawHighlight(GardenTile cTile, int iTileX, int iTileY, int iScreenX, int iScreenY)
        {
            int iTileIndex = (iTileY * NUM_TILES_X) + iTileX;
            if (m_setHighlightedTiles.Contains(iTileIndex))
            {
                GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexHighlightTile.m_clTexture, new Vector2(iScreenX, iScreenY), m_sTexHighlightTile.m_sRect, Color.White);
            }

            // Highlight selected move field tile
            if (iTileX == m_iSelectedTileX && iTileY == m_iSelectedTileY && CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_MOVE_FIELD)
            {
                GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexHighlightTile.m_clTexture, new Vector2(iScreenX, iScreenY), m_sTexHighlightTile.m_sRect, Color.White);
            }

            // Highlight watered
           if (Enums.IsWaterSpell(CUser.Instance.SelectedSpell) && cTile is PlantTile && (cTile as PlantTile).IsWatered())
            {
                GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexHighlightTile.m_clTexture, new Vector2(iScreenX, iScreenY), m_sTexHighlightTile.m_sRect, Color.Blue);
            }

            // SpeedGrowing indicator
            if (cTile is PlantTile && (cTile as PlantTile).SpeedGrowingUsed() && (cTile as PlantTile).IsGrowing())
            {
                // The icon is drawn at half its source size at 75% opacity. A 64-pixel-wide source
                // becomes 32 wide and sits at iScreenX + 116 - 32 - 16 = iScreenX + 68.
                m_sSpeedGrowingIndicatorDestRect.Width = (int)((float)m_clSpeedGrowingIndicatorTexture.m_sRects[0].Width * 0.5f);
                m_sSpeedGrowingIndicatorDestRect.Height = (int)((float)m_clSpeedGrowingIndicatorTexture.m_sRects[0].Height * 0.5f);
                m_sSpeedGrowingIndicatorDestRect.X = iScreenX + ACTUAL_TILE_WIDTH - m_sSpeedGrowingIndicatorDestRect.Width - 16;
                m_sSpeedGrowingIndicatorDestRect.Y = iScreenY + 48;
                GameStates.StateManager.m_clSpriteBatch.Draw(m_clSpeedGrowingIndicatorTexture.m_clTextures[0], m_sSpeedGrowingIndicatorDestRect, m_clSpeedGrowingIndicatorTexture.m_sRects[0], Color.White * 0.75f);
            }

            // Blocked field
            BlockedTile cBlockedTile = cTile as BlockedTile;
            if (Enums.SpellTypes.SPELL_CLEAN_FIELD == CUser.Instance.SelectedSpell && cBlockedTile != null && cBlockedTile.IsCleanableBySpell(Enums.SpellTypes.SPELL_CLEAN_FIELD))
            {
                GameStates.StateManager.m_clSpriteBatch.Draw(m_sTexHighlightTile.m_clTexture, new Vector2(iScreenX, iScreenY), m_sTexHighlightTile.m_sRect, Color.Green);
            }
        }

        // Helpers
        private int Round(float fValue)
        {
            // Away-from-zero rounding turns 2.5 into 3, where Math.Round's default would give 2.
            return (int)Math.Round(fValue, MidpointRounding.AwayFromZero);
        }

        private void UpdateMaxViewPos()
        {
            // Calculate max view position
            Microsoft.Xna.Framework.Rectangle sViewRect = GetZoomedViewRect();
            // Example: map width 1024 with a zoomed width of 400 allows X up to 624.
            m_sMaxViewPos.X = m_sOverallMapSize.X - sViewRect.Width;
            m_sMaxViewPos.Y = m_sOverallMapSize.Y - sViewRect.Height;
        }

        /// <summary>
        /// Clamps the view first to at least 0, then to at most m_sMaxViewPos. Because the maximum
        /// is never negative, the result always lies within 0..max.
        /// </summary>
        private void SetViewPos(Microsoft.Xna.Framework.Point sViewPos)
        {
            m_sViewRect.X = sViewPos.X;
            m_sViewRect.Y = sViewPos.Y;
            if (m_sViewRect.X < 0) m_sViewRect.X = 0;
            if (m_sViewRect.Y < 0) m_sViewRect.Y = 0;

            m_sViewRect.X = Math.Min(m_sViewRect.X, m_sMaxViewPos.X);
            m_sViewRect.Y = Math.Min(m_sViewRect.Y, m_sMaxViewPos.Y);
        }

        private void UpdateScaleMatrix()
        {
            // Scales x and y by Zoom. The z factor 0 only flattens depth, which 2D sprite drawing
            // does not use.
            m_sScaleMatrix = Matrix.CreateScale(Zoom, Zoom, 0);
        }

        /// <summary>
        /// Called for every finished async call, but acts only on cast_spell. Each finished cast
        /// replays at most one queued spell, so a queue drains one entry per completed cast.
        /// </summary>
        private void OnAsyncCallFinished(string strType)
        {
            if (strType == "ServerCall.AcademyInterface.cast_spell")
            {
                if (m_queueSpells.Count > 0)
                {
                    SQueuedSpell sSpell = m_queueSpells.Dequeue();
                    ApplyMagicOntoTile(sSpell.m_iTileX, sSpell.m_iTileY, sSpell.m_eSpell);
                }

                // if clean mana was used
                if(CUser.Instance.SelectedSpell == Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA)
                {
                    // Reports an analytics event with the clean-field-mana spell's cast cost at
                    // index 2 whenever that spell is selected when a cast finishes.
                    int iSpeedCost = CUser.Instance[Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA].cast_cost[2];

                    // raise monetization event
                    RenvarioManager.CustomEvent("Android", "Monetization", "SeedHarvest", "SpeededUpVaporization", iSpeedCost.ToString());
                }
            }
        }

        /// <summary>
        /// Queues a spell unless the same tile already has one pending. In that case the new spell
        /// is dropped and the older one is kept.
        /// </summary>
        private void AddQueuedSpell(int iTileX, int iTileY, Enums.SpellTypes eSpell)
        {
            // Check if spell already queued on tile
            foreach (SQueuedSpell sSpell in m_queueSpells)
            {
                if (sSpell.m_iTileX == iTileX && sSpell.m_iTileY == iTileY)
                {
                    return;
                }
            }

            // Enque new spell
            SQueuedSpell sNewSpell = new SQueuedSpell(iTileX, iTileY, eSpell);
            m_queueSpells.Enqueue(sNewSpell);
        }

        /// <summary>
        /// One pending spell: target tile and spell type, replayed later through
        /// ApplyMagicOntoTile.
        /// </summary>
        struct SQueuedSpell
        {
            public SQueuedSpell(int iTileX, int iTileY, Enums.SpellTypes eSpell)
            {
                m_iTileX = iTileX;
                m_iTileY = iTileY;
                m_eSpell = eSpell;
            }

            public int m_iTileX;
            public int m_iTileY;
            public Enums.SpellTypes m_eSpell;
        }
    }
}
