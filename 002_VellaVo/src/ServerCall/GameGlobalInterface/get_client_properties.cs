/*
 * Describes the server call GameGlobalInterface.get_client_properties. After the call, the result
 * value's text fills the public fields of this object.
 */
namespace ServerCall
{
  namespace GameGlobalInterface
  {
    public class get_client_properties : SingleReturnClassMethod
    {
      public int plant_withering_aura_duration;
      public string plant_withering_aura_bonus;
      public int magic_mushrooms_harvest_all_costs;

      public get_client_properties() : base( "GameGlobalInterface", "get_client_properties", new string[] {"" }) {}
      protected override void DeserializeValueData() { RPC.Populate(result.value.ToString(), this); }
    }
  }
}
