/*
 * Declares a namespace-level eState. Inside Terminal, that class's private nested eState hides it.
 */
using System.Windows.Forms;

namespace DORTEVIK.Engr.Profiler
{
    #region Enums

    public enum eState
    {
        NONE,
        TERMINAL,
        GET_MODEL, PROC_MODEL, 
        GET_3x, PROC_GET_3x,
        GET_4xEE, PROC_GET_4xEE,
        GET_4xSPLINE, PROC_GET_4xSPLINE,
        GET_4xTIMERS, PROC_GET_4xTIMERS,
        GET_4xRAM, PROC_GET_4xRAM,
        GET_COUNT, PROC_GET_COUNT,
        PROC_SET_4xRAM,
        PROC_SET_4xEE,
        PROC_SET_PASSWORD,
        PROC_SET_4xSPLINE, PROC_SET_4xTIMERS,
        PROC_RESET_4xALARM,
        SEARCH_INIT,
        SEARCH_TX,
        SEARCH_RX,
        SEARCH_FOUND,
        SEARCH_FAIL,
        /// <summary>
        /// As the last member, N_STATE's value equals the number of states before it.
        /// </summary>
        N_STATE
    }

    #endregion
}
