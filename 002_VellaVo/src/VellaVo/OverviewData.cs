/*
 * Keeps the values shown on the overview screen as static state: whether the village tree can be
 * watered and how long until it can, the assistant's remaining work time, free fortune-teller,
 * wheel and scratch-card offers, and mushroom counts. RetrieveFromServer fills these in one pass
 * of server calls, and Update counts the two timers down from the caller's elapsed time. Mushroom
 * data is refreshed again by a System.Timers timer whose Elapsed handler runs on a thread-pool
 * thread. For that reason, only the three mushroom properties take the shared lock. The timer
 * starts disabled and is first enabled by a successful mushroom fetch.
 */
using System;
using System.Timers;
using System.Threading;
//using MiramagiaLibrary;
using GameStates;

namespace VellaVo
{
    static class OverviewData
    {
        /// <summary>
        /// This lock object guards only the three mushroom values, which the timer thread writes.
        /// </summary>
        static object           m_clsyncRoot = new object();
        /// <summary>
        /// The timer starts disabled in the static constructor. GetMushroomDataCB enables it and
        /// sets its interval after each successful fetch.
        /// </summary>
        static System.Timers.Timer m_clTimerGetMushroomData = new System.Timers.Timer();

        //	Private attributes
        static bool             m_bWaterTreePossible;
        /// <summary>
        /// Update lowers this with each elapsed time. RetrieveFromServer sets it from the server's
        /// phase_until.
        /// </summary>
        static float            m_fTimeUntilNextWaterTreePossible;
        static float            m_fAssistantWorkDurationLeft;
        static bool             m_bFreeWheelOfFortuneTry;
        static bool             m_bFreeFortuneTellerTry;
        static bool             m_bFreeScratchCardAvailable;
        static bool             m_bHarvestMushroomsForFree;
        static int              m_iAvailableMushrooms;
        static int              m_iCollectableMushroomsToday;

        //************************************************************************
        static OverviewData()
        {
            // Register callback for the Timer to check whether new mushrooms have spawned
            m_clTimerGetMushroomData.Elapsed += new ElapsedEventHandler(TimerGetMushroomDataCB);
            // The timer waits until a first successful mushroom fetch sets a real interval.
            m_clTimerGetMushroomData.Enabled = false;
        }

        //************************************************************************
        public static bool WaterTreePossible
        {
            get { return m_bWaterTreePossible; }
            set { m_bWaterTreePossible = value; }
        }
        
        //************************************************************************
        public static float TimeUntilNextWaterTreePossible
        {
            get { return m_fTimeUntilNextWaterTreePossible; }
            set { m_fTimeUntilNextWaterTreePossible = value; }
        }
        
        //************************************************************************
        public static float AssistantWorkDurationLeft
        {
            get { return m_fAssistantWorkDurationLeft; }
            set { m_fAssistantWorkDurationLeft = value; }
        }
        
        //************************************************************************
        public static bool FreeWheelOfFortuneTry
        {
            get { return m_bFreeWheelOfFortuneTry; }
            set { m_bFreeWheelOfFortuneTry = value; }
        }

        //************************************************************************
        public static bool FreeFortuneTellerTry
        {
            get { return m_bFreeFortuneTellerTry; }
            set { m_bFreeFortuneTellerTry = value; }
        }
        
        //************************************************************************
        public static bool FreeScratchCardAvailable
        {
            get { return m_bFreeScratchCardAvailable; }
            set { m_bFreeScratchCardAvailable = value; }
        }

        //************************************************************************
        public static bool HarvestMushroomsForFree 
        { 
            get 
            {
                bool bLocked = false;
                bool bResult;
        	    try {
        		    // Monitor.Enter with a ref flag sets bLocked only once the lock is held, so
        		    // the finally block exits only a lock that was taken.
        		    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    bResult = m_bHarvestMushroomsForFree;
        	    }
        	    finally
        	    {
        		    if (bLocked) { Monitor.Exit(m_clsyncRoot); } 
        	    }

                return bResult;

            }
            set 
            {
                bool bLocked = false;
        	    try {
        		    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    // The write is made under the same lock as the read, so the timer thread and
                    // the game thread never touch the field at the same time.
                    m_bHarvestMushroomsForFree = value;
        	    }
        	    finally
        	    {
        		    if (bLocked) { Monitor.Exit(m_clsyncRoot); } 
        	    }
            }
        }

        //************************************************************************
        public static int AvailableMushrooms
        {
            get
            {
                bool bLocked = false;
                int iResult;
                try
                {
                    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    iResult = m_iAvailableMushrooms;
                }
                finally
                {
                    if (bLocked) { Monitor.Exit(m_clsyncRoot); }
                }

                return iResult;

            }
            set
            {
                bool bLocked = false;
                try
                {
                    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    m_iAvailableMushrooms = value;
                }
                finally
                {
                    if (bLocked) { Monitor.Exit(m_clsyncRoot); }
                }
            }
        }

        //************************************************************************
        public static int CollectableMushroomsToday
        {
            get
            {
                bool bLocked = false;
                int iResult;
                try
                {
                    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    iResult = m_iCollectableMushroomsToday;
                }
                finally
                {
                    if (bLocked) { Monitor.Exit(m_clsyncRoot); }
                }

                return iResult;

            }
            set
            {
                bool bLocked = false;
                try
                {
                    Monitor.Enter(m_clsyncRoot, ref bLocked);
                    m_iCollectableMushroomsToday = value;
                }
                finally
                {
                    if (bLocked) { Monitor.Exit(m_clsyncRoot); }
                }
            }
        }

        //************************************************************************
        public static void RetrieveFromServer()
        {
            //	Retrieve the time until the next water
            ServerCall.VillageTreeInterface.get_village_tree clVillageTreeCall = new ServerCall.VillageTreeInterface.get_village_tree();
            if (!clVillageTreeCall.ConnectionTimeOut && !clVillageTreeCall.CallFailed)
            {
                // watered_in_this_phase == 1 means the tree has already been watered, so watering
                // is not possible.
                m_bWaterTreePossible = (clVillageTreeCall.watered_in_this_phase == 1 ? false : true);
                m_fTimeUntilNextWaterTreePossible = clVillageTreeCall.phase_until;
            }
            else
            {
                // If the village tree call fails, the whole refresh is abandoned, and the other
                // values keep their old state.
                return;
            }

            //	Update the assistant work duration						
            ServerCall.ProfileInterface.get_assistant_info clAssistantCall = new ServerCall.ProfileInterface.get_assistant_info();
            if (!clAssistantCall.ConnectionTimeOut && !clAssistantCall.CallFailed)
            {
                // A failed assistant call, like the fortune, wheel and scratch-card calls below,
                // leaves its value unchanged and shows no message.
                m_fAssistantWorkDurationLeft = clAssistantCall.assistant_until;
            }

            //	Update the fortune teller
            ServerCall.FortuneTellerInterface.must_pay clFortuneTellerCall = new ServerCall.FortuneTellerInterface.must_pay();
            if (!clFortuneTellerCall.ConnectionTimeOut && !clFortuneTellerCall.CallFailed)
            {
                // A price of 0 means the next try is free.
                m_bFreeFortuneTellerTry = (clFortuneTellerCall.price == 0 ? true : false);
            }

            //	Update the wheel of fortune
            ServerCall.WheelOfFortuneInterface.must_pay clWheelOfFortuneCall = new ServerCall.WheelOfFortuneInterface.must_pay();
            if (!clWheelOfFortuneCall.ConnectionTimeOut && !clWheelOfFortuneCall.CallFailed)
            {
                m_bFreeWheelOfFortuneTry = (clWheelOfFortuneCall.price == 0 ? true : false);
            }

            //	Update the scratch card
            ServerCall.ScratchCardInterface.get_card_balance clScratchCardBalanceCall = new ServerCall.ScratchCardInterface.get_card_balance();
            if (!clScratchCardBalanceCall.ConnectionTimeOut && !clScratchCardBalanceCall.CallFailed)
            {
                // Any positive number of free cards counts as available.
                m_bFreeScratchCardAvailable = (clScratchCardBalanceCall.free_cards > 0 ? true : false);
            }
            
            //	Update mushroom data
            ServerCall.GatherItemInterface.get_mushroom_data clMushroomDataCall = new ServerCall.GatherItemInterface.get_mushroom_data();
            // The call object is passed straight to the callback, which stores the data, starts
            // the timer and reports errors. This is the same path that the timer's own fetches
            // use.
            GetMushroomDataCB(clMushroomDataCall);
        }

        //************************************************************************
        public static void Update(float fElapsedTime)
        {
            // This only turns watering on when the countdown crosses zero. The value may end below
            // zero, and it stops changing after that.
            if (m_fTimeUntilNextWaterTreePossible > 0)
            {
                m_fTimeUntilNextWaterTreePossible -= fElapsedTime;
                if (m_fTimeUntilNextWaterTreePossible <= 0)
                {
                    m_bWaterTreePossible = true;
                }
            }

            if (m_fAssistantWorkDurationLeft > 0)
            {
                // This counts down in the caller's time units and may end slightly below zero.
                m_fAssistantWorkDurationLeft -= fElapsedTime;
            }
        }

        //************************************************************************
        private static void TimerGetMushroomDataCB(object sender, ElapsedEventArgs e)
        {
            // Outside OVERVIEW_MODE nothing is fetched, and the timer keeps firing at its last
            // interval.
            if (StateManager.CurrentState == States.OVERVIEW_MODE)
            {
                // This constructor receives GetMushroomDataCB, which handles the result and sets
                // the next interval.
                new ServerCall.GatherItemInterface.get_mushroom_data(GetMushroomDataCB);
            }
        }
        
        //************************************************************************
        private static void GetMushroomDataCB(ServerCall.GatherItemInterface.get_mushroom_data cl)
        {
            if (!cl.ConnectionTimeOut && !cl.CallFailed)
            {
                //	Update display
                HarvestMushroomsForFree     = (cl.harvest_data.harvest_all_for_free != 0 ? true : false);
                // The available count is the sum of all five mushroom kinds.
                AvailableMushrooms          = cl.m_iManaMushroomCount + cl.m_iPlantMushroomCount + 
						                      cl.m_iGoldMushroomCount + cl.m_iXPMushroomCount + cl.m_iUniqueMushroomCount;
                // The mushrooms that can still be collected today are the daily maximum minus
                // today's harvests.
                CollectableMushroomsToday   = cl.harvest_data.max_harvest_per_day - cl.harvest_data.harvest_today;

                // next_change may be slightly off which could lead to stuck mushrooms, thus use 1 instead of 0
                m_clTimerGetMushroomData.Interval = Math.Max(cl.next_change * 1000, 1000);
                m_clTimerGetMushroomData.Enabled = true;
            }
            else
            {
                // On failure the timer is not touched. If no fetch has yet succeeded, the timer
                // stays disabled.
                if (cl.ConnectionTimeOut)
                {
                    StateManager.DisplayConnectionTimeoutMsgBox(false);
                }
                else if (cl.CallFailed)
                {
                    StateManager.DisplayServerCallErrorMsgBox(false);
                }
            }
        }
    }
}
