/*
 * Bundles the G and M code types, move mode, start and end coordinates, i/j/k, f and s values, arc
 * length, accel, decel and start and end speeds into one mutable struct of public fields;
 * assignment copies every field.
 */
namespace RalleRio
{
    public struct LineMessage
    {
        public GCodeType gCodeType;
        public MCodeType mcodeType;
        public MoveMode moveMode;
        public double startxValue;
        public double startyValue;
        public double startzValue;
        public double arcLength;
        public double cncAccel;
        public double cncDecel;
        public double endxValue;
        public double endbValue;
        public double endzValue;
        public double iValue;
        public double jValue;
        public double kValue;
        public double fValue;
        public double endSpeed;
        public double startSpeed;
        public double sValue;
    }

}
