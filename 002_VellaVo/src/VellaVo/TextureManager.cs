/*
 * Maps game concepts to images: resources, spells, buttons, buildings, rewards, languages and
 * animations. Each getter loads a named sheet through one shared ContentManager and pairs it with
 * a rectangle chosen in a switch. Init stores that manager and must run before any getter that
 * reaches a Load call. Most getters return a TileTexture from CreateTile1, CreateTile3 or
 * CreateTile9; the garden, animation and some reward getters return an STexture. Localized assets
 * take a suffix from GetLanguageFileExtension, and several getters hand off to the seed-icon or
 * weekly-win lookups. Input that matches no case ends in null, an empty rectangle, a null texture
 * or a fixed default image, depending on the getter.
 */
using System;
using BF_GUI;
using BF_Graphic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace VellaVo
{
    /// <summary>
    /// Holds no state besides the content manager. Every getter is static and calls a TileTexture
    /// factory or the STexture constructor on each call, so a caller that wants to reuse a result
    /// has to keep it.
    /// </summary>
    internal static class TextureManager
	{
		// font names of another port, as ids of the fonts MiramagiaGame.InitFontPool registers
		public enum Fonts
		{
			/// <summary>
			/// Each member takes the numeric value of a FontIndex member, so a cast such as
			/// (FontIndex)Fonts.TAHOMA_11 yields FontIndex.FREE_SANS_SMALL. Renumbering FontIndex
			/// shifts these ids with it.
			/// </summary>
			TAHOMA_11		= FontIndex.FREE_SANS_SMALL,
			TAHOMA_15_BOLD	= FontIndex.FREE_SANS_BIG_BOLD,
			/// <summary>
			/// PHIL_SANS_22 resolves to the FREE_SANS_SMALL_TINY_BOLD slot, so any code that asks
			/// for this id gets that font.
			/// </summary>
			PHIL_SANS_22	= FontIndex.FREE_SANS_SMALL_TINY_BOLD
		}

		/// <summary>
		/// Set by Init and read by every getter. Until Init runs it is null, so any getter that
		/// reaches a Load call before then throws a NullReferenceException.
		/// </summary>
		private static ContentManager m_clContent;
		/// <summary>
		/// Must be called before any other member that loads content. A later call replaces the
		/// manager, and every getter from then on loads through the new one.
		/// </summary>
		public static void Init( ContentManager clContentManager )
		{
			m_clContent = clContentManager;
		}
		
		//============
		// localization of textures
		private static string GetLanguageFileExtension( Translations.ELanguage eLanguage )
		{
			string sExtension = "";
			switch( eLanguage )
			{
			case Translations.ELanguage.GERMAN:					sExtension = "_de";		break;
			case Translations.ELanguage.ENGLISH:				sExtension = "_en";		break;
			case Translations.ELanguage.FRENCH:					sExtension = "_fr";		break;
			case Translations.ELanguage.BRAZILIAN_PORTUGESE:	sExtension = "_pt_br";	break;
			// PORTUGESE shares the Brazilian suffix, so both languages load the same localized
			// files. GetTexture(ELanguage) still gives them different flag rows.
			case Translations.ELanguage.PORTUGESE:				sExtension = "_pt_br";	break;
			case Translations.ELanguage.RUSSIAN:				sExtension = "_ru";		break;
			case Translations.ELanguage.SPANISH:				sExtension = "_es";		break;
			case Translations.ELanguage.POLISH:				    sExtension = "_pl";		break;
            case Translations.ELanguage.ITALIAN:				sExtension = "_it";		break;
			case Translations.ELanguage.DUTCH:				    sExtension = "_nl";		break;
			}
			return sExtension;
		}

		//========
		// resource icon texture
			private static readonly string[] m_resourceIconTexture = new string[]{"icons/gui",
			                                                                    "icons/mushroom"};

		/// <summary>
		/// Plant types, as judged by Enums.IsPlantTile, are handed to the seed-icon grid. For every
		/// other type the switch sets a rectangle and an index into m_resourceIconTexture: 0 for
		/// the gui sheet, 1 for the mushroom sheet.
		/// </summary>
		public static TileTexture GetResourceIconTexture( Enums.ResourceTypes eType )
		{
			if( Enums.IsPlantTile( eType ) == true )
			{
				return GetSeedButtonIconTexture( eType );
			}

			// These defaults stay in force for a type the switch does not list: a zero-size
			// rectangle at the origin of sheet index 0.
			Rectangle	clRectangle  = new Rectangle( 0, 0, 0, 0 );
			int			iTextureIndex = 0;

			switch( eType )
			{
				case Enums.ResourceTypes.GOLD:
						clRectangle = new Rectangle( 28, 28, 27, 27 );
					break;

				case Enums.ResourceTypes.LUMERIUM:
						clRectangle = new Rectangle( 56, 29, 27, 27 );
					break;

				case Enums.ResourceTypes.PAYMENT:
						clRectangle = new Rectangle( 0, 0, 27, 27 );
					break;

				// Mushroom cells are 47 by 32 on the second sheet. GOLD_MUSHROOM, for example,
				// reads the cell at (0, 32), directly under XP_MUSHROOM at (0, 0).
				case Enums.ResourceTypes.GOLD_MUSHROOM:
						clRectangle   = new Rectangle( 0, 32, 47, 32 );
						iTextureIndex = 1;
					break;

				case Enums.ResourceTypes.XP_MUSHROOM:
						clRectangle   = new Rectangle( 0, 0, 47, 32 );
						iTextureIndex = 1;
					break;

				case Enums.ResourceTypes.PLANT_MUSHROOM:
						clRectangle   = new Rectangle( 47, 0, 47, 32 );
						iTextureIndex = 1;
					break;

				case Enums.ResourceTypes.MANA_MUSHROOM:
						clRectangle   = new Rectangle( 47, 32, 47, 32 );
						iTextureIndex = 1;
					break;

				case Enums.ResourceTypes.UNIQUE_MUSHROOM:
						clRectangle   = new Rectangle( 0, 64, 47, 32 );
						iTextureIndex = 1;
					break;

				case Enums.ResourceTypes.DUNG_SACK:
						clRectangle = new Rectangle( 0, 57, 27, 27 );
					break;

				case Enums.ResourceTypes.DUNG_SACK_XXL:
						clRectangle = new Rectangle( 28, 57, 27, 27 );
					break;
			}

			// XNA's ContentManager caches each loaded asset by name, so repeated calls here reuse
			// the same Texture2D instead of reading the sheet again.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( m_resourceIconTexture[iTextureIndex] ), clRectangle );
		}

		//========
		// input texture
        public static TileTexture GetOverviewMenuButtonTexture(Enums.Buttons eButton, Button.EVisualStates eState)
		{
			// The visual state picks the row offset iY, and the button picks a 128-pixel cell.
			// Inactive and disabled share row 0; active moves down by 128. A button not listed
			// keeps the zero-size rectangle.
			Rectangle 	clRectangle = new Rectangle( 0, 0, 0, 0 );
			int			iY          = 0;

			switch( eState )
			{
				case Button.EVisualStates.VsInactive: iY = 0;	break;
				case Button.EVisualStates.VsActive  : iY =128;	break;
				case Button.EVisualStates.VsDisabled: iY = 0;	break;
			}
			
			switch( eButton )
			{
				case Enums.Buttons.OVERVIEW_FIELD			        : clRectangle = new Rectangle(   0, iY     , 128, 128 );	break;
				// Sits at X 640, between LOTTERY at 512 and COLLECT_MUSHROOMS at 768, so the top
				// row runs in 128-pixel steps from 0 to 896.
				case Enums.Buttons.OVERVIEW_ASSISTANT_WORK          : clRectangle = new Rectangle( 640+   0, iY+0  , 128, 128 );	break; // mushroom bag
				case Enums.Buttons.OVERVIEW_TREE			        : clRectangle = new Rectangle( 128, iY     , 128, 128 );	break;
				case Enums.Buttons.OVERVIEW_WHEEL_OF_FORTUNE        : clRectangle = new Rectangle( 256, iY    , 128, 128 );	break; 
				case Enums.Buttons.OVERVIEW_LOTTERY			        : clRectangle = new Rectangle( 512  , iY     , 128, 128 );	break;
				case Enums.Buttons.OVERVIEW_FORTUNE_TELLER	        : clRectangle = new Rectangle( 384,   iY     , 128, 128 );	break;
				case Enums.Buttons.OVERVIEW_PAYMENT			        : clRectangle = new Rectangle( 896, iY     , 128, 128 );	break;
				// OPTIONS and BUILDINGS sit two rows lower (iY + 256). OPTIONS in the active state
				// therefore resolves to (0, 384, 128, 128).
				case Enums.Buttons.OVERVIEW_OPTIONS			        : clRectangle = new Rectangle( 0,   iY+256 , 128, 128 );	break;
				case Enums.Buttons.OVERVIEW_COLLECT_MUSHROOMS       : clRectangle = new Rectangle( 768  , iY     , 128, 128 );	break;
				case Enums.Buttons.OVERVIEW_BUILDINGS	            : clRectangle = new Rectangle( 128, iY+256 , 128, 128 );	break;
			}
			
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/buttons/bt_mainmenu" ), clRectangle );
		}

		public static TileTexture GetWorkmodeButtonTexture( Enums.Buttons eButton, Button.EVisualStates eState )
		{
			// Every button starts on the 64-pixel cell at the origin of bt_gui. Only
			// WORK_GOTOOVERVIEW moves, to X 64, and only when active; any other button ignores
			// eState.
			Rectangle	clRectangle = new Rectangle( 0, 0, 64, 64 );
			
			switch( eButton )
			{
				case Enums.Buttons.WORK_GOTOOVERVIEW:
						if( Button.EVisualStates.VsActive == eState )
						{
							clRectangle.X = 64;
						}
					break;
			}
			
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/buttons/bt_gui" ), clRectangle );
		}

		/// <summary>
		/// The checked flag picks the row (0 unchecked, 32 checked) and the state picks the column
		/// (0, 32, 64). Cells are 31 pixels square on a 32-pixel pitch, so checked and active gives
		/// (32, 32, 31, 31).
		/// </summary>
		public static TileTexture GetCheckBoxTexture( bool bChecked, Button.EVisualStates eState )
		{
			if( bChecked == false )
			{
				switch( eState )
				{
				case Button.EVisualStates.VsInactive:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle(  0,  0, 31, 31 ) );
				case Button.EVisualStates.VsActive:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle( 32,  0, 31, 31 ) );
				case Button.EVisualStates.VsDisabled:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle( 64,  0, 31, 31 ) );
				}
			}
			else
			{
				switch( eState )
				{
				case Button.EVisualStates.VsInactive:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle(  0, 32, 31, 31 ) );
				case Button.EVisualStates.VsActive:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle( 32, 32, 31, 31 ) );
				case Button.EVisualStates.VsDisabled:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/checkbox" ), new Rectangle( 64, 32, 31, 31 ) );
				}
			}
			
			// Reached only for a state value outside the three handled ones, so such a caller
			// receives null rather than a tile.
			return null;
		}
		
		/// <summary>
		/// The decrement arrow sits at X 1 of the valuectrl sheet, in cells 21 by 32. The rows
		/// follow the state: active 0, inactive 32, disabled 64. A state not handled returns null.
		/// </summary>
		public static TileTexture GetValueDecButton( Button.EVisualStates eState )
		{
			switch( eState )
			{
			case Button.EVisualStates.VsInactive:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 1, 32, 21, 32 ) );
			case Button.EVisualStates.VsActive:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 1,  0, 21, 32 ) );
			case Button.EVisualStates.VsDisabled:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 1, 64, 21, 32 ) );
			}
			return null;
		}
		
		/// <summary>
		/// Same row layout as GetValueDecButton, shifted to X 25. The active arrow, for example, is
		/// (25, 0, 21, 32).
		/// </summary>
		public static TileTexture GetValueIncButton( Button.EVisualStates eState )
		{
			switch( eState )
			{
			case Button.EVisualStates.VsInactive:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 25, 32, 21, 32 ) );
			case Button.EVisualStates.VsActive:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 25,  0, 21, 32 ) );
			case Button.EVisualStates.VsDisabled:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/valuectrl" ), new Rectangle( 25, 64, 21, 32 ) );
			}
			return null;
		}

		/// <summary>
		/// The active state shifts to the X 64 cell; inactive and disabled both use the origin. The
		/// result matches what GetWorkmodeButtonTexture gives for WORK_GOTOOVERVIEW, since both
		/// read the same two cells of bt_gui.
		/// </summary>
		public static TileTexture GetCloseButton( Button.EVisualStates eState )
		{
			Rectangle	clRectangle = new Rectangle( 0, 0, 64, 64 );
			
			if( Button.EVisualStates.VsActive == eState )
			{
				clRectangle.X = 64;
			}
			
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/buttons/bt_gui" ), clRectangle );
		}
		
		/// <summary>
		/// Gives the crop-increase spell icons in two variants, with bRenew selecting the row. The
		/// state sets the column (0, 64, 128). For example, CROP_1 with renew in the active state
		/// gives (64, 768, 64, 64) on bt_spells1.
		/// </summary>
		public static TileTexture GetZoneSpellButtonIconTexture( Enums.SpellTypes eSpellType, BF_GUI.Button.EVisualStates eState, bool bRenew )
        {
	
			int sTextureId = 0;
            string[] textures = { "controls/buttons/bt_spells1", "controls/buttons/bt_spells2", "controls/buttons/bt_gui" };
		
    		int sButtonLeft = 0;		
    		
    		switch( eState )
	    	{
	    	case Button.EVisualStates.VsInactive: sButtonLeft =   0;break;
	    	case Button.EVisualStates.VsActive:	  sButtonLeft =  64;break;
	    	case Button.EVisualStates.VsDisabled: sButtonLeft = 128;break;
	    	}
	    					    	
	    	// Y starts at 0, so a spell type not handled below shows the top row of bt_spells1 in
	    	// the column for the state.
	    	Rectangle rect = new Rectangle(sButtonLeft, 0, 64, 64);
		
			switch(eSpellType)
			{
			case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
				if (bRenew)
				{
					rect.Y = 704;	
				}
				else
				{
					// For the first three crop spells the non-renew row sits 192 pixels below the
					// renew row: 704 and 896, 768 and 960, 640 and 832.
					rect.Y = 896;
				}
				
				break;
				
			case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
				if (bRenew)
				{
					rect.Y = 768;	
				}
				else
				{
					rect.Y = 960;
				}
				
				break;
				
			case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
				if (bRenew)
				{
					rect.Y = 640;	
				}
				else
				{
					rect.Y = 832;
				}
				
				break;
				
			case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
				// CROP_3 switches to bt_spells2, where its two rows are only 64 apart: 576 for
				// renew and 640 otherwise.
				sTextureId = 1;
				if (bRenew)
				{
					rect.Y = 576;	
				}
				else
				{
					rect.Y = 640;
				}
				
				break;
			}

			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( textures[sTextureId] ), rect );
        }
		
		/// <summary>
		/// General spell-button lookup across three sheets: iTextureId 0 and 1 are the two spell
		/// sheets, 2 is bt_gui. The column comes from the state, as in
		/// GetZoneSpellButtonIconTexture, and the row from the spell. The crop rows here equal the
		/// renew rows there, for example 704 for CROP_0.
		/// </summary>
		public static TileTexture GetSpellButtonIconTexture( Enums.SpellTypes eSpellType, BF_GUI.Button.EVisualStates eState )
		{
			int iTextureId = 0;
			string[] m_saTextures = {"controls/buttons/bt_spells1",
				"controls/buttons/bt_spells2",
				"controls/buttons/bt_gui"};
			
			int iButtonLeft = 0;		
			switch( eState )
			{
				case Button.EVisualStates.VsInactive:
					iButtonLeft =   0;
					break;
				case Button.EVisualStates.VsActive:
					iButtonLeft =  64;
					break;
				case Button.EVisualStates.VsDisabled:
					iButtonLeft = 128;
					break;
			}
			// A spell missing from the switch keeps Y 0 on bt_spells1, the same cell SPELL_INVALID
			// selects explicitly.
			Rectangle clRectangle = new Rectangle(iButtonLeft,0,64,64);
			switch( eSpellType )
			{
				case Enums.SpellTypes.SPELL_INVALID:
					clRectangle.Y = 0;
					break;
				case Enums.SpellTypes.SPELL_WATER:
					clRectangle.Y = 320;
					break;
				case Enums.SpellTypes.SPELL_WATER_ALL:
					clRectangle.Y = 512;
					break;
				case Enums.SpellTypes.SPELL_SEED:
					clRectangle.Y = 64;
					break;
				case Enums.SpellTypes.SPELL_SEED_ALL:
					clRectangle.Y = 128;
					break;
				case Enums.SpellTypes.SPELL_HARVEST:
					clRectangle.Y = 192;
					break;
				case Enums.SpellTypes.SPELL_HARVEST_ALL:
					clRectangle.Y = 256;
					break;
				case Enums.SpellTypes.SPELL_CANCEL:
					clRectangle.Y = 576;
					break;
				case Enums.SpellTypes.SPELL_INCREASE_CROP_0:
					clRectangle.Y = 704;
					break;
				case Enums.SpellTypes.SPELL_INCREASE_CROP_1:
					clRectangle.Y = 768;
					break;
				case Enums.SpellTypes.SPELL_INCREASE_CROP_2:
					clRectangle.Y = 640;
					break;
				// From here on the rows refer to bt_spells2, so Y values repeat those of the first
				// sheet. Y 128, for example, is SPELL_SEED_ALL there and SPELL_CLEAN_FIELD here.
				case Enums.SpellTypes.SPELL_CLEAN_FIELD:
					clRectangle.Y = 128;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_CLEAN_FIELD_MANA:
					clRectangle.Y = 192;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_DUNG_FIELD:
					clRectangle.Y = 320;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_DUNG_FIELD_XXL:
					clRectangle.Y = 64;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_MANA_INCREASE_PRODUCTION:
					clRectangle.Y = 256;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_AURA:
					clRectangle.Y = 384;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_AURA_DELETE:
					clRectangle.Y = 448;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_REVIVE:
					clRectangle.Y = 512;
					iTextureId = 1;
					break;
				case Enums.SpellTypes.SPELL_INCREASE_CROP_3:
					clRectangle.Y = 576;
					iTextureId = 1;
					break;
				// The bt_gui icons take their disabled look from the inactive column: disabled
				// resets X from 128 to 0, while active still uses X 64.
				case Enums.SpellTypes.SPELL_MOVE_FIELD:
					clRectangle.Y = 128;
					iTextureId = 2;
					if( Button.EVisualStates.VsDisabled == eState )
					{
						clRectangle.X = 0;
					}	
					break;
				case Enums.SpellTypes.SPELL_INFO:
					clRectangle.Y = 64;
					iTextureId = 2;
					if( Button.EVisualStates.VsDisabled == eState )
					{
						clRectangle.X = 0;
					}	
					break;
				case Enums.SpellTypes.SPELL_PLAY_VIDEO_AD:
					clRectangle.Y = 192;
					iTextureId = 2;
					if( Button.EVisualStates.VsDisabled == eState )
					{
						clRectangle.X = 0;
					}	
					break;
			}

			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( m_saTextures[iTextureId] ), clRectangle );
		}

		public static TileTexture GetSpellButtonGlow()
		{
			// A fixed 64-pixel cell at the origin of interface/effects, the same size as the
			// spell-button cells above.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/effects" ), new Rectangle( 0, 0, 64, 64 ) );
		}

		public static TileTexture GetSeedButtonIconTexture( Enums.ResourceTypes eType )
		{
			// Seed icons form a 90-pixel grid with ten cells per row (X 0 to 810). PUMPKIN, at the
			// start of the second row, gives (0, 90, 90, 90). Types not listed stay on the (0, 0)
			// cell, which is also CARROT's.
			Rectangle clRectangle = new Rectangle(0,0,90,90);

			switch( eType )
			{
				case Enums.ResourceTypes.CARROT:					clRectangle.X =   0; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.LION_MOUTH:				clRectangle.X =  90; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.CRYSTAL_FERN:				clRectangle.X = 180; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.SNOWDROP:					clRectangle.X = 270; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.NATTER_NETTLE:				clRectangle.X = 360; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.CONEBUSH:					clRectangle.X = 450; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.STONE_GROMPF:				clRectangle.X = 540; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.CYLINDER_MUSHROOM:			clRectangle.X = 630; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.MORNING_DEW:				clRectangle.X = 720; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.FLY_AGARIC:				clRectangle.X = 810; clRectangle.Y =   0; break;
				case Enums.ResourceTypes.PUMPKIN:					clRectangle.X =   0; clRectangle.Y =  90; break;			
				case Enums.ResourceTypes.MARBLE_BUSH:				clRectangle.X =  90; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.LEAFAR:                    clRectangle.X = 180; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.ROSE:                      clRectangle.X = 270; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.BALL_DOCK:                 clRectangle.X = 360; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.WINE:                      clRectangle.X = 450; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.TOUSLE_LETTUCE:            clRectangle.X = 540; clRectangle.Y =  90; break;
                case Enums.ResourceTypes.NUBSIE:                    clRectangle.X = 630; clRectangle.Y =  90; break;
                case Enums.ResourceTypes.CONE_THISTLE:              clRectangle.X = 720; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.BOX_HALM:                  clRectangle.X = 810; clRectangle.Y =  90; break;
				case Enums.ResourceTypes.POTATOLING:                clRectangle.X =   0; clRectangle.Y = 180; break;
				case Enums.ResourceTypes.PLANT_PREMIUM:				clRectangle.X =  90; clRectangle.Y = 180; break;
				case Enums.ResourceTypes.KEY_TUBER:					clRectangle.X = 180; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.TOWER_HERB:				clRectangle.X = 270; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.WINKING_ROOT:              clRectangle.X = 360; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.SPOTTED_CUCUMBER:          clRectangle.X = 450; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.FANFARE_REED:              clRectangle.X = 540; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.MIRA_FLY:                  clRectangle.X = 630; clRectangle.Y = 180; break;
				case Enums.ResourceTypes.HALLOWEEN_PLANT_PREMIUM:   clRectangle.X = 720; clRectangle.Y = 180; break;
                case Enums.ResourceTypes.XMAS_PLANT_PREMIUM:        clRectangle.X = 810; clRectangle.Y = 180; break;
				case Enums.ResourceTypes.RENEWAL_PLANT_PREMIUM:     clRectangle.X =   0; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.OFHEART_PLANT_PREMIUM:     clRectangle.X =  90; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.AUTUMN_PLANT_PREMIUM:      clRectangle.X = 180; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.MUSHROOM_PLANT_PREMIUM:    clRectangle.X = 270; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.MUMMENTANZ_PLANT_PREMIUM:  clRectangle.X = 360; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.EASTER_PLANT_PREMIUM:      clRectangle.X = 450; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.MIRAMITSU_MIRAGIE_PLANT:   clRectangle.X = 543; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.TIKI_PLANT_PREMIUM:        clRectangle.X = 630; clRectangle.Y = 270; break;
				case Enums.ResourceTypes.CANDYLAND_PLANT_PREMIUM:	clRectangle.X = 720; clRectangle.Y = 270; break;
                case Enums.ResourceTypes.FAIRY_TAIL_PLANT_PREMIUM: clRectangle.X = 810; clRectangle.Y = 270; break;
                case Enums.ResourceTypes.FAMILY_PLANT_PREMIUM: clRectangle.X = 360; clRectangle.Y = 270; break;
                case Enums.ResourceTypes.TRAFO_PLANT_HIMBEERE: clRectangle.X = 0; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.OLD_CULTURES_PLANT_PREMIUM: clRectangle.X = 90; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.DROOPY_FLOWER: clRectangle.X = 180; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.ICY_SUCCULENT: clRectangle.X = 270; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.PHYSALIS: clRectangle.X = 360; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.SWIRLY_HEARTS: clRectangle.X = 450; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.SCARLET_DEW: clRectangle.X = 540; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.ANTLER_REED_ISLAND_SEED:	clRectangle.X = 630; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.BUNNY_TATER_ISLAND_SEED: clRectangle.X = 810; clRectangle.Y = 360; break;
                case Enums.ResourceTypes.SWAN_FLOWER_ISLAND_SEED: clRectangle.X = 90; clRectangle.Y = 450; break;
                case Enums.ResourceTypes.TURTLE_FUNGUS_ISLAND_SEED: clRectangle.X = 270; clRectangle.Y = 450; break;
                case Enums.ResourceTypes.CHAOS_PLANT_PREMIUM: clRectangle.X = 450; clRectangle.Y = 450; break;
                case Enums.ResourceTypes.DRAGON_PREMIUM: clRectangle.X = 540; clRectangle.Y = 450; break;
            }

			// All plants share the plants_ico sheet, so only the rectangle differs between types.
			// GetResourceIconTexture and the reward getters reach this method for their plant
			// cases.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "plants/plants_ico" ), clRectangle );
		}

		//========
		// rubies packet texture
		public static TileTexture GetRubiesPacketTexture( Enums.ERubiesPacket ePacket )
		{
			// Each packet has its own rectangle on icons/shop, with sizes set per packet rather
			// than a common grid. A packet not listed returns null.
			switch( ePacket )
			{
			case Enums.ERubiesPacket.PACKET_A:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle(  25, 24, 78,  80) );
			case Enums.ERubiesPacket.PACKET_B:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle( 276, 14, 88, 100) );
			case Enums.ERubiesPacket.PACKET_C:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle( 128, 24, 128,  80) );
			case Enums.ERubiesPacket.PACKET_D:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle( 395, 14, 105, 101) );
			case Enums.ERubiesPacket.PACKET_E:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle(  15, 135, 97, 114) );
			case Enums.ERubiesPacket.PACKET_F:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/shop" ), new Rectangle( 136, 143, 96, 111) );
			}
			return null;
		}
		
		//=============
		// Global background texture
		public static TileTexture GetBackground()
		{
		    // Passes a 55 by 27 region of the gui icon sheet and 10 to CreateTile9. This is the
		    // same sheet GetResourceIconTexture uses for index 0.
		    return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle( 56, 0, 55, 27 ), 10 );
		}

		/// <summary>
		/// Loads the localized login artwork. With an unlisted language the suffix is empty and
		/// "backgrounds/login" is loaded.
		/// </summary>
		public static TileTexture GetTitleScreenBackground( Translations.ELanguage eLanguage )
		{
			string sExtension = GetLanguageFileExtension( eLanguage );
			string sFile = "backgrounds/login" + sExtension;
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( sFile ), new Rectangle( 0, 0, 1280, 854 ) );
		}
		
		public static TileTexture GetLoginScreenBackground( Translations.ELanguage eLanguage )
		{
			// Produces the same asset and rectangle as GetTitleScreenBackground for every
			// language.
			string sExtension = GetLanguageFileExtension( eLanguage );
			string sFile = "backgrounds/login" + sExtension;
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( sFile ), new Rectangle( 0, 0, 1280, 854 ) );
		}

        public static TileTexture GetTile9X()
        {
            // Uses a 128-pixel region starting at (128, 128) of Tile9X and passes 16 to
            // CreateTile9, unlike the 10 used by the popup and text-button backgrounds.
            return TileTexture.CreateTile9(m_clContent.Load<Texture2D>("controls/Tile9X"), new Rectangle(128, 128, 128, 128), 16);
        }

		//=============
		// Popup background textures
		public static TileTexture GetScreenBackground()
		{
			// The popup frame is built from the 128-pixel region at the origin of interface/popup,
			// with 10 passed to CreateTile9.
			return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "interface/popup" ), new Rectangle( 0, 0, 128, 128 ), 10 );
		}
		
		public static TileTexture GetTextButtonBackground( Button.EVisualStates eState )
		{
			// The state picks the 64-pixel row of bt_text: inactive 0, active 64, disabled 128.
			// Disabled, for example, gives (0, 128, 128, 64).
			int iV = 0;
			switch( eState )
			{
				case Button.EVisualStates.VsInactive: iV =   0;break;
				case Button.EVisualStates.VsActive:	  iV =  64;break;
				case Button.EVisualStates.VsDisabled: iV = 128;break;
			}
            return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "controls/buttons/bt_text" ), new Rectangle( 0, iV, 128, 64 ), 10 );
		}

		//=============
		// Spell background texture
		public static TileTexture GetSpellBackground()
		{
			// A single 78-pixel image at the origin of interface/spell_active.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/spell_active" ), new Rectangle( 0, 0, 78, 78 ) );
		}
		
		//==========
		// Radio Button Sphere Textures
		public static TileTexture GetRealmWorldSphere( int iNumber )
		{
			// Numbers 1 to 9 select rows of one column at X 190, each 190 by 108, so Y = (iNumber
			// - 1) * 108; number 3 gives Y 216. Any other number leaves all four values at 0, a
			// zero-size rectangle at the origin.
			int iX =0, iY =0, iW =0, iH = 0;

			switch( iNumber )
			{
			case 1:	iX= 190; iY = 0	; iW = 190; iH = 108; break;
			case 2:	iX= 190; iY = 108; iW = 190; iH = 108; break;
			case 3:	iX= 190; iY = 216; iW = 190; iH = 108; break;
			case 4:	iX= 190; iY = 324; iW = 190; iH = 108; break;
			case 5:	iX= 190; iY = 432; iW = 190; iH = 108; break;
			case 6:	iX= 190; iY = 540; iW = 190; iH = 108; break;
			case 7:	iX= 190; iY = 648; iW = 190; iH = 108; break;
			case 8:	iX= 190; iY = 756; iW = 190; iH = 108; break;
			case 9:	iX= 190; iY = 864; iW = 190; iH = 108; break;
			}
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( iX, iY, iW, iH ) );
		}
		
		//=========================
		// Radio Button Background Texture
		public static TileTexture GetRealmButtonBackground( Button.EVisualStates eState )
		{
			// Inactive and active use 187 by 236 cells stacked at Y 0 and 236, with 64 passed to
			// CreateTile9. Every other state, disabled included, goes to the default: a 187-pixel
			// square from Y 46 with 32.
			switch( eState )
			{
			case Button.EVisualStates.VsInactive:	return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( 0,    0, 187, 236 ), 64 );
			case Button.EVisualStates.VsActive:		return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( 0,  236, 187, 236 ), 64 );
			default:								return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( 0,   46, 187, 187 ), 32 );
			}
		}
		public static TileTexture GetRealmLampActive()
		{
			// Both lamps are 18 by 16 cells at X 380 of the world-selection sheet: active at Y 0,
			// online at Y 16 (GetRealmLampOnline).
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( 380,   0, 18, 16 ) );
		}
		public static TileTexture GetRealmLampOnline()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "controls/worldselection" ), new Rectangle( 380,  16, 18, 16 ) );
		}

		//==================
		// WheelOfFortune textures
		public static TileTexture GetTexture( Enums.WheelOfFortuneRewardIds eType, ref float fScale, int iWeeklyWinPrizeIconID, Enums.Gender eGender, int iWeeklyWinProductGroup )
		{
			// Most rewards are 64-pixel cells on wheel_of_fortune_rewards. PREMIUM_PLANT reuses
			// the PLANT_PREMIUM seed icon, and the weekly-win and duplicator cases go to
			// GetWeeklyWinPrizeIcon. Only those two cases set fScale (to 0.5); every other case
			// leaves the caller's value as it was. A reward not listed returns null.
			switch( eType )
			{
			case Enums.WheelOfFortuneRewardIds.MANA:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   0,   0, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.RUBIN:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,   0, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.DRAGON:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,   0, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.CLUB:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192,   0, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.MAGIC_LAB:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   0,  64, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.FOOD:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,  64, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.PLUS:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.PREMIUM_PLANT:		return GetSeedButtonIconTexture( Enums.ResourceTypes.PLANT_PREMIUM );
			case Enums.WheelOfFortuneRewardIds.FRONTGARDEN:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   0, 128, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.FAIRY:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64, 128, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.PREMIUM_FARMI:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128, 128, 64, 64 ) );
			case Enums.WheelOfFortuneRewardIds.GOLD:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192, 128, 64, 64 ) );
			// The argument order differs from this method's parameters: the product group goes
			// first and the icon id second.
			case Enums.WheelOfFortuneRewardIds.WEEKLY_WIN:			return GetWeeklyWinPrizeIcon( iWeeklyWinProductGroup, iWeeklyWinPrizeIconID, ref fScale, eGender );
			// GOLD_ACCOUNT shares the PLUS cell at (128, 64).
			case Enums.WheelOfFortuneRewardIds.GOLD_ACCOUNT:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			// Asks for group 0 and icon 0. Unless group 0 is the accessory group, the asset name
			// becomes "icons/weekly_wins/icon_0_0", and the gold fallback is shown if that load
			// throws.
			case Enums.WheelOfFortuneRewardIds.DUPLICATOR_CREDIT:	return GetWeeklyWinPrizeIcon( 0, 0, ref fScale, eGender );
			}
			
			return null;
		}
		
		//==================
		// FortuneTeller textures
		public static TileTexture GetTexture( Enums.FortuneTellerRewardIds eType, int iObjectID, ref float fScale, Enums.Gender eGender, int iWeeklyWinProductGroup )
		{
			// iObjectID means something different per reward: a ResourceTypes value for SEHGRAS,
			// the number in the plants asset name for PLANT, and the icon id for WEEKLY_WIN. A
			// reward not listed returns null.
			switch( eType )
			{
			case Enums.FortuneTellerRewardIds.GOLD:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   192, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.MANA:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   0, 0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.SEHGRAS:			return GetSeedButtonIconTexture( (Enums.ResourceTypes)iObjectID ); 
			// Builds the asset name from the id: 101 gives "plants/101_03", the same naming
			// GetTexture(ResourceTypes, int) uses for index 3.
			case Enums.FortuneTellerRewardIds.PLANT:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( String.Format( "plants/{0}_03", iObjectID ) ), new Rectangle(   0, 0, 116, 116 ) );
			case Enums.FortuneTellerRewardIds.MAGIC_LAB:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/fortune_teller_rewards" ), new Rectangle( 0, 0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.FRONTGARDEN:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/fortune_teller_rewards" ), new Rectangle( 64, 0, 64, 64 ) );
            case Enums.FortuneTellerRewardIds.FOOD:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,  64, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.PLUS:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.CLUB:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192,   0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.HELPER:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery"                  ), new Rectangle( 192,   0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.EXTENDED_FIELD:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery"                  ), new Rectangle(   0, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.PREMIUM_FARMI:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.RUBY:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,   0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.FAIRY:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64, 128, 64, 64 ) );
			// Both GAUDIUM rewards return null here, while GetFortuneTellerRewardTexture draws
			// them with the gold cell. Callers of this overload have to handle null.
			case Enums.FortuneTellerRewardIds.GAUDIUM:			return null;
			case Enums.FortuneTellerRewardIds.SELF_GAUDIUM:		return null;
			case Enums.FortuneTellerRewardIds.GOLD_ACCOUNT:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.WEEKLY_WIN:		return GetWeeklyWinPrizeIcon( iWeeklyWinProductGroup, iObjectID, ref fScale, eGender );
			case Enums.FortuneTellerRewardIds.DUPLICATOR_CREDIT: return GetWeeklyWinPrizeIcon( 0, 0, ref fScale, eGender );
			}
			
			return null;
		}
		
		//==================
		// Scratchcard textures
		public static TileTexture GetTexture( Enums.ScratchCardPrizeTypeIds eTypeId, int iParameterType, int iAmount, ref float fScale, Enums.Gender eGender, int iWeeklyWinProductGroup )
		{
			// Prizes are mostly fixed cells on icons/lottery. RESOURCE, DRAGON_RACE_SPELL and
			// SPELLS also look at iParameterType, and PAYMENT looks at iAmount. A case that ends
			// in break, and any type not listed, reaches the final return, which loads the lottery
			// sheet with Rectangle.Empty rather than returning null.
			switch( eTypeId )
			{
			case Enums.ScratchCardPrizeTypeIds.RESOURCE:
				{
					// Only parameters 1, 3 and 8 have icons. Any other value breaks out to the
					// empty-rectangle fallback at the end.
					switch( iParameterType )
					{
					case 1:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(   0,   0, 64, 64 ) );// gold
					case 3:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(  64,   0, 64, 64 ) );// mana
					case 8:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 128,   0, 64, 64 ) );// plants
					}
					break;
				}
			case Enums.ScratchCardPrizeTypeIds.GROW_GARDEN:				     return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(  64, 128, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.EXTEND_CURRENT_ZONE:		     return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 256,   0, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.ALCHEMY_RESOURCE:			 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 192, 128, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.EXTENDED_FIELD:				 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(   0, 128, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.HELPER_PACKAGE:				 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 192,   0, 64, 64 ) );
			// Amounts up to 5 use the cell at X 256 and larger amounts the cell at X 384, both on
			// row 64. An amount of 5 gives 256; 6 gives 384.
			case Enums.ScratchCardPrizeTypeIds.PAYMENT:			     	     return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( ((( iAmount <= 5 ) ? 256 : 384 )), 64, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.FAIRY:						 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 320,   0, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.DRAGON_RACE_SPELL:
				{
					// Unlike RESOURCE, an unknown parameter here does not fall through: it returns
					// the generic cell at (448, 0).
					switch( iParameterType )
					{
					case 3:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 448,  64, 64, 64 ) );
					case 9:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(   0,  64, 64, 64 ) );
					case 10:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 128,  64, 64, 64 ) );
					case 11:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle(  64,  64, 64, 64 ) );
					case 12:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 192,  64, 64, 64 ) );
					}
					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 448,   0, 64, 64 ) );
				}
			case Enums.ScratchCardPrizeTypeIds.BUILDING_UPGRADE_COMPLETED:	 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 320,  64, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.NEW_DAILY_ACTION_QUEST:	     return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 384,   0, 64, 64 ) );
			// Accessories use an 84 by 68 region at (340, 135), outside the 64-pixel grid of the
			// other lottery cells.
			case Enums.ScratchCardPrizeTypeIds.ACCESSORIES:					 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 340, 135, 84, 68 ) );
            case Enums.ScratchCardPrizeTypeIds.SPELLS:
                {
			        // Only parameters 45 and 182 have icons. Other values break out to the
			        // empty-rectangle fallback.
			        switch( iParameterType )
			        {
				        case 45:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 128, 128, 64, 64 ) );//inc rubies spell
                        case 182:  return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 448, 128, 64, 64 ) );//wildcard spells
                    }
                    break;
                }
			case Enums.ScratchCardPrizeTypeIds.GOLD_ACCOUNT:				 return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			// iParameterType serves as the weekly-win icon id here.
			case Enums.ScratchCardPrizeTypeIds.WEEKLY_WIN:					 return GetWeeklyWinPrizeIcon( iWeeklyWinProductGroup, iParameterType, ref fScale, eGender );
			// Dye has a sheet of its own, the same one GetFortuneTellerRewardTexture uses for DYE.
			case Enums.ScratchCardPrizeTypeIds.DYE:			     	         return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/resource_14_0" ), new Rectangle( 0, 0, 64, 64 ) );
			case Enums.ScratchCardPrizeTypeIds.DUPLICATOR_CREDIT:	         return GetWeeklyWinPrizeIcon( 0, 0, ref fScale, eGender );
			}
			
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), Rectangle.Empty );
		}
		
		/// <summary>
		/// Three packet images sit side by side on row 18 of screens/lottery, each 85 by 64. An
		/// unknown packet gets a tile built from a null texture and an empty rectangle, and no Load
		/// call is made for it.
		/// </summary>
		public static TileTexture GetTexture( Enums.ScratchCardPacket eScratchCardPacket )
		{
			switch( eScratchCardPacket )
			{
			case Enums.ScratchCardPacket.SINGLE_SCRATCH_CARD:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/lottery" ), new Rectangle(   7, 18, 85, 64 ) );
			case Enums.ScratchCardPacket.REGULAR_PACKET:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/lottery" ), new Rectangle( 109, 18, 85, 64 ) );
			case Enums.ScratchCardPacket.GOLD_PACKET:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/lottery" ), new Rectangle( 205, 18, 85, 64 ) );
			}
			return TileTexture.CreateTile1( null, Rectangle.Empty );
		}
		
		//=================
		// textures for the language switcher
		public static TileTexture GetTexture( Translations.ELanguage eLanguage )
		{
			// Language flags are 128 by 64 rows stacked in one column of interface/language, in
			// steps of 64; ITALIAN at Y 384 is the seventh row. Unlike GetLanguageFileExtension,
			// PORTUGESE (576) and BRAZILIAN_PORTUGESE (704) get different rows. Unlisted languages
			// get the null-texture fallback.
			switch( eLanguage )
			{
			case Translations.ELanguage.GERMAN:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0,   0, 128, 64 ) );
			case Translations.ELanguage.ENGLISH:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0,  64, 128, 64 ) );
			case Translations.ELanguage.FRENCH:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 128, 128, 64 ) );
			case Translations.ELanguage.SPANISH:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 192, 128, 64 ) );
			case Translations.ELanguage.BRAZILIAN_PORTUGESE:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 704, 128, 64 ) );
			case Translations.ELanguage.PORTUGESE:	            return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 576, 128, 64 ) );
			case Translations.ELanguage.DUTCH:	                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 448, 128, 64 ) );
			case Translations.ELanguage.ITALIAN:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 384, 128, 64 ) );
			case Translations.ELanguage.RUSSIAN:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 640, 128, 64 ) );
			case Translations.ELanguage.POLISH:				    return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 512, 128, 64 ) );
			}
			return TileTexture.CreateTile1( null, Rectangle.Empty );
		}

		/// <summary>
		/// Regions reuse the language rows where they overlap: DE with GERMAN at 0, GB with ENGLISH
		/// at 64, PT at 576, BR at 704. US at 320 and II at 256 have rows of their own. Unlisted
		/// regions fall back to a null texture with an empty rectangle.
		/// </summary>
		public static TileTexture GetTexture( Translations.ERegion eRegion )
		{
			switch( eRegion )
			{
			case Translations.ERegion.DE:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0,   0, 128, 64 ) );
			case Translations.ERegion.GB:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0,  64, 128, 64 ) );
			case Translations.ERegion.US:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 320, 128, 64 ) );
			case Translations.ERegion.II:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 256, 128, 64 ) );
			case Translations.ERegion.IT:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 384, 128, 64 ) );
			case Translations.ERegion.FR:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 128, 128, 64 ) );

			case Translations.ERegion.ES:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 192, 128, 64 ) );
			case Translations.ERegion.PT:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 576, 128, 64 ) );
			case Translations.ERegion.BR:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 704, 128, 64 ) );

			case Translations.ERegion.NL:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 448, 128, 64 ) );
			case Translations.ERegion.RU:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 640, 128, 64 ) );
				
			case Translations.ERegion.PL:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/language" ), new Rectangle(   0, 512, 128, 64 ) );
			}
			return TileTexture.CreateTile1( null, Rectangle.Empty );
		}

		//===============
		// textures for the Touch-To-Start screen
		public static TileTexture GetMiramagiaSmallLogo( Translations.ELanguage eLanguage )
		{
			// Localized like the login background: ENGLISH appends "_en" to the small logo asset
			// name, and an unlisted language loads the unsuffixed name.
			string sExtension = GetLanguageFileExtension( eLanguage );
			string sFile = "interface/miramagia_logo_small" + sExtension;
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( sFile ), new Rectangle( 0, 0, 140, 52 ) );
		}

		//=============
		// Overview header background texture
		public static TileTexture GetOverviewHeaderBackground()
		{
			// Header and footer are both CreateTile3 strips taken from an 8-pixel-wide column,
			// with 2 and false passed through. The header region starts at Y 0 of its sheet and
			// the footer region at Y 47 of its own.
			return TileTexture.CreateTile3( m_clContent.Load<Texture2D>( "interface/header" ), new Rectangle( 0, 0, 8, 85 ), 2, false );
		}

		//=============
		// Overview footer background texture
		public static TileTexture GetOverviewFooterBackground()
		{
  			return TileTexture.CreateTile3( m_clContent.Load<Texture2D>( "interface/footer" ), new Rectangle( 0, 47, 8, 81 ), 2, false );
		}

		//=============
		// Overview header divider texture
		public static TileTexture GetOverviewHeaderDivider()
		{
  			// The divider is taken from a 2 by 1 region at the origin of its own asset.
  			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "interface/header_divider" ), new Rectangle( 0, 0, 2, 1 ) );
		}

		//=================
		// Resource in counter textures
		public static TileTexture GetGoldIcon()
		{
			// Gold on the gui sheet at (28, 28). This is the same origin as the GOLD entry of
			// GetResourceIconTexture, but 26 rather than 27 pixels high.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(28, 28, 27, 26 ) );
		}

		public static TileTexture GetGoldIconBig()
		{
			// The same cell as the GOLD reward of the wheel of fortune and the fortune teller:
			// (192, 128) on wheel_of_fortune_rewards.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192, 128, 64, 64 ) );
		}

		public static TileTexture GetExperienceIcon()
		{
			// Experience, mana, harvest countdown and seal, fairy and depot icons all come from
			// the gui sheet at offsets set by hand, each roughly 27 pixels square.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(28, 1, 26, 26) );
		}

		public static TileTexture GetManaIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(59, 28, 22, 27) );
		}

		public static TileTexture GetRubiesIcon()
		{
			// The rubies cell at the origin of the gui sheet is also where PAYMENT sits in
			// GetResourceIconTexture, one pixel wider there.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(0, 0, 26, 27) );
		}

		public static TileTexture GetMiragieIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(84, 29, 27, 25) );
		}

		public static TileTexture GetHarvestCountdownIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle( 0, 30, 27, 23 ) );
		}

		public static TileTexture GetHarvestSealIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle( 1, 85, 28, 28 ) );
		}
	
		public static TileTexture GetFairyIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(85, 57, 26, 25) );
		}

		public static TileTexture GetDepotIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/gui" ), new Rectangle(56, 56, 27, 27) );
		}

		public static TileTexture GetOwlIcon()
		{
			// The remaining single icons each load an asset of their own and use a region starting
			// at its origin.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/owl" ), new Rectangle(0, 0, 51, 56) );
		}
		
		public static TileTexture GetAdBonusIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/adbonus" ), new Rectangle(0, 0, 63, 129) );
		}
		
		public static TileTexture GetBuildIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/build" ), new Rectangle(0, 0, 64, 64) );
		}
		
		public static TileTexture GetClockIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/clock" ), new Rectangle(0, 0, 18, 18) );
		}

		public static TileTexture GetFacebookIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/logo_facebook" ), new Rectangle(0, 0, 80, 80) );
		}
		//========
		// Building textures
		public static TileTexture GetBuilding( Enums.BuildingTypes eBuilding, int iArtLevel )
		{
			// For buildings with art levels, iArtLevel picks both the asset and its size.
			// MAGIC_LABORATORY at level 3 loads "buildings/magiclab/magiclab_level_3.png" with a
			// 287 by 178 region. A level outside the listed range still loads the asset for that
			// level but keeps Rectangle.Empty. Unlisted types return BF_GUI.Image.ColorTexture
			// instead of null.
			switch( eBuilding )
			{
			case Enums.BuildingTypes.DEPOT:
                    // Each case declares a rectangle variable with a name of its own, because in
                    // C# locals declared in switch sections share the scope of the whole switch
                    // block.
                    Rectangle clRectangle = Rectangle.Empty;
                    switch (iArtLevel)
                    {
                        case 0: clRectangle = new Rectangle(0, 0, 261, 176); break;
                        case 1: clRectangle = new Rectangle(0, 0, 292, 172); break;
                        case 2: clRectangle = new Rectangle(0, 0, 298, 212); break;
                        case 3: clRectangle = new Rectangle(0, 0, 300, 212); break;
                        case 4: clRectangle = new Rectangle(0, 0, 300, 225); break;
                        case 5: clRectangle = new Rectangle(0, 0, 309, 252); break;
                        case 6: clRectangle = new Rectangle(0, 0, 319, 265); break;
                        case 7: clRectangle = new Rectangle(0, 0, 319, 279); break;
                        case 8: clRectangle = new Rectangle(0, 0, 319, 279); break;
                    }
				// The depot asset name carries no file extension, unlike the other three building
				// paths.
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( String.Format( "buildings/storage/storage_level_{0}", iArtLevel ) ), clRectangle ); 
                
			case Enums.BuildingTypes.DRAGON_HOME:
                    Rectangle clRectangle2 = Rectangle.Empty;
                    switch (iArtLevel)
                    {
                        case 0: clRectangle2 = new Rectangle(0, 0, 228, 155); break;
                        case 1: clRectangle2 = new Rectangle(0, 0, 252, 160); break;
                        case 2: clRectangle2 = new Rectangle(0, 0, 257, 189); break;
                        case 3: clRectangle2 = new Rectangle(0, 0, 282, 196); break;
                        case 4: clRectangle2 = new Rectangle(0, 0, 270, 213); break;
                        case 5: clRectangle2 = new Rectangle(0, 0, 270, 226); break;
                        case 6: clRectangle2 = new Rectangle(0, 0, 276, 226); break;
                        case 7: clRectangle2 = new Rectangle(0, 0, 267, 263); break;
                        case 8: clRectangle2 = new Rectangle(0, 0, 267, 263); break;
                    }
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( String.Format( "buildings/dragonhut/dragonhut_level_{0}.png", iArtLevel ) ), clRectangle2 ); 
			
            case Enums.BuildingTypes.MAGIC_LABORATORY:
                    Rectangle clRectangle3 = Rectangle.Empty;
                    switch (iArtLevel)
                    {
                        case 0: clRectangle3 = new Rectangle( 0, 0, 260,165 ); break;
                        case 1: clRectangle3 = new Rectangle( 0, 0, 288,169 ); break;
                        case 2: clRectangle3 = new Rectangle( 0, 0, 287,190 ); break;
                        case 3: clRectangle3 = new Rectangle( 0, 0, 287,178 ); break;
                        case 4: clRectangle3 = new Rectangle( 0, 0, 301,187 ); break;
                        case 5: clRectangle3 = new Rectangle( 0, 0, 303,204 ); break;
                        case 6: clRectangle3 = new Rectangle( 0, 0, 308,219 ); break;
                        case 7: clRectangle3 = new Rectangle( 0, 0, 310,238 ); break;
                        case 8: clRectangle3 = new Rectangle( 0, 0, 310,238 ); break;
                    }
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( String.Format( "buildings/magiclab/magiclab_level_{0}.png", iArtLevel ) ), clRectangle3 ); 				
                                    
            case Enums.BuildingTypes.LIBRARY:
                    // Library art runs to level 15 and is loaded from the magiccircle folder.
                    // Levels 8 and 9 and levels 14 and 15 use the same sizes.
                    Rectangle clRectangle4 = Rectangle.Empty;
                    switch (iArtLevel)
                    {
                        case  0: clRectangle4 = new Rectangle( 0, 0, 125, 82 ); break;
                        case  1: clRectangle4 = new Rectangle( 0, 0, 148, 97 ); break;
                        case  2: clRectangle4 = new Rectangle( 0, 0, 173, 113 ); break;
                        case  3: clRectangle4 = new Rectangle( 0, 0, 190, 113 ); break;
                        case  4: clRectangle4 = new Rectangle( 0, 0, 217, 130 ); break;
                        case  5: clRectangle4 = new Rectangle( 0, 0, 221, 140 ); break;
                        case  6: clRectangle4 = new Rectangle( 0, 0, 236, 153 ); break;
                        case  7: clRectangle4 = new Rectangle( 0, 0, 252, 178 ); break;
                        case  8: clRectangle4 = new Rectangle( 0, 0, 251, 178 ); break;
                        case  9: clRectangle4 = new Rectangle( 0, 0, 251, 178 ); break;
                        case 10: clRectangle4 = new Rectangle( 0, 0, 285, 178 ); break;
                        case 11: clRectangle4 = new Rectangle( 0, 0, 252, 178 ); break;
                        case 12: clRectangle4 = new Rectangle( 0, 0, 252, 179 ); break;
                        case 13: clRectangle4 = new Rectangle( 0, 0, 252, 306 ); break;
                        case 14: clRectangle4 = new Rectangle( 0, 0, 252, 292 ); break;
                        case 15: clRectangle4 = new Rectangle( 0, 0, 252, 292 ); break;
                    }
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( String.Format( "buildings/magiccircle/magiccircle_level_{0}.png", iArtLevel ) ), clRectangle4 ); 
                
			case Enums.BuildingTypes.FREE:
				// FREE ignores iArtLevel and always shows the no-building image at 268 by 157.
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/no_building.png" ), new Rectangle( 0, 0, 268, 157 ) );
			}
			
			return BF_GUI.Image.ColorTexture;
		}

		/// <summary>
		/// Each building has two 120 by 100 images: _down for Pressed and _up for any other state.
		/// DEPOT, FREE and any other type return null.
		/// </summary>
		public static TileTexture GetBuildingRadioButton( Enums.BuildingTypes eBuilding, RadioButton.EState eState )
		{
			switch( eBuilding )
			{
			case Enums.BuildingTypes.DRAGON_HOME:		if( RadioButton.EState.Pressed == eState )	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/dragonhut_down" ), new Rectangle( 0, 0, 120, 100 ) );	
														else								        		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/dragonhut_up" ), new Rectangle( 0, 0, 120, 100 ) );
			case Enums.BuildingTypes.MAGIC_LABORATORY:	if( RadioButton.EState.Pressed == eState )	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/magiclab_down" ), new Rectangle( 0, 0, 120, 100 ) );	
														else										return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/magiclab_up" ), new Rectangle( 0, 0, 120, 100 ) );	
			case Enums.BuildingTypes.LIBRARY:			if( RadioButton.EState.Pressed == eState )	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/magiclibrary_down" ), new Rectangle( 0, 0, 120, 100 ) );
														else										return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "buildings/magiclibrary_up" ), new Rectangle( 0, 0, 120, 100 ) );
			}
			return null; 
		}
		
        /// <summary>
        /// Builds the weekly-win icon name from the group and the icon id. For a group other than
        /// the accessory group, group 2 and icon 15 give "icons/weekly_wins/icon_2_15". fDestScale
        /// is set to 0.5 before the load, so it stays 0.5 even when the fallback is used.
        /// </summary>
        public static TileTexture GetWeeklyWinPrizeIcon( int iGroupId, int iIconID, ref float fDestScale, Enums.Gender eGender )
        {
            try
            {
                fDestScale = 0.5f;

                if (iGroupId == (int)Enums.WeeklyPrizeProductGroups.ACCESSORY) // accessories
                {
                    // (int)eGender writes the gender as its number, so each accessory has one
                    // asset per gender value.
                    return TileTexture.CreateTile1(m_clContent.Load<Texture2D>(String.Format("icons/weekly_wins/icon_{0}_{1}_{2}", iGroupId, iIconID, (int)eGender)), new Rectangle(0, 0, 64, 64));
                }
                else
                {
                    return TileTexture.CreateTile1(m_clContent.Load<Texture2D>(String.Format("icons/weekly_wins/icon_{0}_{1}", iGroupId, iIconID)), new Rectangle(0, 0, 64, 64));
                }
            }
            catch (Exception)
            {
                // Every exception type is caught here, including XNA's ContentLoadException for a
                // missing asset. This fallback load sits outside the try, so if screens/welcome
                // cannot be loaded the exception reaches the caller.
                return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/welcome"), new Rectangle(42, 127, 14, 21)); //gold
            }
        }
        /// <summary>
        /// Looks up an icon id on the icons/weekly_win sheet through an ordered chain. Ids placed
        /// by hand come first (scale 0.75, except 270 at 0.5). Then the same number is read as a
        /// MagicMansionInteriorItemTypes value, then as a FrontgardenItemTypes value. The first
        /// match wins and sets fDestScale.
        /// </summary>
        public static TileTexture GetWeeklyWinPrizeIcon( int iIconID, ref float fDestScale, Enums.Gender eGender)
        {
            if( iIconID == 51 ) //melkbert beaker
            {
                fDestScale = 0.75f;
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 140, 16, 38, 34 ) );
            }
            if( iIconID == 52 ) //red storage bag
            {
                fDestScale = 0.75f;
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 74, 16, 38, 33 ) );
            }
            if( iIconID ==54 ) //lemon cap
            {
                fDestScale = 0.75f;
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 13, 16, 38, 33 ) );
            }
            if( iIconID ==53 ) //mima eyepatch
            {
                fDestScale = 0.75f;
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 269, 16, 38, 33 ) );
            }
			if( iIconID == 80 ) //kürbis-maske
			{
                fDestScale = 0.75f;			
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 209, 7, 43, 44 ) );
			}			
			// This id has icons only for MALE and FEMALE. Any other gender skips the block and
			// continues down the chain.
			if( iIconID == 30108 ) //drachenfull
			{
				if( eGender == Enums.Gender.MALE ) //male
				{
	                fDestScale = 0.75f;				
	                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 233, 202, 44, 48 ) );
				}
				else
				if( eGender == Enums.Gender.FEMALE ) //female
				{
	                fDestScale = 0.75f;				
	                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 284, 218, 44, 52 ) );
				}
			}
			if( iIconID ==270 ) //fortune cookies
			{
                fDestScale = 0.5f;
                return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 384, 192, 64, 64 ) );
			}
			
			// C# casts any int to an enum without checking it, so a number that matches no member
			// simply falls through to the next switch.
			switch(  (Enums.MagicMansionInteriorItemTypes)iIconID )
			{
				case Enums.MagicMansionInteriorItemTypes.BUNTER_SCHRANK: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 320, 192, 64, 64 ) );
				case Enums.MagicMansionInteriorItemTypes.EISTANZ_DANCEFLOOR: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 448, 128, 64, 64 ) );
				case Enums.MagicMansionInteriorItemTypes.WANDBILD: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 192, 128, 64, 64 ) );
				case Enums.MagicMansionInteriorItemTypes.XMAS_COOKIE_DESK: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 448, 192, 64, 64 ) );
				case Enums.MagicMansionInteriorItemTypes.KRÄUTERSCHRANK: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 128, 128, 64, 64 ) );
			}
			
			// Reached only if no interior item matched. An interior member and a front-garden
			// member with the same number would therefore resolve to the interior icon.
			switch(  (Enums.FrontgardenItemTypes)iIconID )
			{
				case Enums.FrontgardenItemTypes.APFELBAUM: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 192, 64, 64, 64 ) );
				case Enums.FrontgardenItemTypes.GARTENHAUS_MAGIER: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 320, 64, 64, 64 ) );
				case Enums.FrontgardenItemTypes.GARTENHAUS_SHAMAN: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 448, 64, 64, 64 ) );
				case Enums.FrontgardenItemTypes.GARTENHAUS_DRUIDE: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 256, 64, 64, 64 ) );
				case Enums.FrontgardenItemTypes.LATERNEN_BAUM: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 320, 128, 64, 64 ) );
				case Enums.FrontgardenItemTypes.VOGELHAUS: fDestScale= 0.5f; return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/weekly_win" ), new Rectangle( 384, 128, 64, 64 ) );
			}
			
			// Unlike the four-argument overload, this fallback leaves fDestScale at whatever the
			// caller passed in.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 42, 127, 14, 21 ) ); //gold
		}
		
        public static TileTexture GetWeeklyWinBackground()
        {
            // A 220 by 124 region at (0, 64) of the wheel-of-fortune screen sheet.
            return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(0, 64, 220, 124));
        }

		//===============
		// Tree
		public static TileTexture GetTreeWaterPowerUpIcon()
		{
			// A 45-pixel region at the origin of the tree screen sheet.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/tree" ), new Rectangle( 0, 0, 45, 45 ) );
		}
		
		//===============
		// Progress bar
		public static TileTexture GetProgressBarBackground()
		{
			// Background and foreground come from the same bar_progress sheet. The background is a
			// 32-pixel region passed with 5; the foreground is a 26-pixel region from (3, 35)
			// passed with 3.
			return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "controls/bar_progress" ), new Rectangle( 0, 0, 32, 32 ), 5 );
		}
		
		public static TileTexture GetProgressBarForeground()
		{
		    return TileTexture.CreateTile9(m_clContent.Load<Texture2D>("controls/bar_progress"), new Rectangle(3, 35, 26, 26), 3);
		}
		
		//===============
		// Welcome
		public static TileTexture GetLoginBonusCrown( Enums.WelcomeItemTypes eWelcomeItemType )
		{
			// Only the special day, the first-time seedling day and the four milestone types have
			// crowns. Any other welcome item returns null.
			switch( eWelcomeItemType )
			{
			case Enums.WelcomeItemTypes.LOGIN_BONUS_DAY_SPECIAL:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 116, 56, 47, 33 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_DAY_SEEDLING_FIRST_TIME:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 185,  0, 46, 29 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_MIRAGIE:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  0, 48, 57, 51 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_RUBY:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 127,  0, 57, 49 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_MORE_RUBIES:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 58, 56, 57, 50 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_SEEDLING:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 69,  0, 57, 55 ) );
			}		
			return null;
		}

		public static TileTexture GetLoginBonusMilestone( Enums.WelcomeItemTypes eWelcomeItemType )
		{
			// Milestone markers for the four milestone types. Any other item gets the gold cell
			// (42, 127, 14, 21), which also serves as the general fallback on the welcome sheet.
			switch( eWelcomeItemType )
			{
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_MIRAGIE:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 225, 102, 21, 20 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_RUBY:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  21, 127, 20, 20 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_MORE_RUBIES:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 100, 30, 22 ) );
			case Enums.WelcomeItemTypes.LOGIN_BONUS_MILESTONE_SEEDLING:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 116,  90, 28, 24 ) );
			}		
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 42, 127, 14, 21 ) ); //gold
		}

		/// <summary>
		/// Resolves a login-bonus icon in a fixed order: hidden special days, the dye group, then
		/// iResourceType read as a SpellTypes value, a ResourceTypes value and a
		/// FrontgardenItemTypes value, and finally the decoration and accessory groups. One number
		/// is reinterpreted in each enum, so an earlier match wins even when iResourceGroup names
		/// another group.
		/// </summary>
		public static TileTexture GetLoginBonus( Enums.WelcomeItemTypes eWelcomeItemType, int iResourceGroup, int iResourceType, bool bShowExclusive )
		{
			// A special day shows a placeholder unless bShowExclusive is true. With true, it is
			// resolved like any other item below.
			if(    eWelcomeItemType == Enums.WelcomeItemTypes.LOGIN_BONUS_DAY_SPECIAL
				&& bShowExclusive == false )
			{
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 31, 100, 26, 26 ) );
			}
			

			// The dye check uses only the group, so iResourceType has no effect for dye bonuses.
			if( iResourceGroup == (int)Enums.ResourceGroups.DYE )
			{
				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 225,   26, 26 ) ); //dye
			}
			else
			{
				// Tree spells are checked first. The sword, key and recipe cells are the same ones
				// the accessory-tree resource types below use.
				switch( (Enums.SpellTypes)( iResourceType ) )
				{
				case Enums.SpellTypes.SPELL_TREE_FIRE:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 144,   20, 20 ) );//magic sword for main tree
				case Enums.SpellTypes.SPELL_TREE_HOUSE:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 227,  30,   26, 26 ) );//key for main tree
				case Enums.SpellTypes.SPELL_TREE_APPLE:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 123,   20, 20 ) );//recipe for main tree
				default:
					{
						switch( (Enums.ResourceTypes)( iResourceType ) )
						{
						case Enums.ResourceTypes.GOLD:							return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 164,  50,   20, 20 ) );//gold
						case Enums.ResourceTypes.LUMERIUM:						return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 165,   20, 20 ) );//lum
						case Enums.ResourceTypes.GOLD_MUSHROOM:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 225,  82,   24, 19 ) );//gold mushroom
						case Enums.ResourceTypes.PLANT_MUSHROOM:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  83, 107,   24, 19 ) );//plant mushroom
						case Enums.ResourceTypes.MANA_MUSHROOM:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  58, 107,   24, 19 ) );//mana mushroom
						case Enums.ResourceTypes.XP_MUSHROOM:					return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 172, 105,   24, 19 ) );//xp mushroom
						case Enums.ResourceTypes.POINTS_TO_VILLAGETREE:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 199, 103,   24, 24 ) );//powerball mana tree
						case Enums.ResourceTypes.WATER_TREE_POWER_UP_SPELL:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 145,  90,   26, 26 ) );//water powerup
						case Enums.ResourceTypes.TREE_ACCESSORY_SPELL_FIRE:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 144,   20, 20 ) );//magic sword for accessory tree
						case Enums.ResourceTypes.TREE_ACCESSORY_SPELL_APPLE:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 123,   20, 20 ) );//recipe for accessory tree
						case Enums.ResourceTypes.TREE_ACCESSORY_SPELL_HOUSE:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 227,  30,   26, 26 ) );//key for accessory tree
						case Enums.ResourceTypes.XP_BONUS_WITH_DURATION:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  55, 185,   27, 18 ) );//xp bonus
						default:
							{
								switch( (Enums.FrontgardenItemTypes)( iResourceType ) )
								{
								case Enums.FrontgardenItemTypes.EXCLUSIV_ZOEGLING_01:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  21, 148,   15, 24 ) );//zoeling
								case Enums.FrontgardenItemTypes.CRYSTAL_TREE_SMALL:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 232,   0,   21, 26 ) );//kristallbaum
								case Enums.FrontgardenItemTypes.STATIV_LAMPE_BLAU:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  39, 151,   20, 28 ) );//blue tripod lamp
								case Enums.FrontgardenItemTypes.STATIV_LAMPE_ROT:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  60, 152,   18, 28 ) );//red tripod lamp
								case Enums.FrontgardenItemTypes.LATERNE_GELB:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   1, 190,   26, 28 ) );//yellow lantern
								case Enums.FrontgardenItemTypes.LATERNE_BLAU:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  30, 208,   24, 25 ) );//blue lantern
								case Enums.FrontgardenItemTypes.LATERNE_ROT:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  25, 180,   29, 29 ) );//red lantern
								case Enums.FrontgardenItemTypes.KERZENGLAS_BLAU:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  79, 126,   22, 29 ) );//blue candle jar
								case Enums.FrontgardenItemTypes.KERZENGLAS_ROSA:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 105, 127,   21, 28 ) );//rose candle jar
								case Enums.FrontgardenItemTypes.SONNENBLUMENLAMPE:		return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  81, 157,   20, 26 ) );//flower lamp
								case Enums.FrontgardenItemTypes.LEUCHTFARN:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 107, 156,   20, 28 ) );//glowing fern
								case Enums.FrontgardenItemTypes.KRISTALL_LAMPE:			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(  56, 207,   26, 24 ) );//crystal lamp
								case Enums.FrontgardenItemTypes.GLUEHLAMPE:				return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 129, 128,   27, 26 ) );//light bulb
								}
								// Any decoration not in the list above shares one generic cell at
								// (227, 57).
								if( iResourceGroup == (int)Enums.ResourceGroups.DECORATION )
								{
									return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 227, 57, 24, 24 ) );
								}
								else
								if( iResourceGroup == (int)Enums.ResourceGroups.ACCESSORY )
								{
									// In the accessory group, ACCESSORY_LOGINBONUS_1 has its own
									// icon and every other accessory gets the generic one, so this
									// branch always returns.
									switch( (Enums.AccessoryItems)iResourceType )
									{
									case Enums.AccessoryItems.ACCESSORY_LOGINBONUS_1:	return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 59, 128, 18, 22 ) );
									default:											return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 172, 79, 26, 25 ) );
									}
								}
							}
							// Reached only when the group is neither decoration nor accessory. The
							// breaks lead to the gold fallback at the end.
							break;
						}
					}
					break;
				}
			}

			// The final fallback. It is also reached by a DAY_SPECIAL with bShowExclusive true
			// whose type and group match nothing above.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 42, 127, 14, 21 ) ); //gold
		}

		public static TileTexture GetLoginDayFrame()
		{
			// The day frame is a 41 by 48 region at (185, 30) of the welcome sheet, with 5 passed
			// to CreateTile9.
			return TileTexture.CreateTile9( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 185, 30, 41, 48 ), 5 );
		}

		public static TileTexture GetDoneIcon()
		{
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle( 199, 79, 25, 23 ) );
		}

		public static TileTexture GetLoginNextDayArrow()
		{
			// The arrow sits at the origin of screens/welcome, 68 by 47.
			return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "screens/welcome" ), new Rectangle(   0, 0, 68, 47 ) );
		}

        //===============
        // Revive Plants
        public static TileTexture GetRevivePlantsSad()
        {
            // The sad and happy images sit side by side on revive_plants: happy spans X 0 to 293,
            // and sad starts at X 295.
            return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/revive_plants"), new Rectangle(295, 0, 112, 135));
        }
        public static TileTexture GetRevivePlantsHappy()
        {
            return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/revive_plants"), new Rectangle(0, 0, 294, 241));
        }

        //===============
        // Lottery textures
        public static TileTexture GetLotteryPricePlaceHolder()
        {
            // The placeholder is a 64-pixel cell at (256, 128) on the same lottery sheet as the
            // prize icons.
            return TileTexture.CreateTile1( m_clContent.Load<Texture2D>( "icons/lottery" ), new Rectangle( 256, 128, 64, 64 ) );
        }
        public static STexture GetScratchCard()
        {
            // Builds an STexture directly instead of a TileTexture. The card is a 418 by 244
            // region at (0, 96), below the packet images that GetTexture(ScratchCardPacket) reads
            // from row 18.
            return new STexture(m_clContent.Load<Texture2D>("screens/lottery"), new Rectangle(0, 96, 418, 244));
        }
 
        //===============
        // textures spread over the game: 1-part textures or animations

        //======================
        // creates textures for the game
        public static STexture GetTexture( Enums.ResourceTypes eType, int iIndex )
        {
            // Plant types build an asset name from the numeric type and an index of at least two
            // digits. A type value of 101 with index 3 gives "plants/101_03"; index 12 gives
            // "_12", and 100 or more prints all its digits.
            if( true == Enums.IsPlantTile( eType ) )
            {
                return new STexture( m_clContent.Load<Texture2D>( string.Format( "plants/{0}_{1:00}", (int) eType, iIndex ) ), new Rectangle( 0, 0, 116, 116 ) );
            }
            switch( eType )
            {
            case Enums.ResourceTypes.PAYMENT_TILE:
	            {
		            // Payment tiles are 116-pixel cells. Indices 0 to 7 run along the first row
		            // with X = 116 * index, so index 5 gives 580; index 8 starts the second row.
		            // Any other index breaks out to the default plant image.
		            switch (iIndex)
		            {
			            case 0:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(0, 0, 116, 116));
			            case 1:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(116, 0, 116, 116));
			            case 2:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(232, 0, 116, 116));
			            case 3:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(348, 0, 116, 116));
			            case 4:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(464, 0, 116, 116)); // xp
			            case 5:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(580, 0, 116, 116)); // plant
			            case 6:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(696, 0, 116, 116)); // mana
			            case 7:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(812, 0, 116, 116)); // rubies
			            case 8:  return new STexture(m_clContent.Load<Texture2D>("field/field_blocked"), new Rectangle(0, 116, 116, 116)); // resource_counter
		            }
               			break;
	            }
            // The obstacle cells are laid out in a different order from the cases: B2 at 0, B at
            // 116, C2 at 232, C at 348 and BLOCKED_TILE at 464.
            case Enums.ResourceTypes.BLOCKED_TILE_B2:
                return new STexture(m_clContent.Load<Texture2D>("field/field_obstacle"), new Rectangle(0, 0, 116, 116));
            case Enums.ResourceTypes.BLOCKED_TILE_C2:
                return new STexture(m_clContent.Load<Texture2D>("field/field_obstacle"), new Rectangle(232, 0, 116, 116));
            case Enums.ResourceTypes.BLOCKED_TILE_B:
                return new STexture(m_clContent.Load<Texture2D>("field/field_obstacle"), new Rectangle(116, 0, 116, 116));
            case Enums.ResourceTypes.BLOCKED_TILE_C:
                return new STexture(m_clContent.Load<Texture2D>("field/field_obstacle"), new Rectangle(348, 0, 116, 116));
            case Enums.ResourceTypes.BLOCKED_TILE: return new STexture(m_clContent.Load<Texture2D>("field/field_obstacle"), new Rectangle(464, 0, 116, 116));
		    case Enums.ResourceTypes.EMPTY_TILE:             return new STexture( m_clContent.Load<Texture2D>( "plants/field_empty"    ), new Rectangle(   0, 0, 116, 116 ) );
            }
            // Fallback for unmatched types and payment indices: the same asset the plant branch
            // loads for a type value of 101 at index 3.
            return new STexture( m_clContent.Load<Texture2D>( "plants/101_03" ), new Rectangle( 0, 0, 116, 116 ) );
        }

        public static TileTexture GetTexture( Enums.TileTextureID eTextureID, int iIndex )
        {
            // Ids with several images pick one by iIndex, and an index outside the listed ones
            // breaks out. Every unmatched case ends at GetBackground, so this overload does not
            // return null.
            switch( eTextureID )
            {
            case Enums.TileTextureID.BUTTON_SEEDS:
                switch (iIndex)
                {
                    // The seed-button images are stacked 40-pixel rows: index 0, 1 and 2 give Y 0,
                    // 40 and 80.
                    case 0: return TileTexture.CreateTile9(m_clContent.Load<Texture2D>("controls/buttons/bt_seeds"), new Rectangle(0, 0, 64, 40), 10);
                    case 1: return TileTexture.CreateTile9(m_clContent.Load<Texture2D>("controls/buttons/bt_seeds"), new Rectangle(0, 40, 64, 40), 10);
                    case 2: return TileTexture.CreateTile9(m_clContent.Load<Texture2D>("controls/buttons/bt_seeds"), new Rectangle(0, 80, 64, 40), 10);
                }
                break;

            case Enums.TileTextureID.ZONE_SUNNY: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(0, 0, 25, 25));
            case Enums.TileTextureID.ZONE_SHADY: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(25, 0, 25, 25));
            case Enums.TileTextureID.ZONE_COOL: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(0, 25, 25, 25));
            case Enums.TileTextureID.ZONE_ISLAND: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(25, 25, 25, 25));

            case Enums.TileTextureID.WHEEL_OF_FORTUNE: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune_wheel"), new Rectangle(0, 0, 197, 197));
            case Enums.TileTextureID.WHEEL_OF_FORTUNE_CENTRE: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(193, 0, 27, 27));

            case Enums.TileTextureID.WHEEL_OF_FORTUNE_STOP:
                // Stop frames are 47 wide on a 48-pixel pitch starting at X 1, so X = 1 + 48 *
                // index; index 2 gives 97.
                switch (iIndex)
                {
                    case 0: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(1, 0, 47, 64));
                    case 1: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(49, 0, 47, 64));
                    case 2: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(97, 0, 47, 64));
                    case 3: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("screens/wheeloffortune"), new Rectangle(145, 0, 47, 64));
                }
                break;
            case Enums.TileTextureID.MUSHROOM_MAP: return TileTexture.CreateTile1(m_clContent.Load<Texture2D>("interface/mushroom_map.png"), new Rectangle(0, 0, 214, 119));
            }
            return GetBackground();
        }

        public static STexture GetTexture( Enums.TextureID eTextureID )
        {
            // Convenience overload that asks the two-argument version for index 0.
            return GetTexture( eTextureID, 0 );
        }

        public static STexture GetTexture( Enums.TextureID eTextureID, int iIndex )
        {
            // Maps texture ids to static images for the garden, the harvest results and the zone
            // icons. An unlisted id gets an STexture with a null texture and a zero rectangle, and
            // no Load call is made.
            switch( eTextureID )
            {
                case Enums.TextureID.GARDEN_BACKGROUND:         return new STexture( m_clContent.Load<Texture2D>( "field/field" ),        new Rectangle( 0, 0, 1024, 1024 ) );
                case Enums.TextureID.GARDEN_TILE_SELECTION:     return new STexture( m_clContent.Load<Texture2D>( "interface/tile_selected" ),        new Rectangle( 0, 0, 116, 116 ) );
                case Enums.TextureID.HARVEST_RESULT_SEEDS:      return new STexture( m_clContent.Load<Texture2D>( "icons/harvest" ),      new Rectangle( 0,   0, 46, 31 ) );
                case Enums.TextureID.HARVEST_RESULT_EXPERIENCE: return new STexture( m_clContent.Load<Texture2D>( "icons/harvest" ),      new Rectangle( 53,  2, 28, 29 ) );
                case Enums.TextureID.HARVEST_RESULT_MANA:       return new STexture( m_clContent.Load<Texture2D>( "icons/harvest" ),      new Rectangle( 0,  37, 41, 33 ) );
				case Enums.TextureID.HARVEST_RESULT_MIRAGIE:    return new STexture( m_clContent.Load<Texture2D>( "icons/harvest" ),      new Rectangle( 102, 76, 33, 34 ) );
                case Enums.TextureID.RUBIES_DECREASE:           return new STexture( m_clContent.Load<Texture2D>( "icons/harvest" ),      new Rectangle( 100,  0, 43, 36 ) );

                // The zone backgrounds are 1024-pixel square images, one asset per zone, the same
                // size as GARDEN_BACKGROUND.
                case Enums.TextureID.GARDEN_ZONE_COLD:   return new STexture( m_clContent.Load<Texture2D>( "field/field_winter" ), new Rectangle( 0, 0, 1024, 1024 ) );
                case Enums.TextureID.GARDEN_ZONE_SHADY:  return new STexture( m_clContent.Load<Texture2D>( "field/field_fall" ),   new Rectangle( 0, 0, 1024, 1024 ) );
                case Enums.TextureID.GARDEN_ZONE_WARM:   return new STexture( m_clContent.Load<Texture2D>( "field/field_summer" ), new Rectangle( 0, 0, 1024, 1024 ) );
                case Enums.TextureID.GARDEN_ZONE_ISLAND: return new STexture( m_clContent.Load<Texture2D>( "field/field_island" ), new Rectangle( 0, 0, 1024, 1024 ) );

                // The zone icons are 25-pixel cells of icons/zones laid out two by two.
                case Enums.TextureID.ICON_ZONE_COLD:   return new STexture(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(0, 0, 25, 25));
                case Enums.TextureID.ICON_ZONE_SHADY:  return new STexture(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(25, 0, 25, 25));
                case Enums.TextureID.ICON_ZONE_WARM:   return new STexture(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(0, 25, 25, 25));
                case Enums.TextureID.ICON_ZONE_ISLAND: return new STexture(m_clContent.Load<Texture2D>("icons/zones"), new Rectangle(25, 25, 25, 25));

                case Enums.TextureID.GARDEN_AURA:        return new STexture(m_clContent.Load<Texture2D>("magic/aura"),  new Rectangle(0, 0, 93, 150));

                // The fairy cast image shares the icons/harvest sheet with the harvest-result
                // icons and RUBIES_DECREASE.
                case Enums.TextureID.CAST_FAIRY: return new STexture(m_clContent.Load<Texture2D>("icons/harvest"), new Rectangle(99, 36, 38, 40));
            }
            return new STexture( null, new Rectangle(0,0,0,0));
        }
		
        public static STexture GetTexture( Enums.Animation eAnimation )
        {
            // Each animation loads its own strip, except the five village mushroom animations.
            // Those are 30-pixel rows of one mushroom_animations sheet: gold 0, mana 30, xp 60,
            // plant 90, unique 120. XP_MUSHROOM_VILLAGE is 160 wide rather than 320. Unlisted
            // values give a null texture with a zero rectangle.
            switch( eAnimation )
            {
                case Enums.Animation.HARVEST:               return new STexture( m_clContent.Load<Texture2D>( "magic/harvest" ),           new Rectangle( 0, 0, 840, 64 ) );
                case Enums.Animation.RAIN:                  return new STexture( m_clContent.Load<Texture2D>( "magic/rain" ),              new Rectangle( 0, 0, 420, 128 ) );
                case Enums.Animation.GLITTER:               return new STexture( m_clContent.Load<Texture2D>( "magic/effect_glitter" ),    new Rectangle( 0, 0, 469, 95 ) );
                case Enums.Animation.SEED:                  return new STexture( m_clContent.Load<Texture2D>( "magic/seed" ),              new Rectangle( 0, 0, 490, 216 ) );
                case Enums.Animation.VAPORIZE_START:        return new STexture( m_clContent.Load<Texture2D>( "magic/vaporize_start" ),    new Rectangle( 0, 0, 308,  79 ) );
                case Enums.Animation.VAPORIZE_LOOP:         return new STexture( m_clContent.Load<Texture2D>( "magic/vaporize_loop" ),     new Rectangle( 0, 0, 462, 158 ) );
                case Enums.Animation.VAPORIZE_END:          return new STexture( m_clContent.Load<Texture2D>( "magic/vaporize_end" ),      new Rectangle( 0, 0, 385,  79 ) );
                case Enums.Animation.FERTILIZE:             return new STexture( m_clContent.Load<Texture2D>( "magic/fertilize" ),         new Rectangle( 0, 0, 324,  86 ) );
                case Enums.Animation.PLUCKOUT:              return new STexture( m_clContent.Load<Texture2D>( "magic/pluckout" ),          new Rectangle( 0, 0, 484, 147 ) );
				case Enums.Animation.MANA_MUSHROOM_VILLAGE:	return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_animations" ), new Rectangle( 0, 30, 320,  30 ) );
			    case Enums.Animation.PLANT_MUSHROOM_VILLAGE:return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_animations" ), new Rectangle( 0, 90, 320,  30 ) );
			    case Enums.Animation.GOLD_MUSHROOM_VILLAGE:	return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_animations" ), new Rectangle( 0,  0, 320,  30 ) );
			    case Enums.Animation.XP_MUSHROOM_VILLAGE:		return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_animations" ), new Rectangle( 0, 60, 160,  30 ) );
				case Enums.Animation.UNIQUE_MUSHROOM_VILLAGE:	return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_animations" ), new Rectangle( 0, 120, 320,  30 ) );
				case Enums.Animation.MUSHROOM_BAG:			return new STexture( m_clContent.Load<Texture2D>( "interface/mushroom_bag_animation.png" ), new Rectangle( 0, 0, 448,  396 ) );
            }
            return new STexture( null, new Rectangle( 0, 0, 0, 0 ) );
        }
		
		//==================
		// FortuneTeller textures
		public static STexture GetFortuneTellerRewardTexture( Enums.FortuneTellerRewardIds eType, int iObjectID )
		{
			// Covers the same rewards as GetTexture(FortuneTellerRewardIds, ...) but returns an
			// STexture and takes no scale or gender. GAUDIUM and SELF_GAUDIUM show the gold cell
			// instead of null, and DYE is handled. WEEKLY_WIN and DUPLICATOR_CREDIT have no case,
			// so they reach the null-texture fallback.
			switch( eType )
			{
			case Enums.FortuneTellerRewardIds.GOLD:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.MANA:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(   0,   0, 64, 64 ) );
			// Builds the seed TileTexture, then copies element 0 of its m_clTextures and m_sRects
			// arrays into the STexture.
			case Enums.FortuneTellerRewardIds.SEHGRAS:			 { TileTexture TT = GetSeedButtonIconTexture( (Enums.ResourceTypes) iObjectID ); return new STexture( TT.m_clTextures[0], TT.m_sRects[0] ); }
			// Uses the same asset naming as the PLANT case of the TileTexture overload: id 101
			// loads "plants/101_03".
			case Enums.FortuneTellerRewardIds.PLANT:			return new STexture( m_clContent.Load<Texture2D>( String.Format( "plants/{0}_03", iObjectID ) ), new Rectangle(   0,   0, 116, 116 ) );
			case Enums.FortuneTellerRewardIds.MAGIC_LAB:		return new STexture( m_clContent.Load<Texture2D>( "icons/fortune_teller_rewards" ), new Rectangle(   0,   0,  64,  64 ) );
			case Enums.FortuneTellerRewardIds.FRONTGARDEN:		return new STexture( m_clContent.Load<Texture2D>( "icons/fortune_teller_rewards" ), new Rectangle(  64,   0,  64,  64 ) );
            case Enums.FortuneTellerRewardIds.FOOD:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,  64, 64, 64 ) );
            case Enums.FortuneTellerRewardIds.PLUS:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.CLUB:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192,   0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.HELPER:			return new STexture( m_clContent.Load<Texture2D>( "icons/lottery"                  ), new Rectangle( 192,   0,  64,  64 ) );
			case Enums.FortuneTellerRewardIds.EXTENDED_FIELD:	return new STexture( m_clContent.Load<Texture2D>( "icons/lottery"                  ), new Rectangle(   0, 128,  64,  64 ) );
			case Enums.FortuneTellerRewardIds.PREMIUM_FARMI:	return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.RUBY:				return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64,   0, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.FAIRY:			return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle(  64, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.GAUDIUM:			return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.SELF_GAUDIUM:		return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 192, 128, 64, 64 ) );
			case Enums.FortuneTellerRewardIds.GOLD_ACCOUNT:		return new STexture( m_clContent.Load<Texture2D>( "icons/wheel_of_fortune_rewards" ), new Rectangle( 128,  64, 64, 64 ) );
            case Enums.FortuneTellerRewardIds.DYE:		        return new STexture( m_clContent.Load<Texture2D>( "icons/resource_14_0"            ), new Rectangle( 0, 0, 64, 64 ) );
			}

			return new STexture( null, new Rectangle( 0, 0, 0, 0 ) );
		}
		
		//==================
		// FortuneTeller crystal ball texture
		public static STexture GetFortuneTellerCrystalBall()
		{
			// String.Format with no arguments returns the text as given, since it holds no
			// placeholders. The ball and the clouds are the two 256-pixel squares of
			// screens/fortuneteller, at X 0 and X 256.
			return new STexture( m_clContent.Load<Texture2D>( String.Format( "screens/fortuneteller" ) ), new Rectangle( 0,     0, 256, 256 ) );
		}
		
		public static STexture GetFortuneTellerClouds()
		{
			return new STexture( m_clContent.Load<Texture2D>( String.Format( "screens/fortuneteller" ) ), new Rectangle( 256,     0, 256, 256 ) );
		}
    }
}
