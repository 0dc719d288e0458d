/*
 * Declares the handler signature for events that carry a SetIOPropertySettingArrayEventArgs.
 */
namespace RalleRio
{
    public delegate void SetIOPropertySettingArrayEvent(object sender, SetIOPropertySettingArrayEventArgs e);
}
