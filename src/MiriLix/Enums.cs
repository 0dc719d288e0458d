/*
 * Declares sixteen axis numbers, 0 to 15, each with a suffix equal to its value, and five
 * controller categories numbered 0 to 4 in declaration order.
 */
namespace MiriLix
{
    public enum AxisNumber
    {
        Axis_0 = (0),
        Axis_1 = (1),
        Axis_2 = (2),
        Axis_3 = (3),
        Axis_4 = (4),
        Axis_5 = (5),
        Axis_6 = (6),
        Axis_7 = (7),
        Axis_8 = (8),
        Axis_9 = (9),
        Axis_10 = (10),
        Axis_11 = (11),
        Axis_12 = (12),
        Axis_13 = (13),
        Axis_14 = (14),
        Axis_15 = (15)
    }

    public enum ControllerCategory
    {
        AGC300 = (0),
        AGC301 = (1),
        AGD155 = (2),
        AGM400 = (3),
        AGM800 = (4)
    }
}
