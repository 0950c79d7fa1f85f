using System.Windows.Forms;
#if USE_DESIGNER
using System.Windows.Forms.Design;
using System.Drawing.Design;
#endif

namespace DORTEVIK.Engr.Profiler
{
	public class en
	{
		public enum Mode
		{
			SINGLE,
			REPEAT,
			TEST,
		}
		public enum State
		{
			NONE,
			START,
			STARTING,
			COUNT,
			STOP,
		}
		public enum Flow
		{
			MANUAL,
			ACTUAL,
			STANDARD,

			N_SIZE
		}
		public enum Command
		{
			NONE,
			START,
			STOP,
			CLEAR,
			SPLINE,
			RESET,
			GATE,
		}
	}
}
