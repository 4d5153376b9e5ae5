/*
 * Screen manager holding a trace switch that callers can set, and an initialized flag that
 * Initialize turns on.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace Fentato.Engine
{
	public class ScreenManager
	{
		bool isInitialized;
		bool traceEnabled;
		public bool TraceEnabled
		{
			get { return traceEnabled; }
			set { traceEnabled = value; }
		}
		public void Initialize()
		{
			isInitialized = true;
		}
	}
}
