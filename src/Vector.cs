using System;
namespace RalleRio
{
	/// <summary>
	/// Reads and writes the vector-move settings of the controller axis this node was built for,
	/// and starts linear and arc moves with that axis as leader.
	/// </summary>
	internal class Vector : Node, IVector, INode
	{
		public Vector(AxisRef axis, CommunicatorInterface communicatorInterface) : base(axis, communicatorInterface)
		{
		}

		public int VecAbsTrgt
		{
			get
			{
				// Every getter returns 0 when the exchange fails, so 0 cannot be told apart from a
				// real reading of 0. A reply that is not an integer makes int.Parse throw.
				if (SendAndRecieveWrapped(CommandList.GetVecAbsTrgt, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
		}

		public int VecAccel
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecAccel, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				// Setters discard the success flag, so a rejected write goes unnoticed by the
				// caller.
				SendAndRecieveWrapped(CommandList.SetVecAccel, value);
			}
		}

		public int VecArcCenter
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecArcCenter, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecArcCenter, value);
			}
		}

		public int VecArcDir
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecArcDir, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecArcDir, value);
			}
		}

		public int VecDecel
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecDecel, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecDecel, value);
			}
		}

		public int VecdPosRef
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecdPosRef, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
		}

		public int VecEmrgDec
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecEmrgDec, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecEmrgDec, value);
			}
		}

		public int VecEncRatio
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecEncRatio, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecEncRatio, value);
			}
		}

		public int VecJerk
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecJerk, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecJerk, value);
			}
		}

		public int VecMemberAxes
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecMemberAxes, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecMemberAxes, value);
			}
		}

		public int VecMotionStat
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecMotionStat, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
		}

		public int VecPause
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecPause, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecPause, value);
			}
		}

		public int VecPosRef
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecPosRef, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
		}

		public int VecSpeed
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecSpeed, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecSpeed, value);
			}
		}

		public int VecType
		{
			get
			{
				if (SendAndRecieveWrapped(CommandList.GetVecType, out string returnString))
				{
					return int.Parse(returnString);
				}
				return 0;
			}
			set
			{
				SendAndRecieveWrapped(CommandList.SetVecType, value);
			}
		}

		/// <summary>
		/// Pause a running vector
		/// </summary>
		public bool Pause() => SendAndRecieveWrapped(CommandList.SetVecPause, 1);
		

		/// <summary>
		/// Continue a paused vector
		/// </summary>
		public bool Continue() => SendAndRecieveWrapped(CommandList.SetVecPause, 0);
		

		/// <summary>
		/// Moves Positions with provided speed and acceleration using a linear interpolation type.
		/// Supports up to 8 axis.
		/// </summary>
		/// <param name="speed">Unit defined speed</param>
		/// <param name="accel">Acceleration in units of PPS/S</param>
		/// <param name="decel">Deceleration in units of PPS/S</param>
		/// <param name="emrgdec">Emergency deceleration in units of PPS/S</param>
		/// <param name="smooth">Velocity smoothing in % (2-100)</param>
		public bool VectorLinear(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int? gPos, int? hPos, int speed, int accel, int decel, int emrgdec, int smooth)
		{
			// Bit mask of the axes given a position, bit 0 for A upward; with A and C given this
			// is 5.
			AxisRef members = (AxisRef)((aPos != null ? 1 : 0) | (bPos != null ? 2 : 0) | (cPos != null ? 4 : 0) | (dPos != null ? 8 : 0) | (ePos != null ? 16 : 0) | (fPos != null ? 32 : 0) | (gPos != null ? 64 : 0) | (hPos != null ? 128 : 0));

			// With no position at all there is no axis to lead, so false is returned before
			// anything is sent.
			if (aPos == null && bPos == null && cPos == null && dPos == null && ePos == null && fPos == null && gPos == null && hPos == null)
				return false;
			
			// The first axis given a position, in A to H order, must be this node's own axis, so
			// the leader is always the lowest-lettered member; otherwise nothing is sent and false
			// is returned.
			if (aPos != null ? Axis != AxisRef.A : bPos != null ? Axis != AxisRef.B : cPos != null ? Axis != AxisRef.C : dPos != null ? Axis != AxisRef.D : ePos != null ? Axis != AxisRef.E : fPos != null ? Axis != AxisRef.F : gPos != null ? Axis != AxisRef.G : hPos != null ? Axis != AxisRef.H : true)
				return false;

			// Single-bit value of the lowest given axis, such as 4 for C when A and B are null;
			// all commands are addressed to it.
			AxisRef leader = (AxisRef)(aPos != null ? 1 : (bPos != null ? 2 : (cPos != null ? 4 : (dPos != null ? 8 : (ePos != null ? 16 : (fPos != null ? 32 : (gPos != null ? 64 : (hPos != null ? 128 : 0))))))));
			if (leader == AxisRef.None)
				return false;

			// Absent axes are sent as position 0; the member mask tells the controller which
			// positions count.
			return SendAndRecieveWrapped(CommandList.SetVecLinearParam, leader, 0, speed, accel, decel, smooth, emrgdec, (int)members, aPos ?? 0, bPos ?? 0, cPos ?? 0, dPos ?? 0, ePos ?? 0, fPos ?? 0, gPos ?? 0, hPos ?? 0);
		}

		/// <summary>
		/// Moves Positions with provided speed and acceleration using a linear interpolation type.
		/// Instead of using single absolute positions for set and start
		/// instructions, this function sets all the parameters and then sets the
		/// targets individually.
		/// It is Supports up to 8 axis.
		/// </summary>
		/// <param name="speed">Unit defined speed</param>
		/// <param name="accel">Acceleration in units of PPS/S</param>
		/// <param name="decel">Deceleration in units of PPS/S</param>
		/// <param name="emrgdec">Emergency deceleration in units of PPS/S</param>
		/// <param name="smooth">Velocity smoothing in % (2-100)</param>
		public bool VectorLinearAbs(int? aPos, int? bPos, int? cPos, int? dPos, int? ePos, int? fPos, int? gPos, int? hPos, int speed, int accel, int decel, int emrgdec, int smooth)
		{
			// Bit mask of the axes given a position, bit 0 for A upward.
			AxisRef members = (AxisRef)((aPos != null ? 1 : 0) | (bPos != null ? 2 : 0) | (cPos != null ? 4 : 0) | (dPos != null ? 8 : 0) | (ePos != null ? 16 : 0) | (fPos != null ? 32 : 0) | (gPos != null ? 64 : 0) | (hPos != null ? 128 : 0));

			// With no position at all there is no axis to lead, so false is returned before
			// anything is sent.
			if (aPos == null && bPos == null && cPos == null && dPos == null && ePos == null && fPos == null && gPos == null && hPos == null)
				return false;

			if (aPos != null ? Axis != AxisRef.A : bPos != null ? Axis != AxisRef.B : cPos != null ? Axis != AxisRef.C : dPos != null ? Axis != AxisRef.D : ePos != null ? Axis != AxisRef.E : fPos != null ? Axis != AxisRef.F : gPos != null ? Axis != AxisRef.G : hPos != null ? Axis != AxisRef.H : true)
				return false;

			AxisRef leader = (AxisRef)(aPos != null ? 1 : (bPos != null ? 2 : (cPos != null ? 4 : (dPos != null ? 8 : (ePos != null ? 16 : (fPos != null ? 32 : (gPos != null ? 64 : (hPos != null ? 128 : 0))))))));
			if (leader == AxisRef.None)
				return false;

			// The profile is sent first, then each given target in A to H order; the chain stops
			// at the first failed send and returns false, leaving earlier targets in place.
			if (SendAndRecieveWrapped(CommandList.SetVecLinearMotionParam, leader, 0, speed, accel, decel, smooth, emrgdec, (int)members))
				if (aPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.A, aPos) : true)
					if (bPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.B, bPos) : true)
						if (cPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.C, cPos) : true)
							if (dPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.D, dPos) : true)
								if (ePos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.E, ePos) : true)
									if (fPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.F, fPos) : true)
										if (gPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.G, gPos) : true)
											if (hPos != null ? SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, AxisRef.H, hPos) : true)
												return true;
			return false;
		}

		/// <summary>
		/// Moves Positions with provided speed and acceleration using a linear interpolation type.
		/// It is Supports up to 8 axis.
		/// </summary>
		/// <param name="axisMask">Controls what axes are associated with the positions being provided</param>
		/// <param name="speed">Unit defined speed</param>
		/// <param name="accel">Acceleration in units of PPS/S</param>
		/// <param name="decel">Deceleration in units of PPS/S</param>
		/// <param name="emrgdec">Emergency deceleration in units of PPS/S</param>
		/// <param name="smooth">Velocity smoothing in % (2-100)</param>
		/// <param name="pos">Individual positions in the order of the axis</param>
		public bool VectorLinear(AxisRef axisMask, int speed, int accel, int decel, int emrgdec, int smooth, params int[] pos)
		{
			// An empty position list or a mask below 1 sends nothing.
			if (pos.Length < 1 || (int)axisMask < 1)
				return false;

			int posIndex = 0;
			int members = (int)axisMask;
			// Only the low eight bits of the mask are looked at; higher bits are ignored.
			for (int i = 0; i < 8; i++)
			{
				if ((members & (1 << i)) > 0)
				{
					// More set bits in the mask than positions supplied stops the call with false;
					// targets already sent for earlier axes stay sent.
					if (posIndex >= pos.Length)
						return false;
					// Bit i as a single-axis value: i = 3 gives 8, axis D.
					AxisRef memberAxis = (AxisRef)((int)Math.Pow(2, i));
					// The shared motion profile is sent once, addressed to the lowest set axis,
					// before the first target.
					if (posIndex == 0)
					{
						if (!SendAndRecieveWrapped(CommandList.SetVecLinearMotionParam, memberAxis, 0, speed, accel, decel, smooth, emrgdec, members))
							return false;
					}
					if (!SendAndRecieveWrapped(CommandList.SetVecLinearTrgt, memberAxis, pos[posIndex]))
						return false;
					posIndex++;
				}
			}
			// Extra positions left over after every set bit has been used also yield false, even
			// though all targets were sent.
			return posIndex == pos.Length;
		}

		/// <summary>
		/// To reduce the overhead of passing a lot of parameters to a vector use this function to set
		/// the parameters common to the entire vector. Then use vector positioning functions after
		/// calling this function.
		/// Execute this command on the LEADER AXIS where a set of vector commands are going to be issued.
		/// </summary>
		/// <param name="speed">Unit defined speed</param>
		/// <param name="accel">Acceleration in units of PPS/S</param>
		/// <param name="decel">Deceleration in units of PPS/S</param>
		/// <param name="emrgdec">Emergency deceleration in units of PPS/S</param>
		/// <param name="smooth">Velocity smoothing in % (2-100)</param>
		public bool SetVectorParam(int speed, int accel, int decel, int emrgdec, int smooth) => SendAndRecieveWrapped(CommandList.SetVecMotionProfile, speed, accel, decel, smooth, emrgdec);

		/// <summary>
		/// Runs a 2 dimensional arc move of 2 axes.
		/// </summary>
		/// <param name="axis1">First Axis</param>
		/// <param name="axis2">Second Axis</param>
		/// <param name="center1">Center for first Axis</param>
		/// <param name="center2">Center for second Axis</param>
		/// <param name="pos1">First Axis Position</param>
		/// <param name="pos2">Second Axis Position</param>
		/// <param name="dir">Direction of movement: 0 - Clockwise, 1 - Counterclockwise</param>
		/// <param name="circles">The number of circles or arcs completed before stopping.</param>
		/// <param name="speed">Unit defined speed</param>
		/// <param name="accel">Acceleration in units of PPS/S</param>
		/// <param name="decel">Deceleration in units of PPS/S</param>
		/// <param name="emrgdec">Emergency deceleration in units of PPS/S</param>
		/// <param name="smooth">Velocity smoothing in % (2-100)</param>
		public bool VectorArc(AxisRef axis1, AxisRef axis2, int center1, int center2, int pos1, int pos2, int dir, int circles, int speed, int accel, int decel, int emrgdec, int smooth)
		{
			// Rejects the same axis given twice, and any odd mask value other than A, since only A
			// has bit value 1; two-axis masks such as 3 (A|B) are refused.
			if (axis1 == axis2 || ((int)axis1 % 2 != 0 && axis1 != AxisRef.A) || ((int)axis2 % 2 != 0 && axis2 != AxisRef.A))
				return false;

			AxisRef main, aux;
			int members = (int)(axis1 | axis2);
			// The main axis is the lower of the two bits and aux the higher, whatever order the
			// caller passed them in.
			if (axis1 > axis2)
			{
				main = axis2;
				aux = axis1;
			}
			else
			{
				main = axis1;
				aux = axis2;
			}

			// Values go lower axis first: when axis1 is the higher axis, pos2 and center2 are sent
			// as the main pair and pos1 and center1 as the auxiliary pair. For example, axis1 = C
			// and axis2 = A sends A's position and center before C's.
			return SendAndRecieveWrapped(CommandList.SetVecArcParam,
				main, aux, 1, speed, accel, decel, smooth, emrgdec, members, dir, circles,
				main != axis1 ? pos2 : pos1,
				main != axis1 ? center2 : center1,
				main != axis1 ? pos1 : pos2,
				main != axis1 ? center1 : center2);
		}
	}
}
