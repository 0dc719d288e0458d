/*
 * Declares value types for digital and analog I/O settings, each split into Input and Output, plus
 * the Command record and a delegate signature for I/O setting-array events. Copying one of these
 * structs copies its array references, not the arrays themselves.
 */
namespace RalleRio
{
	internal struct Digital
	{
		/// <summary>
		/// Input and Output share Logic and Modes, but only Input exposes Filter and Port publicly.
		/// </summary>
		public struct Input
		{
			public int[] Modes { get; }

			public bool SetMode(int index, int value) => false;

			public int Logic { get; set; }

			public int Filter { get; set; }

			public int Port { get; }
		}

		public struct Output
		{
			public int Logic { get; set; }

			public int[] Modes { get; }

			public bool SetMode(int index, int value) => false;

			private int Type { get; set; }

			private int Port { get; }

			private bool ClearBit(int index) => false;

			private bool SetBit(int index) => false;

			private bool ToggleBit(int index) => false;
		}
	}

	internal struct Analog
	{
		/// <summary>
		/// Every member of Analog.Input and Analog.Output is private, so neither exposes anything
		/// outside its struct.
		/// </summary>
		public struct Input
		{
			private int[] Filters { get; }

			private bool SetFilter(int index, int value) => false;

			private int[] OffSets { get; }

			private bool SetOffSet(int index, int value) => false;

			private int[] DeadBands { get; }

			private bool SetDeadBand(int index, int value) => false;

			private int[] Gains { get; }

			private bool SetGain(int index, int value) => false;

			private int[] Modes { get; }

			private bool SetModes(int index, int value) => false;

			private int[] Port { get; }
		}

		public struct Output
		{
			private int[] Offset { get; }

			private bool SetOffset(int index, int value) => false;

			private int[] Shifts { get; }

			private bool SetShifts(int index, int value) => false;

			private int[] Port { get; }

			private bool SetPort(int index, int value) => false;
		}
	}

	public struct Command
	{
		public AAComm.Shared.MessageType Type;
		public string Value;
		/// <summary>
		/// Zero is External, so a default Command is External.
		/// </summary>
		public CommandType CmdType;
	}

	public delegate int GetIOPropertySettingArrayEvent(object sender, GetIOPropertySettingArrayEventArgs e);
}
