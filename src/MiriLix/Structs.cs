/*
 * Two separate structs with identical int fields, so converting one into the other means copying
 * each field.
 */
namespace MiriLix
{
    public struct PtpPrm
    {
        public int acc;
        public int dec;
        public int emrgdec;
        public int smooth;
    }

    public struct JogPrm
    {
        public int acc;
        public int dec;
        public int emrgdec;
        public int smooth;
    }
}
