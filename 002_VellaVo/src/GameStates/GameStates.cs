/*
 * Game states numbered from zero; NUM_STATES equals the count of states before it.
 */
namespace GameStates
{
    public enum States
    {
        SPLASH_SCREEN = 0,
        TITLE_SCREEN,
        LOGIN,
        LOADING_WORLD,
        OVERVIEW_MODE,
        WORK_MODE,
        NUM_STATES
    };
}
