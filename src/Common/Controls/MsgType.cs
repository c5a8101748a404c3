namespace TortaVo.RENRONIX.Common.Controls.Enum
{
    /// <summary>
    /// Message numbers for BaseForm.ShowMessge(int, string).
    /// </summary>
    public static class MsgType
    {
        // Same number the sibling forms pass for these error texts (CheckInBT uses 1).
        public const int Error = 1;
    }
}
