/*
 * Read-only error record holding an axis, a numeric code, a timestamp and a message.
 */
using System;

namespace RalleRio
{
	public class Err
	{
		public AxisRef ErrAxis { get; private set; }
		public int ErrCode { get; private set; }
		public DateTime ErrDateTime { get; private set; }
		public string ErrMsg { get; private set; }

		internal Err(int errCode, int errTime)
		{
		}
	}
}
