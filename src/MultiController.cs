using System;

namespace RalleRio
{
    public static class MultiController
    {
        /// <summary>
        /// Fixed-arity overloads pack the axes and offsets into arrays in matching order and
        /// forward to the array form.
        /// </summary>
        public static bool MoveRel(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos)
            => MoveRel(accel, speed, decel, new ISingleAxis[] { a, b }, new int[] { aPos, bPos });

        public static bool MoveRel(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos)
            => MoveRel(accel, speed, decel, new ISingleAxis[] { a, b, c }, new int[] { aPos, bPos, cPos });

        public static bool MoveRel(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos)
            => MoveRel(accel, speed, decel, new ISingleAxis[] { a, b, c, d }, new int[] { aPos, bPos, cPos, dPos });

        public static bool MoveRel(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos,
            ISingleAxis e, int ePos)
            => MoveRel(accel, speed, decel, new ISingleAxis[] { a, b, c, d, e }, new int[] { aPos, bPos, cPos, dPos, ePos });

        public static bool MoveRel(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos,
            ISingleAxis e, int ePos,
            ISingleAxis f, int fPos)
            => MoveRel(accel, speed, decel, new ISingleAxis[] { a, b, c, d, e, f }, new int[] { aPos, bPos, cPos, dPos, ePos, fPos });

        /// <summary>
        /// Turns relative offsets into absolute targets, then defers to MoveAbs. The caller's
        /// offset array is changed in place. Its length is not checked here, so a shorter offset
        /// array throws IndexOutOfRange before MoveAbs's length check runs.
        /// </summary>
        public static bool MoveRel(int accel, int speed, int decel, ISingleAxis[] aryAxes, int[] aryTrg_Pos)
        {
            for (int i = 0; i < aryAxes.Length; i++)
            {
                aryTrg_Pos[i] += aryAxes[i].PosRef;
            }

            // PosRef is read here and read again in MoveAbs. If an axis moves between the two
            // reads, the resulting move differs from the offset that was asked for.
            return MoveAbs(accel, speed, decel, aryAxes, aryTrg_Pos);
        }

        public static bool MoveAbs(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos)
            => MoveAbs(accel, speed, decel, new ISingleAxis[] { a, b }, new int[] { aPos, bPos });

        public static bool MoveAbs(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos)
            => MoveAbs(accel, speed, decel, new ISingleAxis[] { a, b, c }, new int[] { aPos, bPos, cPos });

        public static bool MoveAbs(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos)
            => MoveAbs(accel, speed, decel, new ISingleAxis[] { a, b, c, d }, new int[] { aPos, bPos, cPos, dPos });

        public static bool MoveAbs(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos,
            ISingleAxis e, int ePos)
            => MoveAbs(accel, speed, decel, new ISingleAxis[] { a, b, c, d, e }, new int[] { aPos, bPos, cPos, dPos, ePos });

        public static bool MoveAbs(int accel, int speed, int decel,
            ISingleAxis a, int aPos,
            ISingleAxis b, int bPos,
            ISingleAxis c, int cPos,
            ISingleAxis d, int dPos,
            ISingleAxis e, int ePos,
            ISingleAxis f, int fPos)
            => MoveAbs(accel, speed, decel, new ISingleAxis[] { a, b, c, d, e, f }, new int[] { aPos, bPos, cPos, dPos, ePos, fPos });

        /// <summary>
        /// Coordinated straight-line move. Speed, acceleration and deceleration are split along the
        /// path direction so all axes start and finish together, and the result is scaled down
        /// until no axis exceeds its MaxVel or MaxAcc. Returns false, without commanding anything,
        /// when the lengths differ or any axis has MotorOnStatus other than 1, and false when an
        /// axis refuses its move.
        /// </summary>
        public static bool MoveAbs(int accel, int speed, int decel, ISingleAxis[] aryAxes, int[] aryTrg_Pos)
        {
            //Check for motor off, and make sure the array lengths aren't different
            if (aryAxes.Length != aryTrg_Pos.Length)
            {
                return false;
            }

            foreach (ISingleAxis axis in aryAxes)
            {
                if (axis.MotorOnStatus != 1)
                {
                    return false;
                }
            }

            //empty list of speeds
            int[] aryAxisMaxVel = new int[aryAxes.Length];

            //Store the MaxVel from each axis
            for (int i = 0; i < aryAxes.Length; i++)
            {
                aryAxisMaxVel[i] = aryAxes[i].MaxVel;
            }

            //empty list of accelerations
            int[] aryAxisMaxAcc = new int[aryAxes.Length];

            //Store the MaxAcc from each axis
            for (int i = 0; i < aryAxes.Length; i++)
            {
                aryAxisMaxAcc[i] = aryAxes[i].MaxAcc;
            }

            //empty list of current positions
            int[] aryAxisCurrPos = new int[aryAxes.Length];

            //Store the current posREF from each axis
            for (int i = 0; i < aryAxes.Length; i++)
            {
                aryAxisCurrPos[i] = aryAxes[i].PosRef;
            }

            //Calculate change in position for each axis
            //This is used to calculate the distance of the move
            //It is used for determining the speed and acceleration
            double distanceSquared = 0;

            for (int i = 0; i < aryAxes.Length; i++)
            {
                // Distance is the Euclidean length of the move. For deltas 300 and 400 it is 500.
                // The subtraction is done in int, so an extreme span can overflow before the
                // square is taken.
                distanceSquared = distanceSquared + Math.Pow(aryTrg_Pos[i] - aryAxisCurrPos[i], 2);
            }

            //Hypotenuse
            double distance = Math.Sqrt(distanceSquared);

            //What proportion of speed to assign to each axis
            double speedScale = (distance == 0) ? 0 : speed / distance;

            //Proportion adjustment by MaxVel
            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                // Lowers the shared factor until this axis stays within MaxVel. For speed 1000 and
                // deltas 300 and 400, the factor is 2, giving 600 and 800. With MaxVel 500 on the
                // second axis the factor becomes 1.25, giving 375 and 500. An axis with zero delta
                // divides by zero only when its check fails, which happens only if its MaxVel is
                // negative.
                speedScale = Math.Abs(speedScale * (aryTrg_Pos[i] - aryAxisCurrPos[i])) <= aryAxisMaxVel[i] ? speedScale : (double)aryAxisMaxVel[i] / Math.Abs(aryTrg_Pos[i] - aryAxisCurrPos[i]);
            }

            //Assign the proportional speeds to axis
            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                // Speed is the magnitude, whichever way the axis moves. The cast truncates, and an
                // axis whose share is below 1 still gets 1.
                aryAxes[i].Speed = Math.Max(1, (int)Math.Abs((aryTrg_Pos[i] - aryAxisCurrPos[i]) * speedScale));
            }

            //Same process for acceleration
            double accelScale = (distance == 0) ? 0 : accel / distance;

            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                accelScale = Math.Abs(accelScale * (aryTrg_Pos[i] - aryAxisCurrPos[i])) <= aryAxisMaxAcc[i] ? accelScale : (double)aryAxisMaxAcc[i] / Math.Abs(aryTrg_Pos[i] - aryAxisCurrPos[i]);
            }

            //Same process for deceleration
            double decelScale = (distance == 0) ? 0 : decel / distance;

            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                decelScale = Math.Abs(decelScale * (aryTrg_Pos[i] - aryAxisCurrPos[i])) <= aryAxisMaxAcc[i] ? decelScale : (double)aryAxisMaxAcc[i] / Math.Abs(aryTrg_Pos[i] - aryAxisCurrPos[i]);
            }

            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                aryAxes[i].Accel = Math.Max(1, (int)Math.Abs((aryTrg_Pos[i] - aryAxisCurrPos[i]) * accelScale));
                aryAxes[i].Decel = Math.Max(1, (int)Math.Abs((aryTrg_Pos[i] - aryAxisCurrPos[i]) * decelScale));
            }


            //Assign Move commands to Axis
            bool result = true;
            for (int i = 0; i < aryTrg_Pos.Length; i++)
            {
                // Moves are issued one axis at a time. Start is only as simultaneous as these
                // calls allow, and true means every axis took its move, not that the motion
                // finished.
                result &= aryAxes[i].MoveAbs(aryTrg_Pos[i]);
            }

            return result;
        }
    }
}
