namespace Garrato.Windows.Forms.Fonts
{
    /// <summary>
    /// Icons of the FontAwesome 4.7 font that FontAwesome loads. Each value is the glyph's code
    /// point, which the controls turn into a string with char.ConvertFromUtf32.
    /// </summary>
    public enum IconType
    {
        /// <summary>No icon. The three names are one value, the default.</summary>
        None = 0,
        NoIcon = None,
        Undefined = None,

        calendar = 0xF073,
        LinkExternal = 0xF08E,
        group = 0xF0C0,
        Cloud = 0xF0C2,
        cloud_upload = 0xF0EE,
        /// <summary>4.7 has no browser glyph; window-maximize is the nearest.</summary>
        browser = 0xF2D0
    }
}
