/*
 * Server call ProfileInterface.set_video_playback_complete without arguments, whose reply fills
 * garden_map and time_to_next_ad_playback through RPC.Populate. The call can be made with the
 * parameterless constructor or through the constructor that takes an AsyncCB callback.
 */
using ServerCall.AcademyInterface;

namespace ServerCall.ProfileInterface
{
	public class set_video_playback_complete : SingleReturnClassMethod
	{
		public cast_spell.GardenMap garden_map;
		public int time_to_next_ad_playback;

		public set_video_playback_complete()
			: base("ProfileInterface", "set_video_playback_complete")
		{

		}

		protected override void DeserializeValueData()
		{
			RPC.Populate(result.value.ToString(), this);
		}

		public delegate void AsyncCB(set_video_playback_complete clSetVideoPlaybackComplete);

		private AsyncCB m_asyncCB;

		public set_video_playback_complete(AsyncCB asyncCB)
		{
			m_asyncCB = asyncCB;

			StartCalling();
		}

		/// <summary>
		/// Makes the call by building a new instance with the parameterless constructor, and passes
		/// that instance, not this one, to the stored callback.
		/// </summary>
		public override void DoCalling(object stateInfo)
		{
			m_asyncCB(new set_video_playback_complete());
		}
	}
}
