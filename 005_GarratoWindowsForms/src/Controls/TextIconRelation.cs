namespace Garrato.Windows.Forms.Controls
{
    /// <summary>
    /// Where a button's icon sits relative to its text.
    /// </summary>
    public enum TextIconRelation
    {
        IconBeforeText,
        IconAboveText,
        TextAboveIcon,
        TextBeforeIcon,
        /// <summary>The name the designer files use for IconAboveText.</summary>
        Above = IconAboveText
    }
}
