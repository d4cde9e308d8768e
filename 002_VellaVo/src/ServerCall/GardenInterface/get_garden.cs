/*
 * Fetches a yard's garden through the server call GardenInterface.get_garden. After RPC.Populate
 * has filled the public fields from the reply's value, DeserializeValueData turns the rows in
 * tiles into GardenTileData objects. It skips row 0 as a header, and reads each later row as a
 * comma-separated record whose column order is EColumns.
 */
using System.Globalization;
using Newtonsoft.Json;
using ServerCall.AcademyInterface;

namespace ServerCall.GardenInterface
{
	public class get_garden : SingleReturnClassMethod
	{
		public int yard_id;
		public string[] tiles;
		public Zone zone;
		public int withering_until;
		public int time_to_wither;

		/// <summary>
		/// Marked for Json.NET to skip; it is built from tiles after the populate step.
		/// </summary>
		[JsonIgnore]
		public GardenTileData[] m_cTileData;

		public get_garden()
			: base("GardenInterface", "get_garden")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);

			/* start at 1 to ignore the header row */
			m_cTileData = new GardenTileData[tiles.Length - 1];
			// With only the header row the array is empty; an empty tiles array makes the size -1,
			// and creating the array throws.
			for (int i = 1; i < tiles.Length; i++)
			{
				m_cTileData[i - 1] = new GardenTileData(tiles[i]);
			}
		}

		public class Zone : cast_spell.Zone
		{
		}

		public class GardenTileData
		{
			public enum EColumns
			{
				X,
				Y,
				RESOURCE_TYPE_ID,
				GROWTH_PROGRESS,
				GROWTH_UNTIL,
				CLEAN_FIELD_UNTIL,
				FLAG
			};

			public int m_iX;
			public int m_iY;
			public int m_iResourceType;
			public float m_fGrowthProgress;
			public long m_iGrowthUntil;
			public long m_iCleanFieldUntil;
			public int m_iFlag;

			/// <summary>
			/// A row "3,5,12,0.5,1700,0,1" gives X 3, Y 5, resource type 12, growth 0.5,
			/// growth-until 1700, clean-until 0, flag 1. Fewer than seven fields throws
			/// IndexOutOfRangeException, and extra fields are ignored.
			/// </summary>
			public GardenTileData(string strRow)
			{
				string[] arData = strRow.Split(',');

				m_iX = int.Parse(arData[(int)EColumns.X]);
				m_iY = int.Parse(arData[(int)EColumns.Y]);
				m_iResourceType = int.Parse(arData[(int)EColumns.RESOURCE_TYPE_ID]);
				// Only the growth progress is parsed with the invariant culture, so its decimal
				// separator is always '.' whatever the thread culture.
				m_fGrowthProgress = float.Parse(arData[(int)EColumns.GROWTH_PROGRESS], CultureInfo.InvariantCulture.NumberFormat);
				m_iGrowthUntil = long.Parse(arData[(int)EColumns.GROWTH_UNTIL]);
				m_iCleanFieldUntil = long.Parse(arData[(int)EColumns.CLEAN_FIELD_UNTIL]);
				m_iFlag = int.Parse(arData[(int)EColumns.FLAG]);
			}
		}
	}
}
