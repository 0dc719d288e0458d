/*
 * Keeps the last failed command code and its message until Reset clears them.
 */
namespace RalleRio
{
	internal class Error
	{
		public CommandList Code { get; private set; }
		public string Message { get; private set; }

		public bool Set(CommandList commandCode, string moreDetails = "")
		{
			// Null means success, so the stored state is kept and true is returned.
			if (commandCode == CommandList.Null)
			{
				return true;
			}

			Code = commandCode;
			Message = commandCode.ToString() + ": " + moreDetails?.Trim();

			return false;
		}

		public void Reset()
		{
			Code = CommandList.Null;
			Message = string.Empty;
		}
	}
}
