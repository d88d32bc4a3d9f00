namespace Garrato.Windows.Forms.Controls
{
    /// <summary>
    /// The visual state that GarratoButton and GarratoIconBox paint.
    /// </summary>
    public enum CustomButtonState
    {
        Normal,
        Hot,
        Pressed,
        Focused,
        Disabled
    }
}
