/*
 * Describes three WheelOfFortuneInterface server calls as classes. Each class is one call, and its
 * public fields are filled from the result value's text. Each class has two constructors. The
 * parameterless one only gives the interface and method names. The one that takes an AsyncCB keeps
 * the callback and calls StartCalling. DoCalling then hands the callback a new instance built with
 * the parameterless constructor.
 */
using System;

namespace ServerCall
{
  namespace WheelOfFortuneInterface
  {
    public class must_pay : SingleReturnClassMethod
    {
      public delegate void AsyncCB( must_pay cl );

      public int price;
      public int number_of_attempts;
      /// <summary>
      /// Nested result structure, filled together with the other fields of must_pay.
      /// </summary>
      public SWeeklyPrize weekly_prize;

      public must_pay() : base( "WheelOfFortuneInterface", "must_pay", new string[] {} ) {}
      protected override void DeserializeValueData() { RPC.Populate(result.value.ToString(), this); }

      private AsyncCB m_asyncCB;
      /// <summary>
      /// Stores the callback before StartCalling, because DoCalling invokes m_asyncCB and needs it
      /// set.
      /// </summary>
      public must_pay( AsyncCB asyncCB ) { m_asyncCB = asyncCB; StartCalling(); }
      public override void DoCalling( System.Object stateInfo ) { m_asyncCB( new must_pay() ); }

      public struct SWeeklyPrize
      {
        public int price_possible;
        public int end_time;
        public int icon_id;
        public float amount;
        public int product_group;
      }
    }

    public class get_stop_point : SingleReturnClassMethod
    {
      public delegate void AsyncCB( get_stop_point cl );

      public int reward_id;
      public int amount;

      public get_stop_point() : base( "WheelOfFortuneInterface", "get_stop_point", new string[] {} ) {}
      protected override void DeserializeValueData() { RPC.Populate(result.value.ToString(), this); }

      private AsyncCB m_asyncCB;
      public get_stop_point( AsyncCB asyncCB ) { m_asyncCB = asyncCB; StartCalling(); }
      public override void DoCalling( System.Object stateInfo ) { m_asyncCB( new get_stop_point() ); }
    }

    public class add : SingleReturnClassMethod
    {
      public delegate void AsyncCB( add cl );

      public int number_of_attempts;

      public add() : base( "WheelOfFortuneInterface", "add", new string[] {} ) {}
      protected override void DeserializeValueData() { RPC.Populate(result.value.ToString(), this); }

      private AsyncCB m_asyncCB;
      public add( AsyncCB asyncCB ) { m_asyncCB = asyncCB; StartCalling(); }
      public override void DoCalling( System.Object stateInfo ) { m_asyncCB( new add() ); }
    }

  }
}
