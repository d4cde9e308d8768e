/*
 * Wraps the AcademyInterface get_user_spells server call and turns its array result into SpellData
 * records. The first result element is a header row of comma-separated column names, which becomes
 * a name-to-index map. Each later element is a comma-separated row parsed through that map. The
 * spells end up both in an array that keeps row order and in a dictionary keyed by spell type id.
 */
using Android.Text;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ServerCall.AcademyInterface
{
    public class get_user_spells : ArrayReturnClassMethod
	{
		public class SpellData
		{
			public int spell_type_id;
			public int spell_level;
			public Dictionary<int, int> cast_cost;
			public float duration;
			public float effect_value;
			public int cast_count;

			/// <summary>
			/// Fields are located by header column name, except cast_count, which is read from
			/// fixed element position 13.
			/// </summary>
			public SpellData(string strJson, Dictionary<string, int> dictDataToColumnIndex)
			{
				string[] strElements = strJson.Split(',');

				spell_type_id = int.Parse(strElements[dictDataToColumnIndex["spell_type_id"]]);
				spell_level = int.Parse(strElements[dictDataToColumnIndex["spell_level"]]);

				// The cell is passed through Android's Html.FromHtml to decode HTML entities
				// before the JSON is parsed.
				string strCasatCost = Html.FromHtml(strElements[dictDataToColumnIndex["cast_cost"]]).ToString();
				strCasatCost = strCasatCost.Replace("[]", "{}"); // in the case of an empory cost set, we have to make a dictionary instead of an array
				// Any cell containing "null" gets an empty cost dictionary rather than being
				// deserialized.
				if (strCasatCost.IndexOf("null") == -1)
				{
					cast_cost = JsonConvert.DeserializeObject<Dictionary<int, int>>(strCasatCost);
				}
				else
				{
                    cast_cost = new Dictionary<int, int>();
				}

				// Parsing uses the en-US number format so that a dot is the decimal separator
				// regardless of device locale.
				duration = float.Parse(strElements[dictDataToColumnIndex["duration"]], CultureInfo.GetCultureInfo("en-us").NumberFormat);
				
				effect_value = float.Parse(strElements[dictDataToColumnIndex["effect_value"]], CultureInfo.GetCultureInfo("en-us").NumberFormat);
				
				cast_count = int.Parse(strElements[13]);
			}
		}

		public get_user_spells()
			: base("AcademyInterface", "get_user_spells")
		{
		}

		public Dictionary<int, SpellData> m_dictSpellData;
		public SpellData[] m_arSpellData;

		protected override void DeserializeValueData(int iNumElements)
		{
			m_dictSpellData = new Dictionary<int, SpellData>();
			// The header row takes one element, so iNumElements 4 gives three spells stored at
			// array slots 0 to 2.
			m_arSpellData = new SpellData[iNumElements-1];
			Dictionary<string, int> dictDataToColumnIndex = new Dictionary<string, int>();

			// create the dictionary from column names to index
			string[] strColumnNames = result.value[0].ToString().Split(',');

			for (int i = 0; i < strColumnNames.Length; i++)
			{
				dictDataToColumnIndex[strColumnNames[i]] = i ;
			}

			/* start at 1 to ignore array index */
			for (int i = 1; i < iNumElements; i++)
            {
				SpellData clSpell = new SpellData(result.value[i].ToString(), dictDataToColumnIndex);
				// Dictionary.Add throws if two rows share a spell_type_id.
				m_dictSpellData.Add(clSpell.spell_type_id, clSpell);
				m_arSpellData[i - 1] = clSpell;
			}
		}

		public delegate void get_user_spellsCB(get_user_spells clGetUserSpells);

		private get_user_spellsCB m_get_user_spellsCallback;

		public get_user_spells(get_user_spellsCB get_user_spellsCallback)
		{
			m_get_user_spellsCallback = get_user_spellsCallback;

			// The callback is stored before StartCalling, so it is set when DoCalling later reads
			// it.
			StartCalling();
		}

		/// <summary>
		/// Performs the asynchronous call.
		/// </summary>
		/// <param name="stateInfo"></param>
		public override void DoCalling(Object stateInfo) //Must have Object as param for WaitCallback case
		{
			// The callback receives a freshly constructed instance made with the parameterless
			// constructor, not this object.
			m_get_user_spellsCallback(new get_user_spells());
		}
	}
}
